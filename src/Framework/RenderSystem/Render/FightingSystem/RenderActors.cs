/*
 * Spawns friendly and enemy battle actors through ActorFactory into one shared actor layer, and
 * places a selection marker. Friendly units take their formation type and level from the user's
 * saved batch list, while the caller hands enemies theirs; each side has its own prefab and
 * facing. OnEnd clears the scene-assigned references, so spawn and marker calls only work before
 * it runs.
 */
using SampleClassLibrary;
using Share;
using UnityEngine;
using Game.Effect;
using Game.Sound;
using Game.Table;
using TORROVEL;

using Game.User;

namespace Game.Battle
{
	public class RenderActors : GameRenderIElement
	{
		public GameObject EXT_ActorLayer = null;
		public GameObject EXT_FriendPrefab = null;
		public GameObject EXT_EnemyPrefab = null;
		public GameObject EXT_SelectObject = null;
		public float EXT_SelectPointZRevision = 0.1f;

		public Vector3[] EXT_FriendPositions = new Vector3[Handler.MAX_ACTORS];

		public Actor AddPlayerUnit(Const_GameMode.E_GameMode mode, int index, DraderexItem unitBase, TeamBatch batchData, float offset)
		{
			// Formation type and level come from the user's BatchList entry that matches
			// batchData.Index, not from the caller.
			BatchList batchList = Game.IManager<UserManager>.Instance.Get<BatchList>();
			BatchInfo batchInfo = batchList.GetFormationByType(batchData.Index);
			
			var actor = ActorFactory.Create(mode, EXT_ActorLayer, E_ActorType.FRIENDLY, unitBase, EXT_FriendPrefab, E_Direction.RIGHT, batchData, index, offset, batchInfo.FormationType, batchInfo.FormationLevel );
			return actor;
		}

		public Actor AddEnemy(Const_GameMode.E_GameMode mode, int index, DraderexItem unitBase, TeamBatch batchData, float offset, int FormationType, int FormationLevel)
		{
			var actor = ActorFactory.Create(mode, EXT_ActorLayer, E_ActorType.ENEMY, unitBase, EXT_EnemyPrefab, E_Direction.LEFT, batchData, index, offset,FormationType, FormationLevel);
			return actor;
		}

		public void SetSelectPointEnable(bool enable)
		{
			EXT_SelectObject.gameObject.SetActive( enable );
		}


		public void SetSelectPoint(Vector3 position, float scale)
		{
			// The marker copies the target position but shifts z by EXT_SelectPointZRevision; with
			// the default 0.1, a target at z 5 puts the marker at z 5.1.
			EXT_SelectObject.gameObject.transform.position = new Vector3(position.x, position.y, position.z + EXT_SelectPointZRevision);
			EXT_SelectObject.gameObject.transform.localScale = new Vector3(scale, scale, 1.0f);
		}

		public override void OnBegin()
		{
		}

		public override void OnUpdate()
		{
		}

		public override void OnEnd()
		{
			EXT_ActorLayer = null;
			EXT_FriendPrefab = null;
			EXT_EnemyPrefab = null;
			EXT_FriendPositions = null;
			EXT_SelectObject = null;
		}
	}
}
