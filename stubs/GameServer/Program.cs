// Stand-in for the game's server: listens on 127.0.0.1 only, decrypts each request with the player's key
// (Share.Const_Secret), and answers with the JSON object kept for the request's URL in the answers file,
// its SerialNo set to the request's, encrypted the same way. A URL with no answer gets 404. It keeps no game rules.
// A URL may keep a list of objects instead: its requests get them in turn, the last one again once the list is used up.
// Each request is printed with its URL, its decrypted JSON and the status that it got.
using System;
using System.IO;
using System.Net;
using System.Text;
using Newtonsoft.Json.Linq;
using Share;

namespace GameServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port = 8080;
            string answersFile = null;
            string key = Environment.GetEnvironmentVariable("GAME_KEY32"), iv = Environment.GetEnvironmentVariable("GAME_IV16");
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--port") port = int.Parse(args[++i]);
                else if (args[i] == "--key") key = args[++i];
                else if (args[i] == "--iv") iv = args[++i];
                else answersFile = args[i];
            }
            if (answersFile == null || key == null || iv == null)
            {
                Console.Error.WriteLine("usage: GameServer --port PORT [--key BASE64 --iv BASE64] ANSWERS.json (or GAME_KEY32, GAME_IV16)");
                return 2;
            }
            var server = new Server(JObject.Parse(File.ReadAllText(answersFile)), Convert.FromBase64String(key), Convert.FromBase64String(iv));
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            Console.WriteLine("GameServer listening on http://127.0.0.1:" + port + "/");
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                try { server.Answer(context); }
                catch (Exception e) { Console.Error.WriteLine(e.Message); context.Response.StatusCode = 500; context.Response.Close(); }
            }
        }
    }

    public class Server
    {
        readonly JObject answers;
        readonly byte[] key, iv;

        public Server(JObject answers, byte[] key, byte[] iv) { this.answers = answers; this.key = key; this.iv = iv; }

        public void Answer(HttpListenerContext context)
        {
            string body;
            using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8)) body = reader.ReadToEnd();
            string json = Const_Secret.SecetDecrypt(body, key, iv);
            int status = Reply(context.Request.Url.AbsolutePath, json, out string reply);
            Console.WriteLine(context.Request.Url.AbsolutePath + " " + json + " -> " + status);
            context.Response.StatusCode = status;
            if (context.Request.Url.AbsolutePath == "/Login") context.Response.Headers.Add("Set-Cookie", "session=" + Guid.NewGuid().ToString("N"));
            byte[] data = Encoding.UTF8.GetBytes(reply);
            context.Response.OutputStream.Write(data, 0, data.Length);
            context.Response.Close();
        }

        /// <summary>The encrypted answer to a request for a URL (its decrypted JSON), and its HTTP status.</summary>
        public int Reply(string url, string json, out string encryptedReply)
        {
            encryptedReply = "";
            if (string.IsNullOrEmpty(json)) return 400;
            JToken kept = answers[url];
            if (kept is JArray list && list.Count > 0)
            {
                kept = list[0];
                if (list.Count > 1) list.RemoveAt(0);
            }
            if (!(kept is JObject answer)) return 404;
            var reply = (JObject)answer.DeepClone();
            reply["SerialNo"] = JObject.Parse(json)["SerialNo"];
            encryptedReply = Const_Secret.SecetEncrypt(reply.ToString(Newtonsoft.Json.Formatting.None), key, iv);
            return 200;
        }
    }
}
