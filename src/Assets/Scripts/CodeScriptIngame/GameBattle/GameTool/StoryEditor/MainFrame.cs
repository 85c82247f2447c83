/*
 * Story editor test frame. Awake attaches a Story component. Start makes sure the Initializer has
 * run, then loads StoryData into the two layers. A Reload button or the Return key reloads and
 * plays the story, and a gizmo outlines the design frame.
 */
using UnityEngine;
using Game.Story;
using Game;
using Game.Data;

namespace GameTool.StoryEditor
{
	public class MainFrame : MonoBehaviour
	{
        public GameObject Layer;
        public GameObject UILayer;
        public StoryData StoryData;

        Story m_story;

		/// <summary>
		/// Awake runs before Start, so m_story exists by the time Start loads into it.
		/// </summary>
		void Awake()
		{
            m_story = gameObject.AddComponent<Story>();
		}

		void Start()
		{
            if (!Initializer.IsInitialized)
                Initializer.Begin();
            m_story.Load(Layer, UILayer, StoryData);
		}

        void OnGUI()
        {
            var rect = new Rect(0, 0, 100, 30);
            // Reload loads again before Play, so edits to StoryData show up on each replay.
            if (GUI.Button(rect, "Reload") || Input.GetKeyUp(KeyCode.Return))
            {
                m_story.Load(Layer, UILayer, StoryData);
                m_story.Play();
            }
        }

        void OnDrawGizmos()
        {
            // The box is 1280x720 and 30 deep, centered at the origin, matching FixedSize.
            Gizmos.DrawWireCube(Vector3.zero, new Vector3(FixedSize.Width, FixedSize.Height, 30f));
        }

		//----------------------------------------------------------------
        void LoadResource()
        {
        }
	}
}
