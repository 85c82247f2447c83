using UnityEngine;

namespace Game.Lobby
{
    public class LogicGameOption : GameLogicIElement
    {
        public LogicGameOption()
        {
            MyLogicState = LogicState.GameOption;
            IsOverView = true;
        }

        /// <summary>
        /// 로직이 시작될때한번만 호출된다.
        /// </summary>
        public override void OnBegin()
        {
            GetGUIElement<GUIGameOption>(); 
        }

        /// <summary>
        /// OnBegin 호출후 Update 마다 한번씩 호출된다.
        /// </summary>
        public override void OnUpdate()
        {
            
        }

        /// <summary>
        /// 로직이 완료될때 한번호출된다.
        /// </summary>
        public override void OnEnd()
        {
            RemoveGUIElement();
        }

    }
}
