// Stands in for the game's server process: starts the stand-in server and waits.
using System;
using System.Threading;

namespace GameServer {
    public static class Program {
        // dotnet run --project stubs/GameServer [-- --port 8080 --socket-port 9000]
        public static void Main(string[] args) {
            int port = 80, socketPort = Server.SocketPort;
            for (int i = 0; i + 1 < args.Length; i++) {
                if (args[i] == "--port") port = int.Parse(args[i + 1]);
                if (args[i] == "--socket-port") socketPort = int.Parse(args[i + 1]);
            }
            var server = new Server();
            server.Start(port, socketPort);
            Console.WriteLine($"Server stand-in: http://127.0.0.1:{server.HttpPort}/kfb/ and /kfb_login/, fight socket 127.0.0.1:{server.FightPort}");
            var quit = new ManualResetEventSlim();
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; quit.Set(); };
            quit.Wait();
            server.Stop();
        }
    }
}
