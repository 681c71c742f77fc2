/*
 * A modal dialog that lists project titles and asks whether to reopen them. The caller fills it
 * with SetProjectTitles and reads DialogResult after it closes: Yes comes from the Yes button or
 * Enter, and No comes from the No button or Escape.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BriroLin
{
    /// <summary>
    /// This dialog asks the user if they would like to reopen projects that were
    /// open when we saw them last.
    /// </summary>
    public class ProjectsOpenOnLastExitWindow : Form
    {
        private IContainer components;
        private ListView list;
        private Label questionLabel;
        private Button reopenButton;
        private Button dontReopenButton;
        private ColumnHeader titleHeader;

        public ProjectsOpenOnLastExitWindow()
        {
            InitializeComponent();

            Icon = GlobalIcons.WindowIcon;
        }

        private void dontReopenButton_Click(object sender, EventArgs e)
        {
            // The designer also gives this button DialogResult.Cancel, but this handler runs after
            // the button applies it, so both Escape and a click yield No.
            DialogResult = DialogResult.No;
            this.Close();
        }

        private void reopenButton_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Yes;
            this.Close();
        }

        /// <summary>
        /// Update the view to reflect the list of project titles.
        /// </summary>
        public void SetProjectTitles(string[] projectTitles)
        {
            // Clearing first makes each call replace the shown titles rather than append to them;
            // a null array throws at Length.
            list.Items.Clear();
            for (int i = 0; i < projectTitles.Length; i++)
            {
                ListViewItem item = new ListViewItem(projectTitles[i]);
                list.Items.Add(item);
            }
            // Fits the single column to the longest title after every item has been added.
            list.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.list = new ListView();
            this.titleHeader = new ColumnHeader();
            this.questionLabel = new Label();
            this.reopenButton = new Button();
            this.dontReopenButton = new Button();
            this.SuspendLayout();
            // 
            // list
            // 
            this.list.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.list.Columns.AddRange(new ColumnHeader[] { this.titleHeader });
            this.list.FullRowSelect = true;
            this.list.HeaderStyle = ColumnHeaderStyle.None;
            this.list.Location = new Point(12, 12);
            this.list.Name = "list";
            this.list.Size = new Size(477, 222);
            this.list.TabIndex = 0;
            this.list.UseCompatibleStateImageBehavior = false;
            this.list.View = View.Details;
            // 
            // titleHeader
            // 
            this.titleHeader.Width = 439;
            // 
            // questionLabel
            // 
            this.questionLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.questionLabel.AutoSize = true;
            this.questionLabel.Location = new Point(12, 237);
            this.questionLabel.Name = "questionLabel";
            this.questionLabel.Size = new Size(435, 13);
            this.questionLabel.TabIndex = 1;
            this.questionLabel.Text = "These projects were open when BriroLin quit.  Do you want to open them now?";
            // 
            // reopenButton
            // 
            this.reopenButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.reopenButton.Location = new Point(290, 253);
            this.reopenButton.Name = "reopenButton";
            this.reopenButton.Size = new Size(95, 23);
            this.reopenButton.TabIndex = 2;
            this.reopenButton.Text = "Yes";
            this.reopenButton.UseVisualStyleBackColor = true;
            this.reopenButton.Click += new EventHandler(this.reopenButton_Click);
            // 
            // dontReopenButton
            // 
            this.dontReopenButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.dontReopenButton.DialogResult = DialogResult.Cancel;
            this.dontReopenButton.Location = new Point(391, 253);
            this.dontReopenButton.Name = "dontReopenButton";
            this.dontReopenButton.Size = new Size(98, 23);
            this.dontReopenButton.TabIndex = 3;
            this.dontReopenButton.Text = "No";
            this.dontReopenButton.UseVisualStyleBackColor = true;
            this.dontReopenButton.Click += new EventHandler(this.dontReopenButton_Click);
            // 
            // ProjectsOpenOnLastExitWindow
            // 
            this.AcceptButton = this.reopenButton;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.dontReopenButton;
            this.ClientSize = new Size(501, 288);
            this.Controls.Add(this.dontReopenButton);
            this.Controls.Add(this.reopenButton);
            this.Controls.Add(this.questionLabel);
            this.Controls.Add(this.list);
            this.Name = "ProjectsOpenOnLastExitWindow";
            this.Text = "Projects you had open when we saw you last";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
