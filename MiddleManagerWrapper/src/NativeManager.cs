using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Net.Sockets;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using MiddleManager;
using MiddleManagerDll;
using MiddleManagerWrapper;

/// <summary>
/// The Manager: the signed-in user's session with the server, behind a Manager* handle. It keeps
/// the account, its groups and the projects last fetched, and holds the client's rules.
/// </summary>
internal partial class NativeManager
{
    internal const string DefaultServer = "localhost";
    internal const int DefaultPort = 7451;
    internal const string ServiceName = "ManagerServer";
    /// <summary>
    /// How often a project update that meets a newer version is applied again to that version.
    /// </summary>
    const int StaleRetries = 5;
    /// <summary>
    /// The largest request, in bytes, that the Manager sends.
    /// </summary>
    internal const int MaxRequestSize = 20 * 1024 * 1024;

    static readonly object channelLock = new object();
    static bool channelRegistered;

    internal readonly string UserName;
    internal readonly string PasswordHash;
    internal readonly string UserFolder;
    readonly IManagerServer server;

    internal AccountRecord Account = new AccountRecord();
    internal Dictionary<string, GroupRecord> Groups = new Dictionary<string, GroupRecord>();
    /// <summary>
    /// The projects as last fetched, by ID.
    /// </summary>
    internal Dictionary<string, ProjectRecord> Projects = new Dictionary<string, ProjectRecord>();

    /// <summary>
    /// An update that the server could not take yet.
    /// </summary>
    [Serializable]
    class QueuedChange
    {
        public string ProjectId;
        public ProjectChange Change;
    }

    /// <summary>
    /// The updates waiting for the server, oldest first; kept in the user folder.
    /// </summary>
    readonly List<QueuedChange> queue = new List<QueuedChange>();
    bool flushing;

    internal NativeManager(string userName, string passwordHash, string server, int port, string userFolder)
    {
        UserName = userName;
        PasswordHash = passwordHash;
        UserFolder = userFolder;
        lock (channelLock)
        {
            if (!channelRegistered)
            {
                IDictionary properties = new Hashtable();
                properties["name"] = "ManagerClient";
                ChannelServices.RegisterChannel(new TcpClientChannel(properties, null), false);
                channelRegistered = true;
            }
        }
        this.server = (IManagerServer)Activator.GetObject(typeof(IManagerServer), "tcp://" + server + ":" + port + "/" + ServiceName);
        if (File.Exists(QueueFile))
            using (FileStream file = File.OpenRead(QueueFile))
                queue = (List<QueuedChange>)new BinaryFormatter().Deserialize(file);
    }

    string QueueFile
    {
        get { return Path.Combine(UserFolder ?? "", "Queue.dat"); }
    }

    void SaveQueue()
    {
        if (string.IsNullOrEmpty(UserFolder))
            return;
        Directory.CreateDirectory(UserFolder);
        using (FileStream file = File.Create(QueueFile))
            new BinaryFormatter().Serialize(file, queue);
    }

    internal int QueuedChangeCount
    {
        get { lock (queue) return queue.Count; }
    }

    /// <summary>
    /// Sends the waiting updates in order. One the server refuses for good is dropped; an
    /// unreachable server leaves the rest waiting.
    /// </summary>
    void Flush()
    {
        lock (queue)
        {
            if (flushing)
                return;
            flushing = true;
            try
            {
                while (queue.Count > 0)
                {
                    try
                    {
                        Send(queue[0].ProjectId, queue[0].Change);
                    }
                    catch (Exception ex) when (!(ex is MCommunicationException))
                    {
                    }
                    queue.RemoveAt(0);
                    SaveQueue();
                }
            }
            finally
            {
                flushing = false;
            }
        }
    }

    /// <summary>
    /// Runs one request; a server that can't be reached is a communication error.
    /// </summary>
    internal T Call<T>(Func<IManagerServer, T> request)
    {
        if (!flushing && QueuedChangeCount > 0)
            Flush();
        try
        {
            return request(server);
        }
        catch (Exception ex) when (ex is SocketException || ex is RemotingException || ex is System.IO.IOException)
        {
            throw CommunicationError(ex.Message);
        }
    }

    internal void Call(Action<IManagerServer> request)
    {
        Call<object>(s => { request(s); return null; });
    }

    internal unsafe static MCommunicationException CommunicationError(string message)
    {
        return new MCommunicationException(Module1.NewCommunicationException(message));
    }

    internal void CreateAccount()
    {
        Call(s => s.CreateAccount(UserName, PasswordHash));
    }

    /// <summary>
    /// Signs in and fetches the account's groups.
    /// </summary>
    internal void Login()
    {
        Account = Call(s => s.Login(UserName, PasswordHash));
        Dictionary<string, GroupRecord> groups = new Dictionary<string, GroupRecord>();
        foreach (string name in Account.Groups)
            groups[name] = Call(s => s.GetGroup(UserName, PasswordHash, name));
        Groups = groups;
    }

    /// <summary>
    /// Stores a group and keeps it as it is now.
    /// </summary>
    internal void SaveGroup(GroupRecord group)
    {
        Call(s => s.SaveGroup(UserName, PasswordHash, group));
        if (Groups.ContainsKey(group.Name))
            Groups[group.Name] = group;
    }

    #region Projects

    internal ProjectRecord[] LoadProjects()
    {
        ProjectRecord[] projects = Call(s => s.GetProjects(UserName, PasswordHash));
        lock (Projects)
        {
            Projects.Clear();
            foreach (ProjectRecord project in projects)
                Keep(project);
        }
        return projects;
    }

    /// <summary>
    /// The project as the server has it now; null when the user may not read it.
    /// </summary>
    internal ProjectRecord LoadProject(string id)
    {
        ProjectRecord project = Call(s => s.GetProject(UserName, PasswordHash, id));
        if (project != null)
            Keep(project);
        return project;
    }

    /// <summary>
    /// Applies change to the newest version of the project (or to none, for a new one) and
    /// stores it; a version that another user stored meanwhile gets the change again.
    /// </summary>
    internal ProjectRecord Update(string projectId, ProjectChange change)
    {
        try
        {
            return Send(projectId, change);
        }
        catch (MRequestTooBigException)
        {
            throw;
        }
        catch (MCommunicationException)
        {
            lock (queue)
            {
                queue.Add(new QueuedChange { ProjectId = projectId, Change = change });
                SaveQueue();
            }
            throw;
        }
    }

    /// <summary>
    /// The project with the change applied here, as it shows until the server takes the change:
    /// notes the server has not received are stale.
    /// </summary>
    internal ProjectRecord ApplyLocally(ProjectRecord project, ProjectChange change)
    {
        project = change.Apply(Module1.Copy(project), this);
        foreach (NoteRecord note in project.Notes)
            note.IsStale = note.ServerReceivedTime == default(DateTime);
        return project;
    }

    internal unsafe static MRequestTooBigException RequestTooBig(long size)
    {
        return new MRequestTooBigException(Module1.NewHandle<RequestTooBigException>(
            "The request is " + size / 1024 + " KB, more than the " + MaxRequestSize / 1024 + " KB that can be sent."));
    }

    ProjectRecord Send(string projectId, ProjectChange change)
    {
        for (int attempt = 0; ; attempt++)
        {
            ProjectRecord project = Call(s => s.GetProject(UserName, PasswordHash, projectId));
            project = change.Apply(project, this);
            project.Readers = Readers(project);
            long size = Size(project);
            if (size > MaxRequestSize)
                throw RequestTooBig(size);
            try
            {
                project.Version = Call(s => s.SaveProject(UserName, PasswordHash, project));
            }
            catch (InvalidOperationException) when (attempt < StaleRetries)
            {
                continue;
            }
            Keep(project);
            return project;
        }
    }

    /// <summary>
    /// Keeps the project as fetched, also as a file in the user folder's Projects folder.
    /// </summary>
    void Keep(ProjectRecord project)
    {
        lock (Projects)
        {
            Projects[project.ID] = project;
            if (string.IsNullOrEmpty(UserFolder))
                return;
            string folder = System.IO.Path.Combine(UserFolder, "Projects");
            System.IO.Directory.CreateDirectory(folder);
            using (System.IO.FileStream file = System.IO.File.Create(System.IO.Path.Combine(folder, project.ID)))
                new System.Runtime.Serialization.DataContractSerializer(typeof(ProjectRecord)).WriteObject(file, project);
        }
    }

    static long Size(object record)
    {
        using (MemoryStream stream = new MemoryStream())
        {
            new BinaryFormatter().Serialize(stream, record);
            return stream.Length;
        }
    }

    #endregion

    #region Rules

    /// <summary>
    /// The user's rights on the project: the union of the roles of every assignee entry that is
    /// the user or an assignee group the user is in.
    /// </summary>
    internal RoleRecord EffectiveRole(ProjectRecord project, string user)
    {
        RoleRecord effective = new RoleRecord();
        foreach (AssigneeRecord assignee in project.Assignees)
            if (AssigneeIncludes(assignee.Key, user))
                effective = Merge(effective, assignee.Role);
        return effective;
    }

    internal bool AssigneeIncludes(string key, string user)
    {
        if (key == user)
            return true;
        AssigneeGroupRecord group = FindAssigneeGroup(key);
        return group != null && group.Members.Contains(user);
    }

    internal AssigneeGroupRecord FindAssigneeGroup(string key)
    {
        if (!key.StartsWith("Group{"))
            return null;
        foreach (GroupRecord group in Groups.Values)
            foreach (AssigneeGroupRecord assigneeGroup in group.AssigneeGroups)
                if ("Group" + assigneeGroup.Guid == key)
                    return assigneeGroup;
        return null;
    }

    internal static RoleRecord Merge(RoleRecord a, RoleRecord b)
    {
        RoleRecord merged = new RoleRecord();
        for (int i = 0; i < merged.Rights.Length; i++)
            merged.Rights[i] = a.Rights[i] || b.Rights[i];
        return merged;
    }

    internal static RoleRecord Intersect(RoleRecord a, RoleRecord b)
    {
        RoleRecord both = new RoleRecord();
        for (int i = 0; i < both.Rights.Length; i++)
            both.Rights[i] = a.Rights[i] && b.Rights[i];
        return both;
    }

    /// <summary>
    /// Every user the project's assignee entries name, directly or through an assignee group.
    /// </summary>
    internal List<string> Readers(ProjectRecord project)
    {
        List<string> readers = new List<string>();
        foreach (AssigneeRecord assignee in project.Assignees)
        {
            AssigneeGroupRecord group = FindAssigneeGroup(assignee.Key);
            foreach (string user in group != null ? group.Members : new List<string> { assignee.Key })
                if (!readers.Contains(user))
                    readers.Add(user);
        }
        return readers;
    }

    /// <summary>
    /// Records an update by the signed-in user, who has dealt with the project by making it:
    /// every other reader whose role receives the alert the update raises has it to deal with.
    /// </summary>
    internal void MarkUpdated(ProjectRecord project, UserRoleRight alert)
    {
        DateTime now = DateTime.UtcNow;
        project.ModifiedTime = now;
        project.LastViewed[UserName] = now;
        project.NeedsAcknowledge.Remove(UserName);
        foreach (string user in Readers(project))
            if (user != UserName && EffectiveRole(project, user).Rights[(int)alert] && !project.NeedsAcknowledge.Contains(user))
                project.NeedsAcknowledge.Add(user);
    }

    /// <summary>
    /// The to-do list: an unfinished project whose next step is the user's (a worker's before it
    /// is turned in, an evaluator's after), or that holds an update the user has not dealt with.
    /// </summary>
    internal bool IsInToDoList(ProjectRecord project)
    {
        if (project.IsComplete)
            return false;
        RoleRecord role = EffectiveRole(project, UserName);
        return (role.Rights[(int)UserRoleRight.IsWorker] && !project.IsTurnedIn)
            || (role.Rights[(int)UserRoleRight.CanEvaluate] && project.IsTurnedIn)
            || project.NeedsAcknowledge.Contains(UserName);
    }

    /// <summary>
    /// Waiting on others: an unfinished project of the user's that is not on the user's to-do list.
    /// </summary>
    internal bool IsWaitingOnOthers(ProjectRecord project)
    {
        return !project.IsComplete && !IsInToDoList(project) && Readers(project).Contains(UserName);
    }

    internal bool IsUpdated(ProjectRecord project)
    {
        return project.NeedsAcknowledge.Contains(UserName);
    }

    #endregion
}

/// <summary>
/// One update of a project, applied by the Manager to the newest version it fetches.
/// </summary>
[Serializable]
internal abstract class ProjectChange
{
    /// <summary>
    /// Changes project (null for a new one) and returns it.
    /// </summary>
    internal abstract ProjectRecord Apply(ProjectRecord project, NativeManager manager);
}

[Serializable]
internal class CreateProjectChange : ProjectChange
{
    readonly ProjectRecord created;

    internal CreateProjectChange(ProjectRecord created)
    {
        this.created = created;
    }

    internal override ProjectRecord Apply(ProjectRecord project, NativeManager manager)
    {
        project = Module1.Copy(created);
        manager.MarkUpdated(project, UserRoleRight.AcknowledgesUpdates);
        return project;
    }
}
