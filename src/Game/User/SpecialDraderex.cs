/*
 * Declares two empty classes, UnitCreateData and UnitBase, with no members.
 */
using Game.Lobby;
using UnityEngine;

namespace Game.User
{
    // 하드 코딩으로 생성합니다.
    public class UnitCreateData
    {


    }

    public class UnitBase
    {
        
    }
}
