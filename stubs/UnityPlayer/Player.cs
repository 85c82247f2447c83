// Stands in for the Unity player: builds each scene's root object as the scene would, runs the engine's frames,
// and plays the user's part from commands, one a line (tap, key, call, type, frames, show, quit). Program.cs reads
// the settings and the script; tests drive a Player in-process.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using UnityEngine;
using Object = UnityEngine.Object;

namespace UnityPlayer
{
    public class Player
    {
        /// <summary>The root script of each scene, by simple or full type name (the game's scripts are found by reflection).</summary>
        public static readonly Dictionary<string, string> SceneScripts = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            ["Title"] = "Game.Logo.TitleFrame",
            ["Login"] = "LoginFrame",
            ["Lobby"] = "LobbyFrame",
            ["Puzzle"] = "GameFrame",
            ["Tutorial"] = "TutorialMapSetting",
            ["StoryEditor"] = "GameTool.StoryEditor.MainFrame",
            ["MapEditor"] = "GameTool.MapEditor.MapEditor",
            ["BundleCheck"] = "TestBundleLoad",
        };

        /// <summary>The other objects that a scene holds, by name, with their script (the game finds them by name).</summary>
        public static readonly Dictionary<string, string[]> SceneObjects = new Dictionary<string, string[]>(StringComparer.OrdinalIgnoreCase)
        {
            ["Lobby"] = new[] { "EvolutionUnit: RenderEvolution", "HatchAnimation: RenderHatch", "DraderexDetailUnit: RenderDraderexDetailUnit",
                "RenderFavorUnit: RenderFavor", "RenderCompose: RenderCompose", "RenderStageMap: RenderStageMap", "RenderCollectionUnit: RenderCollection",
                "900_InventoryContents: GUIInventoryContents", "4000_Inventory: GUIInventory", "1100_TeamSetting: GUITeamSetting",
                "7000_EvolutionAnimation: GUIEvolutionAnimation", "2900_Achievement: GUIAchievement", "10501_Jalrivia: GUIJalriviaLogin",
                "10501_coupon: GUICoupon", "10500_Option: GUIGameOption", "1000000_TutorialStencilBox: Game.Battle.GUITutorialStencilBox",
                "7500_GooglePlayOption: GUIGooglePlayBoard", "7000_HatchAnimation: GUIEggHatchAnimation" },
            ["Puzzle"] = new[] { "RenderActors: RenderActors", "RenderMap: RenderMap", "RenderProjectile: RenderProjectile", "RenderStageState: RenderStageState", "RenderSpell: RenderSpell",
                "9900_GameRewardResult: GUIGameReward", "9000_BlackScreen: GUIBlackScreen", "950_ActorStatus: GUIActorStatus",
                "5000_DamageNumbers: GUIDamageNumbers", "8800_Spell: GUISpell", "1000_GamePanel: GUIGamePanel", "9999_Loading: GUILoading", "9999_PVPLoading: GUIPVPLoading",
                "9900_GamePVPRewardResult: GUIGamePVPReward", "8700_UnitSkillPanel: GUIUnitSkillContainer", "1000000_TutorialStencilBox: GUITutorialStencilBox",
                "10001_SceneDialogue: GUISceneDialogue", "ParticleEmitterManager: ParticleEmitterManager", "ParticleManager: ParticleManager" },
            ["Tutorial"] = new[] { "10001_SceneDialogue: GUISceneDialogue", "9000_BlackScreen: GUIBlackScreen",
                "ParticleEmitterManager: ParticleEmitterManager", "GameCamera: GameCamera" },
        };

        /// <summary>The game server's address (e.g. http://127.0.0.1:8080), set on every live Game.Network.Http; null leaves it.</summary>
        public string Server { get; set; }
        /// <summary>The network key and IV (base64), named by the Title scene's "pk32" and "pki16" tagged objects; null: no such object.</summary>
        public string Key32 { get; set; }
        public string IV16 { get; set; }
        /// <summary>Idle: nothing waits on the network or a scene load and the screen (what `show` prints) stays the same this many frames.</summary>
        public int QuietFrames { get; set; } = 30;
        /// <summary>At most this many frames after a command.</summary>
        public int MaxFrames { get; set; } = 2000;
        /// <summary>Real milliseconds that a frame waits at most for a request out on the network.</summary>
        public int RequestWaitMs { get; set; } = 35000;
        /// <summary>True after `quit` or the game's Application.Quit.</summary>
        public bool Quit { get; private set; }

        readonly HashSet<string> reported = new HashSet<string>();
        Type httpType;
        bool httpLooked, quitAtStart;

        public Player(string server = null, string key32 = null, string iv16 = null)
        {
            Server = server; Key32 = key32; IV16 = iv16;
        }

        // ---- start and frames ----

        /// <summary>A fresh engine, the scene builder installed, the named scene loaded, and frames run until idle.</summary>
        public void Start(string scene = "Title")
        {
            Engine.Reset();
            Quit = false;
            quitAtStart = Application.quitRequested;
            reported.Clear();
            Engine.SceneBuilder = BuildScene;
            // As the editor's development build does: the tables are read from their text files (Resources/Data/Table/*.csv).
            FindType("Game.InitDefine")?.GetField("IsDev")?.SetValue(null, true);
            Application.LoadLevel(scene);
            RunUntilIdle();
        }

        /// <summary>Builds a scene's root object: a GameObject named after the scene holding its root script.</summary>
        public GameObject BuildScene(string scene)
        {
            GameObject root = null;
            try
            {
                if (string.Equals(scene, "Title", StringComparison.OrdinalIgnoreCase))
                {
                    // The Title scene held the network key as two tagged objects named by it; TitleFrame reads them in its Awake.
                    if (Key32 != null) new GameObject(Key32) { tag = "pk32" };
                    if (IV16 != null) new GameObject(IV16) { tag = "pki16" };
                }
                // As in a loaded scene, every object exists, its fields set, before the scripts' Awake.
                if (SceneObjects.TryGetValue(scene, out string[] objects))
                    foreach (string o in objects)
                    {
                        string[] parts = o.Split(':');
                        Type t = FindType(parts[1].Trim());
                        if (t == null) Debug.LogError("UnityPlayer: scene " + scene + ": no script " + parts[1].Trim() + " in the game");
                        else
                        {
                            // A GUI placed in the scene is an instance of that GUI's prefab, where there is one.
                            string prefab = System.IO.Path.Combine(Resources.Root, "GUI/Prefabs/" + t.Name + ".prefab");
                            Engine.BuildObject(parts[0], System.IO.File.Exists(prefab) ? System.IO.File.ReadAllLines(prefab) : new[] { t.FullName });
                        }
                    }
                string script = SceneScripts.TryGetValue(scene, out string s) ? s : scene;
                Type type = FindType(script);
                if (type == null || !typeof(Component).IsAssignableFrom(type))
                    Debug.LogError("UnityPlayer: scene " + scene + ": no root script " + script + " in the game");
                else
                {
                    // The root too, from its script's prefab where there is one (the other components that the scene's root holds).
                    string prefab = System.IO.Path.Combine(Resources.Root, "GUI/Prefabs/" + type.Name + ".prefab");
                    root = Engine.BuildObject(scene, System.IO.File.Exists(prefab) ? System.IO.File.ReadAllLines(prefab) : new[] { type.FullName });
                }
            }
            catch (Exception e) { Report(e); }
            PointHttp();
            return root ?? new GameObject(scene);
        }

        /// <summary>Points every live Game.Network.Http at the Server setting.</summary>
        public void PointHttp()
        {
            if (Server == null) return;
            if (!httpLooked) { httpType = FindType("Game.Network.Http"); httpLooked = true; }
            if (httpType == null) return;
            PropertyInfo urlBase = httpType.GetProperty("URLBase");
            if (urlBase == null) return;
            foreach (Object http in Object.FindObjectsOfType(httpType))
                if (!Equals(urlBase.GetValue(http), Server)) urlBase.SetValue(http, Server);
        }

        /// <summary>One frame (the server address set first); an exception in the game's code is logged once, as Unity would.
        /// A request out on the network is answered before the frame (at most RequestWaitMs): the game's time stands still
        /// meanwhile, so that a run plays the same however busy the machine and the server are.</summary>
        public void Frame()
        {
            for (var wait = System.Diagnostics.Stopwatch.StartNew(); Engine.Requesting && wait.ElapsedMilliseconds < RequestWaitMs; ) Thread.Sleep(1);
            try { PointHttp(); Engine.Frame(); }
            catch (Exception e) { Report(e); }
            if (Application.quitRequested && !quitAtStart) Quit = true;
        }

        /// <summary>Runs n frames.</summary>
        public void Frames(int n)
        {
            for (int i = 0; i < n && !Quit; i++) Frame();
        }

        /// <summary>Runs frames until the game is idle (see QuietFrames) or MaxFrames have run.</summary>
        public void RunUntilIdle()
        {
            string last = null;
            int quiet = 0;
            for (int i = 0; i < MaxFrames && !Quit; i++)
            {
                Frame();
                if (Engine.Busy) { quiet = 0; continue; }
                string screen = Screen();
                if (screen == last) quiet++;
                else { quiet = 0; last = screen; }
                if (quiet >= QuietFrames) return;
            }
        }

        void Report(Exception e)
        {
            if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            string key = e.GetType().FullName + ": " + e.Message + " at " + e.TargetSite;
            // Each distinct exception (type, message and method) is logged only once until Run or
            // Start clears the set. A Unity player logs every throw.
            if (reported.Add(key)) Debug.LogException(e);
        }

        // ---- commands ----

        /// <summary>Runs one command line, printing what it prints to output; false once the player should stop.</summary>
        public bool Run(string line, TextWriter output)
        {
            line = (line ?? "").Trim();
            if (line.Length == 0 || line.StartsWith("#")) return !Quit;
            string verb = line.Split(new[] { ' ', '\t' }, 2)[0];
            string rest = line.Substring(verb.Length).Trim();
            reported.Clear();
            try
            {
                switch (verb.ToLowerInvariant())
                {
                    case "tap": Tap(Unquote(rest), output); break;
                    case "key":
                        if (Enum.TryParse(rest, true, out KeyCode key) && !int.TryParse(rest, out _)) { Input.Press(key); RunUntilIdle(); }
                        else output.WriteLine("error: no key " + rest);
                        break;
                    case "call":
                        {
                            // call NAME METHOD [ARG]: what a prefab's button binding does, with the binding's argument if it has one.
                            string name = Token(ref rest), method = Token(ref rest), arg = Unquote(rest.Trim());
                            if (method.Length == 0) { output.WriteLine("error: usage: call NAME METHOD [ARG]"); break; }
                            GameObject go = FindObject(name);
                            if (go == null) { output.WriteLine("error: no active object " + name); break; }
                            if (arg.Length == 0) go.SendMessage(method); else go.SendMessage(method, arg);
                            RunUntilIdle();
                            break;
                        }
                    case "type":
                        {
                            string name = Token(ref rest);
                            string text = Unquote(rest.Trim());
                            GameObject go = FindObject(name);
                            UIInput input = go == null ? null : go.GetComponent<UIInput>();
                            if (go == null) { output.WriteLine("error: no active object " + name); break; }
                            if (input == null) { output.WriteLine("error: " + name + " has no UIInput"); break; }
                            input.value = text;
                            input.Submit();
                            RunUntilIdle();
                            break;
                        }
                    case "frames":
                        if (int.TryParse(rest, out int n) && n >= 0) Frames(n);
                        else output.WriteLine("error: usage: frames N");
                        break;
                    case "show": output.Write(Screen()); break;
                    case "quit": Quit = true; break;
                    default: output.WriteLine("error: unknown command " + verb); break;
                }
            }
            catch (Exception e) { Report(e); }
            output.Flush();
            return !Quit;
        }

        void Tap(string name, TextWriter output)
        {
            GameObject go = FindObject(name);
            if (go != null)
            {
                // A touch on the object: NGUI's generic onClick hears it, then the object's OnClick handlers (UIButton runs its onClick list).
                UICamera.Notify(go, "OnClick", null);
                RunUntilIdle();
            }
            else if (GUI.DrawnButtons.Contains(name))
            {
                GUI.Press(name);
                RunUntilIdle();
            }
            else output.WriteLine("error: no active object or GUI button " + name);
        }

        /// <summary>The active object of that name, path from a root ("Root/Panel/Button") or end of a path ("Panel/Button").</summary>
        public static GameObject FindObject(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            // "NAME#N": the N-th (from 0) active object of that name or path end, where a list holds several of one name.
            int hash = name.LastIndexOf('#');
            if (hash > 0 && int.TryParse(name.Substring(hash + 1), out int nth))
                return InScreenOrder(ActiveObjects().Where(g => g.transform.parent == null)).Where(g => ("/" + Path(g)).EndsWith("/" + name.Substring(0, hash).Trim('/'), StringComparison.Ordinal)).ElementAtOrDefault(nth);
            GameObject go = GameObject.Find(name);
            if (go != null || !name.Contains("/")) return go;
            string tail = "/" + name.Trim('/');
            return ActiveObjects().FirstOrDefault(g => Path(g).EndsWith(tail, StringComparison.Ordinal));
        }

        static IEnumerable<GameObject> InScreenOrder(IEnumerable<GameObject> objects)
        {
            foreach (GameObject go in objects)
            {
                yield return go;
                foreach (GameObject child in InScreenOrder(go.transform.Cast<Transform>().Select(t => t.gameObject).Where(g => g.activeInHierarchy))) yield return child;
            }
        }

        static IEnumerable<GameObject> ActiveObjects() { return Object.FindObjectsOfType(typeof(GameObject)).Cast<GameObject>(); }

        static string Path(GameObject go)
        {
            string path = go.name;
            for (Transform t = go.transform.parent; t != null; t = t.parent) path = t.gameObject.name + "/" + path;
            return path;
        }

        // ---- the screen ----

        /// <summary>The active objects as an indented tree, with label texts, sprite names, toggles, inputs and buttons,
        /// then the texts the last OnGUI pass drew (what `show` prints).</summary>
        public static string Screen()
        {
            var sb = new StringBuilder();
            foreach (GameObject root in ActiveObjects().Where(g => g.transform.parent == null)) Describe(root, 0, sb);
            IReadOnlyList<string> buttons = GUI.DrawnButtons;
            int b = 0;
            foreach (string text in GUI.DrawnLabels)
            {
                bool isButton = b < buttons.Count && buttons[b] == text;
                if (isButton) b++;
                sb.Append(isButton ? "gui button " : "gui ").Append(Quote(text)).Append('\n');
            }
            return sb.ToString();
        }

        static void Describe(GameObject go, int depth, StringBuilder sb)
        {
            sb.Append(' ', depth * 2).Append(go.name);
            foreach (Component c in go.GetComponents<Component>())
            {
                switch (c)
                {
                    case UILabel label: sb.Append(' ').Append(Quote(label.text)); break;
                    case UISprite sprite: sb.Append(" sprite=").Append(sprite.spriteName); break;
                    case UI2DSprite sprite2D: sb.Append(" sprite=").Append(sprite2D.sprite2D != null ? sprite2D.sprite2D.name : ""); break;
                    case UIToggle toggle: sb.Append(toggle.value ? " toggle=on" : " toggle=off"); break;
                    case UIInput input: sb.Append(" input=").Append(Quote(input.value)); break;
                    case UIButton button: sb.Append(button.isEnabled ? " [button]" : " [button disabled]"); break;
                    case UniWebView web: sb.Append(" web=").Append(web.url).Append(web.isVisible ? " shown" : web.isLoading ? " loading" : " hidden"); break;
                }
            }
            sb.Append('\n');
            foreach (Transform child in go.transform)
                if (child.gameObject.activeInHierarchy) Describe(child.gameObject, depth + 1, sb);
        }

        static string Quote(string text)
        {
            return "\"" + (text ?? "").Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("\r", "\\r").Replace("\n", "\\n") + "\"";
        }

        // ---- words and types ----

        static string Unquote(string s)
        {
            s = s.Trim();
            return s.Length >= 2 && s[0] == '"' && s[s.Length - 1] == '"' ? s.Substring(1, s.Length - 2) : s;
        }

        // The first word of s (or a "quoted" one), s left holding the rest.
        static string Token(ref string s)
        {
            s = s.TrimStart();
            string word;
            if (s.StartsWith("\""))
            {
                int end = s.IndexOf('"', 1);
                if (end < 0) end = s.Length;
                word = s.Substring(1, Math.Max(0, end - 1));
                s = end < s.Length ? s.Substring(end + 1) : "";
            }
            else
            {
                int end = s.IndexOfAny(new[] { ' ', '\t' });
                word = end < 0 ? s : s.Substring(0, end);
                s = end < 0 ? "" : s.Substring(end + 1);
            }
            return word;
        }

        /// <summary>A type by full or simple name: the game's assembly first, then every loaded one (tests may name their own).</summary>
        public static Type FindType(string name)
        {
            var assemblies = new List<Assembly>();
            try { assemblies.Add(Assembly.Load("Assembly-CSharp")); } catch (Exception) { }
            assemblies.AddRange(AppDomain.CurrentDomain.GetAssemblies().Where(a => !assemblies.Contains(a) && !a.IsDynamic
                && !new[] { "System", "Microsoft", "mscorlib", "netstandard", "xunit", "Newtonsoft" }.Any(p => a.GetName().Name.StartsWith(p))));
            foreach (Assembly a in assemblies)
            {
                Type[] types;
                try { types = a.GetTypes(); }
                catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
                Type found = types.FirstOrDefault(t => t.FullName == name)
                    ?? types.FirstOrDefault(t => t.Name == name && typeof(Component).IsAssignableFrom(t))
                    ?? types.FirstOrDefault(t => t.Name == name);
                if (found != null) return found;
            }
            return null;
        }
    }
}
