/*
 * Exercises Gantt charts at two levels. First, a server round trip where every save adds a chart
 * version, with index 0 loading the newest. Second, the GanttChart control, whose row menu and
 * rename box are driven without showing a window: ClickRowMenu reaches the row bar's private menu
 * fields by reflection, and PressEscape raises the protected key-press handler. The rename and
 * remove checks share that path, and the last test calls the row-name validator directly.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BriroLin.Gantt;
using MiddleManagerWrapper;
using Xunit;

namespace BriroLin.Tests
{
    public class GanttTests : IDisposable
    {
        readonly TestServer server = new TestServer();

        public void Dispose()
        {
            server.Dispose();
        }

        [Fact]
        public void ChartItemsAndTheirResourcesRoundTripAsNewVersions()
        {
            using (ManagerWrapper alice = server.NewUser("alice"))
            using (UserRoleWrapper evaluator = ProjectListTests.Evaluator())
            {
                evaluator.CanUpdateGanttChart = true;
                string van = alice.SaveAttachableResource("alice", null, "Van 1", "White", true);
                // A fixed UTC start makes the expected item times in the later assertions exact.
                DateTime start = new DateTime(2027, 3, 1, 0, 0, 0, DateTimeKind.Utc);
                using (ProjectWrapper project = alice.CreateProject("Build a shed", "", DateTime.Today, null, null, null, new[] { "alice" }, new[] { evaluator }))
                {
                    using (GanttChartWrapper chart = alice.LoadGanttChart(project, 0))
                    {
                        // The newest chart of a new project has no items.
                        Assert.Equal(0, chart.ItemCount);
                        chart.AddItem("Design", start, start.AddDays(2));
                        chart.AddItem("Build", start.AddDays(3), start.AddDays(9));
                        // Item index 1 is "Build". Its confirmed state and resource should travel
                        // with it through the swap below.
                        chart.SetConfirmedState(1, GanttChartWrapper.ConfirmedState.Confirmed);
                        chart.SetAttachedResources(1, new[] { van }, new[] { "alice/Van 1" });
                        // The first save stores the chart as "Design", then "Build".
                        alice.SaveGanttChart(project, chart);
                        // The rename and the swap change only the in-memory chart until the second
                        // save, which becomes a second version: "Build", then "Plan".
                        chart.RenameItem(0, "Plan");
                        chart.SwapRows(0, 1);
                        alice.SaveGanttChart(project, chart);
                    }
                    // Two saves give two versions.
                    Assert.Equal(2, alice.GetGanttChartVersionCount(project));
                    using (GanttChartWrapper chart = alice.LoadGanttChart(project, 0))
                    {
                        string name, label;
                        DateTime from, to;
                        GanttChartWrapper.ConfirmedState state;
                        chart.GetItem(0, out name, out from, out to, out label, out state);
                        // After the swap "Build" is row 0 and keeps its dates and confirmed state,
                        // so SwapRows moves the whole item, not just its name.
                        Assert.Equal(new object[] { "Build", start.AddDays(3), start.AddDays(9), GanttChartWrapper.ConfirmedState.Confirmed },
                            new object[] { name, from, to, state });
                        string[] ids, names;
                        // The attached resource moved with the row to index 0.
                        chart.GetAttachedResources(0, out ids, out names);
                        using (AttachableResourceWrapper resource = alice.GetAttachableResource(ids[0]))
                            Assert.Equal("Van 1", resource.Name);
                        chart.GetItem(1, out name, out from, out to, out label, out state);
                        Assert.Equal("Plan", name);
                    }
                    // Index 1 loads the older version, saved before the rename and swap, so its
                    // row 0 is still "Design".
                    using (GanttChartWrapper first = alice.LoadGanttChart(project, 1))
                    {
                        string name, label;
                        DateTime from, to;
                        GanttChartWrapper.ConfirmedState state;
                        first.GetItem(0, out name, out from, out to, out label, out state);
                        Assert.Equal("Design", name);
                    }
                }
            }
        }

        /// <summary>
        /// The menu item is picked by its exact text. Single throws if none or several match, so a
        /// change to the menu wording fails the test here.
        /// </summary>
        static void ClickRowMenu(GanttRowBar rowBar, int row, string item)
        {
            // The row the menu was opened on, as a right click sets it.
            typeof(GanttRowBar).GetField("clickedRow", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(rowBar, row);
            // The context menu is held in a private instance field, not exposed by the row bar.
            ContextMenu menu = (ContextMenu)typeof(GanttRowBar).GetField("contextMenu", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(rowBar);
            menu.MenuItems.Cast<MenuItem>().Single(m => m.Text == item).PerformClick();
        }

        /// <summary>
        /// OnKeyPress is protected on Control, so it is invoked by reflection to raise KeyPress as
        /// if the key were typed. Char 27 is the ASCII Escape character.
        /// </summary>
        static void PressEscape(TextBox box)
        {
            typeof(Control).GetMethod("OnKeyPress", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(box, new object[] { new KeyPressEventArgs((char)27) });
        }

        [Fact]
        public void ARowIsRenamedOrRemovedFromItsMenu()
        {
            // This chart is built directly, with no chart data behind it, which the removal check
            // below relies on.
            using (GanttChart chart = new GanttChart())
            {
                // Each row starts and ends on the same date and has empty resource id and name
                // arrays.
                chart.AddLine("Design", DateTime.UtcNow.Date, DateTime.UtcNow.Date, "", new string[0], new string[0], GanttChartWrapper.ConfirmedState.Projected);
                chart.AddLine("Build", DateTime.UtcNow.Date, DateTime.UtcNow.Date, "", new string[0], new string[0], GanttChartWrapper.ConfirmedState.Projected);
                GanttRowBar rowBar = (GanttRowBar)StartTests.Find(chart, "rowBar");
                // The first bar in the field is taken as the "Design" bar, the one that removing
                // row 0 should dispose.
                GanttBar design = StartTests.Find(chart, "field").Controls.OfType<GanttBar>().First();

                // Escape cancels the rename, and the next rename opens its own box.
                ClickRowMenu(rowBar, 1, "Rename Row");
                // Renaming places exactly one TextBox inside the row bar.
                TextBox box = rowBar.Controls.OfType<TextBox>().Single();
                PressEscape(box);
                // Escape takes the box away rather than leaving it open.
                Assert.Empty(rowBar.Controls.OfType<TextBox>());
                ClickRowMenu(rowBar, 0, "Rename Row");
                box = rowBar.Controls.OfType<TextBox>().Single();
                // The new box is filled with the chosen row's current name.
                Assert.Equal("Design", box.Text);
                PressEscape(box);

                // A chart shown without chart data loses the row from the display alone, and the
                // removed bar no longer listens for the type colours.
                ClickRowMenu(rowBar, 0, "Remove Row");
                // Rows drops from 2 to 1, and "Build" moves up to index 0.
                Assert.Equal(1, chart.Rows);
                Assert.Equal("Build", rowBar.GetLine(0));
                Assert.True(design.IsDisposed);
                // typeColorChanged is a private static delegate shared by every GanttBar. It is
                // null when no bar is subscribed.
                Delegate colorListeners = (Delegate)typeof(GanttBar).GetField("typeColorChanged", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
                // Each invocation's Target is the bar that subscribed, so the disposed bar must
                // not appear among them.
                Assert.DoesNotContain(design, colorListeners == null ? new object[0] : colorListeners.GetInvocationList().Select(d => d.Target));
            }
        }

        [Fact]
        public void RowNamesMustBeNewAndPlain()
        {
            using (GanttChart chart = new GanttChart())
            {
                chart.AddLine("Design", DateTime.UtcNow.Date, DateTime.UtcNow.Date, "", new string[0], new string[0], GanttChartWrapper.ConfirmedState.Projected);
                // A new name without special characters passes. An empty name, a name containing a
                // semicolon, or an existing row's name fails.
                Assert.True(chart.IsRowNameValid("Build", false));
                Assert.False(chart.IsRowNameValid("", false));
                Assert.False(chart.IsRowNameValid("Build;Paint", false));
                Assert.False(chart.IsRowNameValid("Design", false));
            }
        }
    }
}
