using System;
using Assets.Scripts.UI.Framework;
using UnityEngine;

namespace Assets.Scripts.Player {
    /// <summary>
    /// This script should be attached to the Info object to display tutorial information.
    /// </summary>
	[RequireComponent(typeof(Panel))]
	public class TutorialInfo : MonoBehaviour
	{
	    /// <summary>
	    /// The tutorial is shown only once per install; the key being present is what counts, not
	    /// its value.
	    /// </summary>
	    void Start () {
	        if (PlayerPrefs.HasKey("tutorial")) {
	            gameObject.SetActive(false);
	            return;
	        }

	        // The key is written on first show, so the hint is skipped next time even if it is
	        // never dismissed.
	        PlayerPrefs.SetInt("tutorial", 0);

	        // Grab the specified jump strings.
	        string jump;

            // Unknown and any other device types show both inputs.
            switch ( SystemInfo.deviceType ) {
                case DeviceType.Unknown:
                    jump = "Space/Tap";
                    break;
                case DeviceType.Handheld:
                    jump = "Tap";
                    break;
                case DeviceType.Desktop:
                    jump = "Space";
                    break;
                default:
                    jump = "Space/Tap";
                    break;
            }



	        // Perform the replacements in all Text components on this object
	        var texts = this.GetComponents<Assets.Scripts.UI.Framework.Text>();
	        // Only Text components on this same object are changed, not children.
	        foreach (Assets.Scripts.UI.Framework.Text text in texts) {
	            text.text = text.text.Replace("[jump]", jump);
	        }
	    }

        
        void Update() {
	        // Any jump press hides the hint for the rest of this scene.
	        if ( Input.GetButtonDown("Jump")) {
	            gameObject.SetActive(false);
	        }
	    }
	}
}
