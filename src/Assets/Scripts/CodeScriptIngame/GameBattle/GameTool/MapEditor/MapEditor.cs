/*
 * Editor component that holds the MapData being edited and the object type chosen for creation.
 * CreateMapData replaces the selection with a fresh in-memory MapData instance.
 */
using UnityEngine;
using Game.Data;


namespace GameTool.MapEditor
{
    public class MapEditor : MonoBehaviour
    {
        public MapData m_selectMapData;

        public MapData CurrentData
        {
            get { return m_selectMapData;  }
        }


        public E_MapObjectType m_createType;



        /// <summary>
        /// The previous instance is only dropped from this field here, not saved.
        /// </summary>
        public void CreateMapData()
        {
            m_selectMapData = ScriptableObject.CreateInstance<MapData>();
        }

        public void LoadWorkGroup(string path)
        {
        }

        void Start()
        {
        }

        void Update()
        {
        }
    }
}
