/*
 * Moves a GameObject from a start point to an end point over a fixed time, along an arc, and can
 * turn it to face its direction of travel. The constructor only stores settings. Start stamps the
 * start time, places and activates the object, and enables updating. Update must then run each
 * frame and returns true while the move is in progress. At the end it snaps to the end point,
 * stops, and calls the optional callback once; End stops early without the callback.
 */
using System;
using UnityEngine;


namespace TORROVEL
{
	public class MoveObject
	{

		System.Action m_endProc = null;

		Vector2 m_startPosition = Vector2.zero;
		Vector2 m_endPosition   = Vector2.zero;

		GameObject m_gameObject;

		float m_endTime;
		float m_startTime;
		float m_height;
		/// <summary>
		/// The sine arc spans 0 to 180 degrees over the move, so the lift is zero at both ends and
		/// equals the full height at the midpoint.
		/// </summary>
		float m_theta = 180;

		Vector2 m_dir     = Vector2.zero;

		bool m_isLookAtRotation;
		bool m_isStartUpdate;

		/// <summary>
		/// コンストラクタです
		/// </summary>
		/// <param name="shape">Shape.</param>
		/// <param name="moveTime">Move time.</param>
		/// <param name="height">Height.</param>
		/// <param name="start">Start.</param>
		/// <param name="end">End.</param>
		/// <param name="dir">Dir.</param>
		/// <param name="isLookAt">If set to <c>true</c> is look at.</param>
		/// <param name="endProc">End proc.</param>
		public MoveObject( GameObject shape, float moveTime, float height, Vector2 start, Vector2 end, float dir = 1.0f, bool isLookAt = false, Action endProc = null)
		{
			m_gameObject = shape;

			m_gameObject.transform.Rotate(new Vector3(0, 0, 1), 0);
			
			m_startPosition = start;
			m_endPosition = end;
			m_endProc = endProc;
			m_endTime = moveTime;
			m_height = height;
			
			// This is the reference facing along the x axis. A negative dir measures rotation from
			// the negative x axis.
			m_dir = new Vector2(dir, 0);
			
			m_isLookAtRotation = isLookAt;
			float endlength = Vector2.Distance(end,m_startPosition);

		}

		/// <summary>
		/// スタートです
		/// </summary>
		public void Start(){
			m_startTime = Time.time; m_gameObject.transform.position = m_startPosition;
			m_gameObject.SetActive(true);
			m_isStartUpdate = true;
		}

		/// <summary>
		/// 終了です
		/// </summary>
		public void End(){
			m_isStartUpdate = false;
		}

		/// <summary>
		/// アップデートです
		/// </summary>
		public bool Update()
		{


			if (m_isStartUpdate == false){return m_isStartUpdate;}

						
			// This is normalised progress. For example, with moveTime 2 and 1 second elapsed, time
			// is 0.5.
			float time = (Time.time - m_startTime) / m_endTime;
			if(time >= 1.0f)
			{
				m_gameObject.transform.position = m_endPosition;
				m_isStartUpdate = false;
				
				if(m_endProc != null){
					m_endProc();
				}
				return m_isStartUpdate;
			}
			
			Vector2 p = Vector2.Lerp(m_startPosition, m_endPosition, time);
			// At time 0.5, rad is pi/2 and sin is 1, so the point is raised by the full height
			// above the straight line.
			float rad = m_theta * Mathf.Deg2Rad * time;
			p.y += Mathf.Sin(rad) * m_height;
			
			// This is the previous frame's position, read before it is overwritten, so the facing
			// follows the step just taken.
			Vector2 after = new Vector2(m_gameObject.transform.position.x, m_gameObject.transform.position.y);

			if(m_isLookAtRotation){
			    LookAtRotate( p , after );
			}
			m_gameObject.transform.position = p;

			return m_isStartUpdate;
		}

		/// <summary>
		/// 視線の方向回転します。
		/// </summary>
		/// <param name="position">Position.(目的地)</param>
		/// <param name="targetPosition">Target position.(現在の位置)</param>
		private void LookAtRotate( Vector2 position,Vector2 targetPosition){
			float look = LookAtAngle(position, targetPosition);
			m_gameObject.transform.rotation = Quaternion.Euler(0, 0, look * Mathf.Rad2Deg);

			//相手の方向に向かせる例
			Vector2 tempv = Quaternion.AngleAxis(look * Mathf.Rad2Deg, Vector3.forward) * m_dir;
		}

		/// <summary>
		/// dirを中心に相手と自分の位置を元に、相手の角度を返します。
		/// </summary>
		/// <returns>The angle.</returns>
		/// <param name="lhs">The left hand side.</param>
		/// <param name="rhs">Rhs.</param>
		private float LookAtAngle(Vector2 lhs, Vector2 rhs) {
			
			Vector2 to = (lhs - rhs);
			to.Normalize();
			
			float cos = Vector2.Dot(m_dir, to);
			// Acos alone gives 0 to pi. The sign of the cross product's z restores the turn
			// direction, which yields a signed angle in radians from m_dir to the travel
			// direction.
			float angle = Mathf.Acos(cos);
			if(Vector3.Cross(m_dir, to).z < 0) angle = -angle;
			
			return angle;
		}


	}


}
