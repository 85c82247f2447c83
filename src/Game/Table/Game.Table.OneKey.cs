namespace Game
{
    namespace Table
    {
        /// <summary>
        /// 키 하나 (첫 열) 로 찾는 테이블.
        /// </summary>
        public class OneKey : IKeyGenerator
        {
            /// <summary>
            /// Only the first key counts, extra keys are ignored, and no keys gives 0.
            /// </summary>
            public override long Generate(params int[] keys)
            {
                if (keys == null || keys.Length == 0)
                {
                    return 0;
                }
                return keys[0];
            }
        }
    }
}
