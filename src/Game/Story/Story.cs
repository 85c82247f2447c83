/*
 * Plays a story defined by StoryData. Load builds one hidden GameObject per listed object, placing
 * text objects under the UI layer and the rest under the main layer, and sorts the properties by
 * start time. Play resets the clock. Each Update advances time by deltaTime, starts every property
 * whose time has come, and steps all running ones until each returns End; playback stops when
 * nothing is queued or running. Properties reach their target object by name, and Clear destroys
 * the created objects on reload and on destroy.
 */
using System.Collections.Generic;
using Game.Data;
using UnityEngine;

namespace Game.Story
{
	/// <summary>
	/// 스토리 재생 : StoryData 의 오브젝트를 레이어에 만들고, 연출(Property)을 시간 순서로 실행한다
	/// </summary>
	public class Story : MonoBehaviour
	{
		/// <summary>
		/// Holds the run state for one property. The start alpha and position are captured when the
		/// property begins, so fades and slides interpolate from the object's values at that
		/// moment.
		/// </summary>
		class Running
		{
			public StoryData.StoryProperty Property;
			public float StartAlpha;
			public Vector3 StartPosition;
		}

		StoryData m_data;
		Transform m_layer;
		Transform m_uiLayer;
		readonly Dictionary<string, GameObject> m_objects = new Dictionary<string, GameObject>();
		readonly List<Running> m_running = new List<Running>();
		/// <summary>
		/// Index of the next property, in sorted order, that has not started yet.
		/// </summary>
		int m_next;
		/// <summary>
		/// Seconds elapsed since Play.
		/// </summary>
		float m_time;
		bool m_play;

		public bool IsPlaying
		{
			get { return m_play; }
		}

		/// <summary>
		/// data 가 없으면 Resources 의 기본 스토리(StoryData.DEFAULT_PATH)를 다시 읽는다
		/// </summary>
		public void Load(GameObject layer, GameObject uiLayer, StoryData data)
		{
			// Clear first destroys any objects made by an earlier load.
			Clear();

			m_data = (data != null) ? data : StoryData.Load(StoryData.DEFAULT_PATH);
			m_layer = (layer != null) ? layer.transform : transform;
			// Without a UI layer, text objects share the main layer.
			m_uiLayer = (uiLayer != null) ? uiLayer.transform : m_layer;
			if (m_data == null)
				return;

			foreach (var info in m_data.Objects)
			{
				var obj = CreateObject(info);
				if (obj == null)
					continue;

				obj.SetActive(false);
				// Objects start inactive, and the property that targets them activates them.
				m_objects[info.Name] = obj;
			}
			// Sorting in place lets Update start properties with a single forward index; this
			// changes the list inside the given StoryData.
			m_data.Properties.Sort((a, b) => a.Time.CompareTo(b.Time));
		}

		public void Play()
		{
			if (m_data == null)
				return;

			m_running.Clear();
			m_next = 0;
			m_time = 0f;
			m_play = true;
		}

		/// <summary>
		/// A story that Play already started before Start is not restarted here.
		/// </summary>
		void Start()
		{
			// 씬이 시작될 때 읽어 둔 스토리를 재생
			if (m_data != null && !m_play)
				Play();
		}

		void Update()
		{
			if (!m_play)
				return;

			m_time += Time.deltaTime;
			var properties = m_data.Properties;
			// Every property whose time has passed starts in the same frame; for example, times
			// 0.5 and 0.6 both begin when m_time jumps to 0.7.
			while (m_next < properties.Count && properties[m_next].Time <= m_time)
			{
				var running = new Running();
				running.Property = properties[m_next++];
				Begin(running);
				m_running.Add(running);
			}

			// Iterating backward lets RemoveAt drop finished entries without skipping the next
			// one.
			for (int i = m_running.Count - 1; i >= 0; --i)
			{
				if (Step(m_running[i]) == E_PropertyResult.End)
					m_running.RemoveAt(i);
			}

			// Playback ends only when every property has started and none is still running.
			if (m_next >= properties.Count && m_running.Count == 0)
				m_play = false;
		}

		void OnDestroy()
		{
			Clear();
		}

		void Clear()
		{
			foreach (var obj in m_objects.Values)
			{
				if (obj != null)
					Destroy(obj);
			}
			m_objects.Clear();
			m_running.Clear();
			m_play = false;
		}

		GameObject CreateObject(StoryData.StoryObject info)
		{
			var parent = (info.Type == E_StoryObjectType.Text) ? m_uiLayer : m_layer;
			var obj = new GameObject(info.Name);
			obj.transform.parent = parent;
			obj.transform.localPosition = info.Position;

			switch (info.Type)
			{
				case E_StoryObjectType.Texture:
					obj.AddComponent<UITexture>().mainTexture = IManager<AssetManager>.Instance.Load<Texture2D>(info.Path);
					break;
				case E_StoryObjectType.Text:
					obj.AddComponent<UILabel>().text = string.Empty;
					break;
				case E_StoryObjectType.Sound:
					var source = obj.AddComponent<AudioSource>();
					source.playOnAwake = false;
					source.clip = IManager<AssetManager>.Instance.Load<AudioClip>(info.Path);
					break;
				case E_StoryObjectType.Animation:
					var animation = obj.AddComponent<SkeletonAnimation>();
					animation.skeletonDataAsset = IManager<AssetManager>.Instance.Load<SkeletonDataAsset>(info.Path);
					animation.Reset();
					break;
				default:
					// An unknown type destroys the new object and returns null, which Load skips.
					Destroy(obj);
					return null;
			}
			return obj;
		}

		void Begin(Running running)
		{
			GameObject obj;
			if (!m_objects.TryGetValue(running.Property.Target, out obj))
				return;

			var widget = obj.GetComponent<UIWidget>();
			// Objects without a UIWidget start their fade from alpha 1.
			running.StartAlpha = (widget != null) ? widget.alpha : 1f;
			running.StartPosition = obj.transform.localPosition;
		}

		E_PropertyResult Step(Running running)
		{
			var property = running.Property;
			GameObject obj;
			// A target missing from the dictionary, such as an object whose type created nothing,
			// ends the property at once with a warning.
			if (!m_objects.TryGetValue(property.Target, out obj))
			{
				Debug.LogWarning("Story : no object " + property.Target);
				return E_PropertyResult.End;
			}

			float elapsed = m_time - property.Time;
			// Rate is the fraction of Duration elapsed, clamped to 0..1, and a Duration of zero or
			// less jumps straight to 1; for example, Time 2, Duration 4 and m_time 3 give 0.25.
			float rate = (property.Duration <= 0f) ? 1f : Mathf.Clamp01(elapsed / property.Duration);

			switch (property.Type)
			{
				case E_StoryPropertyType.Sound:
					obj.SetActive(true);
					obj.GetComponent<AudioSource>().Play();
					return E_PropertyResult.End;

				case E_StoryPropertyType.StopSound:
					obj.GetComponent<AudioSource>().Stop();
					obj.SetActive(false);
					return E_PropertyResult.End;

				case E_StoryPropertyType.Text:
					obj.SetActive(true);
					obj.GetComponent<UILabel>().text = property.Value;
					return E_PropertyResult.End;

				case E_StoryPropertyType.ScrollText:
					obj.SetActive(true);
					// The visible prefix grows with rate; a 20-character value at rate 0.25 shows
					// 5 characters.
					int length = Mathf.RoundToInt(property.Value.Length * rate);
					obj.GetComponent<UILabel>().text = property.Value.Substring(0, length);
					break;

				case E_StoryPropertyType.Texture:
					obj.SetActive(true);
					return E_PropertyResult.End;

				case E_StoryPropertyType.FadeTexture:
					obj.SetActive(true);
					float alpha;
					// Value holds the target alpha in invariant format; a value that cannot be
					// parsed fades to 1.
					if (!float.TryParse(property.Value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out alpha))
						alpha = 1f;
					obj.GetComponent<UIWidget>().alpha = Mathf.Lerp(running.StartAlpha, alpha, rate);
					break;

				case E_StoryPropertyType.SlideTexture:
					obj.SetActive(true);
					// Moves from the position captured in Begin toward the property's Position.
					obj.transform.localPosition = Vector3.Lerp(running.StartPosition, property.Position, rate);
					break;

				case E_StoryPropertyType.Animation:
					obj.SetActive(true);
					var animation = obj.GetComponent<SkeletonAnimation>();
					animation.loop = true;
					animation.AnimationName = property.Value;
					return E_PropertyResult.End;

				default:
					return E_PropertyResult.End;
			}

			// Only the interpolating types reach this line, and each ends on the frame its rate
			// reaches 1.
			return (rate >= 1f) ? E_PropertyResult.End : E_PropertyResult.Continue;
		}
	}
}
