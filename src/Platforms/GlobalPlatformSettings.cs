/*
 * Scene-wide singleton that sets the shared Platform.velocity from its inspector value and applies
 * timed speed boosts to it.
 */
using UnityEngine;

namespace Assets.Scripts.Platforms
{
	public class GlobalPlatformSettings : MonoBehaviour
	{

		public static GlobalPlatformSettings instance;

		public float velocity;

		private bool boosting;
		private float boostTime;

		void Awake()
		{
			if (instance != null)
				throw new System.Exception("Only one GPS can exist!");

			instance = this;
			Platform.velocity = velocity;
		}

		public void Boost(float multiplier, float time)
		{
			boostTime = time;

			// A boost during a boost only renews the timer. With a base of -5 and a multiplier of
			// 2, a second call leaves the speed at -10, not -20.
			if (boosting)
				return;

			Platform.velocity *= multiplier;
			boosting = true;
		}

		void Update()
		{
			if (!boosting)
				return;

			boostTime -= Time.deltaTime;
			if (boostTime <= 0)
			{
				boosting = false;
				Platform.velocity = velocity;
			}

		}

	}
}
