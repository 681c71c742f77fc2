/*
 * Dialog that builds a new project and sends it to the server. Setting Manager fills the
 * project-type list from each group's definitions, with a leading "(none)" entry, and keeps two
 * parallel lists behind it. Because of this, Manager must be set before the dialog is used. The
 * Create button checks the title and maps the chosen entry back to a definition and its group. It
 * then gathers users and roles from the recipients control and asks the manager to create the
 * project. Only a successful creation closes the dialog with OK. Loaded definitions are disposed
 * with the form.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using MiddleManagerWrapper;

namespace BriroLin
{
    /// <summary>
    /// Creates a project: title, description, due date, project type and recipients with roles.
    /// </summary>
    public class NewProjectWindow : Form
    {
        private ManagerWrapper manager;
        /// <summary>
        /// Kept parallel to definitionGroups: index i in both matches combo item i + 1, because
        /// item 0 is "(none)".
        /// </summary>
        private List<ProjectDefinitionWrapper> definitions = new List<ProjectDefinitionWrapper>();
        private List<string> definitionGroups = new List<string>();
        private ProjectWrapper createdProject = null;

        public NewProjectWindow()
        {
            InitializeComponent();
            Icon = GlobalIcons.WindowIcon;
            // Starts the due date one week out, for example today plus 7 days.
            dueDatePicker.Value = DateTime.Today.AddDays(7);
        }

        public ManagerWrapper Manager
        {
            get { return manager; }
            set
            {
                manager = value;
                // The recipients control gets the same manager so it can offer users from it.
                recipients.Manager = value;
                projectTypeBox.Items.Clear();
                projectTypeBox.Items.Add("(none)");
                for (int i = 0; i < manager.GroupCount; i++)
                {
                    // Each definition is added to all three lists in one step, so the indices stay
                    // aligned.
                    foreach (ProjectDefinitionWrapper definition in manager.LoadProjectDefinitions(manager.GetGroupName(i)))
                    {
                        definitions.Add(definition);
                        definitionGroups.Add(manager.GetGroupName(i));
                        projectTypeBox.Items.Add(definition.Name + " (" + manager.GetGroupName(i) + ")");
                    }
                }
                // Selects "(none)", which is always added, so SelectedIndex is not -1 when Create
                // runs.
                projectTypeBox.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// The project the new one is a child of; null for none.
        /// </summary>
        public string ParentProjectID { get; set; }

        /// <summary>
        /// The project made on OK; the caller disposes it.
        /// </summary>
        public ProjectWrapper CreatedProject
        {
            get { return createdProject; }
        }

        private void createButton_Click(object sender, EventArgs e)
        {
            if (titleBox.Text.Trim().Length == 0)
            {
                MessageBox.Show(this, "Please give the project a title.", "New Project", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            string projectType = null, projectTypeGroup = null;
            // Index 0 leaves both type values null. Index 3, for example, reads definitions[2] and
            // definitionGroups[2].
            if (projectTypeBox.SelectedIndex > 0)
            {
                projectType = definitions[projectTypeBox.SelectedIndex - 1].Name;
                projectTypeGroup = definitionGroups[projectTypeBox.SelectedIndex - 1];
            }
            string[] users;
            UserRoleWrapper[] roles;
            recipients.GetUsers(out users, out roles);
            try
            {
                // The title is sent trimmed and the description as typed. Only the date part of
                // the picker is used, so the time of day is dropped.
                createdProject = manager.CreateProject(titleBox.Text.Trim(), descriptionBox.Text, dueDatePicker.Value.Date, projectType, projectTypeGroup,
                    ParentProjectID, users, roles);
                // Setting DialogResult closes the modal dialog. On a communication error it stays
                // open and the user can try again.
                DialogResult = DialogResult.OK;
            }
            catch (MCommunicationException ex)
            {
                MessageBox.Show(this, "The project could not be sent to the server.  The error was:\n\n" + ex.Message, "New Project", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // The roles from GetUsers are disposed here whether creation succeeds or fails.
                foreach (UserRoleWrapper role in roles)
                    role.Dispose();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The definitions were loaded in the Manager setter and are owned by this form, so
                // they are released with it.
                foreach (ProjectDefinitionWrapper definition in definitions)
                    definition.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.titleLabel = new System.Windows.Forms.Label();
            this.titleBox = new System.Windows.Forms.TextBox();
            this.descriptionLabel = new System.Windows.Forms.Label();
            this.descriptionBox = new System.Windows.Forms.TextBox();
            this.dueDateLabel = new System.Windows.Forms.Label();
            this.dueDatePicker = new System.Windows.Forms.DateTimePicker();
            this.projectTypeLabel = new System.Windows.Forms.Label();
            this.projectTypeBox = new System.Windows.Forms.ComboBox();
            this.recipientsLabel = new System.Windows.Forms.Label();
            this.recipients = new BriroLin.SelectedRecipients();
            this.createButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // titleLabel
            // 
            this.titleLabel.Location = new System.Drawing.Point(12, 15);
            this.titleLabel.Name = "titleLabel";
            this.titleLabel.Size = new System.Drawing.Size(90, 18);
            this.titleLabel.Text = "Title:";
            // 
            // titleBox
            // 
            this.titleBox.Location = new System.Drawing.Point(108, 12);
            this.titleBox.Name = "titleBox";
            this.titleBox.Size = new System.Drawing.Size(424, 20);
            this.titleBox.TabIndex = 0;
            // 
            // descriptionLabel
            // 
            this.descriptionLabel.Location = new System.Drawing.Point(12, 41);
            this.descriptionLabel.Name = "descriptionLabel";
            this.descriptionLabel.Size = new System.Drawing.Size(90, 18);
            this.descriptionLabel.Text = "Description:";
            // 
            // descriptionBox
            // 
            this.descriptionBox.Location = new System.Drawing.Point(108, 38);
            this.descriptionBox.Multiline = true;
            this.descriptionBox.Name = "descriptionBox";
            this.descriptionBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.descriptionBox.Size = new System.Drawing.Size(424, 120);
            this.descriptionBox.TabIndex = 1;
            // 
            // dueDateLabel
            // 
            this.dueDateLabel.Location = new System.Drawing.Point(12, 170);
            this.dueDateLabel.Name = "dueDateLabel";
            this.dueDateLabel.Size = new System.Drawing.Size(90, 18);
            this.dueDateLabel.Text = "Due date:";
            // 
            // dueDatePicker
            // 
            this.dueDatePicker.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dueDatePicker.Location = new System.Drawing.Point(108, 166);
            this.dueDatePicker.Name = "dueDatePicker";
            this.dueDatePicker.Size = new System.Drawing.Size(120, 20);
            this.dueDatePicker.TabIndex = 2;
            // 
            // projectTypeLabel
            // 
            this.projectTypeLabel.Location = new System.Drawing.Point(12, 197);
            this.projectTypeLabel.Name = "projectTypeLabel";
            this.projectTypeLabel.Size = new System.Drawing.Size(90, 18);
            this.projectTypeLabel.Text = "Project type:";
            // 
            // projectTypeBox
            // 
            this.projectTypeBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.projectTypeBox.Location = new System.Drawing.Point(108, 194);
            this.projectTypeBox.Name = "projectTypeBox";
            this.projectTypeBox.Size = new System.Drawing.Size(200, 21);
            this.projectTypeBox.TabIndex = 3;
            // 
            // recipientsLabel
            // 
            this.recipientsLabel.Location = new System.Drawing.Point(12, 226);
            this.recipientsLabel.Name = "recipientsLabel";
            this.recipientsLabel.Size = new System.Drawing.Size(90, 18);
            this.recipientsLabel.Text = "Recipients:";
            // 
            // recipients
            // 
            this.recipients.Location = new System.Drawing.Point(108, 222);
            this.recipients.Name = "recipients";
            this.recipients.Size = new System.Drawing.Size(424, 22);
            this.recipients.TabIndex = 4;
            // 
            // createButton
            // 
            this.createButton.Location = new System.Drawing.Point(376, 258);
            this.createButton.Name = "createButton";
            this.createButton.Size = new System.Drawing.Size(75, 23);
            this.createButton.TabIndex = 5;
            this.createButton.Text = "Create";
            this.createButton.Click += new System.EventHandler(this.createButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(457, 258);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 6;
            this.cancelButton.Text = "Cancel";
            // 
            // NewProjectWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(544, 293);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.createButton);
            this.Controls.Add(this.recipients);
            this.Controls.Add(this.recipientsLabel);
            this.Controls.Add(this.projectTypeBox);
            this.Controls.Add(this.projectTypeLabel);
            this.Controls.Add(this.dueDatePicker);
            this.Controls.Add(this.dueDateLabel);
            this.Controls.Add(this.descriptionBox);
            this.Controls.Add(this.descriptionLabel);
            this.Controls.Add(this.titleBox);
            this.Controls.Add(this.titleLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "NewProjectWindow";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "New Project";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label titleLabel;
        private System.Windows.Forms.TextBox titleBox;
        private System.Windows.Forms.Label descriptionLabel;
        private System.Windows.Forms.TextBox descriptionBox;
        private System.Windows.Forms.Label dueDateLabel;
        private System.Windows.Forms.DateTimePicker dueDatePicker;
        private System.Windows.Forms.Label projectTypeLabel;
        private System.Windows.Forms.ComboBox projectTypeBox;
        private System.Windows.Forms.Label recipientsLabel;
        private BriroLin.SelectedRecipients recipients;
        private System.Windows.Forms.Button createButton;
        private System.Windows.Forms.Button cancelButton;
    }
}
