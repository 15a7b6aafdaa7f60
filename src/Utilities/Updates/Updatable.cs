namespace Assets.Scripts.Utilities.Updates
{
	/// <summary>
	/// All classes that need to be notified of an update event
	/// needs to implement this interface.
	/// </summary>
	public interface Updatable
	{
		/// <summary>
		/// Called during Unity's Update() call.
		/// </summary>
		/// <param name="updateEvent">Event type associated to this update.</param>
		void Update(UpdateEvent updateEvent);
	}
}
