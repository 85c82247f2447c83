// The tools' scenes and the rules they rest on: the story editor, the map editor, the tutorial map scene played
// through the game's own code as the player runs them, and the CSV-to-binary converter's round trip.
using System;
using System.IO;
using Game.Table;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class ToolsTests
    {
        static string Answers => File.ReadAllText(Path.Combine(Resources.Root, "..", "stubs", "GameServer", "answers.json"));

        [Fact]
        public void StoryEditorPlaysTheStoryAndReturnReloadsIt()
        {
            using var server = new GameServerProcess(Answers);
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
            Assert.Contains("\nLobby\n", screens.Substring(screens.LastIndexOf("What is that?")));
        }

        [Fact]
        public void ConvertedCsvTableReadsBackWithTheSameRows()
        {
            string root = Resources.Root;
            Manager previous = Game.IManager<Manager>.Instance;
            string temp = Path.Combine(Path.GetTempPath(), "csvbin-" + Guid.NewGuid().ToString("N"));
            try
            {
                Directory.CreateDirectory(Path.Combine(temp, "Data", "Table", "Binaries"));
                string csv = "(2)_Comment,(1)_Index,(2)_UnitTexture,(1)_TexturePosition,(3)_WaitTime,(1)_NameStringIndex,(1)_StringIndex,(1)_NextDialog\n"
                    + "first,1,Face/Agumon,0,0.5,3000001,3000002,2\n"
                    + "second,2,,1,1.25,3000001,3000003,0\n";
                string source = Path.Combine(temp, "Data", "Table", "SceneDialogue.csv");
                File.WriteAllText(source, csv);
                Assert.True(new TORROVEL.CSVBinaryConverter().Write(source, Path.Combine(temp, "Data", "Table", "Binaries") + "/", csv));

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
    }
}
