/*
 * Bridges native handles to the managed records behind them. Each handle is a GCHandle turned into
 * a pointer: NewHandle makes one, Get reads its target, Set swaps the target, and the delete
 * functions free it when bit 0 of flags is set. Most functions read or write one field of the
 * record behind a handle. NewSync holds a named monitor for as long as its Sync handle lives.
 * Attachment bytes are fetched through the owner's Call, pinned when their address is handed out
 * and unpinned when uncached. The rest converts time formats and deep-copies records.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;
using MiddleManager;
using MiddleManagerDll;

/// <summary>
/// The functions the wrappers call, over the managed objects behind the native handles.
/// </summary>
internal partial class Module1
{
    #region Handles

    /// <summary>
    /// Makes a handle of type T* to target; the delete function of T frees it.
    /// </summary>
    internal unsafe static T* NewHandle<T>(object target) where T : unmanaged
    {
        // The pointer value is the GCHandle's IntPtr, not an address of target or of a T, so it
        // only means something to GCHandle.FromIntPtr, as in Get, Set and FreeHandle; the normal
        // handle keeps target alive until freed.
        return (T*)GCHandle.ToIntPtr(GCHandle.Alloc(target)).ToPointer();
    }

    /// <summary>
    /// Casts or unboxes the handle's target to R; a target of another type throws
    /// InvalidCastException, so every handle kind must be read as the record type it was made with.
    /// </summary>
    internal unsafe static R Get<R>(void* handle)
    {
        return (R)GCHandle.FromIntPtr((IntPtr)handle).Target;
    }

    /// <summary>
    /// Puts target behind an existing handle.
    /// </summary>
    internal unsafe static void Set(void* handle, object target)
    {
        // The handle, and so the pointer held natively, stays the same; only the object it leads
        // to changes.
        GCHandle gcHandle = GCHandle.FromIntPtr((IntPtr)handle);
        gcHandle.Target = target;
    }

    /// <summary>
    /// Bit 0 of flags frees the handle, as the native deleting destructors do.
    /// </summary>
    unsafe static void FreeHandle(void* handle, uint flags)
    {
        // A null handle is ignored, and only bit 0 counts: flags 1 or 3 free the handle, 0 or 2
        // leave it allocated.
        if (handle != null && (flags & 1) != 0)
            GCHandle.FromIntPtr((IntPtr)handle).Free();
    }

    /// <summary>
    /// Each of these delete functions frees only its own handle through FreeHandle; the object it
    /// led to is collected once nothing else refers to it.
    /// </summary>
    internal unsafe static void AttachmentPtr_delete(boost.AttachmentPtr* p, uint flags) { FreeHandle(p, flags); }
    internal unsafe static void DeleteAttachableResource(AttachableResource* p, uint flags) { FreeHandle(p, flags); }
    internal unsafe static void DeleteFilterCriteria(FilterCriteria* p, uint flags) { FreeHandle(p, flags); }
    internal unsafe static void DeleteLocalProjectInfo(LocalProjectInfo* p, uint flags) { FreeHandle(p, flags); }
    internal unsafe static void DeleteNote(Note* p, uint flags) { FreeHandle(p, flags); }
    internal unsafe static void DeleteProfiler(Profiler* p, uint flags) { FreeHandle(p, flags); }
    internal unsafe static void DeleteProject(Project* p, uint flags) { FreeHandle(p, flags); }
    internal unsafe static void DeleteTransferableUserInfo(TransferableUserInfo* p, uint flags) { FreeHandle(p, flags); }
    internal unsafe static void DeleteUserRoleSet(UserRoleSet* p, uint flags) { FreeHandle(p, flags); }
    internal unsafe static void LogEntry_delete(LogEntry* p, uint flags) { FreeHandle(p, flags); }
    internal unsafe static void ReportDef_delete(ReportDef* p, uint flags) { FreeHandle(p, flags); }
    /// <summary>
    /// Frees the group with the member handles it handed out.
    /// </summary>
    internal unsafe static void UserGroup_delete(UserGroup* p, uint flags)
    {
        // Member handles are freed first because reading MemberHandles needs the group handle
        // still valid; a null list counts as empty.
        if (p != null && (flags & 1) != 0)
            foreach (IntPtr member in Get<GroupRecord>(p).MemberHandles ?? new List<IntPtr>())
                GCHandle.FromIntPtr(member).Free();
        FreeHandle(p, flags);
    }
    internal unsafe static void UserRole_delete(UserRole* p, uint flags) { FreeHandle(p, flags); }

    /// <summary>
    /// The handle's target is the message string itself.
    /// </summary>
    internal unsafe static CommunicationException* NewCommunicationException(string message) { return NewHandle<CommunicationException>(message); }
    /// <summary>
    /// Flags 1 is passed, so a non-null handle is always freed.
    /// </summary>
    internal unsafe static void DeleteCommunicationException(CommunicationException* p) { FreeHandle(p, 1); }
    internal unsafe static void DeleteAssigneeGroup(AssigneeGroup* p, uint flags) { FreeHandle(p, flags); }
    internal unsafe static void DeleteProjectDefinition(ProjectDefinition* p, uint flags) { FreeHandle(p, flags); }
    internal unsafe static void DeleteGanttChart(GanttChart* p, uint flags) { FreeHandle(p, flags); }
    internal unsafe static void DeleteManager(Manager* p, uint flags) { FreeHandle(p, flags); }

    #endregion

    #region Sync

    /// <summary>
    /// One monitor per name, made on first use and reused by later NewSync calls with that name.
    /// </summary>
    static readonly Dictionary<string, object> syncObjects = new Dictionary<string, object>();

    /// <summary>
    /// Takes the monitor named name; it is held until the Sync is deleted. A thread that holds it
    /// may take it again.
    /// </summary>
    internal unsafe static Sync* NewSync(string name)
    {
        object monitor;
        lock (syncObjects)
        {
            // The lookup and the insert share one lock, so two threads asking for a new name get
            // the same monitor.
            if (!syncObjects.TryGetValue(name, out monitor))
                syncObjects[name] = monitor = new object();
        }
        // Entered outside the dictionary lock, so a thread waiting here blocks only callers of
        // this name, not lookups of other names; Monitor is reentrant, so the holder may nest
        // NewSync calls.
        Monitor.Enter(monitor);
        // The monitor is the handle's target, which is how DeleteSync finds what to release.
        return NewHandle<Sync>(monitor);
    }

    internal unsafe static void DeleteSync(Sync* p, uint flags)
    {
        // Monitor.Exit must run on the thread that entered, or it throws
        // SynchronizationLockException; the exit happens whatever the flags, and only bit 0
        // decides whether the handle is freed too.
        Monitor.Exit(Get<object>(p));
        FreeHandle(p, flags);
    }

    #endregion

    #region Times

    /// <summary>
    /// Native time zero; ToDateTime and ToNativeTime count seconds from here.
    /// </summary>
    static readonly DateTime epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
    /// <summary>
    /// OLE Automation date 0 (1899-12-30 midnight) as a Julian day. For example, JD 2440587.5 gives
    /// 2440587.5 - 2415018.5 = 25569, the OA date of 1970-01-01.
    /// </summary>
    const double JulianDayOfOADateZero = 2415018.5;

    /// <summary>
    /// Native time: seconds since 1970-01-01 UTC. The DateTime is local time.
    /// </summary>
    internal static DateTime ToDateTime(long nativeTime)
    {
        // Added in UTC, then shifted: 86400 gives 1970-01-02 00:00 UTC, shown in the local zone.
        return epoch.AddSeconds(nativeTime).ToLocalTime();
    }

    internal static long ToNativeTime(DateTime time)
    {
        // An Unspecified DateTime is taken as local by ToUniversalTime. Floor drops fractions
        // toward the past, so -0.5 s becomes -1, and sub-second parts do not survive a round trip.
        return (long)Math.Floor((time.ToUniversalTime() - epoch).TotalSeconds);
    }

    /// <summary>
    /// Julian day number with the fraction of the day.
    /// </summary>
    internal static DateTime DateTimeFromJD(double julianDay)
    {
        // FromOADate throws ArgumentException outside its range and returns an Unspecified kind.
        return DateTime.FromOADate(julianDay - JulianDayOfOADateZero);
    }

    internal static double DateTimeToJD(DateTime time)
    {
        // The kind of time is not looked at: local and UTC values with the same clock reading give
        // the same Julian day.
        return time.ToOADate() + JulianDayOfOADateZero;
    }

    /// <summary>
    /// Date data is kept in UTC; the time shown is local.
    /// </summary>
    internal static DateTime ConvertDateDataToTime(DateTime dateData)
    {
        // SpecifyKind relabels the ticks as UTC without moving them; ToLocalTime then shifts them.
        // For example, a stored 12:00 shows as 14:00 in a UTC+2 zone.
        return DateTime.SpecifyKind(dateData, DateTimeKind.Utc).ToLocalTime();
    }

    #endregion

    #region Project, Note, UserRole, GroupMember

    /// <summary>
    /// Each accessor resolves the handle at call time and reads the record field directly, with no
    /// conversion.
    /// </summary>
    internal unsafe static long GetRequestedExtension(Project* p) { return Get<ProjectRecord>(p).RequestedExtension; }
    internal unsafe static int GetProjectVersion(Project* p) { return Get<ProjectRecord>(p).Version; }

    internal unsafe static DateTime GetDateTime(Note* p) { return Get<NoteRecord>(p).Time; }
    internal unsafe static DateTime GetServerReceivedDateTime(Note* p) { return Get<NoteRecord>(p).ServerReceivedTime; }
    internal unsafe static bool GetIsNotification(Note* p) { return Get<NoteRecord>(p).IsNotification; }
    internal unsafe static bool GetIsStale(Note* p) { return Get<NoteRecord>(p).IsStale; }
    internal unsafe static int GetFlagNumber(Note* p) { return Get<NoteRecord>(p).FlagNumber; }

    /// <summary>
    /// A read-only role gives no right beyond reading the project.
    /// </summary>
    internal unsafe static bool UserRole_get_IsReadOnly(UserRole* p) { return Array.IndexOf(Get<RoleRecord>(p).Rights, true) < 0; }
    /// <summary>
    /// The enum's integer value indexes Rights, so the enum order and the array layout must agree;
    /// a value past the array's end throws IndexOutOfRangeException.
    /// </summary>
    internal unsafe static bool UserRole_get(UserRole* p, UserRoleRight right) { return Get<RoleRecord>(p).Rights[(int)right]; }
    /// <summary>
    /// Writes into the role record's own array, changing the role in place.
    /// </summary>
    internal unsafe static void UserRole_set(UserRole* p, UserRoleRight right, bool value) { Get<RoleRecord>(p).Rights[(int)right] = value; }

    /// <summary>
    /// Status fields are read and written on the member record directly.
    /// </summary>
    internal unsafe static GroupMember.Status GetMemberStatus(GroupMember* p) { return Get<MemberRecord>(p).Status; }
    internal unsafe static void SetMemberStatus(GroupMember* p, GroupMember.Status value) { Get<MemberRecord>(p).Status = value; }
    internal unsafe static GroupMember.InvitationStatus GetMemberInvitationStatus(GroupMember* p) { return Get<MemberRecord>(p).InvitationStatus; }
    internal unsafe static void SetMemberInvitationStatus(GroupMember* p, GroupMember.InvitationStatus value) { Get<MemberRecord>(p).InvitationStatus = value; }

    #endregion

    #region Attachment and log entry

    /// <summary>
    /// The same pointer is retyped, so AttachmentPtr and Attachment share one GCHandle; freeing it
    /// through AttachmentPtr_delete leaves the Attachment pointer invalid.
    /// </summary>
    internal unsafe static Attachment* AttachmentPtr_get(boost.AttachmentPtr* p) { return (Attachment*)p; }
    /// <summary>
    /// CreatedTime is passed through unconverted.
    /// </summary>
    internal unsafe static double pidal_Attachment_get_CreatedTime(Attachment* p) { return Get<AttachmentRecord>(p).CreatedTime; }
    internal unsafe static void pidal_Attachment_set_CreatedTime(Attachment* p, double value) { Get<AttachmentRecord>(p).CreatedTime = value; }
    /// <summary>
    /// Gives 0 both for data not loaded (or uncached) and for empty data.
    /// </summary>
    internal unsafe static int pidal_Attachment_GetDataSize(Attachment* p) { byte[] data = Get<AttachmentRecord>(p).Data; return data == null ? 0 : data.Length; }

    /// <summary>
    /// The bytes stay where they are until the attachment's data is uncached: the array is pinned
    /// and the pointer into it is handed out.
    /// </summary>
    internal unsafe static sbyte* pidal_Attachment_GetDataBytesCopy(Attachment* p)
    {
        AttachmentRecord attachment = Get<AttachmentRecord>(p);
        // No pointer is handed out for missing or empty data, so the caller must check for null.
        if (attachment.Data == null || attachment.Data.Length == 0)
            return null;
        // Pins only once: repeated calls reuse the handle and return the same address until
        // UncacheData frees it.
        if (!attachment.Pinned.IsAllocated)
            attachment.Pinned = GCHandle.Alloc(attachment.Data, GCHandleType.Pinned);
        // The address is inside the managed array, valid while the pin lasts; the bytes are not
        // duplicated.
        return (sbyte*)attachment.Pinned.AddrOfPinnedObject();
    }

    internal unsafe static void pidal_Attachment_LoadData(Attachment* p)
    {
        AttachmentRecord attachment = Get<AttachmentRecord>(p);
        // Fetches only when nothing is cached, so repeated LoadData calls cost one request until
        // UncacheData clears Data; a server that can't be reached surfaces through Call.
        if (attachment.Data == null)
            attachment.Data = attachment.Owner.Call(s => s.GetAttachmentData(attachment.Owner.UserName, attachment.Owner.PasswordHash, attachment.ProjectID, attachment.ID));
    }

    internal unsafe static void pidal_Attachment_Save(Attachment* p)
    {
        AttachmentRecord attachment = Get<AttachmentRecord>(p);
        // Only the data length is checked before sending: for example, 21 MB of data is more than
        // the 20 MB MaxRequestSize and throws with the size in bytes.
        if (attachment.Data != null && attachment.Data.Length > NativeManager.MaxRequestSize)
            throw NativeManager.RequestTooBig(attachment.Data.Length);
        // The whole attachment record goes to the server, data included.
        attachment.Owner.Call(s => s.SaveAttachment(attachment.Owner.UserName, attachment.Owner.PasswordHash, attachment.ProjectID, attachment));
    }

    internal unsafe static void pidal_Attachment_UncacheData(Attachment* p)
    {
        AttachmentRecord attachment = Get<AttachmentRecord>(p);
        // The pin is released before Data is dropped so the array can be collected; the
        // IsAllocated check makes a second uncache harmless.
        if (attachment.Pinned.IsAllocated)
            attachment.Pinned.Free();
        attachment.Data = null;
    }

    internal unsafe static double pidal_LogEntry_get_ClientSentTime(LogEntry* p) { return Get<LogEntryRecord>(p).ClientSentTime; }
    internal unsafe static double pidal_LogEntry_get_ServerReceivedTime(LogEntry* p) { return Get<LogEntryRecord>(p).ServerReceivedTime; }

    #endregion

    #region ReportDef and FilterCriteria

    internal unsafe static ReportDef.InclusionCriterion ReportDef_get_IncludeIf(ReportDef* p) { return Get<ReportDefRecord>(p).IncludeIf; }
    internal unsafe static void ReportDef_set_IncludeIf(ReportDef* p, ReportDef.InclusionCriterion value) { Get<ReportDefRecord>(p).IncludeIf = value; }
    internal unsafe static bool ReportDef_get_IsActive(ReportDef* p) { return Get<ReportDefRecord>(p).IsActive; }
    internal unsafe static void ReportDef_set_IsActive(ReportDef* p, bool value) { Get<ReportDefRecord>(p).IsActive = value; }
    /// <summary>
    /// A deep copy, so edits through the returned handle leave the report's criteria unchanged; the
    /// caller frees it with DeleteFilterCriteria.
    /// </summary>
    internal unsafe static FilterCriteria* ReportDef_GetFilterCriteriaCopy(ReportDef* p) { return NewHandle<FilterCriteria>(Copy(Get<ReportDefRecord>(p).Criteria)); }

    /// <summary>
    /// Shorthand used by every criteria accessor below.
    /// </summary>
    unsafe static FilterCriteriaRecord Crit(FilterCriteria* p) { return Get<FilterCriteriaRecord>(p); }
    internal unsafe static bool CriteriaGetIsComplete(FilterCriteria* p) { return Crit(p).IsComplete; }
    internal unsafe static void CriteriaSetIsComplete(FilterCriteria* p, bool v) { Crit(p).IsComplete = v; }
    internal unsafe static bool CriteriaGetIsTurnedIn(FilterCriteria* p) { return Crit(p).IsTurnedIn; }
    internal unsafe static void CriteriaSetIsTurnedIn(FilterCriteria* p, bool v) { Crit(p).IsTurnedIn = v; }
    internal unsafe static FilterCriteria.ComparisonType CriteriaGetDueDateComparison(FilterCriteria* p) { return Crit(p).DueDateComparison; }
    internal unsafe static void CriteriaSetDueDateComparison(FilterCriteria* p, FilterCriteria.ComparisonType v) { Crit(p).DueDateComparison = v; }
    internal unsafe static FilterCriteria.ComparisonType CriteriaGetCreatedDateComparison(FilterCriteria* p) { return Crit(p).CreatedDateComparison; }
    internal unsafe static void CriteriaSetCreatedDateComparison(FilterCriteria* p, FilterCriteria.ComparisonType v) { Crit(p).CreatedDateComparison = v; }
    internal unsafe static long CriteriaGetCreatedDate(FilterCriteria* p) { return Crit(p).CreatedDate; }
    internal unsafe static void CriteriaSetCreatedDate(FilterCriteria* p, long v) { Crit(p).CreatedDate = v; }
    internal unsafe static long CriteriaGetDueDate(FilterCriteria* p) { return Crit(p).DueDate; }
    internal unsafe static void CriteriaSetDueDate(FilterCriteria* p, long v) { Crit(p).DueDate = v; }
    internal unsafe static bool CriteriaGetFilterTitle(FilterCriteria* p) { return Crit(p).FilterTitle; }
    internal unsafe static void CriteriaSetFilterTitle(FilterCriteria* p, bool v) { Crit(p).FilterTitle = v; }
    internal unsafe static bool CriteriaGetFilterCreator(FilterCriteria* p) { return Crit(p).FilterCreator; }
    internal unsafe static void CriteriaSetFilterCreator(FilterCriteria* p, bool v) { Crit(p).FilterCreator = v; }
    internal unsafe static bool CriteriaGetFilterUser(FilterCriteria* p) { return Crit(p).FilterUser; }
    internal unsafe static void CriteriaSetFilterUser(FilterCriteria* p, bool v) { Crit(p).FilterUser = v; }
    internal unsafe static bool CriteriaGetFilterDescription(FilterCriteria* p) { return Crit(p).FilterDescription; }
    internal unsafe static void CriteriaSetFilterDescription(FilterCriteria* p, bool v) { Crit(p).FilterDescription = v; }
    internal unsafe static bool CriteriaGetFilterNotes(FilterCriteria* p) { return Crit(p).FilterNotes; }
    internal unsafe static void CriteriaSetFilterNotes(FilterCriteria* p, bool v) { Crit(p).FilterNotes = v; }
    internal unsafe static bool CriteriaGetFilterMemo(FilterCriteria* p) { return Crit(p).FilterMemo; }
    internal unsafe static void CriteriaSetFilterMemo(FilterCriteria* p, bool v) { Crit(p).FilterMemo = v; }
    internal unsafe static bool CriteriaGetFilterTopNotes(FilterCriteria* p) { return Crit(p).FilterTopNotes; }
    internal unsafe static void CriteriaSetFilterTopNotes(FilterCriteria* p, bool v) { Crit(p).FilterTopNotes = v; }
    internal unsafe static bool CriteriaGetFilterIsTurnedIn(FilterCriteria* p) { return Crit(p).FilterIsTurnedIn; }
    internal unsafe static void CriteriaSetFilterIsTurnedIn(FilterCriteria* p, bool v) { Crit(p).FilterIsTurnedIn = v; }
    internal unsafe static bool CriteriaGetFilterIsComplete(FilterCriteria* p) { return Crit(p).FilterIsComplete; }
    internal unsafe static void CriteriaSetFilterIsComplete(FilterCriteria* p, bool v) { Crit(p).FilterIsComplete = v; }
    internal unsafe static bool CriteriaGetFilterCreatedDate(FilterCriteria* p) { return Crit(p).FilterCreatedDate; }
    internal unsafe static void CriteriaSetFilterCreatedDate(FilterCriteria* p, bool v) { Crit(p).FilterCreatedDate = v; }
    internal unsafe static bool CriteriaGetFilterDueDate(FilterCriteria* p) { return Crit(p).FilterDueDate; }
    internal unsafe static void CriteriaSetFilterDueDate(FilterCriteria* p, bool v) { Crit(p).FilterDueDate = v; }
    internal unsafe static bool CriteriaGetResultsAnd(FilterCriteria* p) { return Crit(p).ResultsAnd; }
    internal unsafe static void CriteriaSetResultsAnd(FilterCriteria* p, bool v) { Crit(p).ResultsAnd = v; }
    /// <summary>
    /// The list's current length, which grows only through CriteriaSetFilterCustomField.
    /// </summary>
    internal unsafe static uint CriteriaGetFilterCustomFieldEntryCount(FilterCriteria* p) { return (uint)Crit(p).FilterCustomFields.Count; }
    /// <summary>
    /// An index at or past Count throws ArgumentOutOfRangeException; unlike the setter, reading
    /// does not grow the list.
    /// </summary>
    internal unsafe static bool CriteriaGetFilterCustomField(FilterCriteria* p, uint index) { return Crit(p).FilterCustomFields[(int)index]; }

    /// <summary>
    /// Setting an entry past the end grows the list with unset entries.
    /// </summary>
    internal unsafe static void CriteriaSetFilterCustomField(FilterCriteria* p, uint index, bool v)
    {
        List<bool> fields = Crit(p).FilterCustomFields;
        // With Count 2 and index 4, false is appended at 2, 3 and 4, and then entry 4 is set to v.
        while (fields.Count <= index)
            fields.Add(false);
        fields[(int)index] = v;
    }

    #endregion

    /// <summary>
    /// A deep copy of a record, through the same serialization that carries it to the server.
    /// </summary>
    internal static T Copy<T>(T record)
    {
        // Every object in the record graph must be [Serializable], or Serialize throws
        // SerializationException.
        var formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
        using (var stream = new System.IO.MemoryStream())
        {
            formatter.Serialize(stream, record);
            // Rewinds the stream so Deserialize reads from the first byte written.
            stream.Position = 0;
            // A new object graph comes back; references shared inside the record stay shared
            // within the copy.
            return (T)formatter.Deserialize(stream);
        }
    }
}
