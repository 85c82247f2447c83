using UnityEngine;

namespace Game.Lobby
{
    //----------------------------------------------------
    // Comment : 출석체크 버튼을 누르면 
    //           튜토리얼이 꺼지면서 GUI만 나온다
    //           출석체크에서 OnHide가 호출되면 튜토리얼을 다음 스텝으로 넘겨줌
    // Date : 2014 - 02 - 11
    //----------------------------------------------------
    public class GUIDayBonusEvent : MonoBehaviour
    {
        public void OnHide()
        {
            IManager<LogicManager>.Instance.PopGameLogic();
        }
    }
}
