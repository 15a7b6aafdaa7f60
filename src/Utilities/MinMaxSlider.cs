using System;

namespace Assets.Scripts.Utilities
{
	/// <summary>
	/// A range chosen between two values, kept within its limits.
	/// </summary>
	[Serializable]
	public class MinMaxSlider
	{
		public float minValue, maxValue;
		public float minLimit, maxLimit;

		public MinMaxSlider(float minValue, float maxValue, float minLimit, float maxLimit)
		{
			this.minValue = minValue;
			this.maxValue = maxValue;
			this.minLimit = minLimit;
			this.maxLimit = maxLimit;
		}
	}
}
