// Part of the stand-in for the game's servers (stubs/GameServer): the command line.
using System;
using System.IO;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        /// <summary>
        /// mono GameServer.exe [--http-port 8080] [--entry-port 9000] [--gate-port 9001] [--www DIR]
        /// [--channel-login-path /channelLogin] [--desk-type 0]; runs until killed.
        /// </summary>
        public static int Main(string[] args)
        {
            ServerOptions o = new ServerOptions();
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                string v = args[i + 1];
                switch (args[i])
                {
                    case "--http-port": o.HttpPort = int.Parse(v); break;
                    case "--entry-port": o.EntryPort = int.Parse(v); break;
                    case "--gate-port": o.GatePort = int.Parse(v); break;
                    case "--www": o.WwwRoot = Path.GetFullPath(v); break;
                    case "--channel-login-path": o.ChannelLoginPath = v; break;
                    case "--desk-type": o.DeskType = int.Parse(v); break;
                    default:
                        Console.Error.WriteLine("unknown option " + args[i]);
                        return 2;
                }
            }
            Server server = new Server(o);
            server.Start();
            Console.WriteLine("GameServer on 127.0.0.1: http " + server.HttpPort + ", entry " + server.EntryPort + ", gate " + server.GatePort + ", www " + o.WwwRoot);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }

        /// <summary>The www folder beside GameServer.csproj, found upwards from the exe.</summary>
        public static string DefaultWww()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (dir != null)
            {
                if (File.Exists(Path.Combine(dir, "GameServer.csproj")))
                {
                    return Path.Combine(dir, "www");
                }
                string stubs = Path.Combine(dir, "stubs", "GameServer");
                if (File.Exists(Path.Combine(stubs, "GameServer.csproj")))
                {
                    return Path.Combine(stubs, "www");
                }
                dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar));
            }
            return Path.GetFullPath("www");
        }
    }
}
