using System;
using System.Collections;
using System.Net.Sockets;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using MiddleManager;
using MiddleManagerDll;
using MiddleManagerWrapper;

/// <summary>
/// The Manager: the signed-in user's session with the server, behind a Manager* handle.
/// </summary>
internal class NativeManager
{
    internal const string DefaultServer = "localhost";
    internal const int DefaultPort = 7451;
    internal const string ServiceName = "ManagerServer";

    static readonly object channelLock = new object();
    static bool channelRegistered;

    internal readonly string UserName;
    internal readonly string PasswordHash;
    internal readonly string UserFolder;
    readonly IManagerServer server;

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
    }

    /// <summary>
    /// Runs one request; a server that can't be reached is a communication error.
    /// </summary>
    internal T Call<T>(Func<IManagerServer, T> request)
    {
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

    internal void Login()
    {
        Call(s => s.Login(UserName, PasswordHash));
    }

    internal void CreateAccount()
    {
        Call(s => s.CreateAccount(UserName, PasswordHash));
    }
}
