using UnityEngine;

public static partial class GameUtil
{
	/// <summary>
	/// 튜토리얼 중에는 목록 칸을 끌어 스크롤하지 못하게 한다 (강조한 칸의 자리가 바뀌지 않도록)
	/// </summary>
	public static void CheckTutorialScrollDrag(GameObject obj)
	{
		if (obj == null)
		{
			return;
		}

		Game.User.Information userInformation = Game.IManager<UserManager>.Instance.Get<Game.User.Information>();
		bool isTutorial = userInformation.TutorialStep < Share.Const_Tutorial.TUTORIAL_STEP.TUTORIAL_END;

		foreach (UIDragScrollView drag in obj.GetComponentsInChildren<UIDragScrollView>(true))
		{
			drag.enabled = !isTutorial;
		}
	}
}
