/*
 * Event carrying the tile length a platform was just loaded with.
 */
using Assets.Scripts.Application.Event;

namespace Assets.Scripts.Platforms
{
	public class PlatformGenerated : GameEvent
	{

		public int Length { get; private set; }

		public PlatformGenerated(int length)
		{
			this.Length = length;
		}
	}
}
