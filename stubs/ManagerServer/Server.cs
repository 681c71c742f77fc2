/*
 * Keeps all accounts, groups, projects and attachment data in one State object, read from
 * ManagerServer.dat in the data folder if present and rewritten through a .new file after each
 * change. Every data call locks that object and, except CreateAccount, first checks the user and
 * password hash. SaveProject accepts a project only if its Version equals the stored one (0 for a
 * new project), stores a copy one higher and returns that number, so a caller with an older
 * version must reload. Returning null from InitializeLifetimeService keeps the published object
 * alive while the process runs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Serialization.Formatters.Binary;
using MiddleManager;
using MiddleManagerDll;

namespace ManagerServer
{
    [Serializable]
    class Account
    {
        public string PasswordHash;
        public AccountRecord Record;
    }

    /// <summary>
    /// Everything the server keeps, saved whole after each change.
    /// </summary>
    [Serializable]
    class State
    {
        public Dictionary<string, Account> Accounts = new Dictionary<string, Account>();
        public Dictionary<string, GroupRecord> Groups = new Dictionary<string, GroupRecord>();
        public Dictionary<string, ProjectRecord> Projects = new Dictionary<string, ProjectRecord>();
        public Dictionary<string, Dictionary<string, AttachmentRecord>> Attachments = new Dictionary<string, Dictionary<string, AttachmentRecord>>();
    }

    public class Server : MarshalByRefObject, IManagerServer
    {
        readonly string stateFile;
        readonly State state;
        internal IChannel Channel;

        public Server(string dataFolder)
        {
            Directory.CreateDirectory(dataFolder);
            stateFile = Path.Combine(dataFolder, "ManagerServer.dat");
            if (File.Exists(stateFile))
            {
                using (FileStream stream = File.OpenRead(stateFile))
                    state = (State)new BinaryFormatter().Deserialize(stream);
            }
            else
                state = new State();
        }

        public override object InitializeLifetimeService()
        {
            return null;
        }

        /// <summary>
        /// Stops serving: the port is closed.
        /// </summary>
        public void Stop()
        {
            RemotingServices.Disconnect(this);
            ChannelServices.UnregisterChannel(Channel);
        }

        void Save()
        {
            string temp = stateFile + ".new";
            using (FileStream stream = File.Create(temp))
                new BinaryFormatter().Serialize(stream, state);
            if (File.Exists(stateFile))
                File.Delete(stateFile);
            File.Move(temp, stateFile);
        }

        void Check(string user, string passwordHash)
        {
            Account account;
            if (user == null || !state.Accounts.TryGetValue(user, out account) || account.PasswordHash != passwordHash)
                throw new UnauthorizedAccessException("The user name or password is wrong.");
        }

        static T Copy<T>(T record)
        {
            BinaryFormatter formatter = new BinaryFormatter();
            using (MemoryStream stream = new MemoryStream())
            {
                formatter.Serialize(stream, record);
                stream.Position = 0;
                return (T)formatter.Deserialize(stream);
            }
        }

        /// <summary>
        /// A new account comes with a group of its own name, its primary group, in which it may do
        /// everything.
        /// </summary>
        public void CreateAccount(string user, string passwordHash)
        {
            lock (state)
            {
                if (string.IsNullOrEmpty(user) || state.Accounts.ContainsKey(user) || state.Groups.ContainsKey(user))
                    throw new InvalidOperationException("The user name " + user + " is taken.");
                AccountRecord account = new AccountRecord { Name = user, PrimaryGroup = user };
                account.Groups.Add(user);
                state.Accounts[user] = new Account { PasswordHash = passwordHash, Record = account };
                GroupRecord group = new GroupRecord { Name = user };
                group.Members.Add(new MemberRecord { Email = user, Status = GroupMember.Status.Active, InvitationStatus = GroupMember.InvitationStatus.Accepted,
                    CanChangeUsers = true, CanChangeContacts = true, CanChangePreferences = true, CanChangeResources = true,
                    CanUpdateProjectTemplate = true, CanChangeReports = true, CanChangeAssigneeGroups = true });
                state.Groups[user] = group;
                Save();
            }
        }

        /// <summary>
        /// An invitation is taken at login: the invited user becomes an active member.
        /// </summary>
        public AccountRecord Login(string user, string passwordHash)
        {
            lock (state)
            {
                Check(user, passwordHash);
                AccountRecord account = state.Accounts[user].Record;
                foreach (GroupRecord group in state.Groups.Values)
                {
                    MemberRecord member = group.Members.Find(m => m.Email == user);
                    if (member != null && member.InvitationStatus == GroupMember.InvitationStatus.Invited)
                    {
                        member.InvitationStatus = GroupMember.InvitationStatus.Accepted;
                        member.Status = GroupMember.Status.Active;
                        if (!account.Groups.Contains(group.Name))
                            account.Groups.Add(group.Name);
                        Save();
                    }
                }
                return Copy(account);
            }
        }

        public void SetPrimaryGroup(string user, string passwordHash, string groupName)
        {
            lock (state)
            {
                Check(user, passwordHash);
                AccountRecord account = state.Accounts[user].Record;
                if (!account.Groups.Contains(groupName))
                    throw new UnauthorizedAccessException("You are not a member of the group " + groupName + ".");
                account.PrimaryGroup = groupName;
                Save();
            }
        }

        public GroupRecord GetGroup(string user, string passwordHash, string groupName)
        {
            lock (state)
            {
                Check(user, passwordHash);
                GroupRecord group;
                if (!state.Groups.TryGetValue(groupName, out group) || !group.Members.Exists(m => m.Email == user))
                    return null;
                return Copy(group);
            }
        }

        public void SaveGroup(string user, string passwordHash, GroupRecord group)
        {
            lock (state)
            {
                Check(user, passwordHash);
                GroupRecord stored;
                if (!state.Groups.TryGetValue(group.Name, out stored) || !stored.Members.Exists(m => m.Email == user))
                    throw new UnauthorizedAccessException("You are not a member of the group " + group.Name + ".");
                state.Groups[group.Name] = Copy(group);
                foreach (Account account in state.Accounts.Values)
                {
                    AccountRecord record = account.Record;
                    if (record.Groups.Contains(group.Name) && !group.Members.Exists(m => m.Email == record.Name))
                    {
                        record.Groups.Remove(group.Name);
                        if (record.PrimaryGroup == group.Name)
                            record.PrimaryGroup = record.Groups.Count > 0 ? record.Groups[0] : null;
                    }
                }
                Save();
            }
        }

        public ProjectRecord[] GetProjects(string user, string passwordHash)
        {
            lock (state)
            {
                Check(user, passwordHash);
                List<ProjectRecord> projects = new List<ProjectRecord>();
                foreach (ProjectRecord project in state.Projects.Values)
                    if (project.Readers.Contains(user))
                        projects.Add(project);
                return Copy(projects.ToArray());
            }
        }

        public ProjectRecord GetProject(string user, string passwordHash, string projectId)
        {
            lock (state)
            {
                Check(user, passwordHash);
                ProjectRecord project;
                if (!state.Projects.TryGetValue(projectId, out project) || !project.Readers.Contains(user))
                    return null;
                return Copy(project);
            }
        }

        public int SaveProject(string user, string passwordHash, ProjectRecord project)
        {
            lock (state)
            {
                Check(user, passwordHash);
                ProjectRecord stored;
                int version = state.Projects.TryGetValue(project.ID, out stored) ? stored.Version : 0;
                if (project.Version != version)
                    throw new InvalidOperationException("Project " + project.ID + " has changed since version " + project.Version + "; the stale version is refused.");
                if (stored != null && !stored.Readers.Contains(user))
                    throw new UnauthorizedAccessException("You may not change project " + project.ID + ".");
                project = Copy(project);
                project.Version = version + 1;
                foreach (NoteRecord note in project.Notes)
                    if (note.ServerReceivedTime == default(DateTime))
                        note.ServerReceivedTime = DateTime.UtcNow;
                state.Projects[project.ID] = project;
                Save();
                return project.Version;
            }
        }

        public byte[] GetAttachmentData(string user, string passwordHash, string projectId, string attachmentId)
        {
            lock (state)
            {
                Check(user, passwordHash);
                Dictionary<string, AttachmentRecord> attachments;
                AttachmentRecord attachment;
                if (!state.Attachments.TryGetValue(projectId, out attachments) || !attachments.TryGetValue(attachmentId, out attachment))
                    throw new ArgumentException("No attachment " + attachmentId + " in project " + projectId + ".");
                return attachment.Data;
            }
        }

        public void SaveAttachment(string user, string passwordHash, string projectId, AttachmentRecord attachment)
        {
            lock (state)
            {
                Check(user, passwordHash);
                Dictionary<string, AttachmentRecord> attachments;
                if (!state.Attachments.TryGetValue(projectId, out attachments))
                    state.Attachments[projectId] = attachments = new Dictionary<string, AttachmentRecord>();
                attachments[attachment.ID] = attachment;
                Save();
            }
        }
    }
}
