using System.Collections.Generic;
using UnityEngine;

namespace Game.Data
{
    /// <summary>
    /// 맵 에디터(MapEditor)가 만드는 맵 한 장 : 맵 위에 놓인 오브젝트(텍스쳐, 애니메이션)들
    /// </summary>
    public class MapData : ScriptableObject
    {
        [System.Serializable]
        public class MapObject
        {
            public E_MapObjectType Type;
            public string Path = string.Empty;
            public Vector3 Position;
        }

        public List<MapObject> Objects = new List<MapObject>();
    }
}
