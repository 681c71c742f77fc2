// The library's own half, written in C#: each native type is an opaque handle. A pointer of one
// of these types is a GCHandle to the managed object that holds its data (see Module1.Managed.cs).
namespace MiddleManagerDll
{
    public struct Manager { }
    public struct Project { }
    public struct Note { }
    public struct UserRole { }
    public struct UserRoleSet { }
    public struct UserGroup { }
    public struct AssigneeGroup { }
    public struct AttachableResource { }
    public struct ProjectDefinition { }
    public struct LocalProjectInfo { }
    public struct GanttChart { }
    public struct Sync { }
    public struct Profiler { }
    public struct TransferableUserInfo { }
    public struct LogEntry { }
    public struct Attachment { }
    public struct CommunicationException { }
    public struct RequestTooBigException { }

    public struct GroupMember
    {
        public enum Status { Active, Inactive }
        public enum InvitationStatus { Invited, NotInvited, Accepted, Rejected }
    }

    public struct ReportDef
    {
        public enum InclusionCriterion { MatchesFilter = 1, ToDoList = 2, WaitingOnOthers = 4, IncludeAll = 8 }
    }

    public struct FilterCriteria
    {
        public enum ComparisonType { Equal = 0, LessThanOrEqual = 1, GreaterThanOrEqual = 2 }
    }
}

namespace boost
{
    /// <summary>
    /// The shared pointer to an attachment that AttachmentWrapper holds.
    /// </summary>
    public struct AttachmentPtr { }
}
