/*
 * Drives one lobby unit slot's Spine animation and its floating info panel. SetUnitSlot stores the
 * unit and its skeleton data, then UpdateUnitAnimation rebuilds the animation as a looping idle at
 * half scale. PlayClickAnim starts a looping win animation, guarded by bPlayed, and the Complete
 * handler returns to idle after the second loop and clears the guard. SetUnitSlotInfo places the
 * info panel above the skeleton's hp bone.
 */
using UnityEngine;
using Share;
using Game.User;
using Game.CutScene;

namespace Game.Lobby
{
public class GUILobbyUnitSlot : MonoBehaviour
{

	public SkeletonAnimation EXT_Animation;
	public GameObject		 EXT_unitInfo;
	public int				EXT_InfoHeight;

	int m_index = -1;
	int m_draderexIndex = 0;
	DraderexItem m_draderexItem;
	// Use this for initialization
	public void Start ()
	{
	}

	public void SetUnitSlot(int index ,SkeletonDataAsset data, int DraderexIndex, DraderexItem draderexItem)
	{
		m_draderexItem = draderexItem;
		m_index = index;
		m_draderexIndex = DraderexIndex;
		EXT_Animation.skeletonDataAsset = data;
		UpdateUnitAnimation();
	}

	/// <summary>
	/// Blocks a new click animation while one is running; endAnimation and Hide reset it.
	/// </summary>
	bool bPlayed	= false;
	void endAnimation(Spine.AnimationState state, int trackIndex, int loopCount)
	{
		// Complete fires at the end of each loop of the looping win track, so idle comes back
		// after the win animation has played twice.
		if (2 == loopCount)
		{
			UpdateUnitAnimation();
			bPlayed	= false;
		}
	}

	void EventAnimation(Spine.AnimationState state, int trackIndex, Spine.Event e)
	{
		string name	= e.String;
	}
	public void PlayClickAnim()
	{
		if (null == EXT_Animation.skeletonDataAsset)
		{
			return;
		}

		if (true == bPlayed)
		{
			return;
		}
		// Removing before adding keeps repeated clicks from subscribing the same handler more than
		// once.
		EXT_Animation.state.Complete -= endAnimation;
		EXT_Animation.state.Complete += endAnimation;

		EXT_Animation.state.Event	-= EventAnimation;
		EXT_Animation.state.Event	+= EventAnimation;
		// Clears the idle track so the win animation on track 1 is the only one playing.
		EXT_Animation.state.ClearTracks();
		bPlayed							= true;

		Game.SceneUtility.Animation.SetDraderexSkin(SceneUtility.E_SkinDirection.Left, ref EXT_Animation.skeleton);
		EXT_Animation.state.SetAnimation(1, "win", true);
	}

	// 애니매이션 업데이트
	public void UpdateUnitAnimation()
	{
		// Reset rebuilds skeleton and state from the current skeletonDataAsset, so the asset has
		// to be assigned before this runs.
		EXT_Animation.Reset();
		EXT_Animation.Update();

		float y											= EXT_Animation.transform.localPosition.y;
		y												*= 0.001f;
		EXT_Animation.transform.localScale				= new Vector2(0.5f, 0.5f);

		Game.SceneUtility.Animation.SetDraderexSkin(SceneUtility.E_SkinDirection.Left, ref EXT_Animation.skeleton);

		// If Reset produced no state, no idle animation is set.
		if (null == EXT_Animation.state)
		{
			return;
		}

		EXT_Animation.state.SetAnimation(0, "idle", true);
	}

	public void Show()
	{
		this.gameObject.SetActive(true);
		EXT_Animation.gameObject.SetActive(true);
	}

	public void SetUnitSlotInfo()
	{
		GUIMainLobby_UnitInfo lunitInfo = EXT_unitInfo.GetComponent<GUIMainLobby_UnitInfo>();
		for (int i = 0; EXT_Animation.skeleton.Bones.Count > i; i++)
		{
			// Only the first bone named hp positions the panel; if none matches, the panel is
			// shown wherever it was before.
			if ("hp" == EXT_Animation.skeleton.Bones[i].data.ToString())
			{
				lunitInfo.SetLobbyUnitInfo(this.gameObject.transform.position.x, EXT_Animation.skeleton.Bones[i].worldY, EXT_InfoHeight, m_draderexItem, EXT_Animation.transform.localScale);
				break;
			}
		}
		EXT_unitInfo.SetActive(true);
		lunitInfo.Show();
	}
	public void Hide()
	{
		bPlayed = false;
		this.gameObject.SetActive(false);
		EXT_unitInfo.SetActive(false);
		EXT_Animation.gameObject.SetActive(false);
	}
}
}
