/*
 * Tooltip that shows a skill's type, description, name and turn count. SetToolTip activates the
 * object, places it at PositionX/Positiony plus the caller's offsets, and fills the labels.
 * HideTooltip deactivates it again.
 */
using UnityEngine;
using Game;
using Game.User;
using Game.Table;
using TORROVEL;

using Share.Packet;
using Share.Packet.CtoS;
using Share.Packet.StoC;

using Game.Network;
using Game.GUI;

namespace Game.Lobby
{
	/// <summary>
	/// 스킬 정보 출력 툴팁 GUI
	/// </summary>
	public class GUISkillToolTip : GameGUIIElement
	{
		public UILabel				EXT_SkillType;
		public UILabel				EXT_ItemDesc;
		public UILabel				EXT_SkillName;
		public UILabel				EXT_SkillTurn;

		private Vector3				m_InitPos = new Vector3(0f, 0f, 0f);

		public int					PositionX = -220;
		public int					Positiony = 130;

		public GUISkillToolTip()
		{
			GUIOffSet = new Vector3(0f, 0f, 0f);
		}

		public override void OnBegin()
		{
			
		}

		public override void OnUpdate()
		{

		}

		public override void OnEnd()
		{
			
		}

		/// <summary>
		/// 툴팁 제거 함수.
		/// </summary>
		public void HideTooltip()
		{
			MyObject.SetActive(false);
		}
	
		/// <summary>
		/// Counts non-overlapping occurrences by restarting each search just after the previous
		/// match, e.g. "a\n\nb" with "\n" gives 2. value must be non-empty for the loop to end.
		/// </summary>
		public int CountSubstring(string text, string value)
		{
			int count = 0, minIndex = text.IndexOf(value, 0);
			while (minIndex != -1)
			{
				minIndex = text.IndexOf(value, minIndex + value.Length);
				count++;
			}

			return count;
		}

		/// <summary>
		/// 툴팁 최초 셋팅 함수
		/// </summary>
		public void SetToolTip(float fdiffX,float fdiffY, string strSkillType, string strDesc, string strSkillName, string strSkillTurn )
		{
			MyObject.SetActive(true);

			// With the default base values, fdiffX = 30 and fdiffY = -10 give the local position
			// (-190, 120, 0).
			Vector3 offset = new Vector3( (PositionX + fdiffX) , (Positiony + fdiffY) , 0f );

			MyObject.transform.localPosition = offset;

			int iLineCount = CountSubstring(strDesc, "\n");

			EXT_SkillType.text = strSkillType;
			EXT_ItemDesc.text = strDesc;
			EXT_SkillName.text = strSkillName;

			// A turn text of exactly "0" hides the turn label instead of showing zero.
			if (strSkillTurn != "0")
			{
				EXT_SkillTurn.gameObject.SetActive(true);
				EXT_SkillTurn.text = strSkillTurn;
			}
			else
			{
				EXT_SkillTurn.gameObject.SetActive(false);
			}
		}
	}

}
