using Assets.Scripts.Utilities.Extensions;
using Assets.Scripts.Utilities.Pool;
using UnityEngine;

namespace Assets.Scripts.Score {
    /// <summary>
    ///     This class displayes a guiobject which 'pops up' and then fades into the distance.
    /// </summary>
	public class ScorePopup : MonoBehaviour, Poolable
	{
        /// <summary>
        ///     This is the animation curve that describe how the Y height of the popup changes upon creation.
        /// </summary>
        public AnimationCurve heightCurve;

        /// <summary>
        ///     This is the animation curve that describe how the alpha value of the popup changes upon 'fade out'.
        /// </summary>
        public AnimationCurve alphaCurve;

        /// <summary>
        ///     Built in unity GUI style, this is how the message will be drawn on the screen.
        /// </summary>
	    public GUIStyle style;

        /// <summary>
        ///     This value represents whether or not a background will be drawn behind the popup.
        /// </summary>
	    public bool background;

        /// <summary>
        ///     This is the colour of the background. This can be used with a colour gradient in the final release of a game.
        /// </summary>
	    public Color backgroundColor;

        /// <summary>
        ///     This value represents the ammount to scale the background by, so that the background is a 'frame' for the message on the screen.
        /// </summary>
	    public float backgroundMultiplier = 1.3f;

        /// <summary>
        ///     The current message to display.
        /// </summary>
	    private string currentMessage;

        /// <summary>
        ///     Denotes the running state of the popup to display text.
        /// </summary>
        private bool running;

        /// <summary>
        ///     This is the time of the animation, that is, the animation through the curve.
        /// </summary>
        private float time;

        /// <summary>
        ///     This is the maximum time on the animation curve.
        /// </summary>
        private float maxTime;

        /// <summary>
        ///     The rectangle that the popup will be drewn within.
        /// </summary>
        private Rect rect;
        /// <summary>
        ///     The height value of the popup.
        /// </summary>
        private float originalHeight;

        /// <summary>
        ///     The colour alpha.
        /// </summary>
        private float alpha;

	    /// <summary>
	    /// The animation lasts as long as the longer of the two curves.
	    /// </summary>
	    void Start () {
	        var heightMax = heightCurve[heightCurve.length - 1].time;
	        var alphaMax = alphaCurve[alphaCurve.length - 1].time;

            // The maximum time value is what to represent the time as the last frame.
            maxTime = Mathf.Max(heightMax, alphaMax);
	    }


        /// <summary>
        ///     This function is meant to allow the score multiplier to 'popup' when a new score is gained.
        /// </summary>
        /// <param name="message">New message to display.</param>
        /// <param name="position">The position on the screen to display the message.</param>
	    public void Popup(string message, Vector2 position) {
            // Transform the position into world space.
	        position.x *= Screen.width;
	        // The position is given as a screen fraction, e.g. 0.5 on 1280 gives 640 before
	        // centring.
	        position.y *= Screen.height;

            // Work out the size of the label and use it to offset the position left.
            var size = style.CalcSize(new GUIContent(message));
            // Half the label width is subtracted so the text is centred on the given point.
            position.x -= size.x/2;

	        // Restarting resets the animation, so a new popup cuts off the old one.
	        time = 0;
	        running = true;
            rect = new Rect(position.x, position.y, size.x, size.y);
	        currentMessage = message;
            // The curve offset is added to this fixed base, so it does not build up from frame to
            // frame.
            originalHeight = position.y;
	    }

        void Update() {
            // Check if active to execute the following..
            if ( !running ) {
                return;
            }

            // Both curves are sampled before the time advances, so the first frame uses time zero.
            alpha = alphaCurve.Evaluate(time);
            rect.y = originalHeight + heightCurve.Evaluate(time);

            // Scaled time is used, so the popup freezes while the game is paused.
            time += Time.deltaTime;

            // Check for inactivity recycling.
            if ( time > maxTime ) {
                // Return to inactive state
                running = false;
            }
        }

        void OnGUI() {
            // Check if active to execute the following..
            if (!running) {
                return;
            }

            // Alter the current colour to reflect the alpha.
            var color = style.normal.textColor;
            color.a = alpha;
            // This changes the shared style, so the lowered alpha stays on it after the popup
            // ends.
            style.normal.textColor = color;
            
            // Check if we need to draw a background.
            if ( background ) {
                // The background alpha follows the text alpha.
                backgroundColor.a = alpha;
                var previous = GUI.color;
                GUI.color = backgroundColor;

                // The frame is the label rect scaled by the multiplier.
                GUI.Box(rect.Expand(backgroundMultiplier), string.Empty, style);
                GUI.color = previous;
            }

            // Display it on the screen.
            GUI.Label(rect, currentMessage, style);
        }

        /// <summary>
        /// The pool only needs the running flag cleared; the object stays enabled.
        /// </summary>
        public void Deactivate() {
            // Disable this element by denoting that it should be disabled during the next lifecycle.
            running = false;
        }

        /// <summary>
        /// Popup starts the animation, so activation needs no work here.
        /// </summary>
        public void Activate() {
            // Do nothing.
        }

        /// <summary>
        /// A popup counts as active only while it is animating.
        /// </summary>
        public bool IsActive() {
            // Return whether it is running or not.
            return running;
        }

        /// <summary>
        /// Gives the pool the transform of this popup.
        /// </summary>
        public Transform GetTransform() {
            // Return the transform.
            return transform;
        }
    }
}
