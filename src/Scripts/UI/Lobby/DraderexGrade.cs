using UnityEngine;

namespace Game.Lobby
{
    /// <summary>
    /// 드라덱스 등급 별 표시 : 별들을 가운데 맞춤으로 늘어놓는다.
    /// </summary>
    public static class DraderexGrade
    {
        /// <summary>
        /// 별 grade 개를 space 간격으로 가운데 맞춤 할 때 첫 별의 x 위치
        /// </summary>
        public static float GetGradeStarStartPositionX(float space, int grade)
        {
            if (grade <= 1)
            {
                return 0.0f;
            }
            return -(space * (grade - 1)) * 0.5f;
        }

        /// <summary>
        /// 별의 x 위치만 바꾼다.
        /// </summary>
        public static void SetGradeStarPositionX(GameObject star, float x)
        {
            if (star == null)
            {
                return;
            }
            Vector3 position = star.transform.localPosition;
            position.x = x;
            star.transform.localPosition = position;
        }
    }
}
