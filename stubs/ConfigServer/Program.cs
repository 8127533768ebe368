// Stand-in for the remote config server: `ConfigServer <manifest file> [port]` serves the file on
// 127.0.0.1 until it reads "quit" from standard input or is stopped.
using System;

namespace ConfigServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.Error.WriteLine("usage: ConfigServer <manifest file> [port]");
                return 2;
            }

            using (ManifestServer server = new ManifestServer(args[0], args.Length > 1 ? int.Parse(args[1]) : 0).Start())
            {
                Console.WriteLine($"ConfigServer: serving {server.ManifestFile} at {server.Endpoint}");
                string line;
                while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
                {
                }

                if (line == null)
                {
                    System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
                }
            }

            return 0;
        }
    }
}
