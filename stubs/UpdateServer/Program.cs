// Stand-in for the vendor's public update server: the program that starts it (see Server.cs).
using System;

namespace UpdateServer
{
    /// <summary>UpdateServer.exe FOLDER [PREFIX]: serves FOLDER until Enter (without a console: until killed) (default prefix http://127.0.0.1:12390/).</summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: UpdateServer.exe FOLDER [http://127.0.0.1:12390/]");
                return 2;
            }
            using (var server = new Server(args[0], args.Length > 1 ? args[1] : "http://127.0.0.1:12390/"))
            {
                server.Start();
                Console.WriteLine("update server on {0}, folder {1}; Enter stops it", args.Length > 1 ? args[1] : "http://127.0.0.1:12390/", args[0]);
                if (Console.ReadLine() == null)
                    System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite); // no console: run until killed
            }
            return 0;
        }
    }
}
