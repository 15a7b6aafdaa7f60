using UnityEngine;
using MELRATEC;
using Assets.Scripts.Ads;
using Assets.Scripts.Application.Event;
using Assets.Scripts.Player;

namespace Assets.Scripts.Ads
{
    /// <summary>
    /// Shows the death menu on PlayerDied and hides it again on PlayerRevived.
    /// </summary>
    public class InterstitialOnDeath : MonoBehaviour, IEventListener, EventListener<PlayerDied>, EventListener<PlayerRevived>
    {
        public GameObject act;
        public GameObject act2;
        public GameObject act3;
        public GameObject act4;
        public GameObject act5;
        public GameObject act6;
        public GameObject act7;
        public string android = "ca-app-pub-0000000000000000/0000000000";
        public string ios = "ca-app-pub-0000000000000000/0000000000";
        public int deathsBeforeAd = 2;
        /// <summary>
        /// Static, so the count is shared by all instances and survives scene reloads.
        /// </summary>
        private static int deathCount = 0;

        // Use this for initialization
        void Start()
        {
            EventManager.RegisterListener<PlayerDied>(this);
            EventManager.RegisterListener<PlayerRevived>(this);
        }

        private string SelectID()
        {
            // Every platform gets this fixed value; the android and ios fields are not read.
            string adID = "unexpected_platform";
            return adID;
        }

        // Called when the player dies.
        public void HandleEvent(PlayerDied evt)
        {
            //Populate radial menu when death menu appears
            act.SetActive(true);
            act2.SetActive(true);
            act3.SetActive(true);
            // act4 always takes the opposite state of the other six, and the revive handler swaps
            // them back.
            act4.SetActive(false);
            act5.SetActive(true);
            act6.SetActive(true);
            act7.SetActive(true);
            // increase the death count and reset it once the limit is reached
            deathCount++;
            // With deathsBeforeAd = 2 the count runs 1, 0, 1, 0; a value of 1 or less resets it on
            // every death.
            if (deathCount >= deathsBeforeAd)
            {
                deathCount = 0;
            }
        }
        
        public void HandleEvent(PlayerRevived evt)
        {
            act.SetActive(false);
            act2.SetActive(false);
            act3.SetActive(false);
            act4.SetActive(true);
            act5.SetActive(false);
            act6.SetActive(false);
            act7.SetActive(false);
        }

        void ShowAd()
        {
        }
    }

}
