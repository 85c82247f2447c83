using System.Collections.Generic;
using UnityEngine;

namespace Game.Battle
{
    // 공격 연출의 목표: 공격자가 갈 곳과 맞는 대상들의 중심 위치.
    public class TargetData
    {
        public Vector3 movePosition = Vector3.zero;
        public List<Vector3> targets = new List<Vector3>();
    }
}
