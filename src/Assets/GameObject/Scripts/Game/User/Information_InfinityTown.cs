using UnityEngine;
using System.Collections.Generic;
using Share.Packet;
using Share;
using Game.Table;

namespace Game.User
{
	public struct ClearStageCondition
	{
		public bool m_IsDeath;
		public bool m_IsSkill;

		public ClearStageCondition( bool isDeath, bool isSkill )
		{
			m_IsDeath = isDeath;
			m_IsSkill = isSkill;
		}
	}
	
	public class InfinityTownInfo : IContents
	{
        // 서버에서 CLEAR_YES 준 where_nums (만복몬 들이 클리어 했는지에 대한 정보) (각 Characters 에도 있음 CharacterInfo 참조)
        // 최초 로긴시 채워짐
		public int mClearStageIndex;
		
		// 서버에서 주는 데이터로 최초 로긴시 Data 채워짐, Reset 후에 내려오는 Data 로도 Data Update
		public int mResetCount;
		
		// 서버에서 주는 데이터로 최초 로긴시 Data 채워짐, Reset 후에 내려오는 Data 로도 Data Update
		public List<InfinityTowerDraderexHpInfo> mInfinityTowerDraderexHpList = new List<InfinityTowerDraderexHpInfo>();
		
		// 무한대륙 StageData 클라에저 조작안함
		private static List<Table.SpecialDungeon> mInfinityStageData = new List<Table.SpecialDungeon>();
		
		public InfinityTownInfo()
		{
			
		}

		public override void OnRegist()
		{
			
		}

		public override void OnFixedUpdate()
		{
			
		}

		public override void OnUpdate()
		{
		}

		public override void OnApplicationPause( bool IsPause )
		{
		}
		
		public static int ConvertInfinityAccRatio( float CurHP, float MaxHP )
		{
			float Save = Const_IntegerValue.INFINITY_HP_SAVE_RATIO - Const_IntegerValue.INFINITY_HP_SAVE_RATIO * ( CurHP / MaxHP );
			return (int)Save;
		}
		
		public static int CovertInfinityHPToAccRatio( int AccDamageRatio, float MaxHP )
		{
			if( AccDamageRatio >= Share.Const_IntegerValue.INFINITY_HP_SAVE_RATIO )
				return 0;
			
			if( AccDamageRatio <= 0 )
				return (int)MaxHP;
			
			float AccRatio = (float)(Share.Const_IntegerValue.INFINITY_HP_SAVE_RATIO - AccDamageRatio) / 
				(float)Share.Const_IntegerValue.INFINITY_HP_SAVE_RATIO;
			
			float Save = (float)System.Math.Truncate( MaxHP * AccRatio );
			
			if( Save <= 0.0f )
				Save = 1.0f;
			
			return (int)Save;			
		}

		public static float ConvertInfinityNormalHPToRatio( int AccDamageRatio )
		{
			if( AccDamageRatio == 0 )
				return 1.0f;
			
			float AccRatio = (float)(Share.Const_IntegerValue.INFINITY_HP_SAVE_RATIO - AccDamageRatio) / 
				(float)Share.Const_IntegerValue.INFINITY_HP_SAVE_RATIO;			
			return AccRatio;
		}

		// 무한대륙 디지몬의 HP 체력을 가져온다.
		public int GetInfinityAccDamageRatio( long DraderexID )
		{
			InfinityTowerDraderexHpInfo findinfo = mInfinityTowerDraderexHpList.Find( ( Share.Packet.InfinityTowerDraderexHpInfo d ) => { return d.DraderexID == DraderexID; } );
			
			if( findinfo == null )
				return 0;

			if( findinfo.HP > Const_IntegerValue.INFINITY_HP_SAVE_RATIO )
			{
				findinfo.HP = Const_IntegerValue.INFINITY_HP_SAVE_RATIO;
			}

			return findinfo.HP;
		}
		
        /// <summary>
        /// ///무한 던전 다음 딘전 Get ( ClearInfinityIndex 다음 단계 Stage Index 가 리턴된다.)
        /// </summary>
        public int GetNextChallengeInfinityIndex( int ClearInfinityIndex )
		{
			List<Game.Table.SpecialDungeon> tabledata = GetInfinityStageData();
			
			for( int i=0;i < tabledata.Count; i++ )
			{
				if( tabledata[i].StageID == ClearInfinityIndex )
				{
					if( i+1 >= tabledata.Count )
						return ClearInfinityIndex;
					
					return tabledata[i+1].StageID;
				}
			}
			
			return ClearInfinityIndex;
		}
		
		public List<Game.Table.SpecialDungeon> GetInfinityStageData()
		{
			mInfinityStageData.Clear();
			
			var targetlist = Table.Manager.GetTable<Table.SpecialDungeon>();
			
			var list_elements = targetlist.Elements;
			
			foreach( KeyValuePair<long, Table.ITableItem> iter in list_elements )
			{
				Table.SpecialDungeon data = iter.Value as Table.SpecialDungeon;
				
				if( data.Stage_type != Table.SpecialDungeon.StageType.InfinityDungeon )
					continue;
				
				mInfinityStageData.Add( data );
			}
			
			return mInfinityStageData;
		}
	}	
}
