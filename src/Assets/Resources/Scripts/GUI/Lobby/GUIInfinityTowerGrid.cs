using System;
using System.Collections.Generic;
using UnityEngine;
using Game;

namespace Game.Lobby
{
    /// <summary>
    /// UIGrid
    /// </summary>
    public class GUIInfinityTowerGrid : UIGrid
    {
        protected override void ResetPosition(List<Transform> list)
        {
            // Objects are ordered by their current hierarchy position, so that if the list is changed
            // but objects are not reordered, grid will just reposition the same elements in the list order
            list.Reverse(); // <= 이 코드가 리스트를 역순으로 바꾼다고 합니다.(이 코드를 없애면 다시 Grid 기능으로 돌아갑니다.)
            base.ResetPosition(list);
        }
    }
}
