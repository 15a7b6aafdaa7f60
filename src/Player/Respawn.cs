using Assets.Scripts.Application.Event;
using Assets.Scripts.Player;
using Assets.Scripts.Utilities.Extensions;
using UnityEngine;

namespace Assets.Scripts.Player {
    /// <summary>
    ///     This script handles the respawn process for the player.
    /// </summary>
	public class Respawn : MonoBehaviour
	{

        /// <summary>
        ///     This tag is checked against when the player dies, to tell some entity that it is the player game object.
        /// </summary>
		public string playerTag = "Player";

        /// <summary>
        ///     This is the respawn message to display.
        /// </summary>
		public string message = "You died! Tap here to respawn!";

        /// <summary>
        ///     This is the messages GUIStyle.
        /// </summary>
		public GUIStyle textStyle;

        /// <summary>
        ///     This is the 'transparent' style of the Respawn text.
        /// </summary>
		private GUIStyle blankStyle;

        /// <summary>
        ///     A reference to the respawn prefab.
        /// </summary>
		public GameObject g;

        /// <summary>
        /// This is to reference the music object. So that the music component can be altered
        /// </summary>
        public AudioSource music;

        /// <summary>
        /// This is the audio which plays when the player dies
        /// </summary>
        public AudioClip clip;

        /// <summary>
        ///     The respawn rectangle on the GUI.
        /// </summary>
        private Rect rect;

        /// <summary>
        ///     This is a reference to the ad background (this is the advert panel)
        /// </summary>
        public Texture adBack;

        /// <summary>
        ///     This is the default advertisement texture.
        /// </summary>
        private Texture defaultAd;

        /// <summary>
        ///     This is a value denoting whether or not the player is dead.
        /// </summary>
		private bool dead;

        /// <summary>
        ///     This value tells if an ad has already been shown.
        /// </summary>
        private bool adShown;


		/// <summary>
		/// The rectangle is sized once from the style and the message, so a later resolution change
		/// leaves it where it was.
		/// </summary>
		void Start() {
			Vector2 size = textStyle.CalcSize(new GUIContent(message));
			// Centred horizontally, e.g. a width of 800 and a text width of 200 gives x = 300.
			float x = Screen.width / 2f - size.x / 2;
			float y = Screen.height-120;
			this.rect = new Rect(x, y, size.x, size.y - 20);

            // Get the music audio source to alter.
            if (music == null) {
                // Without an assigned source, a scene object named "Music" must exist or this line
                // throws.
                music = GameObject.Find("Music").GetComponent<AudioSource>();
            }

            // Load the advert texture.
            defaultAd = Resources.Load("advert") as Texture;
		}


		void OnTriggerEnter2D(Collider2D collide) {
			// Any other collider entering the trigger is ignored.
			if (!collide.gameObject.tag.Equals(playerTag))
				return;

		    // Update the highscore.
		    if ( basic.Constants.currentScore > basic.Constants.highScore ) {
                basic.Constants.highScore = basic.Constants.currentScore;
                // The high score is saved before the death event, so listeners already see the
                // stored value.
                PlayerPrefs.SetInt("score", basic.Constants.currentScore);
		    }

		    // Trigger the PlayerDied event.
		    EventManager.Trigger(new PlayerDied());

            // Play the background music as a sound clip. No music should be playing at this time.
		    music.Stop();
		    // Reusing the music source guarantees the death sound replaces the background track
		    // instead of mixing with it.
		    music.clip = clip;
		    music.loop = false;
		    // Starts the death clip on the music source once it has stopped.
		    music.Play();

            // Freeze all transforms
            Time.timeScale = 0;

            // Everything stops and the player gets a chance to revive themselves.
			dead = true;
		}

		void OnGUI ()
		{
        // Nothing is drawn until a player death sets the flag.
        if ( !dead ) {
            return;
        }

        // A valid ad can be shown.
        basic.Constants.showAd = true;

        // Set once per death screen; the flag is never read in this class.
        if ( !adShown ) {
            adShown = true;
        }

            // Build the boarderline for the advert
            GUI.Box(rect.Expand(2f), string.Empty, textStyle);

			GUI.Label (this.rect, message, textStyle);

			// Input is read from the GUI event because the rest of the game is frozen by a zero
			// time scale.
			Event current = Event.current;

			if ( current.type == EventType.MouseDown ) {
				// The hit area is the expanded box, so a tap on its border also counts.
				if (rect.Expand(2f).Contains(current.mousePosition)) {
                EventManager.Trigger(new PlayerRevived());

			    // The time scale must be restored before reloading, since a zero scale would carry
			    // over into the new scene.
			    Time.timeScale = 1;
			    dead = false;
                basic.Constants.showAd = false;
			    // Reloading the current scene resets the level; the saved high score survives
			    // through PlayerPrefs.
			    UnityEngine.Application.LoadLevel(UnityEngine.Application.loadedLevel);
				}
			}
		}
	}
}
