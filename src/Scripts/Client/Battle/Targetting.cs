/*
 * Declares a battle logic element whose begin, update and end hooks all do nothing.
 */
namespace Game.Battle
{
	/// <summary>
	/// 유닛 타겟팅 전담
	/// </summary>
    public class Targetting : GameLogicIElement
    {
        public override void OnBegin()
        {

        }
        public override void OnUpdate()
        {

        }
        public override void OnEnd()
        {
        }
    }
}
