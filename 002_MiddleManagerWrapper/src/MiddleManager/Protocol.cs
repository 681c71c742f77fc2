using System;
using System.Collections.Generic;
using MiddleManagerDll;

namespace MiddleManager
{
    /// <summary>
    /// The BriroLin service as the client library reaches it (.NET Remoting over TCP). Every call
    /// but CreateAccount names the signed-in user and the password hash; a refused login throws
    /// UnauthorizedAccessException.
    /// </summary>
    public interface IManagerServer
    {
        void CreateAccount(string user, string passwordHash);
        void Login(string user, string passwordHash);
        byte[] GetAttachmentData(string user, string passwordHash, string projectId, string attachmentId);
        /// <summary>
        /// Adds the attachment to the project, or replaces the one with its ID.
        /// </summary>
        void SaveAttachment(string user, string passwordHash, string projectId, AttachmentRecord attachment);
    }

    [Serializable]
    public class ProjectRecord
    {
        public string ID;
        public int Version;
        public long RequestedExtension;
        public List<NoteRecord> Notes = new List<NoteRecord>();
    }

    [Serializable]
    public class NoteRecord
    {
        public DateTime Time;
        public DateTime ServerReceivedTime;
        public bool IsNotification;
        public int FlagNumber;
        /// <summary>
        /// Set while the note waits in the queue of updates the server has not taken yet.
        /// </summary>
        public bool IsStale;
    }

    [Serializable]
    public class RoleRecord
    {
        public bool IsReadOnly;
    }

    [Serializable]
    public class MemberRecord
    {
        public string Email;
        public GroupMember.Status Status;
        public GroupMember.InvitationStatus InvitationStatus;
    }

    [Serializable]
    public class AttachmentRecord
    {
        public string ID;
        public string ProjectID;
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
    }

    [Serializable]
    public class ReportDefRecord
    {
        public ReportDef.InclusionCriterion IncludeIf;
        public bool IsActive;
        public FilterCriteriaRecord Criteria = new FilterCriteriaRecord();
    }

    [Serializable]
    public class LogEntryRecord
    {
        public double ClientSentTime;
        public double ServerReceivedTime;
    }

    [Serializable]
    public class ProjectDefinitionRecord
    {
        public string Name;
    }

    [Serializable]
    public class AssigneeGroupRecord
    {
        public string Guid;
        public string Name;
    }

    [Serializable]
    public class GanttChartRecord
    {
    }
}
