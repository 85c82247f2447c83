// The network layer's rules: packets encrypted by the game (Share.Const_Secret, GameUtil's JSON) are read by the game
// server's stand-in, and its encrypted answers are read back by the game's own decrypt path, as Http.Run does.
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Share;
using Share.Packet;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>Runs stubs/GameServer (built beside the tests) on a free loopback port with an answers file.</summary>
    public sealed class GameServerProcess : IDisposable
    {
        /// <summary>
        /// Key and IV are passed to the server as base64 and used again by Post and Read. Bytes(1,
        /// 32) gives the 32 bytes 1, 2, … 32, and the IV is the 16 bytes 101 to 116.
        /// </summary>
        public readonly byte[] Key = Bytes(1, 32);
        public readonly byte[] IV = Bytes(101, 16);

        /// <summary>The repository's folder (the tests run from tests/bin/CONFIGURATION/FRAMEWORK).</summary>
        public static readonly string Root = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../.."));

        /// <summary>stubs/GameServer/answers.json: the answers that the game's start and its screens need.</summary>
        public static string Answers => File.ReadAllText(Path.Combine(Root, "stubs/GameServer/answers.json"));

        /// <summary>A fixed key: the same answers encrypt the same way on every run.</summary>
        public static byte[] Bytes(int first, int count)
        {
            // Each byte is first plus its position, cast to a byte, so first 250 with count 10
            // wraps past 255 to 0.
            var b = new byte[count];
            for (int i = 0; i < count; i++) b[i] = (byte)(first + i);
            return b;
        }
        /// <summary>
        /// The base address, with the port chosen in the constructor. Post adds each packet's own
        /// Url() to it.
        /// </summary>
        public readonly string Url;
        readonly Process process;
        /// <summary>
        /// A temporary file that holds this server's answers and is deleted in Dispose.
        /// </summary>
        readonly string answersFile;

        public GameServerProcess(string answersJson)
        {
            // The server reads its answers from a file whose path is its last argument, so each
            // instance gets its own copy and tests with different answers don't collide.
            answersFile = Path.GetTempFileName();
            File.WriteAllText(answersFile, answersJson);
            // Binding to port 0 lets the system pick a free port; the listener is stopped so the
            // server process can bind that port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            Url = "http://127.0.0.1:" + port;

            // Output is redirected so the constructor can wait for the server's first line and
            // collect its request log afterwards.
            var start = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false };
            foreach (string a in new[] { ServerDll(), "--port", port.ToString(), "--key", Convert.ToBase64String(Key), "--iv", Convert.ToBase64String(IV), answersFile })
                start.ArgumentList.Add(a);
            process = Process.Start(start);
            // This blocks until the server prints its first line. A line without "listening", or
            // no output at all, fails the test and includes stderr.
            string line = process.StandardOutput.ReadLine();
            if (line == null || !line.Contains("listening"))
                Assert.Fail("GameServer did not start: " + line + process.StandardError.ReadToEnd());
            // A background task copies each further stdout line into log under the same lock that
            // Log reads with.
            System.Threading.Tasks.Task.Run(() => { for (string l; (l = process.StandardOutput.ReadLine()) != null;) lock (log) log.AppendLine(l); });
        }

        readonly StringBuilder log = new StringBuilder();
        /// <summary>The requests so far, one a line: URL, decrypted JSON, status.</summary>
        public string Log { get { lock (log) return log.ToString(); } }

        /// <summary>stubs/GameServer's program, from the build of the same configuration as the tests (built here if missing).</summary>
        static string ServerDll()
        {
            // The trailing separator is trimmed so that Name is the last folder. For
            // tests/bin/Debug/net8.0 that gives framework net8.0 and configuration Debug, and the
            // server dll is looked up in the matching folder.
            var testDir = new DirectoryInfo(AppContext.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar));
            string framework = testDir.Name, configuration = testDir.Parent.Name;
            string project = Path.Combine(Root, "stubs", "GameServer");
            string dll = Path.Combine(project, "bin", configuration, framework, "GameServer.dll");
            if (!File.Exists(dll))
            {
                // The build's output is read to the end before WaitForExit, so the child is never
                // left waiting on a full pipe.
                using var build = Process.Start(new ProcessStartInfo("dotnet", "build -c " + configuration + " \"" + project + "\"") { UseShellExecute = false, RedirectStandardOutput = true });
                build.StandardOutput.ReadToEnd();
                build.WaitForExit();
            }
            return dll;
        }

        public void Dispose()
        {
            // Kill is skipped once the process has exited; the InvalidOperationException catch
            // covers a process that is already gone.
            try { if (!process.HasExited) { process.Kill(); process.WaitForExit(5000); } } catch (InvalidOperationException) { }
            process.Dispose();
            File.Delete(answersFile);
        }
    }

    public class NetworkTests
    {
        /// <summary>
        /// Three routes only. /Login/Out gives its ErrorCode as a name, not a number, and
        /// ARequestWithoutAnAnswerOrWithAnotherKeyIsRefused relies on /PreAuth being absent.
        /// </summary>
        const string Answers = @"{
  ""/Login"": { ""ErrorCode"": 0, ""ServerMsg"": """", ""Version"": ""1.0.0"", ""AccountID"": 7, ""DBIndex"": 2, ""NickName"": ""Tamer"", ""AttendanceDay"": 3 },
  ""/User/Info"": { ""ErrorCode"": 0, ""Version"": ""1.0.0"", ""Money"": 12000, ""Carat"": 50, ""Rank"": 3, ""TutorialStep"": 7 },
  ""/Login/Out"": { ""ErrorCode"": ""E_Login_Session_Error"", ""Version"": ""1.0.0"" }
}";

        /// <summary>What Http.Run does with a packet: its SerialNo, GameUtil's JSON, Const_Secret with the scene's key; then a POST.</summary>
        static WWW Post(GameServerProcess server, ICtoSPacket packet, uint serialNo, byte[] key = null)
        {
            // The serial number is set before serializing, so it travels inside the encrypted
            // body, and the answers are checked for echoing it.
            packet.SerialNo = serialNo;
            // key lets a test encrypt with a key the server doesn't hold. Without it the server's
            // own Key is used.
            string secretData = Const_Secret.SecetEncrypt(GameUtil.JsonSerialize(packet), key ?? server.Key, server.IV);
            // WWW sends a POST here because it is given a body. The header dictionary is empty.
            var www = new WWW(server.Url + packet.Url(), Encoding.UTF8.GetBytes(secretData), new System.Collections.Generic.Dictionary<string, string>());
            // WWW is polled every 10 ms for up to 20 seconds. If no answer comes in time, the
            // assert below fails.
            var until = DateTime.UtcNow.AddSeconds(20);
            while (!www.isDone && DateTime.UtcNow < until) Thread.Sleep(10);
            Assert.True(www.isDone, "no answer from GameServer");
            return www;
        }

        /// <summary>Http.GetBasePacketString's decrypt, then the packet as its receiver reads it.</summary>
        static T Read<T>(GameServerProcess server, WWW www)
        {
            // An answer that won't decrypt gives an empty string, which the next assert turns into
            // a clear failure.
            string json = Const_Secret.SecetDecrypt(www.text, server.Key, server.IV);
            Assert.False(string.IsNullOrEmpty(json), "the answer does not decrypt with the game's key");
            return GameUtil.JsonDeserialize<T>(json);
        }

        [Fact]
        public void LoginRequestIsReadByTheServerAndItsAnswerByTheGame()
        {
            using var server = new GameServerProcess(Answers);
            WWW www = Post(server, new Share.Packet.CtoS.Login("10001", Const_Login.VERSION, "10001", "1", "device-1"), 10001);

            Assert.Null(www.error);
            // The same answer is read twice: first as the common header, then as the full Login
            // packet.
            ServerError header = Read<ServerError>(server, www);
            Assert.Equal(E_ErrorCode.SUCCESS, header.ErrorCode);
            Assert.Equal("1.0.0", header.Version);
            Assert.Equal(10001u, header.SerialNo);

            var login = Read<Share.Packet.StoC.Login>(server, www);
            Assert.Equal(7, login.AccountID);
            Assert.Equal(2, login.DBIndex);
            Assert.Equal("Tamer", login.NickName);
            Assert.Equal(3, login.AttendanceDay);
            Assert.Equal(10001u, login.SerialNo);

            // Http.SetCookie keeps the session cookie that /Login sets
            Assert.True(www.responseHeaders.TryGetValue("SET-COOKIE", out string cookie) && cookie.StartsWith("session="));
        }

        [Fact]
        public void EachAnswerCarriesTheSerialNoOfItsRequest()
        {
            using var server = new GameServerProcess(Answers);
            // Two requests on one server. Each answer must carry its own request's number, not the
            // last one seen.
            var first = Read<Share.Packet.StoC.UserInfo>(server, Post(server, new Share.Packet.CtoS.UserInfo(), 10002));
            var second = Read<Share.Packet.StoC.UserInfo>(server, Post(server, new Share.Packet.CtoS.UserInfo(), 10003));

            Assert.Equal(10002u, first.SerialNo);
            Assert.Equal(10003u, second.SerialNo);
            Assert.Equal(12000, second.Money);
            Assert.Equal(50, second.Carat);
            Assert.Equal(3, second.Rank);
            Assert.Equal(7, second.TutorialStep);
        }

        [Fact]
        public void AnErrorCodeByNameReachesTheGameAsItsEnum()
        {
            using var server = new GameServerProcess(Answers);
            // The string "E_Login_Session_Error" in the answers has to deserialize into the enum
            // value of the same name.
            ServerError header = Read<ServerError>(server, Post(server, new Share.Packet.CtoS.LogOut("device-1"), 10004));
            Assert.Equal(E_ErrorCode.E_Login_Session_Error, header.ErrorCode);
        }

        [Fact]
        public void ARequestWithoutAnAnswerOrWithAnotherKeyIsRefused()
        {
            using var server = new GameServerProcess(Answers);
            // /PreAuth has no entry in Answers, so the server answers 404.
            WWW unknown = Post(server, new Share.Packet.CtoS.PreAuth("device-1", ""), 10005);
            Assert.StartsWith("404", unknown.error);

            // The body is encrypted with the bytes 201 onward, which the server can't decrypt, so
            // it answers 400.
            WWW wrongKey = Post(server, new Share.Packet.CtoS.UserInfo(), 10006, GameServerProcess.Bytes(201, 32));
            Assert.StartsWith("400", wrongKey.error);
        }

        [Fact]
        public void TheGameCannotReadAnAnswerWithAnotherKey()
        {
            using var server = new GameServerProcess(Answers);
            // The request uses the right key. Only the decrypt below uses another one, and it must
            // give an empty string.
            WWW www = Post(server, new Share.Packet.CtoS.UserInfo(), 10007);
            // Http.GetBasePacketString: an answer that does not decrypt is a parse error (empty text)
            Assert.Equal(string.Empty, Const_Secret.SecetDecrypt(www.text, GameServerProcess.Bytes(201, 32), server.IV));
        }
    }
}
