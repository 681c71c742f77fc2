/*
 * Lists, saves and evaluates report definitions and project filters for the signed-in user.
 * GetReportDefinitions flattens every group's definitions into wrappers. SaveReportDefinition
 * fetches the group, checks that the user may change its reports, replaces the definition by title
 * and saves the group back. MatchesFilter first gates on project type, then collects one boolean
 * per active criterion and joins them with AND or OR; Compare does the date tests on whole days.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MiddleManager;
using MiddleManagerDll;

namespace MiddleManagerWrapper {

    public partial class ManagerWrapper {

        /// <summary>
        /// The saved report definitions of the user's groups; the caller disposes them.
        /// </summary>
        public ReportDefWrapper[] GetReportDefinitions() {
            // Each definition passes through Module1.Copy before it is wrapped, so the caller
            // disposes these wrappers rather than the groups' own records.
            return Native.Groups.Values.SelectMany(g => g.ReportDefs).Select(d => new ReportDefWrapper(Module1.Copy(d))).ToArray();
        }

        /// <summary>
        /// Saves a report definition in the group, replacing the one of the same title, and
        /// returns it. Needs the group's right to change reports.
        /// </summary>
        public ReportDefWrapper SaveReportDefinition(string groupName, string title, string category, string header,
            FilterCriteriaWrapper criteria, ReportDefWrapper.Column[] columns, int[] widths) {
            GroupRecord group = Native.Call(s => s.GetGroup(Native.UserName, Native.PasswordHash, groupName));
            // A group that is not found fails the same way as a missing right. The user must be an
            // Active member with CanChangeReports.
            if (group == null || !group.Members.Exists(m => m.Email == UserName && m.Status == GroupMember.Status.Active && m.CanChangeReports))
                throw new UnauthorizedAccessException("You may not change the reports of the group " + groupName + ".");
            // A null category or header becomes "", and null criteria become a fresh record that
            // lets every project through. Columns and widths must not be null.
            ReportDefRecord definition = new ReportDefRecord {
                Title = title, ReportCategory = category ?? "", ReportHeader = header ?? "", UserGroup = groupName, IsActive = true,
                IncludeIf = ReportDef.InclusionCriterion.IncludeAll,
                Criteria = criteria == null ? new FilterCriteriaRecord() : Module1.Copy(criteria.Record),
                Columns = columns.Select(c => (int)c).ToArray(), ColumnWidths = (int[])widths.Clone()
            };
            // Removing before adding keeps titles unique within the group: every older definition
            // with this title goes, even duplicates.
            group.ReportDefs.RemoveAll(d => d.Title == title);
            group.ReportDefs.Add(definition);
            Native.SaveGroup(group);
            // The caller gets a copy, not the record just stored in the group.
            return new ReportDefWrapper(Module1.Copy(definition));
        }

        /// <summary>
        /// Whether the project passes the filter: of its project type, if one is named, and
        /// meeting all (ResultsAnd) or any of the criteria that are on. The search text is one
        /// criterion, met when any of the chosen fields contains it, case aside; with no
        /// criterion on, every project passes.
        /// </summary>
        public bool MatchesFilter(ProjectWrapper wrapper, FilterCriteriaWrapper criteria) {
            ProjectRecord project = wrapper.Record;
            FilterCriteriaRecord filter = criteria.Record;
            // The group is compared only when a project type name is given as well.
            if (filter.ProjectDefinitionName != null && (project.ProjectType != filter.ProjectDefinitionName
                || (filter.ProjectDefinitionGroup != null && project.ProjectTypeGroup != filter.ProjectDefinitionGroup)))
                return false;
            List<bool> results = new List<bool>();
            List<string> searched = new List<string>();
            if (filter.FilterTitle) searched.Add(project.Title);
            if (filter.FilterCreator) searched.Add(project.Creator);
            if (filter.FilterUser) searched.AddRange(project.Assignees.Select(a => a.Key));
            if (filter.FilterDescription) searched.Add(project.Description);
            if (filter.FilterNotes) searched.AddRange(project.Notes.Select(n => n.Text));
            if (filter.FilterMemo) searched.Add(project.Memo);
            if (filter.FilterTopNotes) searched.Add(project.TopNotes);
            // Custom field i is searched under the key "_i". A chosen field with no value adds
            // nothing.
            for (int i = 0; i < filter.FilterCustomFields.Count; i++) {
                string value;
                if (filter.FilterCustomFields[i] && project.Fields.TryGetValue("_" + i, out value))
                    searched.Add(value);
            }
            // Whether a search counts depends on the flags, not on found text. With only
            // FilterNotes on and no notes, the criterion is false.
            bool searching = filter.FilterTitle || filter.FilterCreator || filter.FilterUser || filter.FilterDescription || filter.FilterNotes
                || filter.FilterMemo || filter.FilterTopNotes || filter.FilterCustomFields.Contains(true);
            if (searching)
                results.Add(searched.Exists(text => text != null && text.IndexOf(filter.SearchText, StringComparison.OrdinalIgnoreCase) >= 0));
            if (filter.FilterIsComplete)
                results.Add(project.IsComplete == filter.IsComplete);
            if (filter.FilterIsTurnedIn)
                results.Add(project.IsTurnedIn == filter.IsTurnedIn);
            if (filter.FilterDueDate)
                results.Add(Compare(project.DueTime.ToLocalTime().Date, Module1.ToDateTime(filter.DueDate).Date, filter.DueDateComparison));
            if (filter.FilterCreatedDate)
                results.Add(Compare(project.CreatedTime.ToLocalTime().Date, Module1.ToDateTime(filter.CreatedDate).Date, filter.CreatedDateComparison));
            if (results.Count == 0)
                return true;
            // With results {true, false}, ResultsAnd gives false; otherwise the result is true.
            return filter.ResultsAnd ? !results.Contains(false) : results.Contains(true);
        }

        static bool Compare(DateTime date, DateTime limit, FilterCriteria.ComparisonType comparison) {
            switch (comparison) {
                case FilterCriteria.ComparisonType.LessThanOrEqual: return date <= limit;
                case FilterCriteria.ComparisonType.GreaterThanOrEqual: return date >= limit;
                // Any comparison other than the two above means same day.
                default: return date == limit;
            }
        }
    }
}
