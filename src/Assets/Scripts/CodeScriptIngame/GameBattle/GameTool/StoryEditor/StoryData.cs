using System.Collections.Generic;
using UnityEngine;

namespace Game.Data
{
    /// <summary>
    /// 스토리 한 편 : 등장 오브젝트(텍스쳐, 텍스트, 사운드, 애니메이션)와 시간 순서의 연출(Property)들
    /// </summary>
    public class StoryData : ScriptableObject
    {
        public const string DEFAULT_PATH = "Data/Story/Story";

        [System.Serializable]
        public class StoryObject
        {
            public string Name = string.Empty;
            public E_StoryObjectType Type;
            public string Path = string.Empty;
            public Vector3 Position;
        }

        [System.Serializable]
        public class StoryProperty
        {
            public E_StoryPropertyType Type;
            public string Target = string.Empty;    // StoryObject.Name
            public float Time;                      // 시작 시간(초)
            public float Duration;
            public string Value = string.Empty;     // 텍스트, 애니메이션 이름, 페이드 목표 알파
            public Vector3 Position;                // SlideTexture 의 도착 위치
        }

        public List<StoryObject> Objects = new List<StoryObject>();
        public List<StoryProperty> Properties = new List<StoryProperty>();

        /// <summary>
        /// Resources/PATH.json 을 읽는다. 없으면 null
        /// </summary>
        public static StoryData Load(string path)
        {
            var asset = Resources.Load<TextAsset>(path);
            if (asset == null)
            {
                Debug.LogWarning("StoryData : not found " + path);
                return null;
            }

            var data = GameUtil.JsonDeserialize<StoryData>(asset.text);
            data.name = path;
            return data;
        }
    }
}
