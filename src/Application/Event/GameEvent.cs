namespace Assets.Scripts.Application.Event
{
	/// <summary>
	/// The base of every event that the EventManager triggers.
	/// </summary>
	public abstract class GameEvent
	{
	}
}
