/*
 * Checks three things: copying a project under each copy option, solving square, wide and tall
 * linear systems with Matrix2D, and a save-then-load round trip of the client configuration. The
 * Copy helper spreads a CopyProjectOptions object over CopyProject's six boolean flags. The
 * positional constructor takes those flags in the order notes, checklist, clear checks, chart,
 * field values, users and roles, as the assertions on each copy bear out. The default options copy
 * every part but clear the checklist checks.
 */
using System;
using System.IO;
using System.Linq;
using BriroLin.Projects;
using Matrices;
using MiddleManagerWrapper;
using Xunit;

namespace BriroLin.Tests
{
    public class CopyProjectTests : IDisposable
    {
        readonly TestServer server = new TestServer();

        public void Dispose()
        {
            server.Dispose();
        }

        /// <summary>
        /// All six arguments are bool, so passing them out of order would compile and silently copy
        /// the wrong parts.
        /// </summary>
        static ProjectWrapper Copy(ManagerWrapper manager, ProjectWrapper source, CopyProjectOptions options)
        {
            return manager.CopyProject(source, options.CopyNotesAndProjectHistory, options.CopyChecklist, options.ClearChecklistItems,
                options.CopyGanttChart, options.CopyFieldValues, options.CopyUsersAndRoles);
        }

        [Fact]
        public void ACopyTakesThePartsEachOptionAsksFor()
        {
            using (ManagerWrapper alice = server.NewUser("alice"))
            using (UserRoleWrapper evaluator = ProjectListTests.Evaluator())
            using (UserRoleWrapper worker = ProjectListTests.Worker())
            {
                // The second user's account must exist before it is assigned. The manager is
                // disposed at once because only the account is needed.
                server.NewUser("bob").Dispose();
                // The creator's role needs the field and Gantt rights for the field update and
                // chart save below.
                evaluator.CanUpdateFields = evaluator.CanUpdateGanttChart = true;
                ProjectWrapper source = alice.CreateProject("Fence", "", DateTime.Today, null, null, null, new[] { "alice", "bob" }, new[] { evaluator, worker });
                alice.AddNote(source, "Buy paint");
                alice.SetChecklist(source, new[] { "Sand", "Paint" }, new[] { true, false });
                // A copy without field values has no "_0" field at all, so reading it throws
                // ArgumentException.
                alice.UpdateField(source, new[] { "_0" }, new[] { "Green" });
                using (GanttChartWrapper chart = alice.LoadGanttChart(source, 0))
                {
                    chart.AddItem("Sand", DateTime.UtcNow.Date, DateTime.UtcNow.Date.AddDays(1));
                    alice.SaveGanttChart(source, chart);
                }

                // The default options copy everything. The source's first checklist item is
                // checked, but the copy's is not, because the checks are cleared.
                using (ProjectWrapper all = Copy(alice, source, new CopyProjectOptions()))
                {
                    Assert.NotEqual(source.ID, all.ID);
                    Assert.Equal(source.NoteCount, all.NoteCount);
                    Assert.Equal(new[] { "Sand", "Paint" }, Enumerable.Range(0, all.ChecklistItemCount).Select(all.GetChecklistItem).ToArray());
                    Assert.False(all.GetChecklistItemChecked(0));
                    // One saved chart version in the source becomes one version in the copy.
                    Assert.Equal(1, alice.GetGanttChartVersionCount(all));
                    Assert.Equal("Green", all.GetFieldValue("_0"));
                    // GetAssigneeIndex is negative for a user who is not assigned, so a value of 0
                    // or more means the worker came across with the users and roles.
                    Assert.True(all.GetAssigneeIndex("bob") >= 0);
                }
                // Only the checklist flag is set and clear checks is off, so the checklist arrives
                // with its checks kept and every other part is left out.
                using (ProjectWrapper none = Copy(alice, source, new CopyProjectOptions(false, true, false, false, false, false)))
                {
                    Assert.Equal(0, none.NoteCount);
                    Assert.True(none.GetChecklistItemChecked(0));
                    Assert.Equal(0, alice.GetGanttChartVersionCount(none));
                    Assert.Throws<ArgumentException>(() => none.GetFieldValue("_0"));
                    // Without users and roles, the copying user is the only assignee. The next
                    // check shows that this user still holds evaluate and change-roles rights.
                    Assert.Equal(1, none.AssigneeCount);
                    using (UserRoleWrapper own = none.GetAssigneeRoleCopy("alice"))
                        Assert.True(own.CanEvaluate && own.CanChangeRoles);
                }
                // The checklist is off while clear checks is on, so the copy has no items at all.
                using (ProjectWrapper noChecklist = Copy(alice, source, new CopyProjectOptions(true, false, true, true, true, true)))
                    Assert.Equal(0, noChecklist.ChecklistItemCount);
            }
        }

        [Fact]
        public void SolveForGivesTheSolutionOfASystemOfAnyShape()
        {
            // x + y = 3, 2x - y = 0
            Matrix2D system = new Matrix2D(new[] { new double[] { 1, 1 }, new double[] { 2, -1 } });
            Matrix2D solution;
            // The one-dimensional right-hand side becomes a column. The solution is also a column,
            // read row by row via GetMatrix()[i][0]. Adding the two equations gives 3x = 3, so x =
            // 1 and y = 2.
            Assert.True(system.SolveFor(new Matrix2D(new double[] { 3, 0 }), out solution));
            // The third argument compares to 9 decimal places, which tolerates floating-point
            // round-off.
            Assert.Equal(1, solution.GetMatrix()[0][0], 9);
            Assert.Equal(2, solution.GetMatrix()[1][0], 9);
            // x + y = 3, y + z = 2: one solution for each unknown, the free z taken as 0.
            Matrix2D wide = new Matrix2D(new[] { new double[] { 1, 1, 0 }, new double[] { 0, 1, 1 } });
            // With the free z set to 0, the second row gives y = 2 and then the first gives x = 1.
            Assert.True(wide.SolveFor(new Matrix2D(new double[] { 3, 2 }), out solution));
            Assert.Equal(new[] { 1.0, 2.0, 0.0 }, Array.ConvertAll(solution.GetMatrix(), row => row[0]));
            // x + y = 3, 2x - y = 0, x = 1, and the same with x = 2, which no solution meets.
            Matrix2D tall = new Matrix2D(new[] { new double[] { 1, 1 }, new double[] { 2, -1 }, new double[] { 1, 0 } });
            // The first two rows force x = 1 and y = 2, and the extra row x = 1 agrees, so the
            // tall system still solves.
            Assert.True(tall.SolveFor(new Matrix2D(new double[] { 3, 0, 1 }), out solution));
            Assert.Equal(new[] { 1.0, 2.0 }, Array.ConvertAll(solution.GetMatrix(), row => row[0]));
            // Here the extra row says x = 2, which contradicts the forced x = 1, so SolveFor
            // returns false.
            Assert.False(tall.SolveFor(new Matrix2D(new double[] { 3, 0, 2 }), out solution));
        }

        [Fact]
        public void ASavedConfigLoadsWithItsValues()
        {
            string file = Path.Combine(server.Folder, "saved", "MMConfig.txt");
            // The subfolder is created first so that Save has a directory to write into.
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            ManagerConfigWrapper saved = new ManagerConfigWrapper();
            saved.UserName = "alice";
            saved.Server = "localhost";
            saved.Port = 7460;
            saved.SavePassword = false;
            saved.ProjectWindowWidth = 640;
            // Colours are compared through ToArgb below, because Color equality also compares name
            // and known-colour state, not just the channel values.
            saved.GanttConfirmedColor = System.Drawing.Color.FromArgb(10, 20, 30);
            saved.Save(file);
            ManagerConfigWrapper loaded = new ManagerConfigWrapper();
            Assert.True(loaded.Load(file));
            // Both arrays are object arrays, so all six values are checked in one assertion and
            // the ints are compared boxed.
            Assert.Equal(new object[] { "alice", "localhost", 7460, false, 640, System.Drawing.Color.FromArgb(10, 20, 30).ToArgb() },
                new object[] { loaded.UserName, loaded.Server, loaded.Port, loaded.SavePassword, loaded.ProjectWindowWidth, loaded.GanttConfirmedColor.ToArgb() });
        }
    }
}
