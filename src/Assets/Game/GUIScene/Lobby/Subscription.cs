/*
 * Toggles a subscription display between a subscribe button and a date label: SetSubscription
 * hides the button and shows the given text, and Cliear brings the button back.
 */
using UnityEngine;

namespace Game.Lobby
{
    public class Subscription : MonoBehaviour
    {
        public GameObject EXT_SubscriptionButton;
        public UILabel EXT_SubscriptionDate;

        public void SetSubscription(string day)
        {
            EXT_SubscriptionButton.SetActive(false);
            EXT_SubscriptionDate.gameObject.SetActive(true);
            EXT_SubscriptionDate.text = day;
        }

        public void Cliear()
        {
            EXT_SubscriptionButton.SetActive(true);
            EXT_SubscriptionDate.gameObject.SetActive(false);
        }
    }
}
