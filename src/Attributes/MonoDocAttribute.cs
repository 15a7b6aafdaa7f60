using System;

namespace Assets.Scripts.Attributes
{
	/// <summary>
	/// Describes what a MonoBehaviour does, for the reader of the scene.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class MonoDocAttribute : Attribute
	{
		public MonoDocAttribute(string description)
		{
			Description = description;
		}

		public string Description { get; private set; }
	}
}
