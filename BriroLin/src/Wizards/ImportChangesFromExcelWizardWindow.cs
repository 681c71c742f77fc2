/*
 * Imports field changes from a previously exported .xls report back into the projects on the
 * server. Next runs HandleImport, which opens the file through the Excel helper and uses
 * ReadReimportSheetFromExcel to read the reimport sheet, giving the report sheet's name and one
 * field storage name per report column. It then scans the report rows by project ID, compares each
 * cell with the project's current field value and, once the user confirms the summary, passes the
 * differences to DoImportUpdates. DoImportUpdates applies them on a worker thread while a progress
 * window is shown, and the cancel handler stops it through the shared workCanceled flag.
 * ExportReimportSheetToExcel writes the same sheet layout that the reader expects, so the two must
 * change together.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Reflection;
using System.Threading;

using MiddleManagerWrapper;

namespace BriroLin.Wizards
{
    /// <summary>
    /// Wizard form with one step: choose a file, then import it. Manager must be set before Next is
    /// clicked, because every project lookup and update goes through it.
    /// </summary>
    public class ImportChangesFromExcelWizardWindow : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.PictureBox floodlightPicture;
        private System.Windows.Forms.Label titleLabel;
        private System.Windows.Forms.Button nextButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Label fileLabel;
        private TextBox filenameBox;
        private Button browseButton;
        /// <summary>
        /// Set on the UI thread by the progress window's cancel handler and read by the import
        /// worker thread, each time inside an MSync block keyed by workCanceledLock.
        /// </summary>
        private bool workCanceled;
        /// <summary>
        /// Only handed on to the results window; nothing in this form reads it otherwise.
        /// </summary>
        private Interface owningInterface;
        /// <summary>
        /// Used for project lookup, full names, role checks and the field updates, both on the UI
        /// thread and on the worker thread.
        /// </summary>
        private ManagerWrapper manager;

        #region Windows Form Code

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            // The picture's image is released whatever the value of disposing. It is detached
            // first so that the PictureBox never holds an image that has already been disposed.
            if (floodlightPicture.Image != null)
            {
                System.Drawing.Image img = floodlightPicture.Image;
                floodlightPicture.Image = null;
                img.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Designer layout. The icon loaded from resources here is replaced in the constructor, and
        /// cancelButton is also the form's CancelButton, so Escape triggers it.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImportChangesFromExcelWizardWindow));
            this.floodlightPicture = new System.Windows.Forms.PictureBox();
            this.titleLabel = new System.Windows.Forms.Label();
            this.nextButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.fileLabel = new System.Windows.Forms.Label();
            this.filenameBox = new System.Windows.Forms.TextBox();
            this.browseButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.floodlightPicture)).BeginInit();
            this.SuspendLayout();
            // 
            // floodlightPicture
            // 
            this.floodlightPicture.BackgroundImageLayout = ImageLayout.None;
            this.floodlightPicture.BorderStyle = BorderStyle.FixedSingle;
            this.floodlightPicture.Location = new System.Drawing.Point(47, 12);
            this.floodlightPicture.Name = "floodlightPicture";
            this.floodlightPicture.Size = new System.Drawing.Size(65, 62);
            this.floodlightPicture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.floodlightPicture.TabIndex = 12;
            this.floodlightPicture.TabStop = false;
            // 
            // titleLabel
            // 
            this.titleLabel.AutoSize = true;
            this.titleLabel.Location = new System.Drawing.Point(118, 24);
            this.titleLabel.Name = "titleLabel";
            this.titleLabel.Size = new System.Drawing.Size(395, 26);
            this.titleLabel.TabIndex = 11;
            this.titleLabel.Text = "Import Changes Wizard\r\nNote - Only projects on which you have the ability to upda" +
                "te fields will be changed.";
            // 
            // nextButton
            // 
            this.nextButton.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
            this.nextButton.Location = new System.Drawing.Point(389, 342);
            this.nextButton.Name = "nextButton";
            this.nextButton.Size = new System.Drawing.Size(75, 23);
            this.nextButton.TabIndex = 14;
            this.nextButton.Text = "Next >>";
            this.nextButton.UseVisualStyleBackColor = true;
            this.nextButton.Click += new System.EventHandler(this.nextButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(470, 342);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 13;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // fileLabel
            // 
            this.fileLabel.AutoSize = true;
            this.fileLabel.Location = new System.Drawing.Point(44, 161);
            this.fileLabel.Name = "fileLabel";
            this.fileLabel.Size = new System.Drawing.Size(66, 13);
            this.fileLabel.TabIndex = 15;
            this.fileLabel.Text = "File to import";
            // 
            // filenameBox
            // 
            this.filenameBox.Location = new System.Drawing.Point(47, 177);
            this.filenameBox.Name = "filenameBox";
            this.filenameBox.Size = new System.Drawing.Size(369, 20);
            this.filenameBox.TabIndex = 16;
            // 
            // browseButton
            // 
            this.browseButton.Location = new System.Drawing.Point(422, 175);
            this.browseButton.Name = "browseButton";
            this.browseButton.Size = new System.Drawing.Size(75, 23);
            this.browseButton.TabIndex = 17;
            this.browseButton.Text = "Browse...";
            this.browseButton.UseVisualStyleBackColor = true;
            this.browseButton.Click += new System.EventHandler(this.browseButton_Click);
            // 
            // ImportChangesFromExcelWizardWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(557, 377);
            this.Controls.Add(this.browseButton);
            this.Controls.Add(this.filenameBox);
            this.Controls.Add(this.fileLabel);
            this.Controls.Add(this.nextButton);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.floodlightPicture);
            this.Controls.Add(this.titleLabel);
            Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            this.Name = "ImportChangesFromExcelWizardWindow";
            this.Text = "ImportChangesFromExcelWizardWindow";
            ((System.ComponentModel.ISupportInitialize)(this.floodlightPicture)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        public Interface OwningInterface { get { return owningInterface; } set { owningInterface = value; } }
        public ManagerWrapper Manager { get { return manager; } set { manager = value; } }

        /// <summary>
        /// Passed to every MSync block that guards workCanceled, so the UI handler and the worker
        /// thread share one key.
        /// </summary>
        private string workCanceledLock = "Wizard.Cancel";

        public ImportChangesFromExcelWizardWindow()
        {
            InitializeComponent();

            // Runs after InitializeComponent, so these assignments override the icon and image the
            // designer set.
            Icon = GlobalIcons.WindowIcon;
            floodlightPicture.Image = Resources.FloodlightDrop;
        }

        private void browseButton_Click(object sender, System.EventArgs e)
        {
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                // Only the .xls pattern is offered, although a path typed into filenameBox is not
                // checked against this filter.
                dlg.Filter = "Excel Files|*.xls";
                dlg.CheckFileExists = true;
                dlg.Multiselect = false;
                dlg.AddExtension = true;
                dlg.Title = "Choose report";
                dlg.ValidateNames = true;

                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    // The chosen path is only stored here. Nothing is opened until Next is
                    // clicked.
                    filenameBox.Text = dlg.FileName;
                }
            }
        }

        /// <summary>
        /// Shared by the import and export code below, so the exported sheet and the sheet the
        /// import searches for always have the same name.
        /// </summary>
        internal static string ReimportSheetName = "FM Import Data";

        private void nextButton_Click(object sender, System.EventArgs e)
        {
            // Only an empty box is rejected here. Any other text goes on to HandleImport, where a
            // path that cannot be opened is reported by the OpenFile check.
            if (filenameBox.Text == String.Empty)
            {
                MessageBox.Show(this, "Click the Browse button and select an excel file with a previously exported report.", "Choose file to import", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            HandleImport();
        }

        private void cancelButton_Click(object sender, System.EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Everything runs on the UI thread under a wait cursor. Any exception, including a thrown
        /// ArgumentException when the same project ID appears on two rows (projectNamesById.Add),
        /// is shown in the catch below, and the finally block always closes Excel and restores the
        /// cursor.
        /// </summary>
        private void HandleImport()
        {
            bool excelStarted = false;

            Excel excel = new Excel();

            try
            {
                Cursor = Cursors.WaitCursor;

                bool success = excel.StartExcel();
                // Set even when StartExcel reports failure, so the finally block still calls Close
                // on the helper.
                excelStarted = true;

                if (!success)
                {
                    MessageBox.Show(this, "Could not start Excel.", "Could not start Excel", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                success = excel.OpenFile(filenameBox.Text);
                if (!success)
                {
                    MessageBox.Show(this, "Could not open Excel file", "Could not open file", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                string[] worksheets = excel.GetWorksheetNames();
                bool found = false;

                // The sheet names must match exactly, including case. Without the reimport sheet
                // there is no way to map report columns to fields.
                foreach (string str in worksheets)
                {
                    if (str == ReimportSheetName)
                    {
                        found = true;
                        break;
                    }
                }

                if (found == false)
                {
                    MessageBox.Show(this, "This file does not contain an FM Import Data worksheet." +
                        "  Ensure the file is exported with the 'Include data required to allow custom fields changed " +
                        "in Excel to be re-imported into BriroLin' option checked.", "Could not open file", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                string reportSheetName;
                string[] columnsExportedFieldStorageName;
                // Gives the name of the sheet holding the report data and an array in which index
                // i names the field shown in report column i+1. Blank entries are columns with
                // nothing to import.
                ReadReimportSheetFromExcel(excel, out reportSheetName, out columnsExportedFieldStorageName);

                object worksheet = excel.GetWorksheet(reportSheetName);

                int column = -1;

                // Finds which report column holds the project ID. For example, if the storage
                // names read "Memo", "ID", "_3", then i is 1 and, after the increment below, the
                // ID is read from sheet column 2.
                for (int i = 0; i < columnsExportedFieldStorageName.Length; i++)
                {
                    if (columnsExportedFieldStorageName[i] == "ID")
                    {
                        column = i;
                        break;
                    }
                }

                if (column == -1)
                {
                    MessageBox.Show(this, "This file does not contain a project ID column." +
                        "  Ensure the file is exported with the 'Include data required to allow custom fields changed " +
                        "in Excel to be re-imported into BriroLin' option checked.", "Could not open file", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                column++; // Spreadsheet cells are 1-based, not 0-based like array indexes

                // Maps project ID to a map of field storage name to new value. Only projects with
                // at least one change are added.
                Dictionary<string, Dictionary<string, string>> changedFieldValuesByNameByProjectId = new Dictionary<string, Dictionary<string, string>>();

                Dictionary<string, string> projectNamesById = new Dictionary<string, string>();

                // Can hold the same row more than once, because each field whose read fails with
                // an error other than "does not exist" adds the row again.
                List<int> invalidProjectRows = new List<int>();

                bool foundAtLeastOneValidId = false;
                int row = 0;

                // tries counts every empty ID cell in total and is never reset, so the scan stops
                // after the 50th blank ID cell however far apart the blanks are. Rows are read
                // from row 1 upward.
                for (int tries = 0; tries < 50; )
                {
                    row++;

                    // Read the BriroLin ID
                    object cell = excel.GetCell(worksheet, column, row);
                    // The ID cell's Value is read through late-bound reflection, because the
                    // worksheet and cell are plain COM objects here.
                    string value = (string)cell.GetType().InvokeMember("Value", BindingFlags.GetProperty, null, cell, null);
                    if (String.IsNullOrEmpty(value))
                    {
                        // Empty line
                        tries++;
                        continue;
                    }

                    // Find the project on the server
                    ProjectWrapper project = manager.GetProjectByID(value);
                    // The finally block disposes every project that was found, including rows that
                    // are abandoned part way through.
                    try
                    {
                        if (project == null)
                        {
                            // Unknown IDs above the first recognised one, such as heading text,
                            // are skipped without being reported. After that, any row whose ID
                            // does not resolve to a project is listed as an error.
                            if (foundAtLeastOneValidId)
                            {
                                invalidProjectRows.Add(row);
                            }
                            continue;
                        }

                        foundAtLeastOneValidId = true;

                        projectNamesById.Add(value, manager.GetProjectFullName(project));

                        Dictionary<string, string> updates = new Dictionary<string,string>();

                        for (int i = 0; i < columnsExportedFieldStorageName.Length; i++)
                        {
                            if ((columnsExportedFieldStorageName[i] != "ID" && columnsExportedFieldStorageName[i] != ""))
                            {
                                string oldValue = null;

                                // When the error message contains "does not exist", oldValue stays
                                // null and the comparison still runs, so a cell with text counts
                                // as a new value. Any other read error records the row and skips
                                // only this field.
                                try
                                {
                                    oldValue = project.GetFieldValue(columnsExportedFieldStorageName[i]);
                                }
                                catch (Exception ex)
                                {
                                    if (!ex.Message.Contains("does not exist"))
                                    {
                                        invalidProjectRows.Add(row);
                                        continue;
                                    }
                                }

                                // Converts back to the 1-based sheet column. Storage name index 2,
                                // for example, is read from column 3 of the same row.
                                int data = i + 1;

                                cell = excel.GetCell(worksheet, data, row);

                                object valueObject = cell.GetType().InvokeMember("Value", BindingFlags.GetProperty, null, cell, null);

                                string newValue = null;

                                if (valueObject != null)
                                {
                                    // Dates are taken from the cell's displayed Text rather than
                                    // DateTime.ToString(), so the value keeps the formatting shown
                                    // in the sheet.
                                    if (valueObject is DateTime)
                                    {
                                        newValue = (string)cell.GetType().InvokeMember("Text", BindingFlags.GetProperty, null, cell, null);
                                    }
                                    else
                                    {
                                        newValue = valueObject.ToString();
                                    }
                                }

                                // Null and empty are treated as equal. A stored null with a blank
                                // cell read as "" is not a change, and neither is a stored "" with
                                // an empty cell whose Value is null. "abc" against "abd" is
                                // recorded.
                                if (oldValue != newValue)
                                {
                                    if (oldValue != null || newValue != String.Empty)
                                    {
                                        if (oldValue != String.Empty || newValue != null)
                                        {
                                            updates.Add(columnsExportedFieldStorageName[i], newValue);
                                        }
                                    }
                                }
                            }
                        }
                        // Projects with no differing fields are left out entirely, so they are
                        // neither shown for confirmation nor updated.
                        if (updates.Keys.Count != 0)
                        {
                            changedFieldValuesByNameByProjectId.Add(value, updates);
                        }
                    }
                    finally
                    {
                        if (project != null) project.Dispose();
                    }
                }

                // Excel is closed before any dialog is shown, and excelStarted is cleared so the
                // finally block does not close it a second time.
                excel.Close();
                excelStarted = false;

                if (invalidProjectRows.Count != 0)
                {
                    // Lists the row numbers as 1-based sheet rows, separated by commas. For
                    // example, rows 7 and 12 give "7, 12". No is the default button.
                    string msg = "There were errors on the following rows of the Excel file:\n\n";

                    for (int i = 0; i < invalidProjectRows.Count; i++)
                    {
                        msg += invalidProjectRows[i];
                        if (i != invalidProjectRows.Count - 1)
                        {
                            msg += ", ";
                        }
                    }

                    msg += "\n\nResults from these rows may not be as expected.  Would you like to continue anyway?";

                    DialogResult dr = MessageBox.Show(this, msg, "Errors found", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);

                    if (dr != DialogResult.Yes)
                    {
                        return;
                    }
                }

                // Reached when every recognised row matched the server, or when no row held a
                // recognised ID.
                if (changedFieldValuesByNameByProjectId.Keys.Count == 0)
                {
                    MessageBox.Show(this, "There are no changes made to the report.  No changes will be made to any projects.", "No updates made", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                // Builds one line per project in the form "Name: field = value; field = value" for
                // the confirmation window.
                string description = "";
                foreach (string id in changedFieldValuesByNameByProjectId.Keys)
                {
                    if (changedFieldValuesByNameByProjectId[id].Count != 0)
                    {
                        description += projectNamesById[id] + ": ";

                        int count = (int)changedFieldValuesByNameByProjectId[id].Keys.Count;

                        int x = 0;
                        foreach (string key in changedFieldValuesByNameByProjectId[id].Keys)
                        {
                            string fieldName = key;

                            // Custom field storage names are "_" plus a 0-based index and are
                            // shown 1-based. "_0" shows as "Field#1" and "_39" as "Field#40".
                            // Other names such as "Memo" are shown as they are.
                            if (key.StartsWith("_"))
                            {
                                int ndx = int.Parse(key.Substring(1));
                                fieldName = "Field#" + (ndx + 1);
                            }

                            description += fieldName + " = " + changedFieldValuesByNameByProjectId[id][key];
                            x++;

                            if (x != count)
                            {
                                description += "; ";
                            }
                        }

                        description += "\n";
                    }
                }

                using (ConfirmChangesWindow dlg = new ConfirmChangesWindow())
                {
                    dlg.Description = description;

                    // The updates run only if the confirmation dialog returns OK. On any other
                    // result the data gathered so far is simply dropped.
                    if (dlg.ShowDialog() == DialogResult.OK)
                    {
                        DoImportUpdates(changedFieldValuesByNameByProjectId);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, "An error occured:\n\n" + ex.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                if (excelStarted)
                {
                    excel.Close();
                }
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// The worker thread fills projectIds, projectNames and results with one entry per project
        /// it reaches, in the same order, so index n in each list refers to the same project when
        /// they are passed to the results window. The results window is shown after the progress
        /// dialog closes, and then this wizard closes.
        /// </summary>
        private void DoImportUpdates(Dictionary<string, Dictionary<string, string>> changedFieldValuesByNameByProjectId)
        {
            List<string> projectNames = new List<string>();
            List<string> results = new List<string>();
            List<string> projectIds = new List<string>();

            using (WizardProgressWindow progressWindow = new WizardProgressWindow())
            {
                progressWindow.CancelClicked += new EventHandler(progressWindow_CancelClicked);

                // The worker checks the cancel flag before each project, so cancelling stops
                // before the next project and never part way through an update. Projects that are
                // not reached get no entry in the three lists.
                Thread t = new Thread(delegate()
                {
                    int ndx = 0;

                    foreach (string id in changedFieldValuesByNameByProjectId.Keys)
                    {
                        using (new MSync(workCanceledLock, "ImportChangesFromExcel.Import"))
                        {
                            if (workCanceled)
                            {
                                break;
                            }
                        }

                        //
                        // Pause if the pause button is clicked
                        // 
                        while (progressWindow.Paused)
                        {
                            Thread.Sleep(10);
                        }

                        projectIds.Add(id);

                        // The percentage counts the projects already finished. With 4 projects the
                        // values are 0, 25, 50 and 75, and 100 is never passed.
                        int percent = (int)((((float)ndx) * 100.0f) / ((float)changedFieldValuesByNameByProjectId.Keys.Count));

                        ProjectWrapper project = manager.GetProjectByID(id);
                        try
                        {
                            if (project == null)
                            {
                                progressWindow.SetProgress(percent, "Could not load project " + id);
                                projectNames.Add("<Unknown project>");
                                results.Add("Failed: Unable to load project");
                            }
                            else
                            {
                                string projectName = manager.GetProjectFullName(project);
                                projectNames.Add(projectName);

                                progressWindow.SetProgress(percent, "Updating " + projectName);

                                bool canUpload = false;

                                // The user's effective role on this project decides whether fields
                                // may be written. Both wrappers are disposed before the update is
                                // tried.
                                using (UserRoleSetWrapper userRoleSet = this.manager.GetEffectiveRole(project, this.manager.UserName))
                                using (UserRoleWrapper usersEffectiveRole = userRoleSet.GetEffectiveRole())
                                {
                                    if (usersEffectiveRole.CanUpdateFields == true) canUpload = true;
                                }

                                if (canUpload == false)
                                {
                                    progressWindow.SetProgress(percent, "Updating " + projectName + ": Will not update");
                                    results.Add("Skipped: You do not have permission to change fields on this project.");
                                }
                                else
                                {

                                    try
                                    {
                                        // The keys and values of one Dictionary enumerate in the
                                        // same order, so fieldStorageNames[n] and fieldValues[n]
                                        // belong together in the call below.
                                        string[] fieldStorageNames = new string[changedFieldValuesByNameByProjectId[id].Keys.Count];
                                        changedFieldValuesByNameByProjectId[id].Keys.CopyTo(fieldStorageNames, 0);

                                        string[] fieldValues = new string[changedFieldValuesByNameByProjectId[id].Values.Count];
                                        changedFieldValuesByNameByProjectId[id].Values.CopyTo(fieldValues, 0);

                                        manager.UpdateField(project, fieldStorageNames, fieldValues);

                                        results.Add("Success");
                                    }
                                    catch (MRequestTooBigException ex)
                                    {
                                        progressWindow.SetProgress(percent, "Updating " + projectName + ": Failed");
                                        results.Add("Failed: " + ex.Message);
                                    }
                                    catch (MCommunicationException ex)
                                    {
                                        progressWindow.SetProgress(percent, "Updating " + projectName + ": Action delayed");
                                        results.Add("Delayed (will be updated when server is reachable): " + ex.Message);
                                    }
                                    catch (Exception ex)
                                    {
                                        progressWindow.SetProgress(percent, "Updating " + projectName + ": Failed");
                                        results.Add("Failed: " + ex.Message);
                                    }
                                }
                            }

                            Thread.Sleep(100);
                        }
                        finally
                        {
                            if (project != null) project.Dispose();
                        }

                        ndx++;
                    }

                    // The progress window is closed through Invoke so that Close runs on the UI
                    // thread. This ends the modal ShowDialog below, and after that the result
                    // lists are read.
                    Invoke(new MethodInvoker(delegate()
                    {
                        progressWindow.Close();
                    }));
                });

                t.Start();

                // If the worker has already finished before this check, the modal progress window
                // is not shown and the results window follows straight away.
                if (t.IsAlive)
                {
                    progressWindow.ShowDialog();
                }

                using (WizardResultsWindow resultsWindow = new WizardResultsWindow())
                {
                    resultsWindow.OwningInterface = owningInterface;
                    resultsWindow.Manager = manager;
                    resultsWindow.SetResults(projectIds.ToArray(), projectNames.ToArray(), results.ToArray());

                    resultsWindow.StartPosition = FormStartPosition.CenterScreen;
                    resultsWindow.ShowDialog();
                }

                Close();
            }
        }

        /// <summary>
        /// Only sets the flag. The worker sees it at the start of the next project.
        /// </summary>
        private void progressWindow_CancelClicked(object sender, EventArgs e)
        {
            using (new MSync(workCanceledLock, "ChooseWizardWindow.progressWindow_CancelClicked"))
            {
                workCanceled = true;
            }
        }

        /// <summary>
        /// Expects the layout written by ExportReimportSheetToExcel: the report sheet name in A3,
        /// and from A4 down one storage name per report column. The result always has 500 entries,
        /// with "" for blank cells, so columns past the exported ones come back empty and are
        /// ignored by the import.
        /// </summary>
        internal static void ReadReimportSheetFromExcel(Excel excel, out string reportSheetName, out string[] columnsExportedFieldStorageName)
        {
            object worksheet = excel.GetWorksheet(ReimportSheetName);

            // GetCell is given column 1 and row 3, which is cell A3.
            object cell = excel.GetCell(worksheet, 1, 3);

            reportSheetName = (string)cell.GetType().InvokeMember("Value", System.Reflection.BindingFlags.GetProperty, null, cell, null);

            List<string> columns = new List<string>();

            // 500 is just an arbitrary amount here.  In reality this amount should never be reached.
            for (int i = 0; i < 500; i++)
            {
                // Row 4 + i holds the storage name for report column i + 1. Row 4, for example,
                // describes report column 1.
                int row = 4 + i;
                cell = excel.GetCell(worksheet, 1, row);
                string storageName;
                storageName = (string)cell.GetType().InvokeMember("Value", System.Reflection.BindingFlags.GetProperty, null, cell, null);
                if (String.IsNullOrEmpty(storageName))
                {
                    columns.Add("");
                }
                else
                {
                    columns.Add(storageName);
                }
            }

            columnsExportedFieldStorageName = columns.ToArray();
        }

        /// <summary>
        /// Writes the layout that ReadReimportSheetFromExcel reads. Columns that are not Memo, a
        /// custom field or the project ID get no storage name, so on import their cells read as ""
        /// and are not compared.
        /// </summary>
        internal static void ExportReimportSheetToExcel(Excel excel, string reportSheetName, ReportDefWrapper.Column[] columnsExported)
        {

            // Cell AA1 contains the version.  If we need to make changes in the future, we can rely on it here.
            string version = "1";

            // Assumes the reimport sheet already exists in the workbook, since it is fetched by
            // name and not created here.
            object worksheet = excel.GetWorksheet(ReimportSheetName);

            // Clear the sheet
            object range = worksheet.GetType().InvokeMember("UsedRange", System.Reflection.BindingFlags.GetProperty, null, worksheet, null);
            // Blanks every used cell first, so storage names left from an earlier, longer export
            // cannot remain below the new list.
            range.GetType().InvokeMember("Value", System.Reflection.BindingFlags.SetProperty, null, range, new object[] { "" });

            // The version string goes to AA1, away from the A-column data that the reader parses.
            object range1 = excel.GetRange(worksheet, "AA1");
            range1.GetType().InvokeMember("Value", System.Reflection.BindingFlags.SetProperty, null, range1, new object[] { version });


            string noticeLine1 = "This worksheet contains information needed by BriroLin to";
            string noticeLine2 = "re-import updated data from the report.  Do not alter this worksheet.";

            range = excel.GetRange(worksheet, "A1");
            range.GetType().InvokeMember("Value", System.Reflection.BindingFlags.SetProperty, null, range, new object[]{noticeLine1});

            range = excel.GetRange(worksheet, "A2");
            range.GetType().InvokeMember("Value", System.Reflection.BindingFlags.SetProperty, null, range, new object[] { noticeLine2 });

            // Row 3 matches the cell that ReadReimportSheetFromExcel reads for the report sheet
            // name.
            range = excel.GetRange(worksheet, "A3");
            range.GetType().InvokeMember("Value", System.Reflection.BindingFlags.SetProperty, null, range, new object[] { reportSheetName });

            for (int i = 0; i < columnsExported.Length; i++)
            {
                int row = 4 + i;
                range = excel.GetRange(worksheet, "A" + row);

                if (columnsExported[i] == ReportDefWrapper.Column.Memo)
                {
                    string storageName = "Memo";
                    range.GetType().InvokeMember("Value", System.Reflection.BindingFlags.SetProperty, null, range, new object[] { storageName });
                }
                else if (columnsExported[i] >= ReportDefWrapper.Column.CustomField0 && columnsExported[i] <= ReportDefWrapper.Column.CustomField39)
                {
                    // Custom fields are stored as a 0-based offset from CustomField0, so
                    // CustomField0 becomes "_0" and CustomField39 "_39"; this relies on those
                    // enum values being consecutive.
                    string storageName = "_" + ((int)columnsExported[i] - (int)ReportDefWrapper.Column.CustomField0);
                    range.GetType().InvokeMember("Value", System.Reflection.BindingFlags.SetProperty, null, range, new object[] { storageName });
                }
                else if (columnsExported[i] == ReportDefWrapper.Column.ProjectID)
                {
                    // "ID" is the marker HandleImport searches for to find the project ID column.
                    // It is also excluded from the fields that are compared.
                    string storageName = "ID";
                    range.GetType().InvokeMember("Value", System.Reflection.BindingFlags.SetProperty, null, range, new object[] { storageName });
                }
            }


        }
    }
}
