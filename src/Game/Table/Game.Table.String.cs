namespace Game
{
    namespace Table
    {
        /// <summary>
        /// 문자열 테이블의 한 줄 (GameText 가 읽는다).
        /// </summary>
        public class String : ITableItem
        {
            public int Index;
            public string Text = string.Empty;

            /// <summary>
            /// Keyed by Index alone. Subclasses such as NationString supply the parser.
            /// </summary>
            public override long GetKey(IKeyGenerator generator)
            {
                return generator.Generate(this.Index);
            }
        }
    }
}
