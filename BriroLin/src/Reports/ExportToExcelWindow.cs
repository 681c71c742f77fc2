/*
 * A dialog that asks whether to export to a new Excel file or to an existing one, and whether to
 * include the extra data needed to re-import custom fields. For an existing file, Continue opens a
 * file picker and then a sheet picker, and the results are copied into read-only properties. The
 * dialog closes with OK only after every step has succeeded. Cancelling the file picker or the
 * sheet picker leaves the dialog open.
 */
using System;
using System.Windows.Forms;

namespace BriroLin.Reports
{
	public class ExportToExcelWindow : Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.RadioButton newFileOption;
		private System.Windows.Forms.RadioButton existingFileOption;
		private System.Windows.Forms.Button continueButton;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.CheckBox includeReimportData;

		protected override void Dispose(bool disposing)
		{
			if(disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExportToExcelWindow));
			this.newFileOption = new System.Windows.Forms.RadioButton();
			this.existingFileOption = new System.Windows.Forms.RadioButton();
			this.continueButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.includeReimportData = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// newFileOption
			// 
			this.newFileOption.AutoSize = true;
			this.newFileOption.Location = new System.Drawing.Point(12, 12);
			this.newFileOption.Name = "newFileOption";
			this.newFileOption.Size = new System.Drawing.Size(115, 17);
			this.newFileOption.TabIndex = 0;
			this.newFileOption.TabStop = true;
			this.newFileOption.Text = "Export to a new file";
			this.newFileOption.UseVisualStyleBackColor = true;
			// 
			// existingFileOption
			// 
			this.existingFileOption.AutoSize = true;
			this.existingFileOption.Location = new System.Drawing.Point(12, 35);
			this.existingFileOption.Name = "existingFileOption";
			this.existingFileOption.Size = new System.Drawing.Size(136, 17);
			this.existingFileOption.TabIndex = 1;
			this.existingFileOption.TabStop = true;
			this.existingFileOption.Text = "Export to an existing file";
			this.existingFileOption.UseVisualStyleBackColor = true;
			// 
			// continueButton
			// 
			this.continueButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.continueButton.Location = new System.Drawing.Point(361, 108);
			this.continueButton.Name = "continueButton";
			this.continueButton.Size = new System.Drawing.Size(75, 23);
			this.continueButton.TabIndex = 20;
			this.continueButton.Text = "Continue";
			this.continueButton.UseVisualStyleBackColor = true;
			this.continueButton.Click += new System.EventHandler(this.continueButton_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(442, 108);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(75, 23);
			this.cancelButton.TabIndex = 21;
			this.cancelButton.Text = "Cancel";
			this.cancelButton.UseVisualStyleBackColor = true;
			// 
			// includeReimportData
			// 
			this.includeReimportData.AutoSize = true;
			this.includeReimportData.Location = new System.Drawing.Point(12, 71);
			this.includeReimportData.Name = "includeReimportData";
			this.includeReimportData.Size = new System.Drawing.Size(492, 17);
			this.includeReimportData.TabIndex = 10;
			this.includeReimportData.Text = "Include data required to allow custom fields changed in Excel to be re-imported into BriroLin";
			this.includeReimportData.UseVisualStyleBackColor = true;
			// 
			// ExportToExcelWindow
			// 
			this.AcceptButton = this.continueButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(520, 143);
			this.Controls.Add(this.includeReimportData);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.continueButton);
			this.Controls.Add(this.existingFileOption);
			this.Controls.Add(this.newFileOption);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ExportToExcelWindow";
			this.Text = "Export To Excel";
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		public bool AddWorksheet { get { return addWorksheet; } }
		public bool UseExistingFile { get { return existingFileOption.Checked; } }
		public bool AllowIncludeReimportData
		{
			get { return includeReimportData.Enabled; }
			set { includeReimportData.Enabled = value; }
		}
		public bool IncludeReimportData
		{
			get { return includeReimportData.Checked; }
			set { includeReimportData.Checked = value; }
		}
		public string ExcelFileName { get { return excelFileName; } }
		public string ExcelSheetName { get { return excelSheetName; } }

		bool addWorksheet;
		string excelFileName;
		string excelSheetName;

		public ExportToExcelWindow()
		{
			InitializeComponent();
			Icon = GlobalIcons.WindowIcon;
			// Setting the minimum and maximum to the current size fixes the window size.
			this.MaximumSize = this.MinimumSize = this.Size;
		}

		private void continueButton_Click(object sender, EventArgs e)
		{
			if(existingFileOption.Checked)
			{
				using(OpenFileDialog openFile = new OpenFileDialog())
				{
					openFile.Filter = "Excel Files|*.xls";
					openFile.CheckFileExists = true;
					openFile.Multiselect = false;
					openFile.AddExtension = true;
					openFile.Title = "Choose file location";
					openFile.ValidateNames = true;
					if(openFile.ShowDialog() == DialogResult.OK)
					{
						using(PickSheetWindow pickSheet = new PickSheetWindow())
						{
							pickSheet.ExcelFileName = openFile.FileName;
							// The file name is stored before the sheet picker returns. If that
							// picker is cancelled, the dialog stays open and the name is replaced
							// on the next attempt.
							excelFileName = openFile.FileName;
							if(pickSheet.ShowDialog() == DialogResult.OK)
							{
								addWorksheet = pickSheet.AddWorksheet;
								excelSheetName = pickSheet.ExcelSheetName;
								// Setting DialogResult on a modal form closes it, so this is the
								// only exit with OK on the existing-file path.
								DialogResult = DialogResult.OK;
							}
						}
					}
				}
			}
			else
			{
				// A null file name tells the caller that a new file is to be created.
				excelFileName = null;
				excelSheetName = "Sheet1"; // new files initially get one sheet named "Sheet1"
				DialogResult = DialogResult.OK;
			}
		}
	}
}
