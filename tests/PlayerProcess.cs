// Runs the start (stubs/UnityPlayer) as the player does, against a GameServerProcess, with a script; each run is a fresh
// process, as each start of the game is (the game initializes once per process), with its own PlayerPrefs file.
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Tests
{
    public static class PlayerProcess
    {
        /// <summary>What the player printed (the `show` screens and command errors) for the script's commands.</summary>
        public static string Run(GameServerProcess server, string script, string prefsFile = null, string scene = null)
        {
            string scriptFile = Path.GetTempFileName();
            // Strips \r so Windows line endings do not stick to command arguments. The trailing
            // quit makes the player exit, which lets ReadToEnd return.
            File.WriteAllText(scriptFile, script.Replace("\r", "") + "\nquit\n");
            var start = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false };
            foreach (string a in new[] { PlayerDll(), "--server", server.Url, "--key", Convert.ToBase64String(server.Key), "--iv", Convert.ToBase64String(server.IV) })
                start.ArgumentList.Add(a);
            if (scene != null) { start.ArgumentList.Add("--scene"); start.ArgumentList.Add(scene); }
            start.ArgumentList.Add(scriptFile);
            // Each run gets its own PlayerPrefs file unless a path is given, so no saved setting
            // leaks between runs.
            start.Environment["UNITY_PLAYERPREFS"] = prefsFile ?? Path.Combine(Path.GetTempPath(), "player-" + Guid.NewGuid() + ".json");
            using Process process = Process.Start(start);
            // Stderr is drained asynchronously while stdout is read. If either pipe filled, the
            // player would block and the two-minute wait would fail.
            var error = process.StandardError.ReadToEndAsync();
            string output = process.StandardOutput.ReadToEnd();
            Assert.True(process.WaitForExit(120000), "the player did not finish");
            File.Delete(scriptFile);
            return output;
        }

        /// <summary>The title to the main lobby, for a new player named Tamer (README's script).</summary>
        public const string TitleToLobby = @"tap EXT_CheckBox0
tap EXT_CheckBox1
tap EXT_ConfirmButton
tap PopUp/Close
tap PopUp/Close
tap GUIMainTitle
tap GuestLogin
tap EXT_OKButton
type EXT_Input Tamer
";

        /// <summary>A player's session: each step replays the commands so far from a new start (a new process, a new player)
        /// and gives the screen after them; the player reports no missing object.</summary>
        public sealed class Session
        {
            readonly GameServerProcess server;
            string script;
            public string PrefsFile { get; private set; }

            public Session(GameServerProcess server, string start = TitleToLobby) { this.server = server; script = start; }

            public string Run(params string[] lines)
            {
                // The script only grows. Each Run replays every command so far in a new process,
                // so earlier steps cost time again on every call.
                script += string.Join("\n", lines) + "\n";
                // A new prefs file on every step means nothing saved by an earlier run is seen.
                // PrefsFile names the last run's file only.
                PrefsFile = Path.Combine(Path.GetTempPath(), "player-" + Guid.NewGuid() + ".json");
                string output = PlayerProcess.Run(server, script + "show", PrefsFile);
                // The player prints "error:" for a command it could not carry out, such as a
                // missing object.
                Assert.DoesNotContain("error:", output);
                return output;
            }
        }

        static string PlayerDll()
        {
            var testDir = new DirectoryInfo(AppContext.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar));
            // Uses the tests' configuration and framework folders but does not build;
            // UnityPlayer.dll must already be there.
            return Path.Combine(GameServerProcess.Root, "stubs", "UnityPlayer", "bin", testDir.Parent.Name, testDir.Name, "UnityPlayer.dll");
        }
    }
}
