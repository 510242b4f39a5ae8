// Stand-in for an Xtream Codes server: serves on the loopback url given as args[0] until killed.
using System;
using System.Threading;

namespace XtreamServer
{
    static class Program
    {
        static void Main(string[] args)
        {
            using var server = new StandInServer(args[0]);
            server.Start();
            Console.WriteLine($"Listening on {server.Url}");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
