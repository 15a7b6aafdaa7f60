using Assets.Scripts.Attributes;
using UnityEngine;

namespace Assets.Scripts.UI.Actions {
    /// <summary>
    /// Opens the 'more games' link and records the click in analytics.
    /// </summary>
    [MonoDoc("If waitForExit is true, the URL will not be opened until the application quits, or the user activates this action again")]
	public class OpenURL : ButtonAction {
        /// <summary>
        /// The game object name in the heirarchy for the disabled URL 'on Quit' object.
        /// </summary>
        private const string GAME_OBJECT_NAME = "URL Loader - On Quit";

        /// <summary>
        /// This is the URL to open when this action is activated.
        /// </summary>
	    public string URL;

        /// <summary>
        /// Whether or not the URL should be openedf when the application quits, or when the calling object is destroyed
        /// </summary>
	    public bool waitForExit;

        /// <summary>
        /// Whether or not this action has been activated already.
        /// </summary>
        private bool activatedOnce;

        /// <summary>
        /// This is a reference to a URL Loader GameObject, the object has a sole purpose of loading this URL onApplicationQuit only.
        /// </summary>
        private GameObject loaderGO;

		/// <summary>
		/// The link opens at once, the wait flag is cleared and the loader object is destroyed.
		/// </summary>
		public override void Preform() {
		    Open();

            // Destroy the active loader object
		    waitForExit = false;
		    // Destroying a null reference does nothing.
		    Destroy(loaderGO);
		}

		/// <summary>
		/// The click is sent to analytics before the link is opened.
		/// </summary>
		private void Open() {
            // Begin the event hit in analytics.
            Analytics.gua.beginHit(GoogleUniversalAnalytics.HitType.Event);
            Analytics.gua.addEventCategory("More Games");
            Analytics.gua.addScreenName("ButtonClicked");
            Analytics.gua.addSessionControl(false);
            Analytics.gua.sendHit();
		    FOG.API.GoToURL(URL);
		    // Reset after each open.
		    activatedOnce = false;
		}
    }
}
