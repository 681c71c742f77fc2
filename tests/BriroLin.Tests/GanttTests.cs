using System;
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
                DateTime start = new DateTime(2027, 3, 1, 0, 0, 0, DateTimeKind.Utc);
                using (ProjectWrapper project = alice.CreateProject("Build a shed", "", DateTime.Today, null, null, null, new[] { "alice" }, new[] { evaluator }))
                {
                    using (GanttChartWrapper chart = alice.LoadGanttChart(project, 0))
                    {
                        Assert.Equal(0, chart.ItemCount);
                        chart.AddItem("Design", start, start.AddDays(2));
                        chart.AddItem("Build", start.AddDays(3), start.AddDays(9));
                        chart.SetConfirmedState(1, GanttChartWrapper.ConfirmedState.Confirmed);
                        chart.SetAttachedResources(1, new[] { van }, new[] { "alice/Van 1" });
                        alice.SaveGanttChart(project, chart);
                        chart.RenameItem(0, "Plan");
                        chart.SwapRows(0, 1);
                        alice.SaveGanttChart(project, chart);
                    }
                    Assert.Equal(2, alice.GetGanttChartVersionCount(project));
                    using (GanttChartWrapper chart = alice.LoadGanttChart(project, 0))
                    {
                        string name, label;
                        DateTime from, to;
                        GanttChartWrapper.ConfirmedState state;
                        chart.GetItem(0, out name, out from, out to, out label, out state);
                        Assert.Equal(new object[] { "Build", start.AddDays(3), start.AddDays(9), GanttChartWrapper.ConfirmedState.Confirmed },
                            new object[] { name, from, to, state });
                        string[] ids, names;
                        chart.GetAttachedResources(0, out ids, out names);
                        using (AttachableResourceWrapper resource = alice.GetAttachableResource(ids[0]))
                            Assert.Equal("Van 1", resource.Name);
                        chart.GetItem(1, out name, out from, out to, out label, out state);
                        Assert.Equal("Plan", name);
                    }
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

        [Fact]
        public void RowNamesMustBeNewAndPlain()
        {
            using (GanttChart chart = new GanttChart())
            {
                chart.AddLine("Design", DateTime.UtcNow.Date, DateTime.UtcNow.Date, "", new string[0], new string[0], GanttChartWrapper.ConfirmedState.Projected);
                Assert.True(chart.IsRowNameValid("Build", false));
                Assert.False(chart.IsRowNameValid("", false));
                Assert.False(chart.IsRowNameValid("Build;Paint", false));
                Assert.False(chart.IsRowNameValid("Design", false));
            }
        }
    }
}
