/*
 * Directing step that moves an actor along a sine arc from start to end over endTime seconds,
 * starting the clock in OnBegin. Each update interpolates linearly and adds a height offset. When
 * IsLookAtRotation is set, it also turns the actor toward its direction of travel. At the end it
 * snaps to the end position, restores the rotation saved in the constructor, runs the end
 * procedure and reports End from then on.
 */
using UnityEngine;
using Game;
using Game.Battle;
using Game.Directing;
using Game.Renderer;
using Game.Effect;


namespace Game.Battle
{
    public class CombatStampMove : Directing.IElement
    {
        /// <summary>
        /// Half a turn of the sine curve, so the arc rises and then returns to zero offset.
        /// </summary>
        const float Theta = 180.0f;

        float m_EndTime;
        float m_StartTime;
        float m_Height;

        bool m_isLookAtRotation;

        Actor m_actor;
		System.Action m_EndProc;

        Vector2 m_startPosition = Vector2.zero;
        Vector2 m_endPosition = Vector2.zero;
        Vector2 m_Dir = Vector2.right;
        Quaternion m_BaseRot = Quaternion.identity;
        Game.Directing.IElement.E_Result m_result = Game.Directing.IElement.E_Result.Progress;

        public CombatStampMove(Actor shape, float endTime, float height, Vector2 start, Vector2 end, System.Action endProc)
        {
            m_startPosition = start;
            m_endPosition = end;

            m_actor = shape;
            m_EndProc = endProc;

            // Saved so the actor can be put back to this rotation when the move ends.
            m_BaseRot = m_actor.View.Current.transform.rotation;
            m_actor.View.Current.transform.Rotate(new Vector3(0.0f, 0.0f, 1.0f), 0.0f);
            m_EndTime = endTime;
            m_Height = height;
        }

        public bool IsLookAtRotation
        {
            get { return m_isLookAtRotation; }
            set { m_isLookAtRotation = value; }
        }

        /// <summary>
        /// Reference direction for the sign of the facing angle; it defaults to right.
        /// </summary>
        public Vector2 Direction
        {
            get { return m_Dir; }
            set { m_Dir = value; }
        }

        public override void OnCreate() { }

        public override void OnBegin()
        {
            StartCurveMove();
        }

        public override void OnEnd()
        { }

        public override Game.Directing.IElement.E_Result OnUpdate()
        {
            if (m_result == Game.Directing.IElement.E_Result.End)
            {
                return Game.Directing.IElement.E_Result.End;
            }

            // Elapsed seconds divided by endTime; a value of 1 or more means the move is done.
            float rate = (Time.time - m_StartTime) / m_EndTime;
            if (rate >= 1.0f)
            {
                m_actor.View.Current.transform.position = m_endPosition;
                m_actor.View.Current.transform.rotation = m_BaseRot;
                m_result = Game.Directing.IElement.E_Result.End;

                if (m_EndProc != null)
                {
                    m_EndProc();
                }
                return m_result;
            }

            Vector2 newPosition = Vector2.Lerp(m_startPosition, m_endPosition, rate);
            // For example, rate 0.5 gives t of 90 degrees in radians and a sine of 1, so the arc
            // peaks at m_Height above the straight line. At rates 0 and 1 the offset is 0.
            float t = Theta * Mathf.Deg2Rad * rate;
            newPosition.y += Mathf.Sin(t) * m_Height;
            // The position from before this update, read before the new one is written, so their
            // difference is the travel direction.
            Vector2 beforePosition = new Vector2(m_actor.View.Current.transform.position.x, 
                m_actor.View.Current.transform.position.y);
            if (m_isLookAtRotation == true)
            {
                LookAtRotate(newPosition, beforePosition);
            }
            
            m_actor.View.Current.Position = newPosition;
            return m_result;
        }

        //타겟까지의 각도계산
        private void LookAtRotate(Vector2 position, Vector2 targetPosition)
        {
            float rotateRadian = LookAtAngle(position, targetPosition);

            m_actor.View.Current.transform.rotation = Quaternion.Euler(0.0f, 0.0f, rotateRadian * Mathf.Rad2Deg);
        }

		//현재의 각도 구하기
		private float LookAtAngle(Vector2 lhs, Vector2 rhs)
		{
            // v runs from the previous position to the new one. The acos of its dot product with
            // up gives the unsigned angle from up in radians, from 0 to pi.
            Vector2 v = lhs - rhs;
			v.Normalize();

			float dot = Vector2.Dot(new Vector2(0.0f, 1.0f), v);
			float rotate = Mathf.Acos(dot);

			// The sign comes from the z of the cross product with m_Dir. With m_Dir right and v at
			// (0.707, 0.707), z is 0.707, so the angle stays at +45 degrees.
			if (Vector3.Cross(m_Dir, v).z < 0.0f)
			{
				rotate = -rotate;
			}

			return rotate;
		} 

        private void StartCurveMove()
        {
            m_StartTime = Time.time;
        }
    }
}
