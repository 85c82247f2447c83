/*
 * Directing step that flies a GameObject along a sine arc between two points over moveTime
 * seconds, with both points shifted by m_revision on z. OnBegin places and activates the object
 * and starts the clock. Each update interpolates, lifts y by the arc and optionally turns the
 * object toward its motion. At the end it snaps to the end point, runs the end procedure and
 * reports End on every later call.
 */
using UnityEngine;
using Game.Directing;

namespace Game.Battle
{
    public class ObjectCurveMove : Directing.IElement
    {
        float m_theta = 180.0f;
		System.Action m_EndProc;

        GameObject m_shape;
        Vector3 m_startPosition = Vector3.zero;
        Vector3 m_endPosition = Vector3.zero;
        float m_endTime, m_startTime;
        float m_height;
        
        bool m_isLookAtRotation;
        bool m_isStartUpdate;

        Vector3 m_dir = Vector2.zero;
        /// <summary>
        /// Added to both endpoints, so the object travels one unit lower on z than the points it
        /// was given.
        /// </summary>
        Vector3 m_revision = new Vector3(0, 0, -1);
        Directing.IElement.E_Result m_result = Directing.IElement.E_Result.Progress;

        public ObjectCurveMove(GameObject shape, float moveTime, float height, Vector3 start, Vector3 end, System.Action endProc)
        {
            m_shape = shape;
            m_startPosition = start + m_revision;
            m_endPosition = end + m_revision;
            // Travel direction with y dropped and then normalized; it is the reference for the
            // facing angle.
            m_dir = m_endPosition - m_startPosition;
            m_dir.y = 0.0f;
            m_dir.Normalize();

            m_EndProc = endProc;
            m_endTime = moveTime;
            m_height = height;
        }

        public bool IsLookAtRotation
        {
            set { m_isLookAtRotation = value; }
            get { return m_isLookAtRotation; }
        }

        public override void OnCreate()
        { }
        public override void OnBegin()
        {
            m_startTime = Time.time;
            m_shape.transform.position = m_startPosition;
            m_shape.SetActive(true);
            m_isStartUpdate = true;
        }

        public override void OnEnd()
        { }

        public override Directing.IElement.E_Result OnUpdate()
        {
            if (m_result == Directing.IElement.E_Result.End)
            {
                return Directing.IElement.E_Result.End;
            }

            if (m_isStartUpdate == false)
            {
                return Directing.IElement.E_Result.Progress;
            }
            
            // For example, moveTime 1 with 0.25 seconds elapsed gives rate 0.25.
            float rate = (Time.time - m_startTime) / m_endTime;
            if (rate >= 1.0f)
            {
                m_result = Directing.IElement.E_Result.End;
                m_shape.transform.position = m_endPosition;
                m_isStartUpdate = false;

                if (m_EndProc != null)
                {
                    m_EndProc();
                }

                return m_result;
            }

            Vector3 newPosition = Vector3.Lerp(m_startPosition, m_endPosition, rate);
            // m_theta of 180 degrees spans half a sine wave: rate 0.5 gives a sine of 1 and the
            // full m_height lift, and rates 0 and 1 give none.
            float t = m_theta * Mathf.Deg2Rad * rate;
            newPosition.y += Mathf.Sin(t) * m_height;
            // The previous position uses the object's current x and y, with z fixed at -10.
            Vector3 beforePosition = new Vector3(m_shape.transform.position.x, m_shape.transform.position.y, -10.0f);
            if (m_isLookAtRotation == true)
            {
                LookAtRotate(newPosition, beforePosition);
            }

            m_shape.transform.position = newPosition;
            return m_result;
        }

        private void LookAtRotate(Vector3 position, Vector3 targetPosition)
        {
            float rotateRadian = LookAtAngle(position, targetPosition);

            m_shape.transform.rotation = Quaternion.Euler(0.0f, 0.0f, rotateRadian * Mathf.Rad2Deg);
        }

        /// <summary>
        /// Returns the angle in radians between m_dir and the step direction v, using acos of their
        /// dot product. It is negated when the cross product's z is below zero, so the object turns
        /// one way or the other about z.
        /// </summary>
        private float LookAtAngle(Vector3 lhs, Vector3 rhs)
        {
            Vector3 v = lhs - rhs;
            v.Normalize();

            float dot = Vector3.Dot(m_dir, v);
            float rotate = Mathf.Acos(dot);

            if (Vector3.Cross(m_dir, v).z < 0.0f)
            {
                rotate = -rotate;
            }

            return rotate;
        }
    }
}
