/*
 * Drives Excel through late-bound COM calls made with reflection and Interaction.CreateObject.
 * StartExcel must succeed first, because it sets ExcelApp and the cached type that later calls
 * use. NewWorkbook or OpenFile then sets Book, which the worksheet, name-listing and save methods
 * read. Failures in starting, creating, opening and saving are shown in a message box and reported
 * as false, while the other helpers let exceptions propagate to the caller. Close discards the
 * workbook and quits Excel.
 */
using System;
using System.Reflection;
using System.Windows.Forms;

namespace BriroLin
{
    class Excel
    {
        Type excelType;
        public object ExcelApp;
        public object Book;

        public bool StartExcel()
        {
            try
            {
                // A missing Excel registration throws here, so the catch below reports it instead
                // of a null object failing later.
                ExcelApp = Microsoft.VisualBasic.Interaction.CreateObject("Excel.Application", "");
                // The type is cached here and used by NewWorkbook, OpenFile, SetProperty and
                // CallFunction, so all of them need a successful StartExcel first.
                excelType = ExcelApp.GetType();
                // Sets AutomationSecurity to 3 (force disable) on the new instance before any
                // workbook is opened, so macros in an opened workbook never run.
                ExcelApp.GetType().InvokeMember("AutomationSecurity", System.Reflection.BindingFlags.SetProperty, null, ExcelApp, new object[] { 3 });
            }
            catch (Exception ex)
            {
                MessageBox.Show("Could not start Excel to export the file.  Please make sure that Excel is installed.\n\nThe error was:\n" + ex.ToString(),
                    "Could not start Excel.", MessageBoxButtons.OK, MessageBoxIcon.Error);

                return false;
            }

            return true;
        }

        public bool NewWorkbook()
        {
            try
            {
                object workbooksObject = excelType.InvokeMember("Workbooks", BindingFlags.GetProperty,
                    null, ExcelApp, null);
                // Passing Type.Missing leaves out Add's optional argument, so Excel creates a
                // default blank workbook.
                Book = workbooksObject.GetType().InvokeMember("Add", BindingFlags.InvokeMethod,
                    null, workbooksObject, new object[] { System.Type.Missing });
            }
            catch (Exception ex)
            {
                MessageBox.Show("Could not create a new workbook.\n\nThe error was:\n" + ex.ToString(),
                    "Could not create file.", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            return true;
        }

        public bool OpenFile(string fileName)
        {
            try
            {
                object workbooksObject = excelType.InvokeMember("Workbooks", BindingFlags.GetProperty,
                    null, ExcelApp, null);
                object[] parameters = new object[] { fileName };
                workbooksObject.GetType().InvokeMember("Open", BindingFlags.InvokeMethod, null, workbooksObject, parameters);

                // Book is taken as item 1 of Workbooks rather than from Open's return value. It is
                // the opened file only when that file is first in the collection, as in a fresh
                // instance with nothing else open.
                Book = workbooksObject.GetType().InvokeMember("Item", BindingFlags.GetProperty,
                    null, workbooksObject, new object[] { 1 });
            }
            catch(Exception ex)
            {
                MessageBox.Show("Could not open the file '" + fileName + "'.  Please make sure the file is not in use and you have access to it.\n\nThe error was:\n" + ex.ToString(),
                    "Could not open file.", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            return true;
        }

        public object GetWorksheet(string worksheetName)
        {
            object worksheetsObject = Book.GetType().InvokeMember("Worksheets", BindingFlags.GetProperty,
                null, Book, null);

            // Looks the sheet up by name with no catch, so an unknown name throws out of this
            // method.
            return worksheetsObject.GetType().InvokeMember("Item", BindingFlags.GetProperty,
                null, worksheetsObject, new object[] { worksheetName });
        }

        public object AddWorksheet(string worksheetName)
        {
            object worksheetsObject = Book.GetType().InvokeMember("Worksheets", BindingFlags.GetProperty,
                null, Book, null);
            // All four optional arguments are left out, so Excel uses its default position and
            // sheet type.
            object worksheetObject = worksheetsObject.GetType().InvokeMember("Add", BindingFlags.InvokeMethod,
                null, worksheetsObject, new object[] { Type.Missing, Type.Missing, Type.Missing, Type.Missing });

            // The sheet is already added when this runs, so a name Excel rejects throws and leaves
            // an unnamed new sheet in Book.
            worksheetObject.GetType().InvokeMember("Name", BindingFlags.SetProperty,
                null, worksheetObject, new object[] { worksheetName });

            return worksheetObject;
        }

        public string[] GetWorksheetNames()
        {
            object worksheetsObject = Book.GetType().InvokeMember("Worksheets", BindingFlags.GetProperty,
                null, Book, null);
            int count = (int)worksheetsObject.GetType().InvokeMember("Count", BindingFlags.GetProperty,
                null, worksheetsObject, null);

            string[] worksheetNames = new string[count];
            // Excel collections are 1-based, so slot i gets item i + 1. For example, a count of 3
            // reads items 1, 2 and 3 into slots 0 to 2.
            for (int i = 0; i < count; i++)
            {
                object worksheetObject = worksheetsObject.GetType().InvokeMember("Item", BindingFlags.GetProperty,
                    null, worksheetsObject, new object[] { i + 1 });
                worksheetNames[i] = (string)worksheetObject.GetType().InvokeMember("Name", BindingFlags.GetProperty,
                    null, worksheetObject, null);
            }

            return worksheetNames;
        }

        public object GetRange(object worksheet, string range)
        {
            return worksheet.GetType().InvokeMember("Range", BindingFlags.GetProperty,
                null, worksheet, new object[] { range });
        }

        /// <summary>
        /// The parameters are taken column first, but Cells expects the row first. GetCell(ws, 2,
        /// 5) therefore passes (5, 2) and returns row 5, column 2.
        /// </summary>
        public object GetCell(object worksheet, int col, int row)
        {
            return worksheet.GetType().InvokeMember("Cells", BindingFlags.GetProperty,
                null, worksheet, new object[] { row, col });
        }

        /// <summary>
        /// Only boolean values can be set, and the call goes through the cached application type
        /// with obj as the target.
        /// </summary>
        public void SetProperty(object obj, string property, bool value)
        {
            object[] parameters = new object[] { value };
            excelType.InvokeMember(property, BindingFlags.SetProperty, null, obj, parameters);
        }

        /// <summary>
        /// Invokes a method that takes no arguments, such as Quit on the application.
        /// </summary>
        public void CallFunction(object obj, string function)
        {
            excelType.InvokeMember(function, BindingFlags.InvokeMethod, null, obj, new object[] { });
        }

        public bool Save(string filename)
        {
            bool ret = false;

            //Disable alerts so that if the file already exists, it's
            //overwritten.
            SetProperty(ExcelApp, "DisplayAlerts", false);

            // Only SaveAs is inside the try and the catch does not return, so DisplayAlerts is
            // restored whether or not the save fails. After a failure, ret stays false.
            try
            {
                // Besides the file name, eleven Type.Missing values fill SaveAs's optional
                // arguments, so Excel's defaults apply to format and options.
                Book.GetType().InvokeMember("SaveAs", BindingFlags.InvokeMethod,
                    null, Book, new object[] { filename, Type.Missing, Type.Missing,
                    Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                    Type.Missing, Type.Missing, Type.Missing, Type.Missing});
                ret = true;
            }
            catch(Exception ex)
            {
                MessageBox.Show("An error occured while attempting to save the file '" + filename +
                    "'.  Please make sure that the file is not already open and you have permission " +
                    "to write to the file.  The error was:\n" + ex.ToString(),
                    "Could not save file", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            //Re-enable alerts.
            SetProperty(ExcelApp, "DisplayAlerts", true);

            return ret;
        }

        public void Close()
        {
            // Each object is null-checked and then set to null, so a second call to Close skips
            // what was already released.
            if (Book != null)
            {
                // Passing false as the first Close argument discards unsaved changes instead of
                // prompting.
                Book.GetType().InvokeMember("Close", BindingFlags.InvokeMethod, null, Book, new object[] { false, Type.Missing, Type.Missing });
                Book = null;
            }
            if (ExcelApp != null)
            {
                try
                {
                    // Errors from Quit are swallowed so that ExcelApp is still cleared below.
                    CallFunction(ExcelApp, "Quit");
                }
                catch
                { }
                ExcelApp = null;
            }   
         
        }
    }
}
