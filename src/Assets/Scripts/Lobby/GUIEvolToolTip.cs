/*
 * Tooltip for the evolution screen that shows a unit name, a grade line or a free message, and
 * positions its panel from the caller's coordinates.
 */
namespace Game.Lobby
{
	using UnityEngine;

	using Game.GUI;
	using Game.User;

	public class GUIEvolToolTip : GameGUIIElement
	{
		public GameObject EXT_GameObject;
		public UILabel EXT_ItemInfo;

		public int ItemIndex;

		public float Width;
		public float Height;

		private bool m_bVisible;
		public GUIEvolToolTip()
		{
			// Default offset applied to this element's GUI placement.
			GUIOffSet = new Vector3(68.4f, 153.3f, 0f);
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

		public void ShowTooltip()
		{
			// The flag avoids re-activating an object that is already shown.
			if (m_bVisible == false)
			{
				m_bVisible = true;
				gameObject.SetActive(true);
			}
		}

		public void HideTooptip()
		{
			m_bVisible = false;
			gameObject.SetActive(false);
		}

		public void SetTooptipInfo(int nIndex, int nGrade, float fWidth, int term, float fHeight)
		{
			// A positive nIndex shows the unit's name, a negative one shows the grade text plus
			// text 800030, and 0 leaves the text unchanged but still moves the panel.
			if (nIndex > 0)
			{
				Game.Table.Unit unit = Game.Table.Manager.Get<Game.Table.Unit>(nIndex);
				EXT_ItemInfo.text = GameText.GetText(unit.NameStringIndex);
			}
			else if (nIndex < 0)
			{
				EXT_ItemInfo.text = GameText.GetText(nGrade) + " " + GameText.GetText(800030); // etc Grade 등급이상
			}

			Vector3 v3 = EXT_GameObject.transform.localPosition;
			// Each step of term adds one Width: fWidth 10, Width 50, term 2 gives x = 110.
			v3.x = fWidth + Width * term;
			v3.y = fHeight + Height;
			EXT_GameObject.transform.localPosition = v3;
		}

		public void SetTooptipInfo(string Msg, float fWidth, float fHeight)
		{
			EXT_ItemInfo.text = Msg;

			Vector3 v3 = EXT_GameObject.transform.localPosition;
			// Fixed offsets: fWidth 200, fHeight 40 gives (105, 120).
			v3.x = fWidth - 95f;
			v3.y = fHeight + 80f;

			EXT_GameObject.transform.localPosition = v3;
		}
	}
}
