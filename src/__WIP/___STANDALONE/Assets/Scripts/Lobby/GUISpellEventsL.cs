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
    }
}
