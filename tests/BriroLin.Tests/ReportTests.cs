/*
 * Tests report features as alice on a fresh server: ProjectList filtering, saved report
 * definitions and the Excel round trip. The constructor makes an Order type with one Customer
 * field and three projects. Fence X is of type Order, with Customer ACME and memo Blue, due in
 * five days. Shed X is turned in and so complete, due in twenty days, and Garage is due tomorrow.
 * Listed fills a list under given criteria and returns the names it shows. The export test writes
 * a workbook, edits two cells through Excel automation and runs the import wizard to bring the
 * edits back.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BriroLin.Wizards;
using MiddleManagerWrapper;
using Xunit;

namespace BriroLin.Tests
{
    /// <summary>
    /// Filtered reports, saved definitions, the export with re-import data and the import of the
    /// changes made in the exported workbook.
    /// </summary>
    public class ReportTests : IDisposable
    {
        readonly TestServer server = new TestServer();
        readonly ManagerWrapper alice;
        readonly string fenceId;

        public ReportTests()
        {
            alice = server.NewUser("alice");
            using (ProjectDefinitionWrapper order = new ProjectDefinitionWrapper("Order"))
            {
                order.AddCustomField("Customer", CustomFieldWrapper.FieldType.String, null, 10, 10);
                alice.SaveProjectDefinitions("alice", new[] { order });
            }
            using (UserRoleWrapper role = ProjectListTests.Evaluator())
            {
                // Alice's only role is this evaluator role, and it needs the right for the
                // UpdateField call on Fence X.
                role.CanUpdateFields = true;
                using (ProjectWrapper fence = alice.CreateProject("Fence X", "", DateTime.Today.AddDays(5), "Order", "alice", null, new[] { "alice" }, new[] { role }))
                {
                    fenceId = fence.ID;
                    // Customer is field number 0, so its value goes under _0, while Memo is the
                    // project's own memo.
                    alice.UpdateField(fence, new[] { "_0", "Memo" }, new[] { "ACME", "Blue" });
                }
                using (ProjectWrapper shed = alice.CreateProject("Shed X", "", DateTime.Today.AddDays(20), null, null, null, new[] { "alice" }, new[] { role }))
                    alice.TurnIn(shed, "");
                alice.CreateProject("Garage", "", DateTime.Today.AddDays(1), null, null, null, new[] { "alice" }, new[] { role }).Dispose();
            }
        }

        public void Dispose()
        {
            alice.Dispose();
            server.Dispose();
        }

        /// <summary>
        /// Returns the names of the projects the list displays, sorted so the tests compare sets
        /// and not display order.
        /// </summary>
        string[] Listed(FilterCriteriaWrapper criteria)
        {
            using (ProjectList list = new ProjectList())
            {
                list.Manager = alice;
                list.IncludeIf = ReportDefWrapper.InclusionCriterion.IncludeAll;
                list.FilterCriteria = criteria;
                list.SetColumns(new[] { ReportDefWrapper.Column.Name });
                ProjectList.FillProjectList(alice, list);
                // GetColumnText yields pairs keyed by project ID with the column texts as values.
                // Only displayed IDs are kept, and Name is the first and only column.
                return ProjectList.GetColumnText(alice, new[] { ReportDefWrapper.Column.Name })
                    .Where(project => list.IdIsDisplayed(project.Key)).Select(project => project.Value[0]).OrderBy(name => name).ToArray();
            }
        }

        [Fact]
        public void TheFilterFollowsTextDatesCompletionAndAndOr()
        {
            using (FilterCriteriaWrapper criteria = new FilterCriteriaWrapper())
            {
                // With AND, a project needs an x in its title and must be incomplete. Shed X is
                // complete and Garage has no x, which leaves Fence X. The lower-case x matching
                // "X" shows that the search ignores case.
                criteria.SearchText = "x";
                criteria.FilterTitle = true;
                criteria.FilterIsComplete = true;
                criteria.IsComplete = false;
                criteria.ResultsAnd = true;
                Assert.Equal(new[] { "Fence X" }, Listed(criteria));
                // With OR either test is enough, so the incomplete Garage and the x-titled Shed X
                // join.
                criteria.ResultsAnd = false;
                Assert.Equal(new[] { "Fence X", "Garage", "Shed X" }, Listed(criteria));
                criteria.FilterTitle = false;
                criteria.FilterIsComplete = false;
                // With the title filter off, the leftover search text "x" is not applied, so
                // Garage passes. The five-day limit is inclusive, keeping Fence X at five days and
                // dropping Shed X at twenty.
                criteria.FilterDueDate = true;
                criteria.DueDate = DateTime.Today.AddDays(5);
                criteria.DueDateComparison = FilterCriteriaWrapper.ComparisonType.LessThanOrEqual;
                Assert.Equal(new[] { "Fence X", "Garage" }, Listed(criteria));
                criteria.FilterDueDate = false;
                // Searching custom field 0 finds ACME from "acme", again ignoring case.
                criteria.SetFilterCustomField(0, true);
                criteria.SearchText = "acme";
                Assert.Equal(new[] { "Fence X" }, Listed(criteria));
            }
        }

        [Fact]
        public void AFilledListKeepsItsProjectsInNewColumns()
        {
            using (ProjectList list = new ProjectList())
            {
                list.Manager = alice;
                list.IncludeIf = ReportDefWrapper.InclusionCriterion.IncludeAll;
                list.SetColumns(new[] { ReportDefWrapper.Column.Name });
                ProjectList.FillProjectList(alice, list);
                // Changing the columns of a list that is already filled keeps all three projects
                // displayed.
                list.SetColumns(new[] { ReportDefWrapper.Column.Name, ReportDefWrapper.Column.Memo });
                Assert.Equal(3, list.DisplayedItemCount);
            }
        }

        [Fact]
        public void ASavedDefinitionRoundTrips()
        {
            using (FilterCriteriaWrapper criteria = new FilterCriteriaWrapper())
            {
                criteria.SearchText = "Fence";
                criteria.FilterTitle = true;
                // The first argument comes back as UserGroup, and the returned wrapper is disposed
                // at once.
                alice.SaveReportDefinition("alice", "Open X", "Work", "For the crew", criteria,
                    new[] { ReportDefWrapper.Column.Name, ReportDefWrapper.Column.CustomField0 }, new[] { 150, 80 }).Dispose();
            }
            ReportDefWrapper saved = Assert.Single(alice.GetReportDefinitions());
            using (saved)
            using (FilterCriteriaWrapper criteria = saved.GetFilterCriteriaCopy())
            {
                Assert.Equal(new object[] { "Open X", "Work", "For the crew", "alice" }, new object[] { saved.Title, saved.ReportCategory, saved.ReportHeader, saved.UserGroup });
                Assert.Equal(new[] { ReportDefWrapper.Column.Name, ReportDefWrapper.Column.CustomField0 }, saved.GetSelectedColumns());
                // Widths pair with the selected columns by position.
                Assert.Equal(new[] { 150, 80 }, saved.GetColumnWidths());
                Assert.Equal("Fence", criteria.SearchText);
                Assert.True(criteria.FilterTitle);
            }
        }

        /// <summary>
        /// Reads a cell's Value through late binding, because the cell is an Excel automation
        /// object. An empty cell comes back null, as the helper-sheet check below expects.
        /// </summary>
        static string Value(Excel excel, object sheet, int column, int row)
        {
            object cell = excel.GetCell(sheet, column, row);
            return (string)cell.GetType().InvokeMember("Value", BindingFlags.GetProperty, null, cell, null);
        }

        /// <summary>
        /// Writes a cell the same way, taking the column before the row.
        /// </summary>
        static void SetValue(Excel excel, object sheet, int column, int row, string value)
        {
            object cell = excel.GetCell(sheet, column, row);
            cell.GetType().InvokeMember("Value", BindingFlags.SetProperty, null, cell, new object[] { value });
        }

        [Fact]
        public void AnExportedReportCarriesItsColumnsAndItsChangesComeBack()
        {
            string documents = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            // The export lands in Documents as a Book*.xls file, so listing the existing ones
            // first lets the test pick out the new file and delete only that one.
            string[] before = Directory.GetFiles(documents, "Book*.xls");
            string book = null;
            try
            {
                using (ProjectList list = new ProjectList())
                {
                    list.Manager = alice;
                    list.SetColumns(new[] { ReportDefWrapper.Column.Name, ReportDefWrapper.Column.CustomField0, ReportDefWrapper.Column.Memo });
                    list.SetCustomFieldNames(new[] { "Customer" });
                    ProjectList.FillProjectList(alice, list);
                    list.ExportToExcel(false, "Sheet1", false, null, "Orders", "All of them", true);
                }
                book = Assert.Single(Directory.GetFiles(documents, "Book*.xls"), f => Array.IndexOf(before, f) < 0);

                Excel excel = new Excel();
                Assert.True(excel.StartExcel());
                Assert.True(excel.OpenFile(book));
                // The workbook holds the data sheet and the re-import sheet; the names are sorted
                // so their order does not matter.
                Assert.Equal(new[] { ImportChangesFromExcelWizardWindow.ReimportSheetName, "Sheet1" }, excel.GetWorksheetNames().OrderBy(n => n).ToArray());
                object sheet = excel.GetWorksheet("Sheet1");
                // Row 3 holds the headings: an ID column first, then the three chosen columns,
                // with the custom field shown under the name Customer.
                Assert.Equal(new[] { "ID", "Project", "Customer", "Memo" }, Enumerable.Range(1, 4).Select(c => Value(excel, sheet, c, 3)).ToArray());
                object helper = excel.GetWorksheet(ImportChangesFromExcelWizardWindow.ReimportSheetName);
                // The re-import sheet gives the data sheet's name in row 3 of column 1. From row 4
                // down it gives each data column's field key, where Project has none and Customer
                // maps to _0.
                Assert.Equal("Sheet1", Value(excel, helper, 1, 3));
                Assert.Equal(new[] { "ID", null, "_0", "Memo" }, Enumerable.Range(4, 4).Select(r => Value(excel, helper, 1, r)).ToArray());
                // Rows 4 to 6 hold one project each, but their order is not assumed, so Fence X is
                // found by its ID in column 1.
                int row = Enumerable.Range(4, 3).First(r => Value(excel, sheet, 1, r) == fenceId);
                // Column 3 is Customer and column 4 is Memo, and both are changed on Fence X only.
                SetValue(excel, sheet, 3, row, "Globex");
                SetValue(excel, sheet, 4, row, "Green");
                Assert.True(excel.Save(book));
                excel.Close();

                ImportChangesFromExcelWizardWindow wizard = new ImportChangesFromExcelWizardWindow();
                wizard.Manager = alice;
                string description = null, result = null;
                // The steps set the file and post a click on Next, accept the confirmation, then
                // read and close the results.
                StartTests.Run(wizard,
                    () =>
                    {
                        StartTests.Find(wizard, "filenameBox").Text = book;
                        // BeginInvoke posts the click, so this step returns before the wizard
                        // moves on to its next window.
                        wizard.BeginInvoke((MethodInvoker)delegate { ((Button)StartTests.Find(wizard, "nextButton")).PerformClick(); });
                        return true;
                    },
                    () =>
                    {
                        ConfirmChangesWindow confirm = StartTests.Open<ConfirmChangesWindow>();
                        if (confirm == null)
                            return false;
                        // The description is kept for the checks made after the wizard has
                        // finished.
                        description = StartTests.Find(confirm, "descriptionBox").Text;
                        ((Button)StartTests.Find(confirm, "okButton")).PerformClick();
                        return true;
                    },
                    () =>
                    {
                        WizardResultsWindow results = StartTests.Open<WizardResultsWindow>();
                        if (results == null)
                            return false;
                        // The first result row's second column must hold text, though its content
                        // is not checked.
                        result = ((ListView)StartTests.Find(results, "resultsList")).Items[0].SubItems[1].Text;
                        ((Button)StartTests.Find(results, "closeButton")).PerformClick();
                        return true;
                    });
                Assert.Contains("Globex", description);
                Assert.Contains("Green", description);
                // Garage was not edited, so it must not appear among the changes.
                Assert.DoesNotContain("Garage", description);
                Assert.NotNull(result);
                using (ProjectWrapper fence = alice.GetProjectByID(fenceId))
                {
                    // The server now holds the imported Customer value and memo.
                    Assert.Equal("Globex", fence.GetFieldValue("_0"));
                    Assert.Equal("Green", fence.Memo);
                }
            }
            finally
            {
                // book stays null if no new export was found, and then nothing is deleted.
                if (book != null)
                    File.Delete(book);
            }
        }
    }
}
