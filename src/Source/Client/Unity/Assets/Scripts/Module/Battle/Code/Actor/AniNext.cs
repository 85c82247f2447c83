/*
 * Holds an animation control and an animation name so that Next can later play that name, for
 * example from a completion callback.
 */
namespace Game.Battle
{
    // 애니메이션이 끝난 뒤 다음 애니메이션(보통 idle)으로.
    public class AniNext
    {
        AnimationControl m_control;
        string m_name;

        public AniNext(AnimationControl control, string name)
        {
            m_control = control;
            m_name = name;
        }

        public void Next()
        {
            m_control.Play(m_name);
        }
    }
}
