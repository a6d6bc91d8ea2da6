// Stand-in for the game server: the console program.
using System;
using System.Threading;

namespace GameServer
{
    /// <summary>
    /// GameServer [port] [--seed N] [--new-player] [--veteran] [--maintenance] [--min-binary VERSION] [--list]
    ///   port           8090 by default; the server listens on http://127.0.0.1:{port}/
    ///   --seed N       seed of the draws (gacha, store stock, secret stores); 1 by default
    ///   --new-player   the platform user has no gamer yet: pre-login answers activeUser false
    ///                  until the game logs in (the login screen's button); its gamer has the tutorial ahead
    ///   --veteran      the player starts at the top level (arena, survival and Titan Hunt open), its robots at level 10
    ///   --maintenance  every game request gets 503
    ///   --min-binary VERSION  the lowest binary version served (1.0.0 by default); an older one gets 412
    ///   --list         print the paths and files served, and the Resources paths the bundles name, then exit
    /// The start points AppConfig.urlConfigUrl at http://127.0.0.1:{port}/url-config.json. It runs
    /// until Ctrl+C or SIGTERM.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port = 8090;
            int seed = 1;
            bool newPlayer = false, maintenance = false, veteran = false, list = false;
            Version minBinary = null;
            for (int i = 0; i < args.Length; i++)
            {
                int value;
                switch (args[i])
                {
                    case "--seed":
                        if (i + 1 >= args.Length || !int.TryParse(args[++i], out seed))
                            return Usage();
                        break;
                    case "--new-player": newPlayer = true; break;
                    case "--veteran": veteran = true; break;
                    case "--maintenance": maintenance = true; break;
                    case "--min-binary":
                        if (i + 1 >= args.Length || !Version.TryParse(args[++i], out minBinary))
                            return Usage();
                        break;
                    case "--list": list = true; break;
                    default:
                        if (!int.TryParse(args[i], out value) || value <= 0 || value > 65535)
                            return Usage();
                        port = value;
                        break;
                }
            }

            var server = new Server(port, seed, newPlayer, maintenance, veteran);
            if (minBinary != null)
                server.MinimumBinaryVersion = minBinary;
            if (list)
            {
                Console.WriteLine("GET  " + server.BaseUrl + "/url-config.json");
                Console.WriteLine("GET  " + server.MasterDataUrl);
                foreach (var file in server.Bundles.Files.Keys)
                    Console.WriteLine("GET  " + server.AssetBundleBaseUrl + "/" + MasterDataFactory.AssetVersion + "/" + file);
                foreach (var path in server.Paths)
                    Console.WriteLine("API  /" + path);
                foreach (var path in server.Bundles.RegistryPaths)
                    Console.WriteLine("RES  " + path);
                return 0;
            }

            server.Start();
            Console.WriteLine("Game server stand-in on {0}/ (URL config: {0}/url-config.json)", server.BaseUrl);
            Console.Out.Flush();

            var done = new ManualResetEvent(false);
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; done.Set(); };
            done.WaitOne();
            server.Stop();
            return 0;
        }

        static int Usage()
        {
            Console.Error.WriteLine("usage: GameServer [port] [--seed N] [--new-player] [--veteran] [--maintenance] [--min-binary VERSION] [--list]");
            return 2;
        }
    }
}
