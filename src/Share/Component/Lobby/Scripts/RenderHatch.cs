/*
 * Runs the egg-hatch (gacha) animations for a single pull and a ten pull, together with the
 * GUIEggHatchAnimation screen. A single pull plays a background and a grade-based effect, then a
 * coroutine waits for the effect to finish and hands over to the GUI. A ten pull lays ten box
 * icons on background bones; while the state is Play, OnUpdate moves each icon to its bone every
 * frame and sends the position to the GUI buttons. OpenButton, ShowTenOfOne and OpenTenIcon then
 * reveal a chosen box and return to the grid. Each method expects EXT_OpenDraderexs to hold at
 * least ten skeletons.
 */
using System.Collections;
using Game.SceneUtility;
using Spine;
using UnityEngine;
using Animation = Game.SceneUtility.Animation;
using AnimationState = Spine.AnimationState;

namespace Game.Lobby
{
    public class RenderHatch : GameRenderIElement
    {
        public SkeletonAnimation EXT_Draderex;
        public SkeletonAnimation EXT_Background;
        public SkeletonAnimation EXT_Effect;


        /// <summary>
        /// Ten box icons for the ten pull. Slot i follows bone m_Bones[i].
        /// </summary>
        public SkeletonAnimation[] EXT_OpenDraderexs;

        /// <summary>
        /// Bones looked up in ShowBackgroundTen. They are read in OnUpdate only while IsAnimation
        /// is Play.
        /// </summary>
        private Bone[] m_Bones = new Bone[10];

        /// <summary>
        /// OnUpdate does its per-frame bone tracking only when this is Play. ShowBackgroundTen sets
        /// Play, and ShowBackground sets End.
        /// </summary>
        HatchAnimationState IsAnimation = HatchAnimationState.None;
        /// <summary>
        /// True from the start of the ten-pull "gp" animation until AnimationEnd runs.
        /// </summary>
        public bool m_IsAnimated = false;
        enum HatchAnimationState
        {
            None,
            Play,
            End,
        }
        
        public RenderHatch()

            : base()
        {

        }
        
        public void ShowGachaDraderex()
        {
            EXT_Draderex.gameObject.SetActive(true);
        }
        
        /// <summary>
        /// Keeps the creature hidden while it loads; ShowGachaDraderex reveals it later. The
        /// sorting order of 10 is set on the creature's own renderer so it draws above the other
        /// skeletons.
        /// </summary>
        public void LoadGachaDraderex(string path)
        {
            EXT_Draderex.gameObject.SetActive(false);
            EXT_Draderex.skeletonDataAsset = IManager<AssetManager>.Instance.Load<SkeletonDataAsset>(path);
            EXT_Draderex.Reset();
            EXT_Draderex.Update();
            Resources.UnloadUnusedAssets();

            Animation.SetDraderexSkin(E_SkinDirection.Left, ref EXT_Draderex.skeleton);


            var meshRenderer = EXT_Draderex.GetComponent<MeshRenderer>();
            if (meshRenderer)
                meshRenderer.sortingOrder = 10;

            EXT_Draderex.state.SetAnimation(0, "idle", true);
        }

        /// <summary>
        /// Single pull. Setting End turns off OnUpdate's bone tracking, and all ten icons are
        /// hidden. The effect plays eff when EvGrade is below 4 and eff2 from 4 up, and the
        /// coroutine waits for that effect to finish.
        /// </summary>
        public void ShowBackground(Game.Table.Unit unit)
        {
            IsAnimation = HatchAnimationState.End;
            EXT_Background.gameObject.SetActive(true);
            EXT_Effect.gameObject.SetActive(true);
            EXT_Effect.Reset();
            EXT_Background.Reset();
            EXT_Background.state.SetAnimation(0, "bace", true);

            if ((int)unit.EvGrade < 4)
                EXT_Effect.state.SetAnimation(0, "eff", false);
            else
                EXT_Effect.state.SetAnimation(0, "eff2", false);

            for (int i = 0; i < 10; i++)
            {
                EXT_OpenDraderexs[i].gameObject.SetActive(false);
            }

            LoadGachaDraderex(unit.UnitPath);
            StartCoroutine(ShowDraderexDirection(unit, 0));

            Sound.Player.Effect(Sound.E_Type.INGAME_GACHA_ONE);
        }

        /// <summary>
        /// Ten pull. The list needs at least ten units; slot i shows unit i.
        /// </summary>
        public void ShowBackgroundTen(System.Collections.Generic.List<Table.Unit> hatchDraderex)
        {
            // Maps slot to bone name. Slots 0 to 8 follow gp2 to gp10 and slot 9 follows gp1. For
            // example, i = 9 gives "gp1".
            int[] my_table_offset = { 2, 3, 4, 5, 6, 7, 8, 9, 10, 1 };

            EXT_Background.gameObject.SetActive(true);
            EXT_Background.Reset();
            EXT_Background.state.SetAnimation(0, "baceblack", true);
            // Track 1 plays "gp" once over the looping "baceblack" on track 0. The End
            // subscription clears m_IsAnimated once this has played.
            EXT_Background.state.SetAnimation(1, "gp", false);
            m_IsAnimated = true;
            EXT_Background.state.End += AnimationEnd;
            for (int i = 0; i < 10; i++)
            {
                string testName = string.Format("gp{0}", my_table_offset[i]);
                // The skeleton must already be set on the background so the bones can be found. A
                // missing bone name gives null, which OnUpdate would then read.
                m_Bones[i] = EXT_Background.Skeleton.FindBone(testName);
                EXT_OpenDraderexs[i].gameObject.SetActive(true);

                
                if ((int)hatchDraderex[i].EvGrade < 4)
                    EXT_OpenDraderexs[i].state.SetAnimation(0, "pick-box1", true);
                else
                    EXT_OpenDraderexs[i].state.SetAnimation(0, "pick-box2", true);
            }  

            Sound.Player.Effect(Sound.E_Type.INGAME_GACHA_TEN);
            // Set last, so OnUpdate only starts tracking once all ten bones and icons are ready.
            IsAnimation = HatchAnimationState.Play;
        }
        
        /// <summary>
        /// The handler removes itself, so it runs only for the first End raised by the background
        /// state after a ten pull starts.
        /// </summary>
        public void AnimationEnd(AnimationState state, int trackIndex)
        {
            EXT_Background.state.End -= AnimationEnd;

            m_IsAnimated = false;
        }
        /// <summary>
        /// Opens a box. Track 1 plays box-eff once, and track 0 loops the result by grade: EvGrade
        /// below 4 gives result-grade0, 4 gives result-grade1, and 5 or more gives result-grade2.
        /// For example, EvGrade 4 fails the first test (4 &lt; 4) and passes the second (4 &lt; 5).
        /// </summary>
        public void OpenButton(Table.Unit unit, int index)
        {
            EXT_OpenDraderexs[index].Reset();
            EXT_OpenDraderexs[index].state.SetAnimation(1, "box-eff", false);
            if ((int)unit.EvGrade < 4)
                EXT_OpenDraderexs[index].state.SetAnimation(0, "result-grade0", true);
            else if ((int)unit.EvGrade < 5)
                EXT_OpenDraderexs[index].state.SetAnimation(0, "result-grade1", true);
            else
                EXT_OpenDraderexs[index].state.SetAnimation(0, "result-grade2", true);

        }

        /// <summary>
        /// Shows one unit from the ten pull. IsAnimation is left as it was, so bone tracking keeps
        /// running. All icons are hidden here, and the chosen slot's animation is set ready for
        /// when OpenTenIcon shows them again.
        /// </summary>
        public void ShowTenOfOne(Game.Table.Unit unit, int index)
        {
            EXT_Effect.gameObject.SetActive(true);
            EXT_Effect.Reset();
            EXT_Background.Reset();
            EXT_Background.state.SetAnimation(0, "bace", true);

            if ((int)unit.EvGrade < 4)
                EXT_Effect.state.SetAnimation(0, "eff", false);
            else
                EXT_Effect.state.SetAnimation(0, "eff2", false);

            for (int i = 0; i < 10; i++)
            {
                EXT_OpenDraderexs[i].gameObject.SetActive(false);
            }

            var hatch = IManager<GUIManager>.Instance.GetGUIElement<GUIEggHatchAnimation>();
            // Slots the GUI already lists as opened show their result animation. The others go
            // back to the closed box animation.
            if (hatch.OpenIcon.Contains(index))
            {
                if((int)unit.EvGrade < 4)
                    EXT_OpenDraderexs[index].state.SetAnimation(0, "result-grade0", true);
                else if ((int)unit.EvGrade < 5)
                    EXT_OpenDraderexs[index].state.SetAnimation(0, "result-grade1", true);
                else
                    EXT_OpenDraderexs[index].state.SetAnimation(0, "result-grade2", true);
            }
            else
            {
                if ((int)unit.EvGrade < 4)
                    EXT_OpenDraderexs[index].state.SetAnimation(0, "pick-box1", true);
                else
                    EXT_OpenDraderexs[index].state.SetAnimation(0, "pick-box2", true);
            }
           
            LoadGachaDraderex(unit.UnitPath);
            StartCoroutine(ShowDraderexDirectionTen(unit, index));

        }

        /// <summary>
        /// Returns from a single reveal to the grid. The effect is reset and all ten icons are
        /// shown again.
        /// </summary>
        public void OpenTenIcon()
        {
            EXT_Effect.Reset();
            for (int i = 0; i < 10; i++)
            {
                EXT_OpenDraderexs[i].gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Waits one frame at a time until track 0 of the effect has no current entry, that is,
        /// until the non-looping eff or eff2 has finished. It then switches to the pickend scene,
        /// asks the GUI to show the creature at this slot, and sets the next click to go back to
        /// the grid through OnOpenEnd.
        /// </summary>
        IEnumerator ShowDraderexDirectionTen(Game.Table.Unit unit, int index)
        {
            while (EXT_Effect.state.GetCurrent(0) != null) yield return null;

            EXT_Background.Reset();
            EXT_Background.state.SetAnimation(0, "baceblack", true);

            EXT_Effect.Reset();
            EXT_Effect.state.SetAnimation(0, "pickend", true);

            var hatch = IManager<GUIManager>.Instance.GetGUIElement<GUIEggHatchAnimation>();

            hatch.HatchDraderex(index);
            hatch.onClickAction = hatch.OnOpenEnd;
            
        }

        /// <summary>
        /// Same hand-over as the ten-pull version, except the next click finishes the hatch through
        /// EndHatch. A single pull always passes slot 0.
        /// </summary>
        IEnumerator ShowDraderexDirection(Game.Table.Unit unit, int index)
        {
            while (EXT_Effect.state.GetCurrent(0) != null) yield return null;

            EXT_Background.Reset();
            EXT_Background.state.SetAnimation(0, "baceblack", true);

            EXT_Effect.Reset();
            EXT_Effect.state.SetAnimation(0, "pickend", true);
            var hatch = IManager<GUIManager>.Instance.GetGUIElement<GUIEggHatchAnimation>();

            hatch.HatchDraderex(index);
            hatch.onClickAction = hatch.EndHatch;
        }

        public IEnumerator AniLoop()
        {
            yield return null;
        }
         

        /// <summary>
        /// Hides every part. The icons are also Reset so their skeletons start fresh the next time
        /// they are shown.
        /// </summary>
        public void Hide()
        {
            EXT_Draderex.gameObject.SetActive(false);
            EXT_Background.gameObject.SetActive(false);
            EXT_Effect.gameObject.SetActive(false);
            for (int i = 0; i < 10; i++)
            {
                EXT_OpenDraderexs[i].gameObject.SetActive(false);
                EXT_OpenDraderexs[i].Reset();

            }
        }

        public override void OnBegin()
        {
            // The Unity bool checks skip this when the background or its data asset is missing.
            if (EXT_Background && EXT_Background.skeletonDataAsset)
                EXT_Background.skeletonDataAsset.scale = 1;
        }
        /// <summary>
        /// Only during a ten pull: icons follow their bones' world coordinates, and the GUI gets
        /// the same X and Y for button slot i every frame.
        /// </summary>
        public override void OnUpdate() 
        {
            if (IsAnimation != HatchAnimationState.Play)
                return;

            GUIEggHatchAnimation eggAni = IManager<GUIManager>.Instance.GetGUIElement<GUIEggHatchAnimation>();
            for (int i = 0; i < 10; i++)
            {
                EXT_OpenDraderexs[i].gameObject.transform.localPosition = new Vector3(m_Bones[i].WorldX, m_Bones[i].WorldY, 0.0f);

                eggAni.SetButtonPos(i, m_Bones[i].WorldX, m_Bones[i].WorldY);
            }
        }

        public override void OnEnd()
        {
        }
        
    }
}
