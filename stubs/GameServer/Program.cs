// Stand-in for the game server, not the real server: runs GameServerHost from the command line.
//   GameServer <port> <data-folder>
// It runs until Ctrl+C or until standard input closes.
using System;
using System.Threading;

namespace GameServer
{
    static class Program
    {
        static int Main(string[] args)
        {
            if (args.Length < 2 || !int.TryParse(args[0], out int port))
            {
                Console.Error.WriteLine("usage: GameServer <port> <data-folder>");
                return 2;
            }

            using GameServerHost host = new GameServerHost(port, args[1]);
            host.Start();

            ManualResetEventSlim done = new ManualResetEventSlim();
            Console.CancelKeyPress += (sender, e) => { e.Cancel = true; done.Set(); };
            new Thread(() => { while (Console.In.ReadLine() != null) { } done.Set(); }) { IsBackground = true }.Start();
            done.Wait();
            return 0;
        }
    }
}
