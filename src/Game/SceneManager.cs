/*
 * Drives every scene switch. ChangeScene notifies the GameManager's managers, clears logic and GUI
 * state, shows the loading screen and starts the LoadLevel coroutine. LoadLevel loads the Unity
 * scene, hides the loading screen, installs the scene's HTTP error handler and then notifies the
 * managers again. Initialize must run before any ChangeScene, because both steps iterate
 * m_gameManager.Managers. The current scene is recorded before loading starts, so SceneType
 * already reports the target while the load is in progress.
 */
using UnityEngine;
using System.Collections;

namespace Game
{
    /// <summary>
    /// 씬 매니저
    /// </summary>
    internal class SceneManager : TORROVEL.SingleMonoBehaviour<SceneManager>
    {
        const string GAME_SCENE = "Game";
        const string LOBBY_SCENE = "Lobby";
        const string PATCH_SCENE = "Patch";
        const string PUZZLE_SCENE = "Puzzle";
        const string LOGIN_SCENE = "Login";
        const string STORY_SCENE = "Story";

        const string INTRO_SCENE = "Intro";
        const string TITLE_SCENE = "Title";
        const string TUTORIAL_SCENE = "Tutorial";

        /// <summary>
        /// 로딩
        /// </summary>
        private AsyncOperation m_asyncLoad = null;

        /// <summary>
        /// 게임 매니저
        /// </summary>
        private GameManager m_gameManager = null;

        /// <summary>
        /// 현재 씬
        /// </summary>
        private E_Scene m_currentScene;

        /// <summary>
        /// 현재 씬
        /// </summary>
        public E_Scene SceneType { get { return m_currentScene; } }

        void Awake()
        {
            CreateInstance(this);
        }

        void OnGUI()
        {
        }

        /// <summary>
        /// 소멸자
        /// </summary>
        void OnDestroy()
        {
            m_gameManager = null;

            Release();
        }
        #region System
        /// <summary>
        /// 초기화
        /// </summary>
        /// <param name="gameManager"></param>
        public void Initialize(GameManager gameManager)
        {
            m_gameManager = gameManager;
        }
        #endregion
        #region Change Scene

        /// <summary>
        /// 씬 이동
        /// </summary>
        /// <param name="sceneType"></param>
        public void ChangeScene(E_Scene sceneType, bool bUseAsync = true)
        {
            // A request for the scene that is already current is refused with an error log, and no
            // manager callbacks run. Since m_currentScene starts at the enum's default value, a
            // first request for that value is refused too.
            if (m_currentScene == sceneType)
            {
                UnityEngine.Debug.LogError("Aleady ChangeScene Call Scene = " + sceneType.ToString());
                return;
            }

            // 씬 변경 전
            foreach (var item in m_gameManager.Managers)
            {
                if (item == null) { continue; }

                item.OnPrevScene();
            }

            // 씬 변경
            m_currentScene = sceneType;

            // Logic elements and GUI state are cleared after the managers' OnPrevScene calls and
            // before the loading screen appears.
            IManager<LogicManager>.Instance.RemoveAllElements();
            IManager<GUIManager>.Instance.ClearManager();


            Game.GUI.SceneLoading.Show_From_Scene();


            // 씬로딩
            StartCoroutine(LoadLevel(SceneName(sceneType), sceneType, bUseAsync));
        }

        /// <summary>
        /// 씬 로딩
        /// </summary>
        /// <param name="levelName"></param>
        /// <returns></returns>
        IEnumerator LoadLevel(string levelName, E_Scene sceneType, bool bUseAsync)
        {
            var time = Time.realtimeSinceStartup;

            if( Debug.isDebugBuild )
            {
            }

            // With bUseAsync the coroutine polls isDone once per frame. Otherwise it releases
            // inactive draw calls and unused assets first and loads the scene synchronously,
            // leaving m_asyncLoad null.
            if ( bUseAsync == true )
            {
                m_asyncLoad = Application.LoadLevelAsync(levelName);

                while (!m_asyncLoad.isDone)
                {
                    yield return null;
                }
            }
            else
            {
                // 프로파일러 리포트 수행 시점에서 UnusedAssets 를 초기화 해준다.
                UIDrawCall.ReleaseInactive();
                Resources.UnloadUnusedAssets();

                Application.LoadLevel(levelName);
            }

            if (Debug.isDebugBuild)
            {
            }

            // 로딩 페이드 아웃
            Game.GUI.SceneLoading.Hide_From_Scene();

            // The HTTP send-error handler is swapped to the new scene's frame after loading.
            // Scenes without a case, such as Game, Patch, Story and Intro, get a null handler.
            switch(sceneType)
            {
            case E_Scene.Login:
                Game.Network.Http.Instance.SetSendErrActionDelegate(Login.LoginFrame.OnHttpErrorAction);
                break;

            case E_Scene.Lobby:
                Game.Network.Http.Instance.SetSendErrActionDelegate(Lobby.LobbyFrame.OnHttpErrorAction);
                break;

            case E_Scene.Puzzle:
                Game.Network.Http.Instance.SetSendErrActionDelegate(Battle.GameFrame.OnHttpErrorAction);
                break;

            case E_Scene.Title:
                Game.Network.Http.Instance.SetSendErrActionDelegate(Game.Logo.TitleFrame.OnHttpErrorAction);
                break;

            // for tutorial
            case E_Scene.Tutorial:
                Game.Network.Http.Instance.SetSendErrActionDelegate(TutorialFunctions.OnHttpErrorAction);
                break;

            default:
                Network.Http.Instance.SetSendErrActionDelegate(null);
                break;
            }

            // 씬 변경 후
            foreach (var item in m_gameManager.Managers)
            {
                // Managers get OnNextScene only after the scene is loaded and its error handler is
                // installed.
                item.OnNextScene();
            }


            // 완료 될 때 까지 대기
            yield return m_asyncLoad;

            // On the synchronous path m_asyncLoad is null, so the yield above waits one frame; on
            // the async path the operation is already done.
            if (Debug.isDebugBuild)
            {
            }

            // The field is cleared, and unused assets are unloaded once more after the new scene
            // is in place.
            m_asyncLoad = null;

            Resources.UnloadUnusedAssets();
        }

        /// <summary>
        /// 씬의 이름을. 뽑아냅니다.
        /// </summary>
        /// <param name="sceneType"></param>
        /// <returns></returns>
        public string SceneName(E_Scene sceneType)
        {
            // Each E_Scene value maps to the constant of the same name. Any other value logs an
            // error and yields string.Empty, which ChangeScene still passes to LoadLevel.
            switch (sceneType)
            {
                case E_Scene.Game:
                    {
                        return GAME_SCENE;
                    }
                case E_Scene.Lobby:
                    {
                        return LOBBY_SCENE;
                    }
                case E_Scene.Patch:
                    {
                        return PATCH_SCENE;
                    }
                case E_Scene.Puzzle:
                    {
                        return PUZZLE_SCENE;
                    }
                case E_Scene.Login:
                    {
                        return LOGIN_SCENE;
                    }
                case E_Scene.Story:
                    {
                        return STORY_SCENE;
                    }
                case E_Scene.Intro:
                    {
                        return INTRO_SCENE;
                    }
                case E_Scene.Title:
                    {
                        return TITLE_SCENE;
                    }
                case E_Scene.Tutorial:
                    {
                        return TUTORIAL_SCENE;
                    }
                default:
                    {
                        Debug.LogError("not found scenetype : " + sceneType);
                        return string.Empty;
                    }
            }
        }

        #endregion

        /// <summary>
        /// 배틀중인가?
        /// </summary>
        /// <returns></returns>
        public bool IsInPuzzle()
        {
            // Returns false in every scene, including Puzzle.
            return false;
        }
    }
}
