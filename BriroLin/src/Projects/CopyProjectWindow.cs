/*
 * A dialog of six check boxes, all ticked at start, whose state Options reads as one
 * CopyProjectOptions. Copy and Cancel close it with OK or Cancel as its result.
 */
using System;
using System.Windows.Forms;

namespace BriroLin.Projects
{
    /// <summary>
    /// Chooses the parts of a project that go into its copy.
    /// </summary>
    public class CopyProjectWindow : Form
    {
        public CopyProjectWindow()
        {
            InitializeComponent();
            Icon = GlobalIcons.WindowIcon;
        }

        public CopyProjectOptions Options
        {
            get
            {
                // The arguments follow the box order on the form. clearChecklistBox is read as
                // ticked even while it is disabled.
                return new CopyProjectOptions(notesBox.Checked, checklistBox.Checked, clearChecklistBox.Checked,
                    ganttChartBox.Checked, fieldValuesBox.Checked, usersAndRolesBox.Checked);
            }
        }

        private void checklistBox_CheckedChanged(object sender, EventArgs e)
        {
            // Clearing ticks only applies to a copied checklist, so this box is greyed out while
            // Checklist is unticked.
            clearChecklistBox.Enabled = checklistBox.Checked;
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.notesBox = new System.Windows.Forms.CheckBox();
            this.checklistBox = new System.Windows.Forms.CheckBox();
            this.clearChecklistBox = new System.Windows.Forms.CheckBox();
            this.ganttChartBox = new System.Windows.Forms.CheckBox();
            this.fieldValuesBox = new System.Windows.Forms.CheckBox();
            this.usersAndRolesBox = new System.Windows.Forms.CheckBox();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // notesBox
            // 
            this.notesBox.AutoSize = true;
            this.notesBox.Checked = true;
            this.notesBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.notesBox.Location = new System.Drawing.Point(12, 12);
            this.notesBox.Name = "notesBox";
            this.notesBox.TabIndex = 0;
            this.notesBox.Text = "Notes and project history";
            // 
            // checklistBox
            // 
            this.checklistBox.AutoSize = true;
            this.checklistBox.Checked = true;
            this.checklistBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checklistBox.Location = new System.Drawing.Point(12, 36);
            this.checklistBox.Name = "checklistBox";
            this.checklistBox.TabIndex = 1;
            this.checklistBox.Text = "Checklist";
            // 
            // clearChecklistBox
            // 
            this.clearChecklistBox.AutoSize = true;
            this.clearChecklistBox.Checked = true;
            this.clearChecklistBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.clearChecklistBox.Location = new System.Drawing.Point(32, 60);
            this.clearChecklistBox.Name = "clearChecklistBox";
            this.clearChecklistBox.TabIndex = 2;
            this.clearChecklistBox.Text = "Clear the checklist's ticks";
            // 
            // ganttChartBox
            // 
            this.ganttChartBox.AutoSize = true;
            this.ganttChartBox.Checked = true;
            this.ganttChartBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ganttChartBox.Location = new System.Drawing.Point(12, 84);
            this.ganttChartBox.Name = "ganttChartBox";
            this.ganttChartBox.TabIndex = 3;
            this.ganttChartBox.Text = "Gantt chart";
            // 
            // fieldValuesBox
            // 
            this.fieldValuesBox.AutoSize = true;
            this.fieldValuesBox.Checked = true;
            this.fieldValuesBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.fieldValuesBox.Location = new System.Drawing.Point(12, 108);
            this.fieldValuesBox.Name = "fieldValuesBox";
            this.fieldValuesBox.TabIndex = 4;
            this.fieldValuesBox.Text = "Custom field values";
            // 
            // usersAndRolesBox
            // 
            this.usersAndRolesBox.AutoSize = true;
            this.usersAndRolesBox.Checked = true;
            this.usersAndRolesBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.usersAndRolesBox.Location = new System.Drawing.Point(12, 132);
            this.usersAndRolesBox.Name = "usersAndRolesBox";
            this.usersAndRolesBox.TabIndex = 5;
            this.usersAndRolesBox.Text = "Users and roles";
            this.checklistBox.CheckedChanged += new System.EventHandler(this.checklistBox_CheckedChanged);
            // 
            // okButton
            // 
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(116, 164);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 6;
            this.okButton.Text = "Copy";
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(197, 164);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 7;
            this.cancelButton.Text = "Cancel";
            // 
            // CopyProjectWindow
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(284, 199);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.usersAndRolesBox);
            this.Controls.Add(this.fieldValuesBox);
            this.Controls.Add(this.ganttChartBox);
            this.Controls.Add(this.clearChecklistBox);
            this.Controls.Add(this.checklistBox);
            this.Controls.Add(this.notesBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "CopyProjectWindow";
            this.Text = "Copy Project";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.CheckBox notesBox;
        private System.Windows.Forms.CheckBox checklistBox;
        private System.Windows.Forms.CheckBox clearChecklistBox;
        private System.Windows.Forms.CheckBox ganttChartBox;
        private System.Windows.Forms.CheckBox fieldValuesBox;
        private System.Windows.Forms.CheckBox usersAndRolesBox;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
    }
}
