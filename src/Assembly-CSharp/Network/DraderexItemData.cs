namespace Game.Network.Process
{
    /// <summary>
    /// 서버가 보낸 드라덱스의 성장 정보 : DraderexItem.Generate 가 읽는다
    /// </summary>
    public class DraderexItemData : ItemData
    {
        public int Exp { get; set; }
        public int PowerUp { get; set; }                    // 강화 단계
        public float StrengthenExp { get; set; }            // 강화 누적 비율
        public E_DraderexGrade MaxGrade { get; set; }
        public int LeaderSkillLevel { get; set; }
        public int Skill1Level { get; set; }
        public int Skill2Level { get; set; }
        public int LovePoint { get; set; }
    }
}
