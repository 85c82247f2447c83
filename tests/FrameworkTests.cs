// The core of the start: the Title scene's root object holds TitleFrame, whose OnAwake runs Initializer.Begin (the
// managers on the "GameManager" object and the user's contents) and pushes the title logic; and LogicManager's rules
// for pushing and popping the game logics (default, normal and popup logics).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Game;
using Game.User;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class FrameworkTests
    {
        /// <summary>
        /// Static, so the game is started only once for the whole test process.
        /// </summary>
        static GameObject title;

        /// <summary>The game started in this test process, once (as a process of the game starts once): the Title scene's
        /// root object holding TitleFrame, as the start builds it. Tests that play the game run the player's own process.</summary>
        internal static GameObject StartedGame()
        {
            // Later calls return the same root. A second TitleFrame would run Begin again, which
            // returns false.
            if (title != null) return title;
            // A new prefs file for each run, set before Reload so that Reload reads it and not
            // another run's prefs.
            Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", Path.Combine(Path.GetTempPath(), "framework-tests-" + Guid.NewGuid() + ".json"));
            PlayerPrefs.Reload();
            // Must be set before TitleFrame starts: it decides the StaticText table load checked
            // below.
            InitDefine.IsDev = true;
            title = new GameObject("Title");
            // Adding the component runs TitleFrame's OnAwake and with it Initializer.Begin.
            title.AddComponent<Game.Logo.TitleFrame>();
            return title;
        }

        [Fact]
        public void TitleFrameRunsInitializerBeginWhichRegistersTheManagersAndTheUsersContents()
        {
            GameObject root = StartedGame();

            Assert.True(Initializer.IsInitialized);
            Assert.False(SceneBase.IsInLobby);
            Assert.Same(root.GetComponent<Game.Logo.TitleFrame>(), SceneBase.Instance);

            GameObject top = GameObject.Find(InitDefine.GAMEMANAGER_NAME);
            Assert.NotNull(top);
            Assert.NotNull(top.GetComponent<Initializer>());
            List<IInterface> managers = top.GetComponent<GameManager>().Managers;

            // Each manager that Begin adds is on the list, and is the one that IManager<T>.Instance gives.
            Assert.Contains(IManager<UserManager>.Instance, managers);
            Assert.Contains(IManager<AssetManager>.Instance, managers);
            Assert.Contains(IManager<Game.Directing.Manager>.Instance, managers);
            Assert.Contains(IManager<Game.GUI.Manager>.Instance, managers);
            Assert.Contains(IManager<GameRenderManager>.Instance, managers);
            Assert.Contains(IManager<LogicManager>.Instance, managers);
            Assert.Contains(IManager<Game.Relation.Manager>.Instance, managers);
            Assert.Contains(IManager<Game.Sound.Manager>.Instance, managers);
            Assert.Contains(IManager<Game.Effect.Manager>.Instance, managers);
            Assert.Contains(IManager<Game.Particle.Manager>.Instance, managers);
            Assert.Contains(IManager<Game.Table.Manager>.Instance, managers);
            Assert.Contains(IManager<Game.Thread.Manager>.Instance, managers);
            Assert.Contains(IManager<Game.Cache.Manager>.Instance, managers);
            // Exactly 13, so a manager that Begin adds without a check here fails the count.
            Assert.Equal(13, managers.Count);
            Assert.Same(IManager<LogicManager>.Instance.UserManager, IManager<UserManager>.Instance);

            // The user's contents that InitUser registers.
            UserManager user = IManager<UserManager>.Instance;
            Assert.NotNull(user.GetInformation());
            Assert.NotNull(user.GetInventory());
            Assert.NotNull(user.GetBatchList());
            Assert.NotNull(user.GetArtifactList());
            Assert.NotNull(user.GetTeam());
            Assert.NotNull(user.GetEvolution());
            Assert.NotNull(user.GetMail());
            Assert.NotNull(user.GetFriend());
            Assert.NotNull(user.GetCollectInfo());
            Assert.NotNull(user.GetAchievement());
            Assert.NotNull(user.Get<Game.User.Collection>());
            Assert.NotNull(user.GetCyberworld());
            Assert.NotNull(user.Get<InfinityTownInfo>());
            Assert.Same(user.GetInformation(), user.Get<Information>().GetContents<Information>());

            // The tables are set to load as text in a dev build, and the network is up with its receivers.
            Assert.Equal(Game.Table.E_LoadType.StaticText, IManager<Game.Table.Manager>.Instance.LoadType);
            Assert.True(Initializer.mRegistTables.ContainsKey("Data/Table/String"));
            Assert.NotNull(TORROVEL.SingleMonoBehaviour<Game.Network.Http>.Instance);

            // TitleFrame then pushed the title logic; a second Begin does nothing.
            Assert.True(IManager<LogicManager>.Instance.IsElement<Game.Title.LogicTitle>());
            // Begin returns false once Initializer.IsInitialized is set.
            Assert.False(Initializer.Begin());
        }

        /// <summary>Logics with their own states, counting their calls.</summary>
        public abstract class CountingLogic : GameLogicIElement
        {
            public int Begins, Ends, DefaultEnds;
            public override void OnBegin() { Begins++; }
            public override void OnEnd() { Ends++; }
            /// <summary>
            /// The base OnDefaultEnd still runs after the count.
            /// </summary>
            public override void OnDefaultEnd() { DefaultEnds++; base.OnDefaultEnd(); }
        }
        /// <summary>
        /// Each logic has its own LogicState, which keeps them apart in the stack.
        /// </summary>
        public class DefaultLogic : CountingLogic { public DefaultLogic() { MyLogicState = LogicState.MainTitle; IsDefault = true; } }
        public class NormalLogic : CountingLogic { public NormalLogic() { MyLogicState = LogicState.Login; } }
        public class OtherLogic : CountingLogic { public OtherLogic() { MyLogicState = LogicState.LoginSelect; } }
        public class PopupLogic : CountingLogic { public PopupLogic() { MyLogicState = LogicState.Notice; IsPopup = true; } }

        [Fact]
        public void LogicManagerPushesAndPopsLogicsByTheirKind()
        {
            // Saved and restored in the finally, as are the game's LogicManager and its instance.
            bool inLobby = SceneBase.IsInLobby;
            LogicManager gameLogic = IManager<LogicManager>.Instance;
            SceneBase.IsInLobby = false;
            try
            {
                // A LogicManager of its own, on its own GameManager object, as Initializer.Begin adds it.
                GameManager game = new GameObject("LogicTestManager").AddComponent<GameManager>();
                // Adding it replaces IManager<LogicManager>.Instance. The finally sets the game's
                // own back for later tests.
                LogicManager logic = game.Add<LogicManager>();

                DefaultLogic lobby = logic.PushGameLogic<DefaultLogic>(true);
                Assert.Same(lobby, logic.GetCurrentLogic());
                Assert.Equal(1, lobby.Begins);

                // A normal logic over the default one: the default one is only told that it is covered.
                NormalLogic normal = logic.PushGameLogic<NormalLogic>(true);
                Assert.Same(normal, logic.GetCurrentLogic());
                // Covering calls OnDefaultEnd and not OnEnd.
                Assert.Equal(1, lobby.DefaultEnds);
                Assert.Equal(0, lobby.Ends);

                // Pushing the logic that is already on top does nothing.
                Assert.Same(normal, logic.PushGameLogic<NormalLogic>(true));
                // Begins stays 1: the existing logic is returned and not begun again.
                Assert.Equal(1, normal.Begins);

                // A popup over it leaves it running; the next normal logic closes the popup and ends the one below.
                PopupLogic popup = logic.PushGameLogic<PopupLogic>(true);
                Assert.Same(popup, logic.GetCurrentLogic());
                Assert.Equal(0, normal.Ends);
                OtherLogic other = logic.PushGameLogic<OtherLogic>(true);
                Assert.Same(other, logic.GetCurrentLogic());
                // One push ends both the popup and the normal logic below it.
                Assert.Equal(1, popup.Ends);
                Assert.Equal(1, normal.Ends);

                // Pop: the top ends and the one below begins again.
                logic.PopGameLogic();
                Assert.Equal(1, other.Ends);
                Assert.Same(normal, logic.GetCurrentLogic());
                // The logic under the popped one gets OnBegin a second time.
                Assert.Equal(2, normal.Begins);

                // Pushing a logic that is lower in the stack goes back to it, ending those above.
                logic.PushGameLogic<OtherLogic>(true);
                logic.PushGameLogic<DefaultLogic>(true);
                Assert.Same(lobby, logic.GetCurrentLogic());
                // Going back to the default logic ended `other` again, and the default logic began
                // again.
                Assert.Equal(2, other.Ends);
                Assert.Equal(2, lobby.Begins);

                // The default logic is never popped.
                logic.PopGameLogic();
                Assert.Same(lobby, logic.GetCurrentLogic());
                Assert.Equal(0, lobby.Ends);
            }
            finally
            {
                // Restores the game's LogicManager as the instance.
                gameLogic.SetInstance(gameLogic);
                SceneBase.IsInLobby = inLobby;
            }
        }
    }
}
