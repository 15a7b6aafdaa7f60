/*
 * Keeps one persistent listener that logs IAS ad events when debugging is on. The first instance
 * to wake survives scene loads, and later ones destroy their GameObject. Handlers are attached in
 * OnEnable and detached in OnDisable, keeping the subscriptions paired.
 */
using MELRATEC;
using MELRATEC.Events;
using UnityEngine;

namespace MELRATEC
{
	public class IASListener : MonoBehaviour
	{
		[SerializeField]
		private bool m_debug;

        /// <summary>
        /// Static, so it outlives scene loads and marks that a persistent instance already exists.
        /// </summary>
        private static bool instanceFound = false;

        private void Awake()
        {
            // If instance found, destroy this object
            if (instanceFound)
            {
                Destroy(this.gameObject);
                return;
            }

            // Instance not found, first time Awake called on instance
            instanceFound = true;

            // Unity applies this to the component's whole GameObject, which must be a root object.
            DontDestroyOnLoad(this);
        }

		private void OnEnable()
		{
			IAS.OnAdFailedToLoad += OnAdFailedToLoad;
			IAS.OnAdReceived += OnAdReceived;
			IAS.OnAdHidden += OnAdHidden;
			IAS.OnAdShown += OnAdShown;
		}

		private void OnDisable()
		{
			IAS.OnAdFailedToLoad -= OnAdFailedToLoad;
			IAS.OnAdReceived -= OnAdReceived;
			IAS.OnAdHidden -= OnAdHidden;
			IAS.OnAdShown -= OnAdShown;
		}
		
		private void OnAdReceived(object sender, EventAdArgs args)
		{
			if (m_debug)
			{
				Debug.Log(string.Format("Ad received: {0}", args.AdInfo));
			}
		}
        
		private void OnAdFailedToLoad(object sender, System.EventArgs args)
		{
			if (m_debug)
			{
				Debug.Log("Ad failed to load");
			}
		}
		
		private void OnAdShown(object sender, System.EventArgs args)
		{
			if (m_debug)
			{
				Debug.Log("Ad shown");
			}
		}
		
		private void OnAdHidden(object sender, System.EventArgs args)
		{
			if (m_debug)
			{
				Debug.Log("Ad hidden");
			}
		}
	}
}
