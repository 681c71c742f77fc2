/*
 * A dialog with one checkbox for each value of the column enumeration except None, in the
 * enumeration's order. The columns list maps each list-box index to its column, so ticked indices
 * are turned back into columns by position. SetSelectedColumns sets the ticks, GetSelectedColumns
 * reads them back, and SetCustomFieldNames relabels the items while keeping the current ticks.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using MiddleManagerWrapper;

namespace BriroLin
{
    /// <summary>
    /// Ticks the project columns a list shows, in the columns' own order.
    /// </summary>
    public class ChooseColumnsWindow : Form
    {
        /// <summary>
        /// Index i here is item i in columnsBox; every method relies on this to turn indices into
        /// columns.
        /// </summary>
        private List<ReportDefWrapper.Column> columns = new List<ReportDefWrapper.Column>();

        public ChooseColumnsWindow()
        {
            InitializeComponent();
            Icon = GlobalIcons.WindowIcon;
            foreach (ReportDefWrapper.Column column in Enum.GetValues(typeof(ReportDefWrapper.Column)))
            {
                if (column != ReportDefWrapper.Column.None)
                    columns.Add(column);
            }
            // Builds the first labels; nothing is ticked yet, so every box starts unticked.
            SetCustomFieldNames(null);
        }

        /// <summary>
        /// The names of the custom-field columns by field number; null for numbered names.
        /// </summary>
        public void SetCustomFieldNames(string[] nameByFieldId)
        {
            // The ticks are read before Clear, which drops them, and each rebuilt item is ticked
            // again if its column was ticked.
            List<ReportDefWrapper.Column> selected = new List<ReportDefWrapper.Column>(GetSelectedColumns());
            columnsBox.Items.Clear();
            foreach (ReportDefWrapper.Column column in columns)
                columnsBox.Items.Add(ProjectList.GetColumnName(column, nameByFieldId), selected.Contains(column));
        }

        public void SetSelectedColumns(ReportDefWrapper.Column[] selected)
        {
            // A column missing from selected is unticked, so this replaces the ticks rather than
            // adding to them.
            for (int i = 0; i < columns.Count; i++)
                columnsBox.SetItemChecked(i, Array.IndexOf(selected, columns[i]) >= 0);
        }

        public ReportDefWrapper.Column[] GetSelectedColumns()
        {
            List<ReportDefWrapper.Column> selected = new List<ReportDefWrapper.Column>();
            foreach (int index in columnsBox.CheckedIndices)
                selected.Add(columns[index]);
            return selected.ToArray();
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.columnsBox = new System.Windows.Forms.CheckedListBox();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // columnsBox
            // 
            this.columnsBox.CheckOnClick = true;
            this.columnsBox.Location = new System.Drawing.Point(12, 12);
            this.columnsBox.Name = "columnsBox";
            this.columnsBox.Size = new System.Drawing.Size(260, 334);
            this.columnsBox.TabIndex = 0;
            // 
            // okButton
            // 
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(116, 355);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 1;
            this.okButton.Text = "OK";
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(197, 355);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 2;
            this.cancelButton.Text = "Cancel";
            // 
            // ChooseColumnsWindow
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(284, 390);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.columnsBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "ChooseColumnsWindow";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Choose Columns";
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.CheckedListBox columnsBox;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
    }
}
