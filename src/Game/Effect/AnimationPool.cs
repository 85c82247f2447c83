/*
 * Pool of game objects for one Spine skeleton asset. Request hands out a queued object. When the
 * queue is empty, it first builds one with an AnimationEvent and a SkeletonAnimation, wiring the
 * animation state's End, Complete and Event to that component. Return puts an object back.
 * DestroyAllObjects destroys only the objects currently queued, so objects handed out and not
 * returned stay alive.
 */
using System.Collections.Generic;
using TORROVEL;
using UnityEngine;

namespace Game.Effect
{
	public class AnimationPool
	{
		private SkeletonDataAsset		m_asset;
		private Queue<GameObject>		m_pool = new Queue<GameObject>();

		public AnimationPool(SkeletonDataAsset asset)
		{
			m_asset = asset;
		}

		public SkeletonDataAsset SkeletonDataAsset
		{
			get { return m_asset; }
		}
		
		public GameObject Request()
		{
			if(m_pool.Count <= 0)
			{
				GameObject animation = newAnimation();
				m_pool.Enqueue(animation);
				// The recursive call always finds the object just queued, so it dequeues and
				// returns that one.
				return Request();
			}
			
			return m_pool.Dequeue();
		}
		
		public void Return(GameObject animation)
		{
			m_pool.Enqueue(animation);
		}
		
		public void DestroyAllObjects()
		{
			foreach(GameObject animation in m_pool)
			{
				Object.Destroy(animation);
			}
			
			m_pool.Clear();
		}

		private GameObject newAnimation()
		{
			GameObject go = new GameObject(m_asset.name);

			AnimationEvent evt = go.AddComponent<AnimationEvent>();
			
			SkeletonAnimation SA = go.AddComponent<SkeletonAnimation>();
			SA.skeletonDataAsset = m_asset;
			SA.Reset();
			
			SA.state.End		+= new Spine.AnimationState.StartEndDelegate(evt.EndAnimation);
			SA.state.Complete	+= new Spine.AnimationState.CompleteDelegate(evt.CompleteAnimation);
			SA.state.Event		+= new Spine.AnimationState.EventDelegate(evt.EventAnimation);
			
			return go;
		}
	}
}
