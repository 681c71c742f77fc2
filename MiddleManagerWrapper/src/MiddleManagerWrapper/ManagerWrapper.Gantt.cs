using System;
using System.Collections.Generic;
using System.Linq;
using MiddleManager;
using MiddleManagerDll;

namespace MiddleManagerWrapper {

    public partial class ManagerWrapper {

        /// <summary>
        /// The id of an attached entry that is only a name, with no resource behind it.
        /// </summary>
        public string ZeroGuid { get { return Guid.Empty.ToString("B"); } }

        /// <summary>
        /// How many versions of the project's Gantt chart are saved.
        /// </summary>
        public int GetGanttChartVersionCount(ProjectWrapper project) {
            return project.Record.GanttVersions.Count;
        }

        /// <summary>
        /// A saved version of the chart, numbered from 1; the newest with version 0, and an empty
        /// chart when none is saved. The caller disposes it.
        /// </summary>
        public unsafe GanttChartWrapper LoadGanttChart(ProjectWrapper project, int version) {
            List<GanttChartRecord> versions = project.Record.GanttVersions;
            if (versions.Count == 0)
                return new GanttChartWrapper();
            GanttChartRecord chart = versions[version == 0 ? versions.Count - 1 : version - 1];
            return new GanttChartWrapper(Module1.NewHandle<GanttChart>(Module1.Copy(chart)));
        }

        /// <summary>
        /// Saves the chart as a new version. Needs the right to modify the Gantt chart.
        /// </summary>
        public void SaveGanttChart(ProjectWrapper project, GanttChartWrapper chart) {
            Require(project, UserRoleRight.CanUpdateGanttChart, "modify its Gantt chart");
            Update(project, new GanttChartChange(chart.Record));
        }

        /// <summary>
        /// Every item of the newest Gantt chart of each of the user's projects, as parallel
        /// arrays; the dates are local midnights of the items' days.
        /// </summary>
        public void GetGanttData(out string[] projectIDs, out string[] projectNames, out string[] eventNames, out string[] descriptions,
            out DateTime[] startBoundaryDates, out DateTime[] endBoundaryDates, out GanttChartWrapper.ConfirmedState[] isConfirmed,
            out string[][] resourceNamesAndGroups, out string[][] resourceAltNames) {
            var items = Native.LoadProjects().Where(p => p.GanttVersions.Count > 0)
                .SelectMany(p => p.GanttVersions[p.GanttVersions.Count - 1].Items.Select(item => new { Project = p, Item = item })).ToList();
            projectIDs = items.Select(i => i.Project.ID).ToArray();
            projectNames = items.Select(i => i.Project.Title).ToArray();
            eventNames = items.Select(i => i.Item.Name).ToArray();
            descriptions = items.Select(i => i.Item.Label).ToArray();
            startBoundaryDates = items.Select(i => new DateTime(i.Item.Start.Year, i.Item.Start.Month, i.Item.Start.Day)).ToArray();
            endBoundaryDates = items.Select(i => new DateTime(i.Item.End.Year, i.Item.End.Month, i.Item.End.Day)).ToArray();
            isConfirmed = items.Select(i => i.Item.State).ToArray();
            resourceNamesAndGroups = items.Select(i => (string[])i.Item.ResourceIds.Clone()).ToArray();
            resourceAltNames = items.Select(i => (string[])i.Item.ResourceAlternateNames.Clone()).ToArray();
        }

        IEnumerable<AttachableResourceRecord> Resources {
            get { return Native.Groups.Values.SelectMany(g => g.Resources); }
        }

        /// <summary>
        /// The resources of every group of the user; the caller disposes them.
        /// </summary>
        public AttachableResourceWrapper[] GetAttachableResourceList() {
            return Resources.Select(r => new AttachableResourceWrapper(Module1.Copy(r))).ToArray();
        }

        public AttachableResourceWrapper[] GetAttachableResourceList(string groupName) {
            return Resources.Where(r => r.Group == groupName).Select(r => new AttachableResourceWrapper(Module1.Copy(r))).ToArray();
        }

        /// <summary>
        /// Null when there is no such resource.
        /// </summary>
        public AttachableResourceWrapper GetAttachableResource(string id) {
            AttachableResourceRecord resource = Resources.FirstOrDefault(r => r.Id == id);
            return resource == null ? null : new AttachableResourceWrapper(Module1.Copy(resource));
        }

        /// <summary>
        /// Creates (id null) or changes a group's resource and gives its id. Needs the group's
        /// right to change resources.
        /// </summary>
        public string SaveAttachableResource(string groupName, string id, string name, string comment, bool isAttachable) {
            GroupRecord group = Native.Call(s => s.GetGroup(Native.UserName, Native.PasswordHash, groupName));
            if (group == null || !group.Members.Exists(m => m.Email == UserName && m.Status == GroupMember.Status.Active && m.CanChangeResources))
                throw new UnauthorizedAccessException("You may not change the resources of the group " + groupName + ".");
            AttachableResourceRecord resource = id == null ? null : group.Resources.Find(r => r.Id == id);
            if (resource == null) {
                resource = new AttachableResourceRecord { Id = Guid.NewGuid().ToString("B"), Group = groupName };
                group.Resources.Add(resource);
            }
            resource.Name = name;
            resource.Comment = comment;
            resource.IsAttachable = isAttachable;
            Native.SaveGroup(group);
            return resource.Id;
        }
    }
}
