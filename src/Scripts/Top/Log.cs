using UnityEngine;

namespace Game
{
    /// <summary>
    /// 개발용 기록. 콘솔에 남긴다.
    /// </summary>
    public class Log
    {
        public static void Write(string message)
        {
            Debug.Log(message);
        }
    }
}
