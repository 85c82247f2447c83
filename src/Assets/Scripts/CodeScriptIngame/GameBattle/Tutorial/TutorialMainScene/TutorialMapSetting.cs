/*
 * Runs the tutorial's opening scene as a chain of callbacks. Start initializes, loads the stage
 * map, adds the dialogue and black screen GUI, reads the nickname and starts lobby music. The
 * chain then goes: dialogue 1, fade in, dialogue 2, camera shake, a one-second wait, dialogue 8,
 * fade out, saving the tutorial step, requesting all data, and switching to the Lobby. Each step
 * begins only from the previous step's callback, so Update drives nothing.
 */
using System.Collections;
using Game;
using Game.Battle;
using Game.Network;
using Game.Table;
using TORROVEL;
using UnityEngine;

namespace Game.Battle
{
    public class TutorialMapSetting : MonoBehaviour
    {

        /// <summary>
        /// Stage id looked up through Manager.Get&lt;Stage&gt; in Start; an inspector value
        /// replaces this default.
        /// </summary>
        public int stageIndex = 110100;
        public RenderMap renderMap;

        private SceneDialogue m_SceneDialogue;
        private GUIBlackScreen m_blackScreen;

        private int m_currentDialogueIndex;

        private string playerName = string.Empty;

        private void Start () 
        {
            if (!Initializer.IsInitialized)
            {
                Initializer.Begin();
            }

            // Set before any request in this scene, so HTTP errors during the later save and data
            // calls go to the tutorial handler.
            SingleMonoBehaviour<Http>.Instance.SetSendErrActionDelegate(TutorialFunctions.OnHttpErrorAction);

            Stage stage = Manager.Get<Stage>(stageIndex);

            renderMap.LoadMap(stage);

            var manager = IManager<GUIManager>.Instance;

            manager.AddGUIElement<GUISceneDialogue>("10001_SceneDialogue");
            // Kept in a field because DialogSetting and the fade steps call it after Start
            // returns.
            m_blackScreen = manager.AddGUIElement<GUIBlackScreen>("9000_BlackScreen");

            var logicManager = IManager<LogicManager>.Instance;
            m_SceneDialogue = logicManager.Add<SceneDialogue>();

            var User = IManager<UserManager>.Instance.Get<Game.User.Information>();
            // Read once and passed to every CreateDialogue call.
            playerName = User.NickName;

            DialogSetting();
            Sound.Player.BGM(Sound.E_Type.BGM_LOBBY);
        }

        private void DialogSetting()
        {   
            // The empty callback means nothing chains from this call; the sequence continues from
            // dialogue 1's callback instead.
            m_blackScreen.BlackScreen(() => {});

            m_currentDialogueIndex = 0;

            m_SceneDialogue.Show();
            m_SceneDialogue.CreateDialogue(1, FadeInTalkAfter, playerName);
        }

        /// <summary>
        /// WaitForSeconds uses scaled time. If this object is disabled or destroyed during the
        /// wait, the coroutine stops and the callback never runs.
        /// </summary>
        private IEnumerator WaitCallback(float time, System.Action callback)
        {
            yield return new WaitForSeconds(time);
            callback();
        }
        private void FadeInTalkAfter()
        {
            m_blackScreen.FadeIn(
                () =>
                {
                    m_SceneDialogue.Show();
                    m_SceneDialogue.CreateDialogue(2, ShakeTalk, playerName);
                }
            );
        }

        private void ShakeTalk()
        {
            var camera = SingleMonoBehaviour<GameCamera>.Instance;
            // The shake starts, then dialogue 8 begins one second later.
            camera.Shake(10f);

            StartCoroutine(
                WaitCallback(
                1f, 
                ()=>
                {
                    m_SceneDialogue.Show();
                    m_SceneDialogue.CreateDialogue(8, EndLastTalk, playerName);
                }));
        }

        private void EndLastTalk()
        {
            m_blackScreen.FadeOut(
                ()=>
                {
                    // Each nested callback starts the next step only when the call before it
                    // invokes that callback: save the step, then request all data, then switch
                    // scenes.
                    TutorialFunctions.SaveTutorialStep(Share.Const_Tutorial.TUTORIAL_STEP.TUTORIAL_TUTORIAL_SCENE, 
                        ()=>
                        {
                            TutorialFunctions.SendAllDataRequest(
                                ()=>
                                {
                                    // Queued before ChangeScene, so the value is in place when the
                                    // Lobby loads.
                                    SceneBase.AddNext(11);
                                    SingleMonoBehaviour<SceneManager>.Instance.ChangeScene(E_Scene.Lobby);
                                }
                            );
                        }
                   );
                }
            );
        }

        void Update () 
        {
        }
    }
}
