using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Serialization.Formatters.Binary;
using MiddleManager;

namespace ManagerServer
{
    [Serializable]
    class Account
    {
        public string PasswordHash;
    }

    /// <summary>
    /// Everything the server keeps, saved whole after each change.
    /// </summary>
    [Serializable]
    class State
    {
        public Dictionary<string, Account> Accounts = new Dictionary<string, Account>();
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

        public void CreateAccount(string user, string passwordHash)
        {
            lock (state)
            {
                if (string.IsNullOrEmpty(user) || state.Accounts.ContainsKey(user))
                    throw new InvalidOperationException("The user name " + user + " is taken.");
                state.Accounts[user] = new Account { PasswordHash = passwordHash };
                Save();
            }
        }

        public void Login(string user, string passwordHash)
        {
            lock (state)
                Check(user, passwordHash);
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
