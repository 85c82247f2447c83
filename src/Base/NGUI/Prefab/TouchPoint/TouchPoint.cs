/*
 * Init, Update, Play and the three pool delegates have empty bodies, so calling them has no
 * effect; Final only sets m_root to null.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Game.GUI
{
    public class TouchPoint
    {
        static GameObject m_root = null;
        static TORROVEL.PrefabPool m_pool;
        static List<UISpriteAnimation> m_spriteList;
        static List<UISpriteAnimation> m_deathPool;

        public static void Init(GameObject root, string prefabName)
        {
        }

        public static void Final()
        {
            m_root = null;
        }

        public static void Update()
        {
        }

        public static void Play(Vector2 position)
        {
        }

        public static void CreateDelegate(GameObject obj)
        {

        }

        public static void RequestDelegate(GameObject obj)
        {
        }

        public static void ReturnDelegate(GameObject obj)
        {
        }
    }
}
