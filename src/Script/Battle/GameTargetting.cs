/*
 * Lets the player pick an enemy target with the mouse. On a left-button release, Update converts
 * the cursor to a world point and raycasts there. It walks from the hit collider to its parent's
 * ActorShape and toggles the handler's TargetActor for enemies only. Init must supply the handler
 * before a click reaches an enemy, because Update reads it directly.
 */
using UnityEngine;

namespace Game.Battle
{
	public class GameTargetting : MonoBehaviour
	{
		public Camera EXT_GameCamera;

		private Handler m_handler;

		public void Init(Handler handler)
		{
			this.m_handler = handler;
		}

		public void Show()
		{
		}

		public void Hide()
		{
		}

		public void ClearTarget()
		{
			if (null == this.m_handler)
			{
				return;
			}
			this.m_handler.TargetActor = null;
		}

		public Actor GetTargetActor()
		{
			if (null == this.m_handler)
			{
				return null;
			}
			return this.m_handler.TargetActor;
		}

		public void Update()
		{
			if (!Input.GetMouseButtonUp(0))
			{
				return;
			}
			Vector2 mousePosition = this.EXT_GameCamera.ScreenToWorldPoint(Input.mousePosition);
			// A zero direction makes the 2D raycast test only the clicked point.
			Ray2D ray = new Ray2D(mousePosition, Vector2.zero);
			RaycastHit2D raycastHit2D = Physics2D.Raycast(ray.origin, ray.direction);
			// The ActorShape sits on the collider's parent, so hits with no parent are ignored.
			if (null == raycastHit2D.collider || null == raycastHit2D.transform || null == raycastHit2D.transform.parent)
			{
				return;
			}
			ActorShape component = raycastHit2D.transform.parent.GetComponent<ActorShape>();
			if (null == component)
			{
				return;
			}
			if (component.Parent.ActorType != E_ActorType.ENEMY)
			{
				return;
			}
			// Clicking the current target again deselects it instead of reselecting it.
			if (this.m_handler.TargetActor == component.Parent)
			{
				this.m_handler.TargetActor = null;
				return;
			}
			this.m_handler.TargetActor = component.Parent;
		}
	}
}
