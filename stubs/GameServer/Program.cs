// Stands in for the game's server process: starts the stand-in server and waits.
using System;
using System.Threading;

namespace GameServer {
    public static class Program {
        // dotnet run --project stubs/GameServer [-- --port 8080 --socket-port 9000 --version 1.2.0 --code CODE=ITEM,COUNT ... --maintenance TEXT]
        public static void Main(string[] args) {
            int port = 80, socketPort = Server.SocketPort;
            var server = new Server();
            for (int i = 0; i + 1 < args.Length; i++) {
                if (args[i] == "--port") port = int.Parse(args[i + 1]);
                if (args[i] == "--socket-port") socketPort = int.Parse(args[i + 1]);
                if (args[i] == "--version") server.Version = args[i + 1];
                if (args[i] == "--maintenance") server.Maintenance = args[i + 1];
                if (args[i] == "--code") { var c = args[i + 1].Split('=', ','); server.AddCode(c[0], int.Parse(c[1]), int.Parse(c[2])); }
            }
            server.Start(port, socketPort);
            Console.WriteLine($"Server stand-in: http://127.0.0.1:{server.HttpPort}/kfb/ and /kfb_login/, fight socket 127.0.0.1:{server.FightPort}, version {server.Version}, {server.Codes.Count} codes");
            var quit = new ManualResetEventSlim();
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; quit.Set(); };
            quit.Wait();
            server.Stop();
        }
    }
}
