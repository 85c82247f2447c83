namespace Game
{
    namespace Table
    {
        /// <summary>
        /// 키 두 개로 찾는 테이블. 첫 키는 위 32비트, 둘째 키는 아래 32비트.
        /// </summary>
        public class TwoKey : IKeyGenerator
        {
            public override long Generate(params int[] keys)
            {
                if (keys == null || keys.Length == 0)
                {
                    return 0;
                }

                long first = keys[0];
                // The cast to uint stops a negative second key from sign-extending over the first
                // key. For example, (1, -1) gives 0x1_FFFFFFFF.
                long second = (keys.Length > 1) ? (uint)keys[1] : 0;
                return (first << 32) | second;
            }
        }
    }
}
