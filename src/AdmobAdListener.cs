/*
 * Relays the ad plugin's static AdmobAdAgent events to handlers on this component while it is
 * enabled, and logs each one to the Unity console when debug is set. Awake first retains this
 * object through AdmobAdAgent.RetainGameObject, which shares the static _instanceFound flag with
 * every copy, and then calls AdmobAd.Instance(). Interstitial present, dismiss and leave events
 * and the banner shown event also send a Google Universal Analytics event hit through
 * Analytics.gua. Each hit is built as beginHit, then its fields, then sendHit.
 */
using UnityEngine;
using System;

public class AdmobAdListener : MonoBehaviour {
	/// <summary>
	/// When true, every handler writes its event name to Debug.Log, and failure handlers add the
	/// error text.
	/// </summary>
	public bool debug = true;
	static bool _instanceFound = false;    //indicates if the singleton instance has been found yet
	void Awake() {
		//All new UnityAdmobAd.GameObjects are automatically set to singleton behaviour to prevent two UnityAdmobAdManager Listeners from existing in the same scene. 
		AdmobAdAgent.RetainGameObject(ref _instanceFound, gameObject, null);
		AdmobAd.Instance();
	}

	/// <summary>
	/// Subscribing here and unsubscribing in OnDisable keeps the pairs balanced. Toggling the
	/// component never adds a handler twice, and the static events stop calling into it once it is
	/// disabled or destroyed.
	/// </summary>
	void OnEnable() {
		/** SUBSCRIBE TO EVENTS **/
		AdmobAdAgent.OnReceiveAd += OnReceiveAd;
		AdmobAdAgent.OnFailedToReceiveAd += OnFailedToReceiveAd;
		AdmobAdAgent.OnPresentScreen += OnPresentScreen;
		AdmobAdAgent.OnDismissScreen += OnDismissScreen;
		AdmobAdAgent.OnLeaveApplication += OnLeaveApplication;
		AdmobAdAgent.OnReceiveAdInterstitial += OnReceiveAdInterstitial;
		AdmobAdAgent.OnFailedToReceiveAdInterstitial += OnFailedToReceiveAdInterstitial;
		AdmobAdAgent.OnPresentScreenInterstitial += OnPresentScreenInterstitial;
		AdmobAdAgent.OnDismissScreenInterstitial += OnDismissScreenInterstitial;
		AdmobAdAgent.OnLeaveApplicationInterstitial += OnLeaveApplicationInterstitial;
		AdmobAdAgent.OnAdShown += OnAdShown;
		AdmobAdAgent.OnAdHidden += OnAdHidden;
	}

	void OnDisable() {		
		/** UN-SUBSCRIBE FROM EVENTS **/
		AdmobAdAgent.OnReceiveAd -= OnReceiveAd;
		AdmobAdAgent.OnFailedToReceiveAd -= OnFailedToReceiveAd;
		AdmobAdAgent.OnPresentScreen -= OnPresentScreen;
		AdmobAdAgent.OnDismissScreen -= OnDismissScreen;
		AdmobAdAgent.OnLeaveApplication -= OnLeaveApplication;
		AdmobAdAgent.OnReceiveAdInterstitial -= OnReceiveAdInterstitial;
		AdmobAdAgent.OnFailedToReceiveAdInterstitial -= OnFailedToReceiveAdInterstitial;
		AdmobAdAgent.OnPresentScreenInterstitial -= OnPresentScreenInterstitial;
		AdmobAdAgent.OnDismissScreenInterstitial -= OnDismissScreenInterstitial;
		AdmobAdAgent.OnLeaveApplicationInterstitial -= OnLeaveApplicationInterstitial;
		AdmobAdAgent.OnAdShown -= OnAdShown;
		AdmobAdAgent.OnAdHidden -= OnAdHidden;
	}

	/// <summary>
	/// The banner-side handlers through OnLeaveApplication, and the interstitial receive and fail
	/// handlers, only log; none of them sends an analytics hit.
	/// </summary>
	void OnReceiveAd() {
		if (this.debug) {
			Debug.Log(GetType().ToString() + " - OnReceiveAd() Fired.");
		}
	}

	void OnFailedToReceiveAd(String err) {
		if (this.debug) {
			Debug.Log(GetType().ToString() + " - OnFailedToReceiveAd() Fired. Error: " + err);
		}
	}

	void OnPresentScreen() {
		if (this.debug) {
			Debug.Log(GetType().ToString() + " - OnPresentScreen() Fired.");
		}
	}

	void OnDismissScreen() {
		if (this.debug) {
			Debug.Log(GetType().ToString() + " - OnDismissScreen() Fired.");
		}
	}

	void OnLeaveApplication() {
		if (this.debug) {
			Debug.Log(GetType().ToString() + " - OnLeaveApplication() Fired.");
		}
	}

	void OnReceiveAdInterstitial() {
		if (this.debug) {
			Debug.Log(GetType().ToString() + " - OnReceiveAdInterstitial() Fired.");
		}
	}

	void OnFailedToReceiveAdInterstitial(String err) {
		if (this.debug) {
			Debug.Log(GetType().ToString() + " - OnFailedToReceiveAdInterstitial() Fired. Error: " + err);
		}
	}

	/// <summary>
	/// Sends an event hit, begun like the dismiss and leave handlers below.
	/// </summary>
	void OnPresentScreenInterstitial() {
		if (this.debug) {
			Debug.Log(GetType().ToString() + " - OnPresentScreenInterstitial() Fired.");
		}

		Analytics.gua.beginHit(GoogleUniversalAnalytics.HitType.Event);
		Analytics.gua.addEventCategory("External Advertisement");
		// Interstitial hits use the screen names AdShown, AdDismissed and AdClicked. The banner
		// handler reuses AdShown, so banner shows and interstitial shows differ only by category.
		Analytics.gua.addScreenName("AdShown");
		Analytics.gua.addSessionControl(false);
		Analytics.gua.sendHit();
	}

	void OnDismissScreenInterstitial() {
		if (this.debug) {
			Debug.Log(GetType().ToString() + " - OnDismissScreenInterstitial() Fired.");
		}

		Analytics.gua.beginHit(GoogleUniversalAnalytics.HitType.Event);
		Analytics.gua.addEventCategory("External Advertisement");
		Analytics.gua.addScreenName("AdDismissed");
		Analytics.gua.addSessionControl(false);
		Analytics.gua.sendHit();
	}

	void OnLeaveApplicationInterstitial() {
		if (this.debug) {
			Debug.Log(GetType().ToString() + " - OnLeaveApplicationInterstitial() Fired.");
		}

		Analytics.gua.beginHit(GoogleUniversalAnalytics.HitType.Event);
		// Leave-application hits go under the category External Adverts, as banner shows do, while
		// interstitial present and dismiss hits use External Advertisement.
		Analytics.gua.addEventCategory("External Adverts");
		Analytics.gua.addScreenName("AdClicked");
		Analytics.gua.addSessionControl(false);
		Analytics.gua.sendHit();
	}

	/// <summary>
	/// Sends an event hit when a banner ad is shown.
	/// </summary>
	void OnAdShown() {
		if (this.debug) {
			Debug.Log(GetType().ToString() + " - OnAdShown() Fired.");
		}

		Analytics.gua.beginHit(GoogleUniversalAnalytics.HitType.Event);
		Analytics.gua.addEventCategory("External Adverts");
		Analytics.gua.addScreenName("AdShown");
		Analytics.gua.addSessionControl(false);

		Analytics.gua.sendHit();
	}

	/// <summary>
	/// Banner hides are only logged, with no analytics hit.
	/// </summary>
	void OnAdHidden() {
		if (this.debug) {
			Debug.Log(GetType().ToString() + " - OnAdHidden() Fired.");
		}
	}
}
