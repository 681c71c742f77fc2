// Stand-in for the BriroLin service, which can't be had: it checks logins, stores the accounts,
// groups and projects in one file and hands back copies. It computes none of the client's rules.
using System;
using System.Collections;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Serialization.Formatters;
using System.Threading;

namespace ManagerServer
{
    public static class Program
    {
        /// <summary>
        /// ManagerServer PORT DATAFOLDER: serves on 127.0.0.1 at PORT until stopped.
        /// </summary>
        static int Main(string[] args)
        {
            int port;
            if (args.Length != 2 || !int.TryParse(args[0], out port))
            {
                Console.Error.WriteLine("usage: ManagerServer PORT DATAFOLDER");
                return 2;
            }
            Start(port, args[1]);
            Console.WriteLine("ManagerServer listening on 127.0.0.1:" + port + ", data in " + args[1]);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }

        /// <summary>
        /// Publishes a server over the data folder on 127.0.0.1 at port.
        /// </summary>
        public static Server Start(int port, string dataFolder)
        {
            IDictionary properties = new Hashtable();
            properties["name"] = "ManagerServer" + port;
            properties["port"] = port;
            properties["bindTo"] = "127.0.0.1";
            BinaryServerFormatterSinkProvider formatter = new BinaryServerFormatterSinkProvider();
            formatter.TypeFilterLevel = TypeFilterLevel.Full;
            TcpServerChannel channel = new TcpServerChannel(properties, formatter);
            ChannelServices.RegisterChannel(channel, false);
            Server server = new Server(dataFolder);
            server.Channel = channel;
            RemotingServices.Marshal(server, "ManagerServer");
            return server;
        }
    }
}
