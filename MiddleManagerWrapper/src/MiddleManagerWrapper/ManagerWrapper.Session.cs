using System;
using System.Security.Cryptography;
using System.Text;
using MiddleManagerDll;

namespace MiddleManagerWrapper {

    public partial class ManagerWrapper {

        /// <summary>
        /// A Manager for the user the config names, at the config's server or the default one.
        /// Nothing is sent until Login or CreateAccount.
        /// </summary>
        public unsafe ManagerWrapper(ManagerConfigWrapper config) {
            string server = config.UseDefaultServer ? NativeManager.DefaultServer : config.Server;
            int port = config.UseDefaultServer ? NativeManager.DefaultPort : config.Port;
            manager = Module1.NewHandle<Manager>(new NativeManager(config.UserName, config.PasswordHash, server, port, config.UserFolder));
        }

        internal unsafe NativeManager Native { get { return Module1.Get<NativeManager>(manager); } }

        public string UserName { get { return Native.UserName; } }

        /// <summary>
        /// Signs in; a wrong user name or password throws UnauthorizedAccessException, an
        /// unreachable server MCommunicationException.
        /// </summary>
        public void Login() { Native.Login(); }

        /// <summary>
        /// Creates the account; a name already taken throws InvalidOperationException.
        /// </summary>
        public void CreateAccount() { Native.CreateAccount(); }

        public static string HashPassword(string password) {
            using (SHA256 sha = SHA256.Create()) {
                byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes(password));
                return BitConverter.ToString(hash).Replace("-", "");
            }
        }

        private unsafe void deleteResources() {
            if (manager != null) {
                Module1.DeleteManager(manager, 1u);
                manager = null;
            }
        }
    }
}
