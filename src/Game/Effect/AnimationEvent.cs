/*
 * Component that receives a pooled Spine animation's state callbacks and passes them on.
 * AnimationPool wires the End, Complete and Event callbacks to it, and the effect Manager sets the
 * delegates and Identity for each play. When a track ends, the end callback fires first, then the
 * event delegate for the bound identity. All bindings are then cleared so a reused object never
 * calls an earlier play's handlers. Non-looping animations clear their tracks on completion, which
 * in Spine raises the track's End.
 */
using UnityEngine;
using Game.Battle;

namespace Game.Effect
{
	using Game.Table;
	using Spine;
	
	public class AnimationEvent : MonoBehaviour
	{
		private const string CAMERA_POINT_BONE = "cp";
		private System.Action<Identity, GameObject> m_eventDelegate;
		private System.Action<GameObject>			m_endDelegate;
		private System.Action<Identity, Event>		m_triggerDelegate;
		private Identity							m_entity;

		public System.Action<Identity, GameObject> Delegate
		{
			set { m_eventDelegate = value; }
		}

		public System.Action<GameObject> EndDelegate
		{
			set { m_endDelegate = value; }
		}

		public System.Action<Identity, Event> TriggerDelegate
		{
			set {m_triggerDelegate = value;}
		}

		public Identity Identity
		{
			get { return m_entity; }
			set { m_entity = value; }
		}

		public void EndAnimation(AnimationState state, int trackIndex)
		{
			if(m_endDelegate != null)
				m_endDelegate(gameObject);

			if(m_entity != null)
				m_eventDelegate(m_entity, this.gameObject);

			unBind();
		}

		public void CompleteAnimation(AnimationState state, int trackIndex, int loopCount)
		{
			if(!state.GetCurrent(trackIndex).Loop)
				state.ClearTracks();
		}

		public void EventAnimation(AnimationState state, int trackIndex, Event e)
		{
			// Every Spine event goes through the shared trigger handler first, with
			// TargetPointEvent as its callback, and then to the trigger delegate for this play.
			CommonTextKeyEvent.OnCommonTrigger(e.Data.Name, e.Int, e.Float, e.String, TargetPointEvent);

			if(m_triggerDelegate != null)
				m_triggerDelegate(m_entity, e);
		}

		private void TargetPointEvent(string name, int intVal, float floatVal, string stringVal)
		{
			// A "cm" event adds a camera move toward the "cp" bone, passing the event's float
			// value to Add. If no identity is bound or the bone is missing, nothing happens.
			if("cm" == name)
			{
				Vector3 targetPoint;
				if(!getBonePoint(CAMERA_POINT_BONE, out targetPoint))
					return;

				CameraMoveEvent e = GameCamera.Instance.Add<CameraMoveEvent>(floatVal, false);
				e.Target = targetPoint;
			}
		}

		private bool getBonePoint(string name, out Vector3 value)
		{
			if(m_entity == null)
			{
				value = Vector3.zero;

				return false;
			}

			Bone bone = m_entity.Animation.skeleton.FindBone(name);
			if(bone == null)
			{
				value = Vector3.zero;

				return false;
			}
			// The bone's x and y are turned into world space through the animation object's
			// transform. The z is then replaced with that object's own z, so the target lies in
			// its plane.
			Vector3 position = m_entity.Animation.gameObject.transform.TransformPoint(new Vector3(bone.x, bone.y, 1));
			position.z = m_entity.Animation.gameObject.transform.position.z;

			value = position;

			return true;
		}
		
		private void unBind()
		{
			m_eventDelegate		= null;
			m_entity			= null;
			m_endDelegate		= null;
			m_triggerDelegate	= null;
		}
	}
}
