// Stand-in for the game server: the console start. Usage: SfsServer [--port N] (default 9933;
// 0 picks a free port, printed in the "listening" line). Runs until Ctrl+C (SIGINT) or SIGTERM.
using System;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Threading;

namespace SfsServer
{
    /// <summary>
    /// Returns 2 on a bad argument, 1 when Start throws SocketException, else waits on an event
    /// either signal handler sets, then returns 0.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port = Server.DefaultPort;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--port" && i + 1 < args.Length && int.TryParse(args[i + 1], out port) && port >= 0 && port <= 65535)
                {
                    i++;
                    continue;
                }
                Console.Error.WriteLine("usage: SfsServer [--port N]");
                return 2;
            }

            using var server = new Server(port);
            try
            {
                server.Start();
            }
            catch (SocketException ex)
            {
                Console.Error.WriteLine("SfsServer: cannot listen on 127.0.0.1:" + port + ": " + ex.Message);
                return 1;
            }
            using var stop = new ManualResetEventSlim();
            Action<PosixSignalContext> onSignal = ctx => { ctx.Cancel = true; stop.Set(); };
            using var onInt = PosixSignalRegistration.Create(PosixSignal.SIGINT, onSignal);
            using var onTerm = PosixSignalRegistration.Create(PosixSignal.SIGTERM, onSignal);
            stop.Wait();
            return 0;
        }
    }
}
