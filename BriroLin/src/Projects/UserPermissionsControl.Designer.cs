namespace BriroLin.Projects {
  partial class UserPermissionsControl {
    private System.ComponentModel.IContainer components = null;

    private void InitializeComponent() {
      this.rolesGroupBox = new System.Windows.Forms.GroupBox();
      this.permissionsPanel = new System.Windows.Forms.Panel();
      this.canChangeProjectTitle = new System.Windows.Forms.CheckBox();
      this.canChangeProjectType = new System.Windows.Forms.CheckBox();
      this.canUpgradeProject = new System.Windows.Forms.CheckBox();
      this.projectBehaviorHeader = new System.Windows.Forms.Label();
      this.canChangeDueDate = new System.Windows.Forms.CheckBox();
      this.canUpdateFields = new System.Windows.Forms.CheckBox();
      this.canAddNotes = new System.Windows.Forms.CheckBox();
      this.canUpdateGanttChart = new System.Windows.Forms.CheckBox();
      this.canAccessProject = new System.Windows.Forms.CheckBox();
      this.acknowledgesCompletion = new System.Windows.Forms.CheckBox();
      this.acknowledgesTurnIn = new System.Windows.Forms.CheckBox();
      this.isWorker = new System.Windows.Forms.CheckBox();
      this.canUpdateChecklist = new System.Windows.Forms.CheckBox();
      this.receivesOverdueAlerts = new System.Windows.Forms.CheckBox();
      this.canChangeRoles = new System.Windows.Forms.CheckBox();
      this.acknowledgesUpdates = new System.Windows.Forms.CheckBox();
      this.workerHeader = new System.Windows.Forms.Label();
      this.canTurnIn = new System.Windows.Forms.CheckBox();
      this.canEvaluate = new System.Windows.Forms.CheckBox();
      this.administratorHeader = new System.Windows.Forms.Label();
      this.canAttachFiles = new System.Windows.Forms.CheckBox();
      this.canOpenAttachments = new System.Windows.Forms.CheckBox();
      this.manualPermissionsHeader = new System.Windows.Forms.Label();
      this.savedRolesHeader = new System.Windows.Forms.Label();
      this.roleOptionsBox = new System.Windows.Forms.ListBox();
      this.rolesGroupBox.SuspendLayout();
      this.permissionsPanel.SuspendLayout();
      this.SuspendLayout();
      // 
      // rolesGroupBox
      // 
      this.rolesGroupBox.Controls.Add(this.permissionsPanel);
      this.rolesGroupBox.Controls.Add(this.manualPermissionsHeader);
      this.rolesGroupBox.Controls.Add(this.savedRolesHeader);
      this.rolesGroupBox.Controls.Add(this.roleOptionsBox);
      this.rolesGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
      this.rolesGroupBox.Location = new System.Drawing.Point(0, 0);
      this.rolesGroupBox.Name = "rolesGroupBox";
      this.rolesGroupBox.Size = new System.Drawing.Size(285, 452);
      this.rolesGroupBox.TabIndex = 5;
      this.rolesGroupBox.TabStop = false;
      this.rolesGroupBox.Text = "Roles / Permissions";
      // 
      // permissionsPanel
      // 
      this.permissionsPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                  | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.permissionsPanel.AutoScroll = true;
      this.permissionsPanel.Controls.Add(this.canChangeProjectTitle);
      this.permissionsPanel.Controls.Add(this.canChangeProjectType);
      this.permissionsPanel.Controls.Add(this.canUpgradeProject);
      this.permissionsPanel.Controls.Add(this.projectBehaviorHeader);
      this.permissionsPanel.Controls.Add(this.canChangeDueDate);
      this.permissionsPanel.Controls.Add(this.canUpdateFields);
      this.permissionsPanel.Controls.Add(this.canAddNotes);
      this.permissionsPanel.Controls.Add(this.canUpdateGanttChart);
      this.permissionsPanel.Controls.Add(this.canAccessProject);
      this.permissionsPanel.Controls.Add(this.acknowledgesCompletion);
      this.permissionsPanel.Controls.Add(this.acknowledgesTurnIn);
      this.permissionsPanel.Controls.Add(this.isWorker);
      this.permissionsPanel.Controls.Add(this.canUpdateChecklist);
      this.permissionsPanel.Controls.Add(this.receivesOverdueAlerts);
      this.permissionsPanel.Controls.Add(this.canChangeRoles);
      this.permissionsPanel.Controls.Add(this.acknowledgesUpdates);
      this.permissionsPanel.Controls.Add(this.workerHeader);
      this.permissionsPanel.Controls.Add(this.canTurnIn);
      this.permissionsPanel.Controls.Add(this.canEvaluate);
      this.permissionsPanel.Controls.Add(this.administratorHeader);
      this.permissionsPanel.Controls.Add(this.canAttachFiles);
      this.permissionsPanel.Controls.Add(this.canOpenAttachments);
      this.permissionsPanel.Location = new System.Drawing.Point(6, 159);
      this.permissionsPanel.Name = "permissionsPanel";
      this.permissionsPanel.Size = new System.Drawing.Size(273, 287);
      this.permissionsPanel.TabIndex = 50;
      // 
      // canChangeProjectTitle
      // 
      this.canChangeProjectTitle.AutoSize = true;
      this.canChangeProjectTitle.Location = new System.Drawing.Point(7, 493);
      this.canChangeProjectTitle.Name = "canChangeProjectTitle";
      this.canChangeProjectTitle.Size = new System.Drawing.Size(161, 17);
      this.canChangeProjectTitle.TabIndex = 550;
      this.canChangeProjectTitle.Text = "Can change the Project Title";
      this.canChangeProjectTitle.UseVisualStyleBackColor = true;
      this.canChangeProjectTitle.CheckedChanged += new System.EventHandler(this.roleOption_CheckedChanged);
      // 
      // canChangeProjectType
      // 
      this.canChangeProjectType.AutoSize = true;
      this.canChangeProjectType.Location = new System.Drawing.Point(7, 470);
      this.canChangeProjectType.Name = "canChangeProjectType";
      this.canChangeProjectType.Size = new System.Drawing.Size(165, 17);
      this.canChangeProjectType.TabIndex = 540;
      this.canChangeProjectType.Text = "Can change the Project Type";
      this.canChangeProjectType.UseVisualStyleBackColor = true;
      this.canChangeProjectType.CheckedChanged += new System.EventHandler(this.roleOption_CheckedChanged);
      // 
      // canUpgradeProject
      // 
      this.canUpgradeProject.AutoSize = true;
      this.canUpgradeProject.Location = new System.Drawing.Point(7, 447);
      this.canUpgradeProject.Name = "canUpgradeProject";
      this.canUpgradeProject.Size = new System.Drawing.Size(181, 17);
      this.canUpgradeProject.TabIndex = 530;
      this.canUpgradeProject.Text = "Can Upgrade the Project Version";
      this.canUpgradeProject.UseVisualStyleBackColor = true;
      this.canUpgradeProject.CheckedChanged += new System.EventHandler(this.roleOption_CheckedChanged);
      // 
      // projectBehaviorHeader
      // 
      this.projectBehaviorHeader.AutoSize = true;
      this.projectBehaviorHeader.Location = new System.Drawing.Point(93, 6);
      this.projectBehaviorHeader.Name = "projectBehaviorHeader";
      this.projectBehaviorHeader.Size = new System.Drawing.Size(85, 13);
      this.projectBehaviorHeader.TabIndex = 2;
      this.projectBehaviorHeader.Text = "Project Behavior";
      // 
      // canChangeDueDate
      // 
      this.canChangeDueDate.AutoSize = true;
      this.canChangeDueDate.Location = new System.Drawing.Point(7, 424);
      this.canChangeDueDate.Name = "canChangeDueDate";
      this.canChangeDueDate.Size = new System.Drawing.Size(113, 17);
      this.canChangeDueDate.TabIndex = 520;
      this.canChangeDueDate.Text = "Changes due date";
      this.canChangeDueDate.UseVisualStyleBackColor = true;
      this.canChangeDueDate.CheckedChanged += new System.EventHandler(this.roleOption_CheckedChanged);
      // 
      // canUpdateFields
      // 
      this.canUpdateFields.AutoSize = true;
      this.canUpdateFields.Location = new System.Drawing.Point(7, 191);
      this.canUpdateFields.Name = "canUpdateFields";
      this.canUpdateFields.Size = new System.Drawing.Size(183, 17);
      this.canUpdateFields.TabIndex = 135;
      this.canUpdateFields.Text = "Can Change Custom Field Values";
      this.canUpdateFields.UseVisualStyleBackColor = true;
      this.canUpdateFields.CheckedChanged += new System.EventHandler(this.roleOption_CheckedChanged);
      // 
      // canAddNotes
      // 
      this.canAddNotes.AutoSize = true;
      this.canAddNotes.Location = new System.Drawing.Point(7, 168);
      this.canAddNotes.Name = "canAddNotes";
      this.canAddNotes.Size = new System.Drawing.Size(79, 17);
      this.canAddNotes.TabIndex = 130;
      this.canAddNotes.Text = "Adds notes";
      this.canAddNotes.UseVisualStyleBackColor = true;
      this.canAddNotes.CheckedChanged += new System.EventHandler(this.roleOption_CheckedChanged);
      // 
      // canUpdateGanttChart
      // 
      this.canUpdateGanttChart.AutoSize = true;
      this.canUpdateGanttChart.Location = new System.Drawing.Point(7, 214);
      this.canUpdateGanttChart.Name = "canUpdateGanttChart";
      this.canUpdateGanttChart.Size = new System.Drawing.Size(121, 17);
      this.canUpdateGanttChart.TabIndex = 140;
      this.canUpdateGanttChart.Text = "Modifies Gantt chart";
      this.canUpdateGanttChart.UseVisualStyleBackColor = true;
      this.canUpdateGanttChart.CheckedChanged += new System.EventHandler(this.roleOption_CheckedChanged);
      // 
      // canAccessProject
      // 
      this.canAccessProject.AutoSize = true;
      this.canAccessProject.Checked = true;
      this.canAccessProject.CheckState = System.Windows.Forms.CheckState.Checked;
      this.canAccessProject.Location = new System.Drawing.Point(7, 326);
      this.canAccessProject.Name = "canAccessProject";
      this.canAccessProject.Size = new System.Drawing.Size(117, 17);
      this.canAccessProject.TabIndex = 190;
      this.canAccessProject.Text = "Can access project";
      this.canAccessProject.UseVisualStyleBackColor = true;
      this.canAccessProject.CheckedChanged += new System.EventHandler(this.canAccessProject_CheckedChanged);
      // 
      // acknowledgesCompletion
      // 
      this.acknowledgesCompletion.AutoSize = true;
      this.acknowledgesCompletion.Location = new System.Drawing.Point(7, 68);
      this.acknowledgesCompletion.Name = "acknowledgesCompletion";
      this.acknowledgesCompletion.Size = new System.Drawing.Size(212, 17);
      this.acknowledgesCompletion.TabIndex = 116;
      this.acknowledgesCompletion.Text = "Receives alerts when marked complete";
      this.acknowledgesCompletion.UseVisualStyleBackColor = true;
      this.acknowledgesCompletion.CheckedChanged += new System.EventHandler(this.roleOption_CheckedChanged);
      // 
      // acknowledgesTurnIn
      // 
      this.acknowledgesTurnIn.AutoSize = true;
      this.acknowledgesTurnIn.Location = new System.Drawing.Point(7, 45);
      this.acknowledgesTurnIn.Name = "acknowledgesTurnIn";
      this.acknowledgesTurnIn.Size = new System.Drawing.Size(172, 17);
      this.acknowledgesTurnIn.TabIndex = 115;
      this.acknowledgesTurnIn.Text = "Receives alerts when turned in";
      this.acknowledgesTurnIn.UseVisualStyleBackColor = true;
      this.acknowledgesTurnIn.CheckedChanged += new System.EventHandler(this.roleOption_CheckedChanged);
      // 
      // isWorker
      // 
      this.isWorker.AutoSize = true;
      this.isWorker.Location = new System.Drawing.Point(7, 114);
      this.isWorker.Name = "isWorker";
      this.isWorker.Size = new System.Drawing.Size(215, 17);
      this.isWorker.TabIndex = 120;
      this.isWorker.Text = "Project stays on Work List until turned in";
      this.isWorker.UseVisualStyleBackColor = true;
      this.isWorker.CheckedChanged += new System.EventHandler(this.roleOption_CheckedChanged);
      // 
      // canUpdateChecklist
      // 
      this.canUpdateChecklist.AutoSize = true;
      this.canUpdateChecklist.Location = new System.Drawing.Point(7, 237);
      this.canUpdateChecklist.Name = "canUpdateChecklist";
      this.canUpdateChecklist.Size = new System.Drawing.Size(110, 17);
      this.canUpdateChecklist.TabIndex = 150;
      this.canUpdateChecklist.Text = "Modifies checklist";
      this.canUpdateChecklist.UseVisualStyleBackColor = true;
      this.canUpdateChecklist.CheckedChanged += new System.EventHandler(this.roleOption_CheckedChanged);
      // 
      // receivesOverdueAlerts
      // 
      this.receivesOverdueAlerts.AutoSize = true;
      this.receivesOverdueAlerts.Location = new System.Drawing.Point(7, 91);
      this.receivesOverdueAlerts.Name = "receivesOverdueAlerts";
      this.receivesOverdueAlerts.Size = new System.Drawing.Size(170, 17);
      this.receivesOverdueAlerts.TabIndex = 110;
      this.receivesOverdueAlerts.Text = "Receives alerts when overdue";
      this.receivesOverdueAlerts.UseVisualStyleBackColor = true;
      this.receivesOverdueAlerts.CheckedChanged += new System.EventHandler(this.roleOption_CheckedChanged);
      // 
      // canChangeRoles
      // 
      this.canChangeRoles.AutoSize = true;
      this.canChangeRoles.Location = new System.Drawing.Point(7, 378);
      this.canChangeRoles.Name = "canChangeRoles";
      this.canChangeRoles.Size = new System.Drawing.Size(193, 17);
      this.canChangeRoles.TabIndex = 500;
      this.canChangeRoles.Text = "Changes project roles / permissions";
      this.canChangeRoles.UseVisualStyleBackColor = true;
      this.canChangeRoles.CheckedChanged += new System.EventHandler(this.roleOption_CheckedChanged);
      // 
      // acknowledgesUpdates
      // 
      this.acknowledgesUpdates.AutoSize = true;
      this.acknowledgesUpdates.Location = new System.Drawing.Point(7, 22);
      this.acknowledgesUpdates.Name = "acknowledgesUpdates";
      this.acknowledgesUpdates.Size = new System.Drawing.Size(170, 17);
      this.acknowledgesUpdates.TabIndex = 100;
      this.acknowledgesUpdates.Text = "Receives alerts when updated";
      this.acknowledgesUpdates.UseVisualStyleBackColor = true;
      this.acknowledgesUpdates.CheckedChanged += new System.EventHandler(this.roleOption_CheckedChanged);
      // 
      // workerHeader
      // 
      this.workerHeader.AutoSize = true;
      this.workerHeader.Location = new System.Drawing.Point(111, 151);
      this.workerHeader.Name = "workerHeader";
      this.workerHeader.Size = new System.Drawing.Size(42, 13);
      this.workerHeader.TabIndex = 2;
      this.workerHeader.Text = "Worker";
      // 
      // canTurnIn
      // 
      this.canTurnIn.AutoSize = true;
      this.canTurnIn.Location = new System.Drawing.Point(7, 306);
      this.canTurnIn.Name = "canTurnIn";
      this.canTurnIn.Size = new System.Drawing.Size(130, 17);
      this.canTurnIn.TabIndex = 180;
      this.canTurnIn.Text = "Can turn in the project";
      this.canTurnIn.UseVisualStyleBackColor = true;
      this.canTurnIn.CheckedChanged += new System.EventHandler(this.roleOption_CheckedChanged);
      // 
      // canEvaluate
      // 
      this.canEvaluate.AutoSize = true;
      this.canEvaluate.Location = new System.Drawing.Point(7, 401);
      this.canEvaluate.Name = "canEvaluate";
      this.canEvaluate.Size = new System.Drawing.Size(243, 17);
      this.canEvaluate.TabIndex = 510;
      this.canEvaluate.Text = "Can evaluate the project and mark it complete";
      this.canEvaluate.UseVisualStyleBackColor = true;
      this.canEvaluate.CheckedChanged += new System.EventHandler(this.roleOption_CheckedChanged);
      // 
      // administratorHeader
      // 
      this.administratorHeader.AutoSize = true;
      this.administratorHeader.Location = new System.Drawing.Point(101, 362);
      this.administratorHeader.Name = "administratorHeader";
      this.administratorHeader.Size = new System.Drawing.Size(67, 13);
      this.administratorHeader.TabIndex = 1;
      this.administratorHeader.Text = "Administrator";
      // 
      // canAttachFiles
      // 
      this.canAttachFiles.AutoSize = true;
      this.canAttachFiles.Location = new System.Drawing.Point(7, 260);
      this.canAttachFiles.Name = "canAttachFiles";
      this.canAttachFiles.Size = new System.Drawing.Size(89, 17);
      this.canAttachFiles.TabIndex = 160;
      this.canAttachFiles.Text = "Attaches files";
      this.canAttachFiles.UseVisualStyleBackColor = true;
      this.canAttachFiles.CheckedChanged += new System.EventHandler(this.roleOption_CheckedChanged);
      // 
      // canOpenAttachments
      // 
      this.canOpenAttachments.AutoSize = true;
      this.canOpenAttachments.Location = new System.Drawing.Point(7, 283);
      this.canOpenAttachments.Name = "canOpenAttachments";
      this.canOpenAttachments.Size = new System.Drawing.Size(118, 17);
      this.canOpenAttachments.TabIndex = 170;
      this.canOpenAttachments.Text = "Opens attachments";
      this.canOpenAttachments.UseVisualStyleBackColor = true;
      this.canOpenAttachments.CheckedChanged += new System.EventHandler(this.roleOption_CheckedChanged);
      // 
      // manualPermissionsHeader
      // 
      this.manualPermissionsHeader.AutoSize = true;
      this.manualPermissionsHeader.Location = new System.Drawing.Point(6, 143);
      this.manualPermissionsHeader.Name = "manualPermissionsHeader";
      this.manualPermissionsHeader.Size = new System.Drawing.Size(155, 13);
      this.manualPermissionsHeader.TabIndex = 521;
      this.manualPermissionsHeader.Text = "Or assign permissions manually:";
      // 
      // savedRolesHeader
      // 
      this.savedRolesHeader.AutoSize = true;
      this.savedRolesHeader.Location = new System.Drawing.Point(6, 16);
      this.savedRolesHeader.Name = "savedRolesHeader";
      this.savedRolesHeader.Size = new System.Drawing.Size(126, 13);
      this.savedRolesHeader.TabIndex = 4;
      this.savedRolesHeader.Text = "Choose from saved roles:";
      // 
      // roleOptionsBox
      // 
      this.roleOptionsBox.FormattingEnabled = true;
      this.roleOptionsBox.Location = new System.Drawing.Point(9, 32);
      this.roleOptionsBox.Name = "roleOptionsBox";
      this.roleOptionsBox.Size = new System.Drawing.Size(268, 108);
      this.roleOptionsBox.Sorted = true;
      this.roleOptionsBox.TabIndex = 0;
      this.roleOptionsBox.SelectedIndexChanged += new System.EventHandler(this.roleOptionsBox_SelectedIndexChanged);
      // 
      // UserPermissionsControl
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.rolesGroupBox);
      this.Name = "UserPermissionsControl";
      this.Size = new System.Drawing.Size(285, 452);
      this.rolesGroupBox.ResumeLayout(false);
      this.rolesGroupBox.PerformLayout();
      this.permissionsPanel.ResumeLayout(false);
      this.permissionsPanel.PerformLayout();
      this.ResumeLayout(false);
    }

    private System.Windows.Forms.GroupBox rolesGroupBox;
    private System.Windows.Forms.Panel permissionsPanel;
    private System.Windows.Forms.CheckBox canChangeProjectTitle;
    private System.Windows.Forms.CheckBox canChangeProjectType;
    private System.Windows.Forms.CheckBox canUpgradeProject;
    private System.Windows.Forms.Label projectBehaviorHeader;
    private System.Windows.Forms.CheckBox canChangeDueDate;
    private System.Windows.Forms.CheckBox canUpdateFields;
    private System.Windows.Forms.CheckBox canAddNotes;
    private System.Windows.Forms.CheckBox canUpdateGanttChart;
    private System.Windows.Forms.CheckBox canAccessProject;
    private System.Windows.Forms.CheckBox acknowledgesCompletion;
    private System.Windows.Forms.CheckBox acknowledgesTurnIn;
    private System.Windows.Forms.CheckBox isWorker;
    private System.Windows.Forms.CheckBox canUpdateChecklist;
    private System.Windows.Forms.CheckBox receivesOverdueAlerts;
    private System.Windows.Forms.CheckBox canChangeRoles;
    private System.Windows.Forms.CheckBox acknowledgesUpdates;
    private System.Windows.Forms.Label workerHeader;
    private System.Windows.Forms.CheckBox canTurnIn;
    private System.Windows.Forms.CheckBox canEvaluate;
    private System.Windows.Forms.Label administratorHeader;
    private System.Windows.Forms.CheckBox canAttachFiles;
    private System.Windows.Forms.CheckBox canOpenAttachments;
    private System.Windows.Forms.Label manualPermissionsHeader;
    private System.Windows.Forms.Label savedRolesHeader;
    private System.Windows.Forms.ListBox roleOptionsBox;
  }
}
