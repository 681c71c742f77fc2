using System;
using System.Collections.Generic;
using MiddleManagerDll;

namespace MiddleManager
{
    /// <summary>
    /// The BriroLin service as the client library reaches it (.NET Remoting over TCP). Every call
    /// but CreateAccount names the signed-in user and the password hash; a refused login throws
    /// UnauthorizedAccessException. The server hands back copies and keeps what it is sent.
    /// </summary>
    public interface IManagerServer
    {
        void CreateAccount(string user, string passwordHash);
        AccountRecord Login(string user, string passwordHash);
        GroupRecord GetGroup(string user, string passwordHash, string groupName);
        /// <summary>
        /// Stores the group; only its members may. A member taken off loses the group; an invited
        /// one joins it at the next login.
        /// </summary>
        void SaveGroup(string user, string passwordHash, GroupRecord group);
        /// <summary>
        /// Makes one of the user's groups the primary one.
        /// </summary>
        void SetPrimaryGroup(string user, string passwordHash, string groupName);
        /// <summary>
        /// The projects whose readers include the user.
        /// </summary>
        ProjectRecord[] GetProjects(string user, string passwordHash);
        /// <summary>
        /// Null when there is no such project or the user is not one of its readers.
        /// </summary>
        ProjectRecord GetProject(string user, string passwordHash, string projectId);
        /// <summary>
        /// Stores the project and gives its new version. A project whose version is not the one
        /// stored is stale and refused with InvalidOperationException.
        /// </summary>
        int SaveProject(string user, string passwordHash, ProjectRecord project);
        byte[] GetAttachmentData(string user, string passwordHash, string projectId, string attachmentId);
        /// <summary>
        /// Adds the attachment to the project, or replaces the one with its ID.
        /// </summary>
        void SaveAttachment(string user, string passwordHash, string projectId, AttachmentRecord attachment);
    }

    [Serializable]
    public class AccountRecord
    {
        public string Name;
        public string PrimaryGroup;
        public List<string> Groups = new List<string>();
    }

    [Serializable]
    public class GroupRecord
    {
        public string Name;
        public List<MemberRecord> Members = new List<MemberRecord>();
        public List<ProjectDefinitionRecord> ProjectDefinitions = new List<ProjectDefinitionRecord>();
        public List<AssigneeGroupRecord> AssigneeGroups = new List<AssigneeGroupRecord>();
        public List<AttachableResourceRecord> Resources = new List<AttachableResourceRecord>();
        public List<ReportDefRecord> ReportDefs = new List<ReportDefRecord>();
        /// <summary>
        /// The handles of the members handed out from this group, freed with it.
        /// </summary>
        [NonSerialized] internal List<IntPtr> MemberHandles;
    }

    [Serializable]
    public class ProjectRecord
    {
        public string ID;
        public int Version;
        public string Title = "";
        public string Description = "";
        public string Memo = "";
        public string TopNotes = "";
        public string Group = "";
        public string Creator = "";
        public string ProjectType;
        public string ProjectTypeGroup;
        public string ParentID;
        public DateTime CreatedTime;
        public DateTime ModifiedTime;
        public DateTime DueTime;
        public bool IsTurnedIn;
        public bool IsComplete;
        public long RequestedExtension;
        public List<AssigneeRecord> Assignees = new List<AssigneeRecord>();
        public List<NoteRecord> Notes = new List<NoteRecord>();
        public List<ChecklistItemRecord> Checklist = new List<ChecklistItemRecord>();
        /// <summary>
        /// Every saved version of the Gantt chart, oldest first.
        /// </summary>
        public List<GanttChartRecord> GanttVersions = new List<GanttChartRecord>();
        /// <summary>
        /// The attachments without their data, which the server keeps apart.
        /// </summary>
        public List<AttachmentRecord> Attachments = new List<AttachmentRecord>();
        /// <summary>
        /// The users the server hands the project to.
        /// </summary>
        public List<string> Readers = new List<string>();
        /// <summary>
        /// The users for whom the project holds an update they have not dealt with.
        /// </summary>
        public List<string> NeedsAcknowledge = new List<string>();
        public Dictionary<string, DateTime> LastViewed = new Dictionary<string, DateTime>();
        /// <summary>
        /// Custom field values by storage name ("_0".."_39").
        /// </summary>
        public Dictionary<string, string> Fields = new Dictionary<string, string>();
    }

    [Serializable]
    public class ChecklistItemRecord
    {
        public string Text;
        public bool Checked;
    }

    [Serializable]
    public class AssigneeRecord
    {
        /// <summary>
        /// A user name, or "Group" and an assignee group's Guid.
        /// </summary>
        public string Key;
        public RoleRecord Role;
    }

    [Serializable]
    public class NoteRecord
    {
        public string ID;
        public string Author;
        public string Title = "";
        public string Text = "";
        public DateTime Time;
        public DateTime ServerReceivedTime;
        public bool IsNotification;
        public int FlagNumber;
        /// <summary>
        /// Set while the note waits in the queue of updates the server has not taken yet.
        /// </summary>
        public bool IsStale;
    }

    /// <summary>
    /// The rights a role gives, indexed by UserRoleRight.
    /// </summary>
    [Serializable]
    public class RoleRecord
    {
        public bool[] Rights = new bool[(int)UserRoleRight.Count];
    }

    public enum UserRoleRight
    {
        AcknowledgesUpdates, AcknowledgesTurnIn, AcknowledgesCompletion, ReceivesOverdueAlerts, IsWorker,
        CanAddNotes, CanAttachFiles, CanOpenAttachments, CanTurnIn, CanUpdateChecklist, CanUpdateGanttChart,
        CanUpdateFields, CanChangeTitle, CanChangeProjectType, CanEvaluate, CanChangeDueDate, CanChangeRoles,
        CanUpgradeProject, CanSetWhoHasTheBall, CanChangeNoteFormat, CanUpdateProtectedFields,
        Count
    }

    [Serializable]
    public class MemberRecord
    {
        public string Email;
        public GroupMember.Status Status;
        public GroupMember.InvitationStatus InvitationStatus;
        public bool CanChangeUsers, CanChangeContacts, CanChangePreferences, CanChangeResources;
        public bool CanUpdateProjectTemplate, CanChangeReports, CanChangeAssigneeGroups;
    }

    [Serializable]
    public class AttachmentRecord
    {
        public string ID;
        public string ProjectID;
        public string FileName;
        public string AttachedBy;
        public long Size;
        public bool IsHidden;
        public double CreatedTime;
        public byte[] Data;
        [NonSerialized] internal System.Runtime.InteropServices.GCHandle Pinned;
        [NonSerialized] internal NativeManager Owner;
    }

    [Serializable]
    public class FilterCriteriaRecord
    {
        public bool IsComplete, IsTurnedIn, ResultsAnd;
        public FilterCriteria.ComparisonType DueDateComparison, CreatedDateComparison;
        public long CreatedDate, DueDate;
        public bool FilterTitle, FilterCreator, FilterUser, FilterDescription, FilterNotes, FilterMemo, FilterTopNotes;
        public bool FilterIsTurnedIn, FilterIsComplete, FilterCreatedDate, FilterDueDate;
        public List<bool> FilterCustomFields = new List<bool>();
        /// <summary>
        /// The text that the fields chosen by the Filter flags are searched for.
        /// </summary>
        public string SearchText = "";
        public string ProjectDefinitionName, ProjectDefinitionGroup;
    }

    [Serializable]
    public class ReportDefRecord
    {
        public ReportDef.InclusionCriterion IncludeIf;
        public bool IsActive;
        public FilterCriteriaRecord Criteria = new FilterCriteriaRecord();
        public string Title = "", ReportHeader = "", ReportCategory = "", UserGroup = "";
        public int[] Columns = new int[0];
        public int[] ColumnWidths = new int[0];
    }

    [Serializable]
    public class LogEntryRecord
    {
        public double ClientSentTime;
        public double ServerReceivedTime;
    }

    /// <summary>
    /// A project type: its custom fields.
    /// </summary>
    [Serializable]
    public class ProjectDefinitionRecord
    {
        public string Name;
        public List<CustomFieldRecord> Fields = new List<CustomFieldRecord>();
    }

    [Serializable]
    public class CustomFieldRecord
    {
        public string Name;
        public MiddleManagerWrapper.CustomFieldWrapper.FieldType Type;
        /// <summary>
        /// The choices of a combo box field.
        /// </summary>
        public string[] Options = new string[0];
        public int X, Y;
        /// <summary>
        /// The field's value is kept under the storage name "_" and this number (0 to 39).
        /// </summary>
        public int ValueIndex;
    }

    [Serializable]
    public class AssigneeGroupRecord
    {
        public string Guid;
        public string Name;
        public List<string> Members = new List<string>();
    }

    [Serializable]
    public class GanttChartRecord
    {
        public List<GanttItemRecord> Items = new List<GanttItemRecord>();
    }

    /// <summary>
    /// One row of a Gantt chart; the dates are UTC.
    /// </summary>
    [Serializable]
    public class GanttItemRecord
    {
        public string Name;
        public string Label = "";
        public DateTime Start, End;
        public MiddleManagerWrapper.GanttChartWrapper.ConfirmedState State;
        public string[] ResourceIds = new string[0];
        public string[] ResourceAlternateNames = new string[0];
    }

    /// <summary>
    /// Something that can be booked on a Gantt item: an installer, a vehicle, equipment.
    /// </summary>
    [Serializable]
    public class AttachableResourceRecord
    {
        public string Id;
        public string Name;
        public string Group;
        public string Comment = "";
        public bool IsAttachable = true;
    }
}
