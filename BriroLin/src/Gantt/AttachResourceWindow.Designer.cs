namespace BriroLin.Gantt
{
    partial class AttachResourceWindow
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AttachResourceWindow));
            this.resourcesUsedByThisEventBox = new System.Windows.Forms.GroupBox();
            this.attachedList = new System.Windows.Forms.ListView();
            this.attachedResourceHeader = new System.Windows.Forms.ColumnHeader();
            this.attachedGroupHeader = new System.Windows.Forms.ColumnHeader();
            this.attachedCommentHeader = new System.Windows.Forms.ColumnHeader();
            this.removeResourceButton = new System.Windows.Forms.Button();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.addResourceButton = new System.Windows.Forms.Button();
            this.availableResourcesGroupBox = new System.Windows.Forms.GroupBox();
            this.editResourceButton = new System.Windows.Forms.Button();
            this.availableResourcesBox = new System.Windows.Forms.ListView();
            this.availableResourceHeader = new System.Windows.Forms.ColumnHeader();
            this.availableGroupHeader = new System.Windows.Forms.ColumnHeader();
            this.availableCommentHeader = new System.Windows.Forms.ColumnHeader();
            this.createNewResourceButton = new System.Windows.Forms.Button();
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            this.showInactiveResourcesOption = new System.Windows.Forms.CheckBox();
            this.resourcesUsedByThisEventBox.SuspendLayout();
            this.availableResourcesGroupBox.SuspendLayout();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // resourcesUsedByThisEventBox
            // 
            this.resourcesUsedByThisEventBox.Controls.Add(this.attachedList);
            this.resourcesUsedByThisEventBox.Controls.Add(this.removeResourceButton);
            this.resourcesUsedByThisEventBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.resourcesUsedByThisEventBox.Location = new System.Drawing.Point(0, 0);
            this.resourcesUsedByThisEventBox.Name = "resourcesUsedByThisEventBox";
            this.resourcesUsedByThisEventBox.Size = new System.Drawing.Size(322, 379);
            this.resourcesUsedByThisEventBox.TabIndex = 2000;
            this.resourcesUsedByThisEventBox.TabStop = false;
            this.resourcesUsedByThisEventBox.Text = "Resources Used By This Event";
            // 
            // attachedList
            // 
            this.attachedList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.attachedList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.attachedResourceHeader,
            this.attachedGroupHeader,
            this.attachedCommentHeader});
            this.attachedList.FullRowSelect = true;
            this.attachedList.HideSelection = false;
            this.attachedList.Location = new System.Drawing.Point(6, 32);
            this.attachedList.MultiSelect = false;
            this.attachedList.Name = "attachedList";
            this.attachedList.Size = new System.Drawing.Size(310, 312);
            this.attachedList.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.attachedList.TabIndex = 0;
            this.attachedList.UseCompatibleStateImageBehavior = false;
            this.attachedList.View = System.Windows.Forms.View.Details;
            this.attachedList.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.resourcesBox_ColumnClick);
            // 
            // attachedResourceHeader
            // 
            this.attachedResourceHeader.Text = "Resource";
            this.attachedResourceHeader.Width = 105;
            // 
            // attachedGroupHeader
            // 
            this.attachedGroupHeader.Text = "Group";
            // 
            // attachedCommentHeader
            // 
            this.attachedCommentHeader.Text = "Comment";
            this.attachedCommentHeader.Width = 104;
            // 
            // removeResourceButton
            // 
            this.removeResourceButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.removeResourceButton.Location = new System.Drawing.Point(6, 350);
            this.removeResourceButton.Name = "removeResourceButton";
            this.removeResourceButton.Size = new System.Drawing.Size(173, 23);
            this.removeResourceButton.TabIndex = 2001;
            this.removeResourceButton.Text = "<< Remove Attached Resource";
            this.removeResourceButton.UseVisualStyleBackColor = true;
            this.removeResourceButton.Click += new System.EventHandler(this.removeResourceButton_Click);
            // 
            // okButton
            // 
            this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.okButton.Location = new System.Drawing.Point(487, 400);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 3000;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(568, 400);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 3001;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // addResourceButton
            // 
            this.addResourceButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.addResourceButton.Location = new System.Drawing.Point(171, 350);
            this.addResourceButton.Name = "addResourceButton";
            this.addResourceButton.Size = new System.Drawing.Size(131, 23);
            this.addResourceButton.TabIndex = 1001;
            this.addResourceButton.Text = "Attach Resource >>";
            this.addResourceButton.UseVisualStyleBackColor = true;
            this.addResourceButton.Click += new System.EventHandler(this.addResourceButton_Click);
            // 
            // availableResourcesGroupBox
            // 
            this.availableResourcesGroupBox.Controls.Add(this.editResourceButton);
            this.availableResourcesGroupBox.Controls.Add(this.availableResourcesBox);
            this.availableResourcesGroupBox.Controls.Add(this.addResourceButton);
            this.availableResourcesGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.availableResourcesGroupBox.Location = new System.Drawing.Point(0, 0);
            this.availableResourcesGroupBox.Name = "availableResourcesGroupBox";
            this.availableResourcesGroupBox.Size = new System.Drawing.Size(305, 379);
            this.availableResourcesGroupBox.TabIndex = 1000;
            this.availableResourcesGroupBox.TabStop = false;
            this.availableResourcesGroupBox.Text = "Available Resources (e.g. installer, vehicle, equipment, etc.)";
            // 
            // editResourceButton
            // 
            this.editResourceButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.editResourceButton.Location = new System.Drawing.Point(6, 350);
            this.editResourceButton.Name = "editResourceButton";
            this.editResourceButton.Size = new System.Drawing.Size(96, 23);
            this.editResourceButton.TabIndex = 1002;
            this.editResourceButton.Text = "Edit Resource...";
            this.editResourceButton.UseVisualStyleBackColor = true;
            this.editResourceButton.Click += new System.EventHandler(this.editResourceButton_Click);
            // 
            // availableResourcesBox
            // 
            this.availableResourcesBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.availableResourcesBox.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.availableResourceHeader,
            this.availableGroupHeader,
            this.availableCommentHeader});
            this.availableResourcesBox.FullRowSelect = true;
            this.availableResourcesBox.HideSelection = false;
            this.availableResourcesBox.Location = new System.Drawing.Point(6, 32);
            this.availableResourcesBox.MultiSelect = false;
            this.availableResourcesBox.Name = "availableResourcesBox";
            this.availableResourcesBox.Size = new System.Drawing.Size(295, 312);
            this.availableResourcesBox.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.availableResourcesBox.TabIndex = 0;
            this.availableResourcesBox.UseCompatibleStateImageBehavior = false;
            this.availableResourcesBox.View = System.Windows.Forms.View.Details;
            this.availableResourcesBox.DoubleClick += new System.EventHandler(this.availableResourcesBox_DoubleClick);
            this.availableResourcesBox.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.resourcesBox_ColumnClick);
            // 
            // availableResourceHeader
            // 
            this.availableResourceHeader.Text = "Resource";
            this.availableResourceHeader.Width = 110;
            // 
            // availableGroupHeader
            // 
            this.availableGroupHeader.Text = "Group";
            // 
            // availableCommentHeader
            // 
            this.availableCommentHeader.Text = "Comment";
            this.availableCommentHeader.Width = 151;
            // 
            // createNewResourceButton
            // 
            this.createNewResourceButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.createNewResourceButton.Location = new System.Drawing.Point(18, 400);
            this.createNewResourceButton.Name = "createNewResourceButton";
            this.createNewResourceButton.Size = new System.Drawing.Size(135, 23);
            this.createNewResourceButton.TabIndex = 4000;
            this.createNewResourceButton.Text = "Create New Resource";
            this.createNewResourceButton.UseVisualStyleBackColor = true;
            this.createNewResourceButton.Click += new System.EventHandler(this.createNewResourceButton_Click);
            // 
            // splitContainer
            // 
            this.splitContainer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainer.Location = new System.Drawing.Point(12, 12);
            this.splitContainer.Name = "splitContainer";
            // 
            // splitContainer.Panel1
            // 
            this.splitContainer.Panel1.Controls.Add(this.availableResourcesGroupBox);
            this.splitContainer.Panel1MinSize = 0;
            // 
            // splitContainer.Panel2
            // 
            this.splitContainer.Panel2.Controls.Add(this.resourcesUsedByThisEventBox);
            this.splitContainer.Panel2MinSize = 0;
            this.splitContainer.Size = new System.Drawing.Size(631, 379);
            this.splitContainer.SplitterDistance = 305;
            this.splitContainer.TabIndex = 4001;
            // 
            // showInactiveResourcesOption
            // 
            this.showInactiveResourcesOption.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.showInactiveResourcesOption.AutoSize = true;
            this.showInactiveResourcesOption.Location = new System.Drawing.Point(159, 404);
            this.showInactiveResourcesOption.Name = "showInactiveResourcesOption";
            this.showInactiveResourcesOption.Size = new System.Drawing.Size(148, 17);
            this.showInactiveResourcesOption.TabIndex = 4002;
            this.showInactiveResourcesOption.Text = "Show Inactive Resources";
            this.showInactiveResourcesOption.UseVisualStyleBackColor = true;
            this.showInactiveResourcesOption.CheckedChanged += new System.EventHandler(this.showInactiveResourcesOption_CheckedChanged);
            // 
            // AttachResourceWindow
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(655, 435);
            this.Controls.Add(this.showInactiveResourcesOption);
            this.Controls.Add(this.splitContainer);
            this.Controls.Add(this.createNewResourceButton);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(490, 358);
            this.Name = "AttachResourceWindow";
            this.Text = "Attach / Remove Resource";
            this.resourcesUsedByThisEventBox.ResumeLayout(false);
            this.availableResourcesGroupBox.ResumeLayout(false);
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel2.ResumeLayout(false);
            this.splitContainer.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.GroupBox resourcesUsedByThisEventBox;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Button addResourceButton;
        private System.Windows.Forms.Button removeResourceButton;
        private System.Windows.Forms.GroupBox availableResourcesGroupBox;
        private System.Windows.Forms.Button createNewResourceButton;
        private System.Windows.Forms.ListView attachedList;
        private System.Windows.Forms.ColumnHeader attachedGroupHeader;
        private System.Windows.Forms.ColumnHeader attachedResourceHeader;
        private System.Windows.Forms.ListView availableResourcesBox;
        private System.Windows.Forms.ColumnHeader availableGroupHeader;
        private System.Windows.Forms.ColumnHeader availableResourceHeader;
        private System.Windows.Forms.SplitContainer splitContainer;
        private System.Windows.Forms.Button editResourceButton;
        private System.Windows.Forms.CheckBox showInactiveResourcesOption;
        private System.Windows.Forms.ColumnHeader attachedCommentHeader;
        private System.Windows.Forms.ColumnHeader availableCommentHeader;
    }
}
