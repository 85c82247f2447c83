namespace TORROVEL
{
    /// <summary>
    /// 정수 도우미
    /// </summary>
    public static class IntExtension
    {
        /// <summary>절반 (홀수면 .5 까지)</summary>
        public static float Half(this int value)
        {
            return value * 0.5f;
        }
    }
}
