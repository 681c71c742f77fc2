/*
 * Lists the sheets of a workbook and lets the user pick one or name a new sheet. Set ExcelFileName
 * before showing the window to fill the list; on OK the caller reads AddWorksheet and
 * ExcelSheetName.
 */
using System;
using System.Windows.Forms;

namespace BriroLin.Reports
{
    /// <summary>
    /// Picks a sheet of an existing workbook to write into, or names a new sheet to add to it.
    /// </summary>
    public class PickSheetWindow : Form
    {
        public PickSheetWindow()
        {
            InitializeComponent();
            Icon = GlobalIcons.WindowIcon;
        }

        /// <summary>
        /// Lists the workbook's sheets.
        /// </summary>
        public string ExcelFileName
        {
            set
            {
                sheetsBox.Items.Clear();
                // Excel is started only for this read and closed again; if it fails to start or
                // the file does not open, the list stays empty and only a new sheet can get past
                // OK.
                Excel excel = new Excel();
                if (excel.StartExcel())
                {
                    if (excel.OpenFile(value))
                        sheetsBox.Items.AddRange(excel.GetWorksheetNames());
                    excel.Close();
                }
                if (sheetsBox.Items.Count > 0)
                    sheetsBox.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Whether the sheet is a new one to add.
        /// </summary>
        public bool AddWorksheet
        {
            get { return newSheetOption.Checked; }
        }

        public string ExcelSheetName
        {
            // Null when the existing-sheet option is checked but nothing is selected.
            get { return newSheetOption.Checked ? newSheetBox.Text.Trim() : (string)sheetsBox.SelectedItem; }
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            // The new name is compared exactly, after trimming, with the listed names: with a
            // sheet "Data", the name "Data " is refused but "data" passes.
            if (string.IsNullOrEmpty(ExcelSheetName) || (newSheetOption.Checked && sheetsBox.Items.Contains(ExcelSheetName)))
            {
                MessageBox.Show(this, "Please pick a sheet, or name a new sheet the workbook does not have yet.", "Pick a sheet", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            DialogResult = DialogResult.OK;
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.existingSheetOption = new System.Windows.Forms.RadioButton();
            this.sheetsBox = new System.Windows.Forms.ListBox();
            this.newSheetOption = new System.Windows.Forms.RadioButton();
            this.newSheetBox = new System.Windows.Forms.TextBox();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // existingSheetOption
            // 
            this.existingSheetOption.AutoSize = true;
            this.existingSheetOption.Checked = true;
            this.existingSheetOption.Location = new System.Drawing.Point(12, 12);
            this.existingSheetOption.Name = "existingSheetOption";
            this.existingSheetOption.TabIndex = 0;
            this.existingSheetOption.TabStop = true;
            this.existingSheetOption.Text = "Write into this sheet:";
            // 
            // sheetsBox
            // 
            this.sheetsBox.Location = new System.Drawing.Point(30, 36);
            this.sheetsBox.Name = "sheetsBox";
            this.sheetsBox.Size = new System.Drawing.Size(242, 108);
            this.sheetsBox.TabIndex = 1;
            // 
            // newSheetOption
            // 
            this.newSheetOption.AutoSize = true;
            this.newSheetOption.Location = new System.Drawing.Point(12, 154);
            this.newSheetOption.Name = "newSheetOption";
            this.newSheetOption.TabIndex = 2;
            this.newSheetOption.Text = "Add a new sheet:";
            // 
            // newSheetBox
            // 
            this.newSheetBox.Location = new System.Drawing.Point(30, 178);
            this.newSheetBox.Name = "newSheetBox";
            this.newSheetBox.Size = new System.Drawing.Size(242, 20);
            this.newSheetBox.TabIndex = 3;
            // 
            // okButton
            // 
            this.okButton.Location = new System.Drawing.Point(116, 212);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 4;
            this.okButton.Text = "OK";
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(197, 212);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 5;
            this.cancelButton.Text = "Cancel";
            // 
            // PickSheetWindow
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(284, 247);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.newSheetBox);
            this.Controls.Add(this.newSheetOption);
            this.Controls.Add(this.sheetsBox);
            this.Controls.Add(this.existingSheetOption);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "PickSheetWindow";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Pick a Sheet";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.RadioButton existingSheetOption;
        private System.Windows.Forms.ListBox sheetsBox;
        private System.Windows.Forms.RadioButton newSheetOption;
        private System.Windows.Forms.TextBox newSheetBox;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
    }
}
