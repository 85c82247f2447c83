// The tools' scenes and the rules they rest on: the story editor, the map editor, the tutorial map scene played
// through the game's own code as the player runs them, the bundle check's findings, and the CSV-to-binary converter's round trip.
using System;
using System.IO;
using Game.Table;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Runs the tool scenes in a player process against the stub GameServer, or builds them in this
    /// process, and checks their screens or state.
    /// </summary>
    public class ToolsTests
    {
        static string Answers => GameServerProcess.Answers;

        [Fact]
        public void StoryEditorPlaysTheStoryAndReturnReloadsIt()
        {
            using var server = new GameServerProcess(Answers);
            // The script dumps the screen twice, once after 150 frames of play and once after
            // Return. The last "\nStoryEditor\n" therefore marks the start of the second dump, so
            // the two Substring calls split the output into before and after the reload.
            string output = PlayerProcess.Run(server, "frames 150\nshow\nkey Return\nshow", scene: "StoryEditor");
            int reload = output.LastIndexOf("\nStoryEditor\n", StringComparison.Ordinal);
            Assert.Contains("Talk \"Now they wake.\"", output.Substring(0, reload));
            Assert.Contains("Talk \"Long ago, the dragons slept.\"", output.Substring(reload));
        }

        [Fact]
        public void MapEditorCreatesMapData()
        {
            // The map editor's scene root, as the start builds it (its fields set before it wakes).
            GameObject scene = Engine.BuildObject("MapEditor", "GameTool.MapEditor.MapEditor");
            try
            {
                var editor = scene.GetComponent<GameTool.MapEditor.MapEditor>();
                // CurrentData is null before LoadWorkGroup and CreateMapData are sent; SendMessage
                // reaches those methods by name, in this order.
                Assert.Null(editor.CurrentData);
                scene.SendMessage("LoadWorkGroup", "Data/Map");
                scene.SendMessage("CreateMapData");
                Assert.NotNull(editor.CurrentData);
                Assert.Empty(editor.CurrentData.Objects);
            }
            finally { UnityEngine.Object.Destroy(scene); }
        }

        [Fact]
        public void TutorialMapSceneTalksThroughToTheLobby()
        {
            // A new player whose tutorial isn't done goes from the name input to the tutorial map, then to the lobby.
            string answers = Answers.Replace("\"TutorialStep\": 7", "\"TutorialStep\": 2");
            using var server = new GameServerProcess(answers);
            string screens = PlayerProcess.Run(server, PlayerProcess.TitleToLobby + "show\ntap Touch\nframes 90\nshow\ntap Touch\nframes 90\ntap Touch\ntap Touch\nframes 120\nshow\n");
            Assert.Contains("You are in the Digital World.", screens);
            Assert.Contains("What is that? The ground is shaking!", screens);
            // The talk text is asserted first, so LastIndexOf finds it here; the lobby must then
            // appear after the last shaking talk.
            Assert.Contains("\nLobby\n", screens.Substring(screens.LastIndexOf("What is that?")));
        }

        [Fact]
        public void ConvertedCsvTableReadsBackWithTheSameRows()
        {
            // The resource root and the table manager instance are saved here because this test
            // replaces both; the finally block puts them back for the tests that follow.
            string root = Resources.Root;
            Manager previous = Game.IManager<Manager>.Instance;
            string temp = Path.Combine(Path.GetTempPath(), "csvbin-" + Guid.NewGuid().ToString("N"));
            try
            {
                Directory.CreateDirectory(Path.Combine(temp, "Data", "Table", "Binaries"));
                // The prefixes match each column's type as it reads back: (2) for the text
                // columns, (3) for WaitTime's float, (1) for whole numbers. The second row's empty
                // UnitTexture must come back as "".
                string csv = "(2)_Comment,(1)_Index,(2)_UnitTexture,(1)_TexturePosition,(3)_WaitTime,(1)_NameStringIndex,(1)_StringIndex,(1)_NextDialog\n"
                    + "first,1,Face/Agumon,0,0.5,3000001,3000002,2\n"
                    + "second,2,,1,1.25,3000001,3000003,0\n";
                string source = Path.Combine(temp, "Data", "Table", "SceneDialogue.csv");
                File.WriteAllText(source, csv);
                // Write takes the source path, the output folder with its trailing slash, and the
                // CSV text, and reports success. The binary lands in the Binaries folder that the
                // manager reads below.
                Assert.True(new TORROVEL.CSVBinaryConverter().Write(source, Path.Combine(temp, "Data", "Table", "Binaries") + "/", csv));

                // With the root at the temp folder and StaticBinary loading, the new manager reads
                // the converted binary instead of the game's own table.
                Resources.Root = temp;
                var manager = new Manager();
                previous.SetInstance(manager);
                manager.LoadType = E_LoadType.StaticBinary;
                manager.SetPath_T(typeof(SceneDialogue), "Data/Table/SceneDialogue", SceneDialogue.Parse, new OneKey());

                Assert.Equal(2, Manager.Count<SceneDialogue>());
                SceneDialogue first = Manager.Get<SceneDialogue>(1), second = Manager.Get<SceneDialogue>(2);
                Assert.Equal(("Face/Agumon", 0, 0.5f, 3000001, 3000002, 2),
                    (first.DialogueList.UnitTexture, first.DialogueList.TexturePosition, first.DialogueList.WaitTime, first.DialogueList.NameStringIndex, first.DialogueList.StringIndex, first.NextDialog));
                Assert.Equal(("", 1, 1.25f, 3000001, 3000003, 0),
                    (second.DialogueList.UnitTexture, second.DialogueList.TexturePosition, second.DialogueList.WaitTime, second.DialogueList.NameStringIndex, second.DialogueList.StringIndex, second.NextDialog));
            }
            finally
            {
                Resources.Root = root;
                previous.SetInstance(previous);
                Directory.Delete(temp, true);
            }
        }
    

        // The bundle check's scene: its Start button reads the export named in the prefs (Version.xml and its bundles, each a zip
        // of assets here), loads the tables from the bundles and checks each unit's resources; the screen lists what's wrong.
        static string BundleCheck(int sizeOff)
        {
            // The export folder is unique per call ("N" gives 32 hex digits), so the two bundle
            // tests share no files; "IntergrationData" is spelled as the scene looks it up.
            string export = Path.Combine(Path.GetTempPath(), "bundles-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(export, "IntergrationData"));
            try
            {
                // Each call converts into the same t.bytes and reads it back at once, so a later
                // call overwrites the earlier table.
                byte[] Binary(string csv) { new TORROVEL.CSVBinaryConverter().Write("t.csv", export + "/", csv); return File.ReadAllBytes(Path.Combine(export, "t.bytes")); }
                // The header comes from the game's own Unit.csv, so each row below must carry as
                // many values as that header has columns. FaceName and UnitPath get the text
                // prefix.
                string[] header = File.ReadAllLines(Path.Combine(Resources.Root, "Data", "Table", "Unit.csv"))[0].Split(',');
                string unit = string.Join(",", Array.ConvertAll(header, h => (h == "FaceName" || h == "UnitPath" ? "(2)_" : "(1)_") + h)) + "\n"
                    + "1001,1,1000001,1000101,1,0,1,1,20,1,500,120,80,500,15000,100,25,6,4,5,0,1,100,20,10,0,0,0,0,0,100,1,1,Face/Agumon,Data/Unit/Agumon,0,5\n"
                    + "1002,2,1000002,1000102,2,1,1,1,20,1,550,100,100,400,15000,95,28,5,5,4,0,1,100,20,10,0,0,0,0,0,100,1,1,Face/Gabumon,,0,5\n"
                    + "1003,1,1000003,1000103,1,0,4,1,20,1,900,180,120,500,15000,100,25,6,4,5,0,1,100,20,10,0,0,0,0,0,100,1,1,Face/Greymon,Data/Unit/Greymon,0,5\n";
                // Only unit 1001 has a full chain, each asset naming the next. Unit 1002 has no
                // UnitPath and an RGBA32 face, and 1003's paths are in no bundle.
                var assets = new (string, byte[])[] {
                    ("Data/Table/Unit.asset", Binary(unit)), ("Data/Table/Stage.asset", Binary("(1)_Index\n")),
                    ("Data/Unit/Agumon.asset", Encoding("scale: 1\ndefaultMix: 0\natlasAssets: Data/Unit/Agumon_Atlas")),
                    ("Data/Unit/Agumon_Atlas.asset", Encoding("materials: Data/Unit/Agumon_Material")),
                    ("Data/Unit/Agumon_Material.mat", Encoding("shader: Spine/Skeleton\n_MainTex: Data/Unit/Agumon_Texture")),
                    ("Data/Unit/Agumon_Texture.png", Encoding("format: RGBA4444\nmipmapCount: 1")),
                    ("Face/Agumon.png", Encoding("format: ETC_RGB4\nmipmapCount: 1")), ("Face/Gabumon.png", Encoding("format: RGBA32\nmipmapCount: 1")) };
                string bundle = Path.Combine(export, "IntergrationData", "units.unity3d");
                using (var zip = System.IO.Compression.ZipFile.Open(bundle, System.IO.Compression.ZipArchiveMode.Create))
                    foreach (var (name, bytes) in assets)
                        using (Stream entry = zip.CreateEntry(name).Open()) entry.Write(bytes);
                // The declared size is the zip's real length plus sizeOff. Passing 1 makes
                // Version.xml disagree with the file on disk.
                File.WriteAllText(Path.Combine(export, "Version.xml"),
                    $"<Version name=\"1.0.3\"><Entity name=\"units.unity3d\" version=\"1\" crc=\"0\" size=\"{new FileInfo(bundle).Length + sizeOff}\" /></Version>");
                string prefs = Path.Combine(export, "prefs.json");
                // JsonConvert.ToString quotes the path and escapes it, including Windows
                // backslashes.
                File.WriteAllText(prefs, "{\"TestLoadSceneExportPath\": " + Newtonsoft.Json.JsonConvert.ToString(export) + "}");
                using var server = new GameServerProcess(Answers);
                // The output is returned before the finally block deletes the export, so the
                // player process has finished with the files by then.
                return PlayerProcess.Run(server, "tap Start\nframes 100\nshow", prefs, "BundleCheck");
            }
            finally { Directory.Delete(export, true); }
        }

        /// <summary>
        /// The helper's name hides System.Text.Encoding inside this class, which is why the call is
        /// fully qualified.
        /// </summary>
        static byte[] Encoding(string text) => System.Text.Encoding.UTF8.GetBytes(text);

        [Fact]
        public void BundleCheckReportsWhatEachUnitIsMissing()
        {
            string screen = BundleCheck(0);
            Assert.Contains("3 / 3", screen);
            Assert.Contains("1002 => Cant find Spine Resouce Name!!", screen);
            Assert.Contains("Face/Gabumon  / Invalid Image Format = RGBA32", screen);
            // In "\\n" the screen holds a backslash and an n between the two findings, not a line
            // break.
            Assert.Contains("Data/Unit/Greymon => Load Faield!!\\nData/Unit/Greymon => Face Icon Failed Load!!", screen);   // 1003's are in no bundle
            Assert.DoesNotContain("Agumon", screen);   // 1001's skeleton, atlas, texture and face icon pass
        }

        [Fact]
        public void BundleCheckStopsAtABundleOfTheWrongSize()
        {
            string screen = BundleCheck(1);
            Assert.Contains("units.unity3d file size diff!!", screen);
            // With the size wrong, the check stops before any unit is examined, so no unit finding
            // appears.
            Assert.DoesNotContain("1002 =>", screen);
        }
    }
}
