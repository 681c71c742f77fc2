/*
 * Saves an attachable resource through the manager, either as a new entry or as an edit of one
 * given by SetResource. Manager must be set first, because it fills the group list that
 * SetResource and saving select from. SetResource then stores the resource id and locks the group.
 * Saving checks the entries, passes the id to the manager, and closes the window with OK only when
 * the manager returns without a caught error. Without SetResource, the id passed is null.
 */
using System;
using System.Windows.Forms;
using MiddleManagerWrapper;

namespace BriroLin.Gantt
{
    /// <summary>
    /// Creates a resource of one of the user's groups, or edits the one given: its name, comment
    /// and whether it can be attached now.
    /// </summary>
    public class EditResourceWindow : Form
    {
        private ManagerWrapper manager;
        /// <summary>
        /// Null until SetResource supplies an id. A save replaces it with the id the manager
        /// returns.
        /// </summary>
        private string resourceId = null;

        public EditResourceWindow()
        {
            InitializeComponent();
            Icon = GlobalIcons.WindowIcon;
        }

        public ManagerWrapper Manager
        {
            get { return manager; }
            set
            {
                manager = value;
                // Setting the manager again refills the list instead of adding to it.
                groupBox.Items.Clear();
                for (int i = 0; i < manager.GroupCount; i++)
                    groupBox.Items.Add(manager.GetGroupName(i));
                groupBox.SelectedItem = manager.PrimaryGroup;
            }
        }

        /// <summary>
        /// Edits this resource instead of creating one.
        /// </summary>
        public void SetResource(AttachableResourceWrapper resource)
        {
            resourceId = resource.Id;
            groupBox.SelectedItem = resource.Group;
            // Once a resource is being edited its group is fixed, and only the name, comment and
            // attachable state can change.
            groupBox.Enabled = false;
            nameBox.Text = resource.Name;
            commentBox.Text = resource.Comment;
            attachableBox.Checked = resource.IsAttachable;
        }

        public string ResourceName
        {
            get { return nameBox.Text.Trim(); }
        }

        private void saveButton_Click(object sender, EventArgs e)
        {
            // The check uses the trimmed name, so "   " counts as empty and "a/b" is refused. A
            // null SelectedItem means no group was chosen.
            if (ResourceName.Length == 0 || ResourceName.Contains("/") || groupBox.SelectedItem == null)
            {
                MessageBox.Show(this, "Please choose a group and give the resource a name without \"/\".", "Resource", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            try
            {
                // Setting DialogResult closes a modal window. After a caught failure the window
                // stays open with the entries kept, so the user can try again or cancel. Any other
                // exception passes on to the caller.
                resourceId = manager.SaveAttachableResource((string)groupBox.SelectedItem, resourceId, ResourceName, commentBox.Text, attachableBox.Checked);
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex) when (ex is UnauthorizedAccessException || ex is MCommunicationException)
            {
                MessageBox.Show(this, ex.Message, "Could not save the resource", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.groupLabel = new System.Windows.Forms.Label();
            this.groupBox = new System.Windows.Forms.ComboBox();
            this.nameLabel = new System.Windows.Forms.Label();
            this.nameBox = new System.Windows.Forms.TextBox();
            this.commentLabel = new System.Windows.Forms.Label();
            this.commentBox = new System.Windows.Forms.TextBox();
            this.attachableBox = new System.Windows.Forms.CheckBox();
            this.saveButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // groupLabel
            // 
            this.groupLabel.Location = new System.Drawing.Point(12, 15);
            this.groupLabel.Name = "groupLabel";
            this.groupLabel.Size = new System.Drawing.Size(70, 18);
            this.groupLabel.Text = "Group:";
            // 
            // groupBox
            // 
            this.groupBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.groupBox.Location = new System.Drawing.Point(88, 12);
            this.groupBox.Name = "groupBox";
            this.groupBox.Size = new System.Drawing.Size(220, 21);
            this.groupBox.TabIndex = 0;
            // 
            // nameLabel
            // 
            this.nameLabel.Location = new System.Drawing.Point(12, 42);
            this.nameLabel.Name = "nameLabel";
            this.nameLabel.Size = new System.Drawing.Size(70, 18);
            this.nameLabel.Text = "Name:";
            // 
            // nameBox
            // 
            this.nameBox.Location = new System.Drawing.Point(88, 39);
            this.nameBox.Name = "nameBox";
            this.nameBox.Size = new System.Drawing.Size(220, 20);
            this.nameBox.TabIndex = 1;
            // 
            // commentLabel
            // 
            this.commentLabel.Location = new System.Drawing.Point(12, 68);
            this.commentLabel.Name = "commentLabel";
            this.commentLabel.Size = new System.Drawing.Size(70, 18);
            this.commentLabel.Text = "Comment:";
            // 
            // commentBox
            // 
            this.commentBox.Location = new System.Drawing.Point(88, 65);
            this.commentBox.Name = "commentBox";
            this.commentBox.Size = new System.Drawing.Size(220, 20);
            this.commentBox.TabIndex = 2;
            // 
            // attachableBox
            // 
            this.attachableBox.AutoSize = true;
            this.attachableBox.Checked = true;
            this.attachableBox.Location = new System.Drawing.Point(88, 91);
            this.attachableBox.Name = "attachableBox";
            this.attachableBox.TabIndex = 3;
            this.attachableBox.Text = "Active (can be attached)";
            // 
            // saveButton
            // 
            this.saveButton.Location = new System.Drawing.Point(152, 120);
            this.saveButton.Name = "saveButton";
            this.saveButton.Size = new System.Drawing.Size(75, 23);
            this.saveButton.TabIndex = 4;
            this.saveButton.Text = "Save";
            this.saveButton.Click += new System.EventHandler(this.saveButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(233, 120);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 5;
            this.cancelButton.Text = "Cancel";
            // 
            // EditResourceWindow
            // 
            this.AcceptButton = this.saveButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(320, 155);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.saveButton);
            this.Controls.Add(this.attachableBox);
            this.Controls.Add(this.commentBox);
            this.Controls.Add(this.commentLabel);
            this.Controls.Add(this.nameBox);
            this.Controls.Add(this.nameLabel);
            this.Controls.Add(this.groupBox);
            this.Controls.Add(this.groupLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "EditResourceWindow";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Resource";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label groupLabel;
        private System.Windows.Forms.ComboBox groupBox;
        private System.Windows.Forms.Label nameLabel;
        private System.Windows.Forms.TextBox nameBox;
        private System.Windows.Forms.Label commentLabel;
        private System.Windows.Forms.TextBox commentBox;
        private System.Windows.Forms.CheckBox attachableBox;
        private System.Windows.Forms.Button saveButton;
        private System.Windows.Forms.Button cancelButton;
    }
}
