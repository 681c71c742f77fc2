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
        /// The group as the server has it now, or as last fetched while the server can't be
        /// reached; the caller disposes it.
        /// </summary>
        public unsafe UserGroupWrapper GetUserGroup(string groupName) {
            GroupRecord group;
            try {
                group = Native.Call(s => s.GetGroup(Native.UserName, Native.PasswordHash, groupName));
            }
            catch (MCommunicationException) {
                if (!Native.Groups.TryGetValue(groupName, out group))
                    return null;
                group = Module1.Copy(group);
            }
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

        /// <summary>
        /// Stores the group's project types as given, replacing the ones it had.
        /// </summary>
        public void SaveProjectDefinitions(string groupName, ProjectDefinitionWrapper[] definitions) {
            GroupRecord group = Native.Call(s => s.GetGroup(Native.UserName, Native.PasswordHash, groupName));
            group.ProjectDefinitions = definitions.Select(d => Module1.Copy(d.Record)).ToList();
            Native.SaveGroup(group);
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
        /// A new project made from source, which takes each part that its flag asks for. Without the
        /// users and roles the copier is its only user, with every right.
        /// </summary>
        public ProjectWrapper CopyProject(ProjectWrapper source, bool copyNotesAndProjectHistory, bool copyChecklist, bool clearChecklistItems,
            bool copyGanttChart, bool copyFieldValues, bool copyUsersAndRoles) {
            ProjectRecord project = Module1.Copy(source.Record);
            project.ID = Guid.NewGuid().ToString("N").Substring(0, 12).ToUpperInvariant();
            project.Version = 0;
            project.Creator = UserName;
            project.CreatedTime = DateTime.UtcNow;
            project.IsTurnedIn = project.IsComplete = false;
            project.RequestedExtension = 0;
            project.Attachments.Clear();
            project.Readers.Clear();
            project.NeedsAcknowledge.Clear();
            project.LastViewed.Clear();
            if (!copyNotesAndProjectHistory)
                project.Notes.Clear();
            if (!copyChecklist)
                project.Checklist.Clear();
            else if (clearChecklistItems)
                project.Checklist.ForEach(item => item.Checked = false);
            if (!copyGanttChart)
                project.GanttVersions.Clear();
            if (!copyFieldValues)
                project.Fields.Clear();
            if (!copyUsersAndRoles) {
                RoleRecord role = new RoleRecord();
                for (int i = 0; i < role.Rights.Length; i++)
                    role.Rights[i] = true;
                project.Assignees = new List<AssigneeRecord> { new AssigneeRecord { Key = UserName, Role = role } };
            }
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
        /// The projects last fetched whose parent is the project; the caller disposes them.
        /// </summary>
        public ProjectWrapper[] GetChildProjects(ProjectWrapper project) {
            lock (Native.Projects)
                return Native.Projects.Values.Where(p => p.ParentID == project.ID).Select(p => new ProjectWrapper(Module1.Copy(p))).ToArray();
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
        /// The project's title after its parent's title, when the parent was fetched.
        /// </summary>
        public string GetProjectFullName(ProjectWrapper project) {
            string parents = ProjectTitle(project.ParentID);
            return parents == "" ? project.Title : parents + " / " + project.Title;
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

        /// <summary>
        /// Refused with UnauthorizedAccessException when the user's role lacks the right.
        /// </summary>
        void Require(ProjectWrapper project, UserRoleRight right, string what) {
            if (!Native.EffectiveRole(project.Record, UserName).Rights[(int)right])
                throw new UnauthorizedAccessException("Your role on this project does not allow you to " + what + ".");
        }

        /// <summary>
        /// Applies an update to the project and shows its new state in the wrapper.
        /// </summary>
        void Update(ProjectWrapper project, ProjectChange change) {
            try {
                project.Record = Native.Update(project.ID, change);
            }
            catch (MRequestTooBigException) {
                throw;
            }
            catch (MCommunicationException) {
                project.Record = Native.ApplyLocally(project.Record, change);
                throw;
            }
        }

        /// <summary>
        /// When the user last had the project open; DateTime.MinValue if never.
        /// </summary>
        public DateTime GetLastViewed(ProjectWrapper project) {
            DateTime viewed;
            return project.Record.LastViewed.TryGetValue(UserName, out viewed) ? viewed.ToLocalTime() : DateTime.MinValue;
        }

        /// <summary>
        /// Records that the user has seen the project now; its updates are dealt with.
        /// </summary>
        public void MarkViewed(ProjectWrapper project) {
            Update(project, new MarkViewedChange());
        }

        public void AddNote(ProjectWrapper project, string text) {
            Require(project, UserRoleRight.CanAddNotes, "add notes");
            DateTime now = DateTime.UtcNow;
            Update(project, new AddNoteChange(new NoteRecord { ID = Guid.NewGuid().ToString("N"), Author = UserName, Text = text, Time = now }));
        }

        /// <summary>
        /// Sets a note's flag; 0 clears it.
        /// </summary>
        public void FlagNote(ProjectWrapper project, string noteId, int flagNumber) {
            Update(project, new FlagNoteChange(noteId, flagNumber));
        }

        /// <summary>
        /// Sets fields by storage name: "Memo", "TopNotes" or "_0".."_39"; a null value clears
        /// the field. Needs the right to update fields.
        /// </summary>
        public void UpdateField(ProjectWrapper project, string[] fieldStorageNames, string[] values) {
            Require(project, UserRoleRight.CanUpdateFields, "change its fields");
            Update(project, new UpdateFieldChange(fieldStorageNames, values));
        }

        /// <summary>
        /// The attachment without its data (LoadData fetches it); the caller disposes it.
        /// </summary>
        public AttachmentWrapper GetAttachment(ProjectWrapper project, int index) {
            AttachmentRecord attachment = Module1.Copy(project.Record.Attachments[index]);
            attachment.Owner = Native;
            return new AttachmentWrapper(attachment);
        }

        /// <summary>
        /// Sends the file's bytes and adds it to the project. Needs the right to attach files.
        /// </summary>
        public void AddAttachment(ProjectWrapper project, string fileName, byte[] data) {
            Require(project, UserRoleRight.CanAttachFiles, "attach files");
            AttachmentRecord attachment = new AttachmentRecord { ID = Guid.NewGuid().ToString("N"), ProjectID = project.ID, FileName = fileName,
                AttachedBy = UserName, Size = data.Length, Data = data, CreatedTime = Module1.DateTimeToJD(DateTime.Now), Owner = Native };
            using (AttachmentWrapper wrapper = new AttachmentWrapper(attachment))
                wrapper.Save();
            Update(project, new AttachmentChange(attachment, false));
        }

        /// <summary>
        /// Hides or shows an attachment for everyone. Needs the right to attach files.
        /// </summary>
        public void SetAttachmentHidden(ProjectWrapper project, AttachmentWrapper attachment, bool hidden) {
            Require(project, UserRoleRight.CanAttachFiles, "change attachments");
            AttachmentRecord changed = Module1.Copy(attachment.Record);
            changed.IsHidden = hidden;
            Update(project, new AttachmentChange(changed, false));
        }

        /// <summary>
        /// Whether the user may take the attachment off: the one who attached it, or an evaluator.
        /// </summary>
        public bool CanRemoveAttachment(ProjectWrapper project, AttachmentWrapper attachment) {
            return attachment.AttachedBy == UserName || Native.EffectiveRole(project.Record, UserName).Rights[(int)UserRoleRight.CanEvaluate];
        }

        public void RemoveAttachment(ProjectWrapper project, AttachmentWrapper attachment) {
            if (!CanRemoveAttachment(project, attachment))
                throw new UnauthorizedAccessException("Only the one who attached a file or an evaluator can remove it.");
            Update(project, new AttachmentChange(attachment.Record, true));
        }

        /// <summary>
        /// Replaces the checklist. Needs the right to update the checklist.
        /// </summary>
        public void SetChecklist(ProjectWrapper project, string[] items, bool[] isChecked) {
            Require(project, UserRoleRight.CanUpdateChecklist, "change its checklist");
            Update(project, new ChecklistChange(items, isChecked));
        }

        NoteRecord Notification(string title, string text) {
            return new NoteRecord { ID = Guid.NewGuid().ToString("N"), Author = UserName, Title = title, Text = text, Time = DateTime.UtcNow, IsNotification = true };
        }

        /// <summary>
        /// Whether an assignee works on the project without being able to evaluate it; while one
        /// does, the work is turned in before it is evaluated.
        /// </summary>
        bool HasWorkerWhoCannotEvaluate(ProjectRecord project) {
            return project.Assignees.Exists(a => a.Role.Rights[(int)UserRoleRight.IsWorker] && !a.Role.Rights[(int)UserRoleRight.CanEvaluate]);
        }

        /// <summary>
        /// Turns the project in with the note; an evaluator of a project with no worker who can't
        /// evaluate completes it instead.
        /// </summary>
        public void TurnIn(ProjectWrapper project, string note) {
            RoleRecord role = Native.EffectiveRole(project.Record, UserName);
            if (role.Rights[(int)UserRoleRight.CanEvaluate] && !HasWorkerWhoCannotEvaluate(project.Record) && !project.IsTurnedIn)
                Update(project, new WorkflowChange(WorkflowChange.Step.Complete, Notification("Marked complete", note)));
            else if (role.Rights[(int)UserRoleRight.CanTurnIn])
                Update(project, new WorkflowChange(WorkflowChange.Step.TurnIn, Notification("Turned in", note)));
            else
                throw new UnauthorizedAccessException("Your role on this project does not allow you to turn it in.");
        }

        /// <summary>
        /// The evaluation: accepted, the project is complete; rejected, it goes back to the
        /// workers. The flag and the score are not kept.
        /// </summary>
        public void RespondToTurnIn(ProjectWrapper project, bool accept, string note, bool flag, int score) {
            Require(project, UserRoleRight.CanEvaluate, "evaluate it");
            if (accept)
                Update(project, new WorkflowChange(WorkflowChange.Step.Accept, Notification("Evaluation: accepted", note)));
            else
                Update(project, new WorkflowChange(WorkflowChange.Step.Reject, Notification("Evaluation: rejected", note)));
        }

        /// <summary>
        /// The project's update is dealt with for every member of the user group.
        /// </summary>
        public void AcknowledgeUpdate(ProjectWrapper project, string groupName) {
            GroupRecord group;
            string[] members = Native.Groups.TryGetValue(groupName, out group) ? group.Members.Select(m => m.Email).ToArray() : new[] { UserName };
            Update(project, new AcknowledgeChange(members));
        }

        /// <summary>
        /// Sets the project's type; null for none. Needs the right to change the project type.
        /// </summary>
        public void SetProjectType(ProjectWrapper project, string projectType, string projectTypeGroup) {
            Require(project, UserRoleRight.CanChangeProjectType, "change its project type");
            Update(project, new ProjectTypeChange(projectType, projectTypeGroup));
        }

        /// <summary>
        /// Replaces the project's assignees and their roles; an empty role leaves the user only
        /// reading the project. Needs the right to change roles.
        /// </summary>
        public void Reassign(ProjectWrapper project, string[] assignees, UserRoleWrapper[] roles) {
            Require(project, UserRoleRight.CanChangeRoles, "change its roles");
            List<AssigneeRecord> assigned = new List<AssigneeRecord>();
            for (int i = 0; i < assignees.Length; i++)
                assigned.Add(new AssigneeRecord { Key = assignees[i], Role = Module1.Copy(roles[i].Record) });
            Update(project, new ReassignChange(assigned));
        }

        public void ChangeDueDate(ProjectWrapper project, DateTime dueDate) {
            Require(project, UserRoleRight.CanChangeDueDate, "change its due date");
            Update(project, new UpdateFieldChange(new[] { "DueTime" }, new[] { Module1.ToNativeTime(dueDate).ToString() }));
        }

        public void ChangeDescription(ProjectWrapper project, string description) {
            Require(project, UserRoleRight.CanChangeTitle, "change its description");
            Update(project, new UpdateFieldChange(new[] { "Description" }, new[] { description }));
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
            string value;
            int field = column - ReportDefWrapper.Column.CustomField0;
            if (field >= 0 && field <= 39 && project.Fields.TryGetValue("_" + field, out value))
                return value;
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
