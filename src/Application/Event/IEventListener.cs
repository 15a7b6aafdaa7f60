namespace Assets.Scripts.Application.Event
{
	/// <summary>
	/// Marks an object that the EventManager can hold as a listener.
	/// </summary>
	public interface IEventListener
	{
	}

	/// <summary>
	/// A listener for the events of type T.
	/// </summary>
	public interface EventListener<T> : IEventListener where T : GameEvent
	{
		void HandleEvent(T evt);
	}
}
