// Stands in for the Unity player: the console program that starts the game as the device would. It loads the Title
// scene (or --scene NAME), points the game at the server stand-in and hands it the network key, then reads commands,
// one a line, from the script file or standard input (Player.cs says what they do). It prints only what the commands
// print; the game's Debug output goes to standard error.
//   dotnet run --project stubs/UnityPlayer -- --server http://127.0.0.1:PORT [--scene NAME] [--key KEY32_BASE64 --iv IV16_BASE64] [script]
// (GAME_SERVER, GAME_KEY32 and GAME_IV16 in the environment may stand for --server, --key and --iv.)
using System;
using System.IO;

namespace UnityPlayer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string server = Environment.GetEnvironmentVariable("GAME_SERVER");
            string key = Environment.GetEnvironmentVariable("GAME_KEY32"), iv = Environment.GetEnvironmentVariable("GAME_IV16");
            string scene = "Title", script = null;
            for (int i = 0; i < args.Length; i++)
            {
                bool hasValue = i + 1 < args.Length;
                if (args[i] == "--server" && hasValue) server = args[++i];
                else if (args[i] == "--key" && hasValue) key = args[++i];
                else if (args[i] == "--iv" && hasValue) iv = args[++i];
                else if (args[i] == "--scene" && hasValue) scene = args[++i];
                else if (!args[i].StartsWith("--") && script == null) script = args[i];
                else
                {
                    // An unknown or incomplete argument stops the program with code 2. The Unity
                    // player ignores arguments it does not know.
                    Console.Error.WriteLine("usage: UnityPlayer --server http://127.0.0.1:PORT [--scene NAME] [--key KEY32_BASE64 --iv IV16_BASE64] [script]"
                        + " (or GAME_SERVER, GAME_KEY32, GAME_IV16)");
                    return 2;
                }
            }
            if (script != null && !File.Exists(script))
            {
                Console.Error.WriteLine("UnityPlayer: no script " + script);
                return 2;
            }

            var player = new Player(server?.TrimEnd('/'), key, iv);
            player.Start(scene);
            using (TextReader input = script != null ? new StreamReader(script) : Console.In)
            {
                string line;
                while (!player.Quit && (line = input.ReadLine()) != null)
                    if (!player.Run(line, Console.Out)) break;
            }
            return 0;
        }
    }
}
