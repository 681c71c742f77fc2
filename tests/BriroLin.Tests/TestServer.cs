using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using MiddleManagerWrapper;

// Each server takes the one service name in this process, and the windows share one UI thread's
// forms: the tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace BriroLin.Tests
{
    /// <summary>
    /// The server stand-in on a free loopback port with a fresh data folder, and configs for users
    /// on it.
    /// </summary>
    class TestServer : IDisposable
    {
        public readonly int Port;
        public readonly string Folder;
        ManagerServer.Server server;

        public TestServer()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            Folder = Path.Combine(Path.GetTempPath(), "BriroLinTests", Guid.NewGuid().ToString("N"));
            server = ManagerServer.Program.Start(Port, Path.Combine(Folder, "server"));
        }

        public ManagerConfigWrapper Config(string user, string password)
        {
            ManagerConfigWrapper config = new ManagerConfigWrapper();
            config.UserName = user;
            config.PasswordHash = ManagerWrapper.HashPassword(password);
            config.SavePassword = true;
            config.UseDefaultServer = false;
            config.Server = "127.0.0.1";
            config.Port = Port;
            config.UserFolder = Path.Combine(Folder, user);
            return config;
        }

        /// <summary>
        /// A signed-in Manager of a new account.
        /// </summary>
        public ManagerWrapper NewUser(string user)
        {
            ManagerWrapper manager = new ManagerWrapper(Config(user, user + "-password"));
            manager.CreateAccount();
            manager.Login();
            return manager;
        }

        /// <summary>
        /// Stops serving, as a server that can't be reached.
        /// </summary>
        public void Stop()
        {
            server.Stop();
            server = null;
        }

        /// <summary>
        /// Serves again on the same port, from the same data.
        /// </summary>
        public void Restart()
        {
            server = ManagerServer.Program.Start(Port, Path.Combine(Folder, "server"));
        }

        public void Dispose()
        {
            if (server != null)
                server.Stop();
        }
    }
}
