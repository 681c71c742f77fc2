using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace BriroLin
{
    class ProjectControl : UserControl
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
            if (tooltip != null)
            {
                tooltip.Dispose();
                tooltip = null;
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.mainPanel = new System.Windows.Forms.Panel();
            this.readOnlyDueAtBox = new System.Windows.Forms.TextBox();
            this.memoLabel = new System.Windows.Forms.Label();
            this.memoBox = new System.Windows.Forms.TextBox();
            this.statusPanel = new System.Windows.Forms.Panel();
            this.statusLabel = new System.Windows.Forms.Label();
            this.notesDescriptionSplitContainer = new System.Windows.Forms.SplitContainer();
            this.attachmentsDescriptionSplitContainer = new System.Windows.Forms.SplitContainer();
            this.toggleHiddenAttachmentsLink = new System.Windows.Forms.LinkLabel();
            this.attachmentControl = new BriroLin.Projects.AttachmentControl();
            this.attachmentsHeaderLabel = new System.Windows.Forms.Label();
            this.descriptionTopNotesSplitContainer = new System.Windows.Forms.SplitContainer();
            this.descriptionBox = new System.Windows.Forms.TextBox();
            this.descriptionLabel = new System.Windows.Forms.Label();
            this.topNotesLabel = new System.Windows.Forms.Label();
            this.topNotesBox = new System.Windows.Forms.TextBox();
            this.highlightUpdates = new System.Windows.Forms.CheckBox();
            this.showUserNotesOnlyBox = new System.Windows.Forms.CheckBox();
            this.notesBox = new BriroLin.Projects.NotesBox();
            this.notesLabel = new System.Windows.Forms.Label();
            this.dueDatePicker = new System.Windows.Forms.DateTimePicker();
            this.dueDateLabel = new System.Windows.Forms.Label();
            this.tooltip = new System.Windows.Forms.ToolTip(this.components);
            this.mainPanel.SuspendLayout();
            this.statusPanel.SuspendLayout();
            this.notesDescriptionSplitContainer.Panel1.SuspendLayout();
            this.notesDescriptionSplitContainer.Panel2.SuspendLayout();
            this.notesDescriptionSplitContainer.SuspendLayout();
            this.attachmentsDescriptionSplitContainer.Panel1.SuspendLayout();
            this.attachmentsDescriptionSplitContainer.Panel2.SuspendLayout();
            this.attachmentsDescriptionSplitContainer.SuspendLayout();
            this.descriptionTopNotesSplitContainer.Panel1.SuspendLayout();
            this.descriptionTopNotesSplitContainer.Panel2.SuspendLayout();
            this.descriptionTopNotesSplitContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainPanel
            // 
            this.mainPanel.Controls.Add(this.readOnlyDueAtBox);
            this.mainPanel.Controls.Add(this.memoLabel);
            this.mainPanel.Controls.Add(this.memoBox);
            this.mainPanel.Controls.Add(this.statusPanel);
            this.mainPanel.Controls.Add(this.notesDescriptionSplitContainer);
            this.mainPanel.Controls.Add(this.dueDatePicker);
            this.mainPanel.Controls.Add(this.dueDateLabel);
            this.mainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainPanel.Location = new System.Drawing.Point(0, 0);
            this.mainPanel.Name = "mainPanel";
            this.mainPanel.Size = new System.Drawing.Size(576, 623);
            this.mainPanel.TabIndex = 0;
            // 
            // readOnlyDueAtBox
            // 
            this.readOnlyDueAtBox.Location = new System.Drawing.Point(2, 44);
            this.readOnlyDueAtBox.Name = "readOnlyDueAtBox";
            this.readOnlyDueAtBox.Size = new System.Drawing.Size(147, 20);
            this.readOnlyDueAtBox.TabIndex = 30;
            // 
            // memoLabel
            // 
            this.memoLabel.AutoSize = true;
            this.memoLabel.Location = new System.Drawing.Point(-1, 4);
            this.memoLabel.Name = "memoLabel";
            this.memoLabel.Size = new System.Drawing.Size(36, 13);
            this.memoLabel.TabIndex = 29;
            this.memoLabel.Text = "Memo";
            // 
            // memoBox
            // 
            this.memoBox.Location = new System.Drawing.Point(42, 1);
            this.memoBox.MaxLength = 128;
            this.memoBox.Name = "memoBox";
            this.memoBox.Size = new System.Drawing.Size(309, 20);
            this.memoBox.TabIndex = 22;
            // 
            // statusPanel
            // 
            this.statusPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.statusPanel.AutoScroll = true;
            this.statusPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.statusPanel.Controls.Add(this.statusLabel);
            this.statusPanel.Location = new System.Drawing.Point(0, 589);
            this.statusPanel.Name = "statusPanel";
            this.statusPanel.Size = new System.Drawing.Size(576, 32);
            this.statusPanel.TabIndex = 28;
            // 
            // statusLabel
            // 
            this.statusLabel.AutoSize = true;
            this.statusLabel.Location = new System.Drawing.Point(3, 0);
            this.statusLabel.Name = "statusLabel";
            this.statusLabel.Size = new System.Drawing.Size(0, 13);
            this.statusLabel.TabIndex = 15;
            this.statusLabel.UseMnemonic = false;
            // 
            // notesDescriptionSplitContainer
            // 
            this.notesDescriptionSplitContainer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.notesDescriptionSplitContainer.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.notesDescriptionSplitContainer.Location = new System.Drawing.Point(0, 70);
            this.notesDescriptionSplitContainer.Name = "notesDescriptionSplitContainer";
            this.notesDescriptionSplitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // notesDescriptionSplitContainer.Panel1
            // 
            this.notesDescriptionSplitContainer.Panel1.Controls.Add(this.attachmentsDescriptionSplitContainer);
            // 
            // notesDescriptionSplitContainer.Panel2
            // 
            this.notesDescriptionSplitContainer.Panel2.Controls.Add(this.highlightUpdates);
            this.notesDescriptionSplitContainer.Panel2.Controls.Add(this.showUserNotesOnlyBox);
            this.notesDescriptionSplitContainer.Panel2.Controls.Add(this.notesBox);
            this.notesDescriptionSplitContainer.Panel2.Controls.Add(this.notesLabel);
            this.notesDescriptionSplitContainer.Size = new System.Drawing.Size(576, 513);
            this.notesDescriptionSplitContainer.SplitterDistance = 201;
            this.notesDescriptionSplitContainer.TabIndex = 27;
            // 
            // attachmentsDescriptionSplitContainer
            // 
            this.attachmentsDescriptionSplitContainer.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.attachmentsDescriptionSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.attachmentsDescriptionSplitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.attachmentsDescriptionSplitContainer.Location = new System.Drawing.Point(0, 0);
            this.attachmentsDescriptionSplitContainer.Name = "attachmentsDescriptionSplitContainer";
            this.attachmentsDescriptionSplitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // attachmentsDescriptionSplitContainer.Panel1
            // 
            this.attachmentsDescriptionSplitContainer.Panel1.Controls.Add(this.toggleHiddenAttachmentsLink);
            this.attachmentsDescriptionSplitContainer.Panel1.Controls.Add(this.attachmentControl);
            this.attachmentsDescriptionSplitContainer.Panel1.Controls.Add(this.attachmentsHeaderLabel);
            // 
            // attachmentsDescriptionSplitContainer.Panel2
            // 
            this.attachmentsDescriptionSplitContainer.Panel2.Controls.Add(this.descriptionTopNotesSplitContainer);
            this.attachmentsDescriptionSplitContainer.Size = new System.Drawing.Size(576, 201);
            this.attachmentsDescriptionSplitContainer.SplitterDistance = 47;
            this.attachmentsDescriptionSplitContainer.TabIndex = 10;
            // 
            // toggleHiddenAttachmentsLink
            // 
            this.toggleHiddenAttachmentsLink.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toggleHiddenAttachmentsLink.Location = new System.Drawing.Point(2, 15);
            this.toggleHiddenAttachmentsLink.Name = "toggleHiddenAttachmentsLink";
            this.toggleHiddenAttachmentsLink.Size = new System.Drawing.Size(63, 19);
            this.toggleHiddenAttachmentsLink.TabIndex = 13;
            this.toggleHiddenAttachmentsLink.TabStop = true;
            this.toggleHiddenAttachmentsLink.Text = "Show Hidden";
            this.toggleHiddenAttachmentsLink.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toggleHiddenAttachmentsLink.Visible = false;
            this.toggleHiddenAttachmentsLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.toggleHiddenAttachmentsLink_LinkClicked);
            // 
            // attachmentControl
            // 
            this.attachmentControl.AllowAttachmentSave = true;
            this.attachmentControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.attachmentControl.Location = new System.Drawing.Point(69, -2);
            this.attachmentControl.Name = "attachmentControl";
            this.attachmentControl.ShowHiddenAttachments = false;
            this.attachmentControl.Size = new System.Drawing.Size(505, 50);
            this.attachmentControl.TabIndex = 5;
            // 
            // attachmentsHeaderLabel
            // 
            this.attachmentsHeaderLabel.AutoSize = true;
            this.attachmentsHeaderLabel.Location = new System.Drawing.Point(1, 2);
            this.attachmentsHeaderLabel.Name = "attachmentsHeaderLabel";
            this.attachmentsHeaderLabel.Size = new System.Drawing.Size(66, 13);
            this.attachmentsHeaderLabel.TabIndex = 12;
            this.attachmentsHeaderLabel.Text = "Attachments";
            this.attachmentsHeaderLabel.UseMnemonic = false;
            // 
            // descriptionTopNotesSplitContainer
            // 
            this.descriptionTopNotesSplitContainer.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.descriptionTopNotesSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.descriptionTopNotesSplitContainer.Location = new System.Drawing.Point(0, 0);
            this.descriptionTopNotesSplitContainer.Name = "descriptionTopNotesSplitContainer";
            // 
            // descriptionTopNotesSplitContainer.Panel1
            // 
            this.descriptionTopNotesSplitContainer.Panel1.Controls.Add(this.descriptionBox);
            this.descriptionTopNotesSplitContainer.Panel1.Controls.Add(this.descriptionLabel);
            // 
            // descriptionTopNotesSplitContainer.Panel2
            // 
            this.descriptionTopNotesSplitContainer.Panel2.Controls.Add(this.topNotesLabel);
            this.descriptionTopNotesSplitContainer.Panel2.Controls.Add(this.topNotesBox);
            this.descriptionTopNotesSplitContainer.Size = new System.Drawing.Size(576, 150);
            this.descriptionTopNotesSplitContainer.SplitterDistance = 293;
            this.descriptionTopNotesSplitContainer.TabIndex = 4;
            // 
            // descriptionBox
            // 
            this.descriptionBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.descriptionBox.Location = new System.Drawing.Point(0, 16);
            this.descriptionBox.Multiline = true;
            this.descriptionBox.Name = "descriptionBox";
            this.descriptionBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.descriptionBox.Size = new System.Drawing.Size(290, 132);
            this.descriptionBox.TabIndex = 2;
            // 
            // descriptionLabel
            // 
            this.descriptionLabel.AutoSize = true;
            this.descriptionLabel.Location = new System.Drawing.Point(3, 0);
            this.descriptionLabel.Name = "descriptionLabel";
            this.descriptionLabel.Size = new System.Drawing.Size(60, 13);
            this.descriptionLabel.TabIndex = 9;
            this.descriptionLabel.Text = "Description";
            // 
            // topNotesLabel
            // 
            this.topNotesLabel.AutoSize = true;
            this.topNotesLabel.Location = new System.Drawing.Point(3, 0);
            this.topNotesLabel.Name = "topNotesLabel";
            this.topNotesLabel.Size = new System.Drawing.Size(57, 13);
            this.topNotesLabel.TabIndex = 5;
            this.topNotesLabel.Text = "Top Notes";
            // 
            // topNotesBox
            // 
            this.topNotesBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.topNotesBox.Location = new System.Drawing.Point(-1, 16);
            this.topNotesBox.MaxLength = 1024;
            this.topNotesBox.Multiline = true;
            this.topNotesBox.Name = "topNotesBox";
            this.topNotesBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.topNotesBox.Size = new System.Drawing.Size(276, 132);
            this.topNotesBox.TabIndex = 3;
            // 
            // highlightUpdates
            // 
            this.highlightUpdates.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.highlightUpdates.AutoSize = true;
            this.highlightUpdates.Checked = true;
            this.highlightUpdates.CheckState = System.Windows.Forms.CheckState.Checked;
            this.highlightUpdates.Location = new System.Drawing.Point(118, 4);
            this.highlightUpdates.Name = "highlightUpdates";
            this.highlightUpdates.Size = new System.Drawing.Size(201, 17);
            this.highlightUpdates.TabIndex = 12;
            this.highlightUpdates.Text = "Highlight Updates Since Last Viewed";
            this.tooltip.SetToolTip(this.highlightUpdates, "If selected, notes added since the last time you opened this project on this comp" +
                    "uter will be highlighted.");
            this.highlightUpdates.UseVisualStyleBackColor = true;
            this.highlightUpdates.CheckedChanged += new System.EventHandler(this.highlightUpdates_CheckedChanged);
            // 
            // showUserNotesOnlyBox
            // 
            this.showUserNotesOnlyBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.showUserNotesOnlyBox.AutoSize = true;
            this.showUserNotesOnlyBox.Location = new System.Drawing.Point(325, 4);
            this.showUserNotesOnlyBox.Name = "showUserNotesOnlyBox";
            this.showUserNotesOnlyBox.Size = new System.Drawing.Size(244, 17);
            this.showUserNotesOnlyBox.TabIndex = 12;
            this.showUserNotesOnlyBox.Text = "Hide Previously Viewed Notification Messages";
            this.tooltip.SetToolTip(this.showUserNotesOnlyBox, "If selected, hide most notes that were not added by a user (e.g. updates to the Ga" +
                    "ntt chart, custom field changes, etc.)");
            this.showUserNotesOnlyBox.UseVisualStyleBackColor = true;
            this.showUserNotesOnlyBox.CheckedChanged += new System.EventHandler(this.showUserNotesOnlyBox_CheckedChanged);
            // 
            // notesBox
            // 
            this.notesBox.AllowFlagNotes = false;
            this.notesBox.AllowSelectNoteBoxes = false;
            this.notesBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.notesBox.BackColor = System.Drawing.SystemColors.Window;
            this.notesBox.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.notesBox.ForeColor = System.Drawing.Color.Wheat;
            this.notesBox.Location = new System.Drawing.Point(-2, 21);
            this.notesBox.MaximumNoteCount = 2147483647;
            this.notesBox.Name = "notesBox";
            this.notesBox.Padding = new System.Windows.Forms.Padding(5, 5, 22, 5);
            this.notesBox.Size = new System.Drawing.Size(576, 285);
            this.notesBox.TabIndex = 11;
            this.notesBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.notesBox_KeyPress);
            // 
            // notesLabel
            // 
            this.notesLabel.AutoSize = true;
            this.notesLabel.Location = new System.Drawing.Point(3, 5);
            this.notesLabel.Name = "notesLabel";
            this.notesLabel.Size = new System.Drawing.Size(35, 13);
            this.notesLabel.TabIndex = 10;
            this.notesLabel.Text = "Notes";
            // 
            // dueDatePicker
            // 
            this.dueDatePicker.CustomFormat = "MM/dd/yyyy hh:mm tt";
            this.dueDatePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dueDatePicker.Location = new System.Drawing.Point(2, 44);
            this.dueDatePicker.MaxDate = new System.DateTime(2029, 12, 31, 0, 0, 0, 0);
            this.dueDatePicker.Name = "dueDatePicker";
            this.dueDatePicker.Size = new System.Drawing.Size(147, 20);
            this.dueDatePicker.TabIndex = 23;
            // 
            // dueDateLabel
            // 
            this.dueDateLabel.AutoSize = true;
            this.dueDateLabel.Location = new System.Drawing.Point(-1, 28);
            this.dueDateLabel.Name = "dueDateLabel";
            this.dueDateLabel.Size = new System.Drawing.Size(53, 13);
            this.dueDateLabel.TabIndex = 24;
            this.dueDateLabel.Text = "Due Date";
            // 
            // ProjectControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mainPanel);
            this.Name = "ProjectControl";
            this.Size = new System.Drawing.Size(576, 623);
            this.mainPanel.ResumeLayout(false);
            this.mainPanel.PerformLayout();
            this.statusPanel.ResumeLayout(false);
            this.statusPanel.PerformLayout();
            this.notesDescriptionSplitContainer.Panel1.ResumeLayout(false);
            this.notesDescriptionSplitContainer.Panel2.ResumeLayout(false);
            this.notesDescriptionSplitContainer.Panel2.PerformLayout();
            this.notesDescriptionSplitContainer.ResumeLayout(false);
            this.attachmentsDescriptionSplitContainer.Panel1.ResumeLayout(false);
            this.attachmentsDescriptionSplitContainer.Panel1.PerformLayout();
            this.attachmentsDescriptionSplitContainer.Panel2.ResumeLayout(false);
            this.attachmentsDescriptionSplitContainer.ResumeLayout(false);
            this.descriptionTopNotesSplitContainer.Panel1.ResumeLayout(false);
            this.descriptionTopNotesSplitContainer.Panel1.PerformLayout();
            this.descriptionTopNotesSplitContainer.Panel2.ResumeLayout(false);
            this.descriptionTopNotesSplitContainer.Panel2.PerformLayout();
            this.descriptionTopNotesSplitContainer.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel mainPanel;
        private System.Windows.Forms.Label memoLabel;
        private System.Windows.Forms.TextBox memoBox;
        private System.Windows.Forms.Panel statusPanel;
        private System.Windows.Forms.Label statusLabel;
        private System.Windows.Forms.SplitContainer notesDescriptionSplitContainer;
        private System.Windows.Forms.SplitContainer attachmentsDescriptionSplitContainer;
        private System.Windows.Forms.Label attachmentsHeaderLabel;
        private System.Windows.Forms.TextBox descriptionBox;
        private BriroLin.Projects.NotesBox notesBox;
        private System.Windows.Forms.Label notesLabel;
        private System.Windows.Forms.DateTimePicker dueDatePicker;
        private System.Windows.Forms.Label dueDateLabel;
        private System.Windows.Forms.CheckBox showUserNotesOnlyBox;
        private System.Windows.Forms.TextBox readOnlyDueAtBox;
        private System.Windows.Forms.CheckBox highlightUpdates;
        private System.Windows.Forms.ToolTip tooltip;
        private System.Windows.Forms.SplitContainer descriptionTopNotesSplitContainer;
        private System.Windows.Forms.Label topNotesLabel;
        private System.Windows.Forms.TextBox topNotesBox;
        private System.Windows.Forms.Label descriptionLabel;
        private BriroLin.Projects.AttachmentControl attachmentControl;
        private System.Windows.Forms.LinkLabel toggleHiddenAttachmentsLink;

        /// <summary>
        /// This constant forces all projects to show the same due date max date
        /// (even though projects technically can use arbitrary max dates)
        /// </summary>
        /// <value>December 31 of the year 2029</value>
        public static DateTime MaxDueDate
        {
            get { return DateTime.Parse("12/31/2029", CultureInfo.InvariantCulture); }
        }

        public event KeyPressEventHandler KeyPressedInNotes;
        public event EventHandler PriorityChanged;
        public event EventHandler<AttachmentRequestEventArgs> AttachmentRequested;
        public event EventHandler<AttachmentEventArgs> AttachmentRemoved;
        public event EventHandler<AttachmentVisibilityChangedEventArgs> AttachmentVisibilityChanged;
        public event EventHandler ShowUserNotesOnlyChanged;
        public event EventHandler<Projects.NoteFlagRequestedEventArgs> FlagNoteRequested;

        public bool ShowUserNotesOnly
        {
            get { return showUserNotesOnlyBox.Checked; }
            set { showUserNotesOnlyBox.Checked = value; }
        }

        public bool MemoAndTopNotesEnabled
        {
            get { return !memoBox.ReadOnly; }
            set
            {
                Color memoBackColor = memoBox.BackColor;
                Color memoForeColor = memoBox.ForeColor;
                memoBox.ReadOnly = topNotesBox.ReadOnly = !value;
                memoBox.BackColor = topNotesBox.BackColor = memoBackColor;
                memoBox.ForeColor = topNotesBox.ForeColor = memoForeColor;
                return;
            }
        }

        public bool AllowFlagNotes
        {
            get { return notesBox.AllowFlagNotes; }
            set { notesBox.AllowFlagNotes = value; }
        }

        public string Memo
        {
            get { return memoBox.Text; }
            set { memoBox.Text = value; }
        }

        public string TopNotes
        {
            get { return topNotesBox.Text; }
            set
            {
                if (value.Length > topNotesBox.MaxLength)
                {
                    topNotesBox.MaxLength = value.Length;
                }
                topNotesBox.Text = value;
            }
        }

        public bool AllowAttachmentSave
        {
            get { return attachmentControl.AllowAttachmentSave; }
            set { attachmentControl.AllowAttachmentSave = value; }
        }

        public bool AllowChangeAttachmentVisibility
        {
            get { return attachmentControl.AllowChangeAttachmentVisibility; }
            set { attachmentControl.AllowChangeAttachmentVisibility = value; }
        }

        public string Status
        {
            get { return statusLabel.Text; }
            set { statusLabel.Text = value; }
        }

        private bool isDueDateReadonly = false;
        public bool IsDueDateReadonly
        {
            get { return this.isDueDateReadonly; }
            set
            {
                this.isDueDateReadonly = value;
                this.readOnlyDueAtBox.Visible = value;
                this.dueDatePicker.Visible = !value;
            }
        }
        public DateTime DueDate
        {
            get { return dueDatePicker.Value; }
            set
            {
                // clamp value between min and max due dates
                DateTime date = value;
                if (date < dueDatePicker.MinDate)
                {
                    date = dueDatePicker.MinDate;
                }
                else if (date > dueDatePicker.MaxDate)
                {
                    date = dueDatePicker.MaxDate;
                }
                dueDatePicker.Value = date.AddSeconds(-date.Second);
                this.readOnlyDueAtBox.Text = date.ToString("MM/dd/yyyy hh:mm tt");
            }
        }

        public bool IsDescriptionReadOnly
        {
            get { return descriptionBox.ReadOnly; }
            set
            {
                descriptionBox.ReadOnly = value;
                descriptionBox.BackColor = SystemColors.Window;
            }
        }

        public string Description
        {
            get { return descriptionBox.Text; }
            set { descriptionBox.Text = value; }
        }

        public ProjectControl()
        {
            InitializeComponent();

            dueDatePicker.Value = DateTime.Now.AddDays(1);
            dueDatePicker.MinDate = DateTime.Parse("1/1/1990", CultureInfo.InvariantCulture);
            dueDatePicker.MaxDate = MaxDueDate;
            this.readOnlyDueAtBox.ReadOnly = true;
            this.readOnlyDueAtBox.BackColor = SystemColors.Window;
            this.readOnlyDueAtBox.Visible = false;
            this.readOnlyDueAtBox.TabIndex = this.dueDatePicker.TabIndex;

            this.notesBox.FlagNoteRequested += new EventHandler<Projects.NoteFlagRequestedEventArgs>(notesBox_FlagNoteRequested);
            this.attachmentControl.AttachmentRequested += new EventHandler<AttachmentRequestEventArgs>(attachmentControl_AttachmentRequested);
            this.attachmentControl.AttachmentRemoved += new EventHandler<AttachmentEventArgs>(attachmentControl_AttachmentRemoved);
            this.attachmentControl.AttachmentVisibilityChanged += new EventHandler<AttachmentVisibilityChangedEventArgs>(attachmentControl_AttachmentVisibilityChanged);
        }

        private void attachmentControl_AttachmentVisibilityChanged(object sender, AttachmentVisibilityChangedEventArgs e)
        {
            if (e.IsVisible)
            {
                hiddenAttachmentCount--;
            }
            else
            {
                hiddenAttachmentCount++;
            }
            UpdateToggleHiddenAttachmentsLink();

            if (AttachmentVisibilityChanged != null)
            {
                AttachmentVisibilityChanged(this, e);
            }
        }

        private void attachmentControl_AttachmentRequested(object sender, AttachmentRequestEventArgs e)
        {
            if (AttachmentRequested != null)
            {
                AttachmentRequested(this, e);
            }
        }

        private void attachmentControl_AttachmentRemoved(object sender, AttachmentEventArgs e)
        {
            if (AttachmentRemoved != null)
            {
                AttachmentRemoved(this, e);
            }
        }

        private void SplitterMoved(object sender, SplitterEventArgs e)
        {
            Interface.Config.ProjectWindowNotesDividerLocation = notesDescriptionSplitContainer.SplitterDistance;
            Interface.Config.ProjectWindowDescriptionAndTopNotesDividerLocation = descriptionTopNotesSplitContainer.SplitterDistance;
            Interface.Config.ProjectWindowAttachmentDividerLocation = attachmentsDescriptionSplitContainer.SplitterDistance;
            Interface.Config.Save(Interface.ConfigFile);
        }

        private void notesBox_FlagNoteRequested(object sender, Projects.NoteFlagRequestedEventArgs e)
        {
            if (FlagNoteRequested != null)
            {
                FlagNoteRequested(this, new Projects.NoteFlagRequestedEventArgs(e.Note, e.FlagNumber));
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            this.ActiveControl = notesBox;

            if (Interface.Config != null)
            {
                try
                {
                    if (Interface.Config.ProjectWindowNotesDividerLocation > 0)
                    {
                        int val = Interface.Config.ProjectWindowNotesDividerLocation;
                        val = Math.Max(val, notesDescriptionSplitContainer.Panel1MinSize + 1);
                        val = Math.Min(val, notesDescriptionSplitContainer.Width - notesDescriptionSplitContainer.Panel2MinSize - 1);
                        notesDescriptionSplitContainer.SplitterDistance = val;
                    }
                    if (Interface.Config.ProjectWindowDescriptionAndTopNotesDividerLocation > 0)
                    {
                        int val = Interface.Config.ProjectWindowDescriptionAndTopNotesDividerLocation;
                        val = Math.Max(val, descriptionTopNotesSplitContainer.Panel1MinSize + 1);
                        val = Math.Min(val, descriptionTopNotesSplitContainer.Width - descriptionTopNotesSplitContainer.Panel2MinSize - 1);
                        descriptionTopNotesSplitContainer.SplitterDistance = val;
                    }
                    if (Interface.Config.ProjectWindowAttachmentDividerLocation > 0)
                    {
                        int val = Interface.Config.ProjectWindowAttachmentDividerLocation;
                        val = Math.Max(val, attachmentsDescriptionSplitContainer.Panel1MinSize + 1);
                        val = Math.Min(val, attachmentsDescriptionSplitContainer.Width - attachmentsDescriptionSplitContainer.Panel2MinSize - 1);
                        attachmentsDescriptionSplitContainer.SplitterDistance = val;
                    }
                }
                catch (InvalidOperationException) { }
                attachmentsDescriptionSplitContainer.SplitterMoved += new SplitterEventHandler(SplitterMoved);
                descriptionTopNotesSplitContainer.SplitterMoved += new SplitterEventHandler(SplitterMoved);
                notesDescriptionSplitContainer.SplitterMoved += new SplitterEventHandler(SplitterMoved);
            }
            
        }

        /// <summary>
        /// Searches the notes box for the specified text, highlights
        /// occurences, and scrolls down to first occurence of search text.
        /// </summary>
        /// <param name="text">The desired text.</param>
        /// <param name="caseSensitive">if set to <c>true</c> [case sensitive].</param>
        /// <returns>
        ///   <c>true</c> if we've found atleast one occurence of the
        /// desired text; otherwise, <c>false</c>.
        /// </returns>
        public bool SearchAndSelectInNotes(string text, bool caseSensitive)
        {
            return notesBox.SearchAndSelect(text, caseSensitive);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);

            statusLabel.MaximumSize = new Size(statusPanel.Width - 27, 10000);
        }

        public void GetCurrentlyViewedNote(out int noteIndex, out int pixelsFromTopOfNote)
        {
            notesBox.GetCurrentlyViewedNote(out noteIndex, out pixelsFromTopOfNote);
        }

        public void SetCurrentlyViewedNote(int noteIndex, int pixelsFromTopOfNote)
        {
            notesBox.SetCurrentlyViewedNote(noteIndex, pixelsFromTopOfNote);
        }

        public void SetNotes(Note[] notes)
        {
            if (notes != null)
            {
                notesBox.SetNotes(notes);
            }
        }

        private void notesBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (KeyPressedInNotes != null)
            {
                KeyPressedInNotes(this, e);
            }
        }

        private void priorityBox_ValueChanged(object sender, EventArgs e)
        {
            if (PriorityChanged != null)
            {
                PriorityChanged(this, null);
            }
        }

        private void showUserNotesOnlyBox_CheckedChanged(object sender, EventArgs e)
        {
            if (ShowUserNotesOnlyChanged != null)
            {
                ShowUserNotesOnlyChanged(this, null);
            }
        }

        private void highlightUpdates_CheckedChanged(object sender, EventArgs e)
        {
            notesBox.DoThrob = this.highlightUpdates.Checked;
        }

        internal void ClearAttachments()
        {
            attachmentControl.ClearAttachments();
            toggleHiddenAttachmentsLink.Visible = false;
            hiddenAttachmentCount = 0;
        }

        private int hiddenAttachmentCount = 0;

        private void UpdateToggleHiddenAttachmentsLink()
        {
            if (hiddenAttachmentCount == 0)
            {
                toggleHiddenAttachmentsLink.Visible = false;
                return;
            }

            if (attachmentControl.ShowHiddenAttachments)
            {
                toggleHiddenAttachmentsLink.Text = "Re-hide";
            }
            else
            {
                toggleHiddenAttachmentsLink.Text = "+" + hiddenAttachmentCount + " hidden";
            }
            toggleHiddenAttachmentsLink.Visible = true;
        }

        internal void AddAttachment(MiddleManagerWrapper.AttachmentWrapper attachment, bool allowRemove, bool isHidden)
        {
            attachmentControl.AddAttachment(attachment, allowRemove, isHidden);

            if (isHidden)
            {
                hiddenAttachmentCount++;
                UpdateToggleHiddenAttachmentsLink();
            }
        }

        private void toggleHiddenAttachmentsLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            attachmentControl.ShowHiddenAttachments = !attachmentControl.ShowHiddenAttachments;
            UpdateToggleHiddenAttachmentsLink();
        }

    }
}
