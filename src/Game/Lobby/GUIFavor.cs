/*
 * Shows a unit's stats split into base values and favor bonuses. Refresh writes both label sets
 * from one DraderexItem. PlusFavorValue later rewrites only the bonus labels with pending
 * increments added. Show, Hide and OnBegin toggle the EXT_UIFavor panel, which starts hidden.
 */
namespace Game.Lobby
{
    using Game.SceneUtility;
    using Game.GUI;
    using Game.Table;
    using Game.User;
    using UnityEngine;

    public class GUIFavor : GameGUIIElement
    {
        public GameObject EXT_UIFavor;

        public UILabel EXT_HP;
        public UILabel EXT_Attack;
        public UILabel EXT_Defence;

        public UILabel EXT_PlusHP;
        public UILabel EXT_PlusAttack;
        public UILabel EXT_PlusDefence;

        public override void Show()
        {
            gameObject.transform.localPosition = Vector3.zero;
                EXT_UIFavor.gameObject.SetActive(true);
        }

        public override void Hide()
        {
            EXT_UIFavor.gameObject.SetActive(false);
        }

        public override void OnBegin()
        {
            EXT_UIFavor.SetActive(false);
        }

        public override void OnUpdate()
        {
        }

        public void Refresh(DraderexItem digiItem)
        {
            // HP, Attack and Defense hold totals that include favor, so the base label is the
            // difference: HP 120 with FavorHp 20 shows 100 here and 20 in the bonus label.
            EXT_HP.text         = (digiItem.HP - digiItem.FavorHp).ToString();
            EXT_Attack.text     = (digiItem.Attack - digiItem.FavorAttack).ToString();
            EXT_Defence.text    = (digiItem.Defense - digiItem.FavorDefence).ToString();

            EXT_PlusHP.text     = digiItem.FavorHp.ToString();
            EXT_PlusAttack.text = digiItem.FavorAttack.ToString();
            EXT_PlusDefence.text= digiItem.FavorDefence.ToString();
        }

        //view plus
        public void PlusFavorValue( DraderexItem draderex, int nHp, int nAttack, int nDefene )
        {
            if (draderex == null)
                return;

            // Base labels stay as Refresh left them. With FavorAttack 20 and nAttack 5, the bonus
            // label shows 25, and a null item leaves every label unchanged.
            EXT_PlusHP.text     = (draderex.FavorHp + nHp).ToString();
            EXT_PlusAttack.text = (draderex.FavorAttack + nAttack).ToString();
            EXT_PlusDefence.text= (draderex.FavorDefence + nDefene).ToString();
        }

        public override void OnEnd()
        {
        }

        public void Clear()
        {
        }
    }
}
