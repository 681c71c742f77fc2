using System;
using System.Collections.Generic;
using System.Linq;
using MiddleManager;
using MiddleManagerDll;

namespace MiddleManagerWrapper {

    public partial class ManagerWrapper {

        #region Groups and contacts

        /// <summary>
        /// The groups the signed-in user belongs to.
        /// </summary>
        public int GroupCount { get { return Native.Account.Groups.Count; } }

        public string GetGroupName(int index) { return Native.Account.Groups[index]; }

        public string PrimaryGroup { get { return Native.Account.PrimaryGroup; } }

        /// <summary>
        /// The group as the server has it now; the caller disposes it.
        /// </summary>
        public unsafe UserGroupWrapper GetUserGroup(string groupName) {
            GroupRecord group = Native.Call(s => s.GetGroup(Native.UserName, Native.PasswordHash, groupName));
            return group == null ? null : new UserGroupWrapper(Module1.NewHandle<UserGroup>(group));
        }

        List<MemberRecord> Contacts(string groupName) {
            GroupRecord group;
            if (!Native.Groups.TryGetValue(groupName, out group))
                return new List<MemberRecord>();
            return group.Members.FindAll(m => m.Status == GroupMember.Status.Active);
        }

        /// <summary>
        /// The contacts of a group are its active members.
        /// </summary>
        public int GetContactCount(string groupName) { return Contacts(groupName).Count; }

        public void GetContact(string groupName, int index, out string name, out string id) {
            name = id = Contacts(groupName)[index].Email;
        }

        /// <summary>
        /// The name shown for a contact or an assignee group's key; "" when it is unknown.
        /// </summary>
        public string GetContactName(string id) {
            AssigneeGroupRecord assigneeGroup = Native.FindAssigneeGroup(id);
            if (assigneeGroup != null)
                return assigneeGroup.Name;
            foreach (string group in Native.Groups.Keys)
                if (Contacts(group).Exists(m => m.Email == id))
                    return id;
            return "";
        }

        IEnumerable<AssigneeGroupRecord> AssigneeGroups { get { return Native.Groups.Values.SelectMany(g => g.AssigneeGroups); } }

        public int AssigneeGroupCount { get { return AssigneeGroups.Count(); } }

        /// <summary>
        /// The caller disposes it.
        /// </summary>
        public unsafe AssigneeGroupWrapper GetAssigneeGroup(int index) {
            return new AssigneeGroupWrapper(Module1.NewHandle<AssigneeGroup>(Module1.Copy(AssigneeGroups.ElementAt(index))));
        }

        /// <summary>
        /// The group's project types; the caller disposes them.
        /// </summary>
        public unsafe ProjectDefinitionWrapper[] LoadProjectDefinitions(string groupName) {
            GroupRecord group;
            if (!Native.Groups.TryGetValue(groupName, out group))
                return new ProjectDefinitionWrapper[0];
            return group.ProjectDefinitions.Select(d => new ProjectDefinitionWrapper(Module1.NewHandle<ProjectDefinition>(Module1.Copy(d)))).ToArray();
        }

        /// <summary>
        /// Throws when the group has no project type of that name.
        /// </summary>
        public ProjectDefinitionWrapper LoadProjectDefinition(string groupName, string name) {
            ProjectDefinitionWrapper found = null;
            foreach (ProjectDefinitionWrapper definition in LoadProjectDefinitions(groupName)) {
                if (found == null && definition.Name == name)
                    found = definition;
                else
                    definition.Dispose();
            }
            if (found == null)
                throw new ArgumentException("The project type " + name + " does not exist in the group " + groupName + ".");
            return found;
        }

        #endregion

        #region Projects

        /// <summary>
        /// Creates a project with the given assignees and their roles; its group is the project
        /// type's, or else the user's primary group. The project type may be null.
        /// </summary>
        public ProjectWrapper CreateProject(string title, string description, DateTime dueDate, string projectType, string projectTypeGroup,
            string parentId, string[] assignees, UserRoleWrapper[] roles) {
            ProjectRecord project = new ProjectRecord();
            project.ID = Guid.NewGuid().ToString("N").Substring(0, 12).ToUpperInvariant();
            project.Title = title;
            project.Description = description;
            project.DueTime = dueDate.ToUniversalTime();
            project.ProjectType = projectType;
            project.ProjectTypeGroup = projectTypeGroup;
            project.Group = projectType != null ? projectTypeGroup : PrimaryGroup;
            project.ParentID = parentId;
            project.Creator = UserName;
            project.CreatedTime = DateTime.UtcNow;
            for (int i = 0; i < assignees.Length; i++)
                project.Assignees.Add(new AssigneeRecord { Key = assignees[i], Role = Module1.Copy(roles[i].Record) });
            return new ProjectWrapper(Native.Update(project.ID, new CreateProjectChange(project)));
        }

        /// <summary>
        /// Every project the user may read, as the server has them now; the caller disposes them.
        /// </summary>
        public ProjectWrapper[] LoadProjects() {
            return Native.LoadProjects().Select(p => new ProjectWrapper(p)).ToArray();
        }

        /// <summary>
        /// The projects that are new or changed since they were last fetched; the caller disposes
        /// them.
        /// </summary>
        public ProjectWrapper[] FetchChangedProjects() {
            Dictionary<string, int> known;
            lock (Native.Projects)
                known = Native.Projects.Values.ToDictionary(p => p.ID, p => p.Version);
            int version;
            return Native.LoadProjects().Where(p => !known.TryGetValue(p.ID, out version) || version != p.Version)
                .Select(p => new ProjectWrapper(p)).ToArray();
        }

        /// <summary>
        /// The project as the server has it now; null when it can't be had.
        /// </summary>
        public ProjectWrapper GetProjectByID(string id) {
            try {
                ProjectRecord project = Native.LoadProject(id);
                return project == null ? null : new ProjectWrapper(project);
            }
            catch (MCommunicationException) {
                return null;
            }
        }

        /// <summary>
        /// The user's roles on the project; the caller disposes the set.
        /// </summary>
        public UserRoleSetWrapper GetEffectiveRole(ProjectWrapper project, string user) {
            UserRoleSetWrapper roles = new UserRoleSetWrapper();
            foreach (AssigneeRecord assignee in project.Record.Assignees)
                if (Native.AssigneeIncludes(assignee.Key, user))
                    using (UserRoleWrapper role = new UserRoleWrapper(assignee.Role))
                        roles.AddRole(assignee.Key, role);
            return roles;
        }

        public bool IsInToDoList(ProjectWrapper project) { return Native.IsInToDoList(project.Record); }

        public bool IsWaitingOnOthers(ProjectWrapper project) { return Native.IsWaitingOnOthers(project.Record); }

        /// <summary>
        /// Whether the project holds an update the user has not dealt with.
        /// </summary>
        public bool IsUpdated(ProjectWrapper project) { return Native.IsUpdated(project.Record); }

        /// <summary>
        /// The text a project list shows for the project in the column.
        /// </summary>
        public string GetColumnText(ProjectWrapper wrapper, ReportDefWrapper.Column column) {
            ProjectRecord project = wrapper.Record;
            switch (column) {
                case ReportDefWrapper.Column.Name: return project.Title;
                case ReportDefWrapper.Column.Description: return project.Description;
                case ReportDefWrapper.Column.CreatedTime: return project.CreatedTime.ToLocalTime().ToString("g");
                case ReportDefWrapper.Column.ModifiedTime: return project.ModifiedTime.ToLocalTime().ToString("g");
                case ReportDefWrapper.Column.DueTime: return project.DueTime.ToLocalTime().ToShortDateString();
                case ReportDefWrapper.Column.Memo: return project.Memo;
                case ReportDefWrapper.Column.AssigneesList: return string.Join("; ", project.Assignees.Select(a => ContactName(a.Key)));
                case ReportDefWrapper.Column.NeedAcknowledgeList: return string.Join("; ", project.NeedsAcknowledge.Select(ContactName));
                case ReportDefWrapper.Column.Assigner: return ContactName(project.Creator);
                case ReportDefWrapper.Column.ProjectType: return project.ProjectType ?? "";
                case ReportDefWrapper.Column.IsTurnedIn: return project.IsTurnedIn ? "Yes" : "No";
                case ReportDefWrapper.Column.IsComplete: return project.IsComplete ? "Yes" : "No";
                case ReportDefWrapper.Column.Version: return project.Version.ToString();
                case ReportDefWrapper.Column.RequestedExtensionDate:
                    return project.RequestedExtension > 1 ? Module1.ToDateTime(project.RequestedExtension).ToShortDateString() : "";
                case ReportDefWrapper.Column.UserGroup: return project.Group;
                case ReportDefWrapper.Column.ParentProject: return ProjectTitle(project.ParentID);
                case ReportDefWrapper.Column.ChildProjectCount:
                    lock (Native.Projects)
                        return Native.Projects.Values.Count(p => p.ParentID == project.ID).ToString();
                case ReportDefWrapper.Column.WaitingOnOthersStatus: return Native.IsWaitingOnOthers(project) ? "Yes" : "No";
                case ReportDefWrapper.Column.ToDoListStatus: return Native.IsInToDoList(project) ? "Yes" : "No";
                case ReportDefWrapper.Column.ProjectID: return project.ID;
            }
            return "";
        }

        string ContactName(string id) {
            string name = GetContactName(id);
            return name == "" ? id : name;
        }

        string ProjectTitle(string id) {
            ProjectRecord project;
            if (id == null)
                return "";
            lock (Native.Projects)
                return Native.Projects.TryGetValue(id, out project) ? project.Title : id;
        }

        #endregion
    }
}
