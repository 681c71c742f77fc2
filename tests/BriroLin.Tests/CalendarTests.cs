/*
 * Tests how a user's Gantt items reach the calendar. A shared helper creates a project whose chart
 * has one item with an attached resource. One test reads that item back through the bulk Gantt
 * data query and checks that a user outside the project gets nothing. The other test drives the
 * calendar window's export through its dialogs and reopens the workbook it writes. xUnit builds a
 * new class instance for every test, so each test gets its own TestServer, which Dispose tears
 * down afterwards.
 */
using System;
using System.IO;
using System.Windows.Forms;
using BriroLin.Reports;
using MiddleManagerWrapper;
using Xunit;

namespace BriroLin.Tests
{
    public class CalendarTests : IDisposable
    {
        readonly TestServer server = new TestServer();

        public void Dispose()
        {
            server.Dispose();
        }

        /// <summary>
        /// bob's project with a chart item of two days from today, using the van.
        /// </summary>
        static string ProjectWithChart(ManagerWrapper bob)
        {
            // The returned id, not the name, is what SetAttachedResources takes later, paired with
            // an "owner/name" display label.
            string van = bob.SaveAttachableResource("bob", null, "Van 1", "", true);
            using (UserRoleWrapper role = ProjectListTests.Evaluator())
            {
                // The creator is assigned this role, so it carries the Gantt right that the chart
                // save below depends on.
                role.CanUpdateGanttChart = true;
                using (ProjectWrapper project = bob.CreateProject("Fence", "", DateTime.Today, null, null, null, new[] { "bob" }, new[] { role }))
                using (GanttChartWrapper chart = bob.LoadGanttChart(project, 0))
                {
                    // DateTime.Today is Local. SpecifyKind relabels the same clock value as UTC
                    // without shifting it. DateTime equality ignores Kind, so the later
                    // comparisons with DateTime.Today check that the stored ticks come back
                    // unchanged.
                    DateTime today = DateTime.SpecifyKind(DateTime.Today, DateTimeKind.Utc);
                    chart.AddItem("Paint", today, today.AddDays(1));
                    // Item index 0 gets one resource id, with its label at the same position in
                    // the second array.
                    chart.SetAttachedResources(0, new[] { van }, new[] { "bob/Van 1" });
                    bob.SaveGanttChart(project, chart);
                    // Only the id leaves. The project and chart wrappers are disposed on the way
                    // out of the using blocks.
                    return project.ID;
                }
            }
        }

        [Fact]
        public void GanttDataListsTheItemsOfTheUsersProjects()
        {
            using (ManagerWrapper bob = server.NewUser("bob"))
            using (ManagerWrapper carol = server.NewUser("carol"))
            {
                string id = ProjectWithChart(bob);
                string[] ids, names, events, descriptions;
                DateTime[] starts, ends;
                GanttChartWrapper.ConfirmedState[] states;
                string[][] resources, altNames;
                // The out arrays run in parallel, with index i in each describing the same chart
                // item. ids holds the id of the project that owns the item.
                bob.GetGanttData(out ids, out names, out events, out descriptions, out starts, out ends, out states, out resources, out altNames);
                Assert.Equal(new[] { id }, ids);
                Assert.Equal("Paint", events[0]);
                Assert.Equal(DateTime.Today, starts[0]);
                Assert.Equal(DateTime.Today.AddDays(1), ends[0]);
                // resources[0] lists the ids attached to the first item. Looking the first one up
                // resolves it back to the van's name.
                using (AttachableResourceWrapper van = bob.GetAttachableResource(resources[0][0]))
                    Assert.Equal("Van 1", van.Name);
                // The second user is not assigned to the project, so the same query returns no
                // items.
                carol.GetGanttData(out ids, out names, out events, out descriptions, out starts, out ends, out states, out resources, out altNames);
                Assert.Empty(ids);
            }
        }

        [Fact]
        public void TheCalendarExportFillsAWorkbookThatOpensAgain()
        {
            string documents = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            // These are the workbooks that existed before the test, so the new one can be singled
            // out afterwards even when older files match the pattern.
            string[] before = Directory.GetFiles(documents, "Book*.xls");
            // book stays null until the new workbook is found, so the finally block deletes only a
            // file this test produced.
            string book = null;
            try
            {
                using (ManagerWrapper bob = server.NewUser("bob"))
                {
                    ProjectWithChart(bob);
                    CalendarWindow calendar = new CalendarWindow();
                    // The three steps run in order. Each returns false while the window state it
                    // needs is missing (the export dialog not yet open, or still open), and true
                    // once it has acted.
                    StartTests.Run(calendar,
                        () =>
                        {
                            calendar.Manager = bob;
                            // BeginInvoke queues the click on the window's message loop, so the
                            // button press happens after this step has returned.
                            calendar.BeginInvoke((MethodInvoker)delegate { ((Button)StartTests.Find(calendar, "exportListButton")).PerformClick(); });
                            return true;
                        },
                        () =>
                        {
                            ExportToExcelWindow export = StartTests.Open<ExportToExcelWindow>();
                            if (export == null)
                                return false;
                            ((Button)StartTests.Find(export, "continueButton")).PerformClick();
                            return true;
                        },
                        () =>
                        {
                            // The calendar is closed only once the export dialog has gone away.
                            if (StartTests.Open<ExportToExcelWindow>() != null)
                                return false;
                            calendar.Close();
                            return true;
                        });
                }
                // A new workbook, which the stand-in saves into the documents folder when it is shown.
                book = Assert.Single(Directory.GetFiles(documents, "Book*.xls"), f => Array.IndexOf(before, f) < 0);
                Excel excel = new Excel();
                Assert.True(excel.StartExcel());
                // 3 forces macros off before a workbook is opened.
                Assert.Equal(3, excel.ExcelApp.GetType().GetProperty("AutomationSecurity").GetValue(excel.ExcelApp));
                // OpenFile returns true when Excel opened the workbook.
                Assert.True(excel.OpenFile(book));
                Assert.Equal(new[] { "Sheet1" }, excel.GetWorksheetNames());
                // Cells are addressed by row and then column, both counted from 1. A cell comes
                // back as a plain object, so its Value is read by reflection.
                object sheet = excel.GetWorksheet("Sheet1");
                Assert.StartsWith("Events scheduled for", (string)excel.GetCell(sheet, 1, 1).GetType().GetProperty("Value").GetValue(excel.GetCell(sheet, 1, 1)));
                // The item runs from today to tomorrow, so its text in row 3, column 3 counts
                // today as day 1 of 2.
                Assert.StartsWith("Paint - Day 1/2", (string)excel.GetCell(sheet, 3, 3).GetType().GetProperty("Value").GetValue(excel.GetCell(sheet, 3, 3)));
                // Excel is closed here, before the finally block deletes the workbook.
                excel.Close();
            }
            finally
            {
                // When the export never produced a file, there is nothing to remove.
                if (book != null)
                    File.Delete(book);
            }
        }
    }
}
