namespace BriroLin.Projects {
  partial class UserPermissionsControl {
    private System.ComponentModel.IContainer components = null;

    private void InitializeComponent() {
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.panel1 = new System.Windows.Forms.Panel();
      this.canChangeProjectTitle = new System.Windows.Forms.CheckBox();
      this.canChangeProjectType = new System.Windows.Forms.CheckBox();
      this.canUpgradeProject = new System.Windows.Forms.CheckBox();
      this.header5 = new System.Windows.Forms.Label();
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
      this.header3 = new System.Windows.Forms.Label();
      this.canTurnIn = new System.Windows.Forms.CheckBox();
      this.canEvaluate = new System.Windows.Forms.CheckBox();
      this.header4 = new System.Windows.Forms.Label();
      this.canAttachFiles = new System.Windows.Forms.CheckBox();
      this.canOpenAttachments = new System.Windows.Forms.CheckBox();
      this.header2 = new System.Windows.Forms.Label();
      this.header1 = new System.Windows.Forms.Label();
      this.roleOptionsBox = new System.Windows.Forms.ListBox();
      this.groupBox1.SuspendLayout();
      this.panel1.SuspendLayout();
      this.SuspendLayout();
      // 
      // groupBox1
      // 
      this.groupBox1.Controls.Add(this.panel1);
      this.groupBox1.Controls.Add(this.header2);
      this.groupBox1.Controls.Add(this.header1);
      this.groupBox1.Controls.Add(this.roleOptionsBox);
      this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.groupBox1.Location = new System.Drawing.Point(0, 0);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.Size = new System.Drawing.Size(285, 452);
      this.groupBox1.TabIndex = 5;
      this.groupBox1.TabStop = false;
      this.groupBox1.Text = "Roles / Permissions";
      // 
      // panel1
      // 
      this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                  | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.panel1.AutoScroll = true;
      this.panel1.Controls.Add(this.canChangeProjectTitle);
      this.panel1.Controls.Add(this.canChangeProjectType);
      this.panel1.Controls.Add(this.canUpgradeProject);
      this.panel1.Controls.Add(this.header5);
      this.panel1.Controls.Add(this.canChangeDueDate);
      this.panel1.Controls.Add(this.canUpdateFields);
      this.panel1.Controls.Add(this.canAddNotes);
      this.panel1.Controls.Add(this.canUpdateGanttChart);
      this.panel1.Controls.Add(this.canAccessProject);
      this.panel1.Controls.Add(this.acknowledgesCompletion);
      this.panel1.Controls.Add(this.acknowledgesTurnIn);
      this.panel1.Controls.Add(this.isWorker);
      this.panel1.Controls.Add(this.canUpdateChecklist);
      this.panel1.Controls.Add(this.receivesOverdueAlerts);
      this.panel1.Controls.Add(this.canChangeRoles);
      this.panel1.Controls.Add(this.acknowledgesUpdates);
      this.panel1.Controls.Add(this.header3);
      this.panel1.Controls.Add(this.canTurnIn);
      this.panel1.Controls.Add(this.canEvaluate);
      this.panel1.Controls.Add(this.header4);
      this.panel1.Controls.Add(this.canAttachFiles);
      this.panel1.Controls.Add(this.canOpenAttachments);
      this.panel1.Location = new System.Drawing.Point(6, 159);
      this.panel1.Name = "panel1";
      this.panel1.Size = new System.Drawing.Size(273, 287);
      this.panel1.TabIndex = 50;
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
      // header5
      // 
      this.header5.AutoSize = true;
      this.header5.Location = new System.Drawing.Point(93, 6);
      this.header5.Name = "header5";
      this.header5.Size = new System.Drawing.Size(85, 13);
      this.header5.TabIndex = 2;
      this.header5.Text = "Project Behavior";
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
      // header3
      // 
      this.header3.AutoSize = true;
      this.header3.Location = new System.Drawing.Point(111, 151);
      this.header3.Name = "header3";
      this.header3.Size = new System.Drawing.Size(42, 13);
      this.header3.TabIndex = 2;
      this.header3.Text = "Worker";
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
      // header4
      // 
      this.header4.AutoSize = true;
      this.header4.Location = new System.Drawing.Point(101, 362);
      this.header4.Name = "header4";
      this.header4.Size = new System.Drawing.Size(67, 13);
      this.header4.TabIndex = 1;
      this.header4.Text = "Administrator";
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
      // header2
      // 
      this.header2.AutoSize = true;
      this.header2.Location = new System.Drawing.Point(6, 143);
      this.header2.Name = "header2";
      this.header2.Size = new System.Drawing.Size(155, 13);
      this.header2.TabIndex = 521;
      this.header2.Text = "Or assign permissions manually:";
      // 
      // header1
      // 
      this.header1.AutoSize = true;
      this.header1.Location = new System.Drawing.Point(6, 16);
      this.header1.Name = "header1";
      this.header1.Size = new System.Drawing.Size(126, 13);
      this.header1.TabIndex = 4;
      this.header1.Text = "Choose from saved roles:";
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
      this.Controls.Add(this.groupBox1);
      this.Name = "UserPermissionsControl";
      this.Size = new System.Drawing.Size(285, 452);
      this.groupBox1.ResumeLayout(false);
      this.groupBox1.PerformLayout();
      this.panel1.ResumeLayout(false);
      this.panel1.PerformLayout();
      this.ResumeLayout(false);
    }

    private System.Windows.Forms.GroupBox groupBox1;
    private System.Windows.Forms.Panel panel1;
    private System.Windows.Forms.CheckBox canChangeProjectTitle;
    private System.Windows.Forms.CheckBox canChangeProjectType;
    private System.Windows.Forms.CheckBox canUpgradeProject;
    private System.Windows.Forms.Label header5;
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
    private System.Windows.Forms.Label header3;
    private System.Windows.Forms.CheckBox canTurnIn;
    private System.Windows.Forms.CheckBox canEvaluate;
    private System.Windows.Forms.Label header4;
    private System.Windows.Forms.CheckBox canAttachFiles;
    private System.Windows.Forms.CheckBox canOpenAttachments;
    private System.Windows.Forms.Label header2;
    private System.Windows.Forms.Label header1;
    private System.Windows.Forms.ListBox roleOptionsBox;
  }
}
