/*
 * Shows a queue of text lines one at a time with NGUI's TypewriterEffect, each on an object drawn
 * from a PrefabPool under this transform. Lines enter through Add, and Play shows the next one via
 * Begin. The prefab's end delegate routes into OnFinishedTypewriter, which calls Play again, so
 * the sequence runs itself until the queue is empty. End then releases the pool, destroys the
 * children and fires AllEndEffectCallBack. Next lets input speed up or skip the current line, and
 * nothing is shown unless Awake found a parent UIScrollView.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TORROVEL;




namespace Game.GUI
{
	public class Typewriter : MonoBehaviour
	{
		#region
		public GameObject EXT_Prefab;
		public System.Action AllEndEffectCallBack;
		public Action<int> OneEndEffectCallBack;
		public Action<int> StartEffectCallBack;
		#endregion

		#region
		public int Count { get { return m_datalist.Count; } }
		#endregion

		#region private
		private UIScrollView m_scrollView;
		private PrefabPool m_pool;
		private GameObject m_current;
		#endregion

		/// <summary>
		/// One queued line of text with its display settings; Begin copies each field onto a pooled
		/// TypewriterPrefab, and WaitTime ends up as the effect's delayOnPeriod.
		/// </summary>
		public struct Data
		{
			public int Index;
			public string Text;
			public int Speed;
			public float FadeInTime;
			public float WaitTime;
			public int FontSize;

			public Data(int index, string text, int speed, float fadeInTime, float waitTime, int fontSize)
			{
				Index = index;
				Text = text;
				Speed = speed;
				FadeInTime = fadeInTime;
				WaitTime = waitTime;
				FontSize = fontSize;
			}
		}

		/// <summary>
		/// Lines waiting to be shown, first in first out; Begin dequeues one per play, and an empty
		/// queue makes Play end the whole sequence.
		/// </summary>
		Queue<Data> m_datalist = new Queue<Data>();

		// Use this for initialization
		void Awake()
		{
			InitTypewirter();
		}

		void InitTypewirter()
		{
			// Begin needs both the scroll view and the pool; with no UIScrollView parent the
			// method returns before creating the pool, and Begin then shows nothing.
			m_scrollView = NGUITools.FindInParents<UIScrollView>(this.gameObject);
			if (null == m_scrollView)
			{
				Debug.LogError("[Typewriter] can't found scrollView");
				return;
			}

			m_pool = new PrefabPool(EXT_Prefab, createDelegate, null, null, false);
		}

		public void Add(string text, int speed = 20, float fadeInTime = 0.0f, float waitTime = 2.0f, int fontSize = 28)
		{
			// The index is the number of lines still queued when this one is added, so three adds
			// before Play get 0, 1 and 2; it comes back through StartEffectCallBack and
			// OneEndEffectCallBack.
			Data temp = new Data(m_datalist.Count, text, speed, fadeInTime, waitTime, fontSize);
			Add(temp);
		}
		public void Add(Data data)
		{
			m_datalist.Enqueue(data);
		}

		/// <summary>
		/// Called to start and again after each line finishes; it is the one place that chooses
		/// between showing the next line and ending.
		/// </summary>
		public void Play()
		{
			if (0 >= m_datalist.Count)
			{
				End();
				return;
			}

			Begin();
		}

		/// <summary>
		/// Advances the line on screen through its prefab's ChangeState: the first call speeds
		/// typing up and a later call finishes the line at once. Does nothing before the first line
		/// or after End.
		/// </summary>
		public void Next()
		{
			if (null == m_current)
				return;

			var prefab = m_current.GetComponent<TypewriterPrefab>();
			prefab.ChangeState();
		}

		void Begin()
		{
			if (null == m_pool || null == m_scrollView)
				return;

			if (0 >= m_datalist.Count)
				return;

			m_current = m_pool.Request();
			var prefab = m_current.GetComponent<TypewriterPrefab>();
			var temp = m_datalist.Dequeue();
			// Turns the two-character sequence backslash-n in the stored text into a real line
			// break.
			string text = temp.Text.Replace("\\n", "\n");
			//뒤에 하나 공백하나 추가 할 것.
			text += " ";

			prefab.SetText(text);
			prefab.SetDelay(temp.WaitTime);
			prefab.SetSpeed(temp.Speed);
			prefab.SetFadeInTime(temp.FadeInTime);
			prefab.SetFontSize(temp.FontSize);

			// The IntIndex added in createDelegate carries the line's index, so
			// OnFinishedTypewriter can report which line ended.
			var intComp = prefab.GetComponent<IntIndex>();
			intComp.Index = temp.Index;
			// Restarts the typing effect so a reused pooled object types from its first character
			// again.
			prefab.EXT_typewriterEffect.ResetToBeginning();

			if (null != StartEffectCallBack)
				StartEffectCallBack(temp.Index);
		}

		void End()
		{
			m_pool.Release();

			var parent = transform;
			// Destroy only takes effect at the end of the frame, so childCount stays the same
			// during the loop; DetachChildren then removes the children from this transform at
			// once.
			for (int i = 0; i < parent.childCount; i++)
			{
				var child = parent.GetChild(i);
				Destroy(child.gameObject);
			}
			parent.DetachChildren();

			// Cleared so Next ignores input once the sequence has ended.
			m_current = null;

			if (null != AllEndEffectCallBack)
				AllEndEffectCallBack();
		}

		/// <summary>
		/// Set as each pooled prefab's end delegate; it reports the finished line's index, hides
		/// the object and at once starts the next line or ends.
		/// </summary>
		void OnFinishedTypewriter(GameObject obj)
		{
			if (null != OneEndEffectCallBack)
			{
				var indexComp = obj.GetComponent<IntIndex>();
				OneEndEffectCallBack(indexComp.Index);
			}

			obj.SetActive(false);

			Play();
		}

		/// <summary>
		/// Passed to PrefabPool in InitTypewirter; it parents the object to this transform, sizes
		/// its label to the scroll view's UIPanel, routes its end event to OnFinishedTypewriter and
		/// adds the IntIndex used to tag lines.
		/// </summary>
		void createDelegate(GameObject obj)
		{
			UIPanel panel = m_scrollView.gameObject.GetComponent<UIPanel>();
			var prefab = obj.GetComponent<TypewriterPrefab>();
			prefab.EXT_typewriterEffect.scrollView = m_scrollView;
			prefab.SetEndDelegate(OnFinishedTypewriter);
			prefab.EXT_textLable.width = (int)panel.width;
			prefab.EXT_textLable.height = (int)panel.height;
			obj.transform.parent = transform;
			obj.transform.localPosition = Vector3.zero;
			obj.transform.localScale = Vector3.one;

			obj.AddComponent<IntIndex>();
		}
	}
}
