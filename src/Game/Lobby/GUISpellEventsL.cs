/*
 * Routes spell screen clicks: a spell item button reads GUISpellItemL from its parent object and
 * asks SpellL to refresh for its EXT_SpellType, while the tree button pushes SpellL.
 */
namespace Game.Lobby
{
    using UnityEngine;

    public class GUISpellEventsL : MonoBehaviour
    {
        public void OnClickSpell()
        {
            GUISpellItemL component = UIButton.current.transform.parent.GetComponent<GUISpellItemL>();
            SpellL l = IManager<LogicManager>.Instance.Get<SpellL>();
            l.UpdateInformation(component.EXT_SpellType);
        }

        public void OnClickSpellTree()
        {
            // 화면을 GUI 관리자에 한 번 등록하고(OnBegin), 로직이 계급으로 트리를 채운 뒤 보인다
            GUISpellL gui = IManager<GUIManager>.Instance.GetGUIElement<GUISpellL>();
            IManager<LogicManager>.Instance.PushGameLogic<SpellL>(true);
            gui.Show();
        }
    }
}
