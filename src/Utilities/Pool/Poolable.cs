using UnityEngine;

namespace Assets.Scripts.Utilities.Pool
{
	/// <summary>
	/// Any class that is designed to be pooled should implement this interface.
	/// </summary>
	public interface Poolable
	{
		/// <summary>
		/// Called by client before this has been added to the pool.
		/// </summary>
		void Deactivate();

		/// <summary>
		/// Called by the client when we want to reuse this object.
		/// </summary>
		void Activate();

		/// <summary>
		/// Return whether this object is being used or not.
		/// </summary>
		/// <returns>True if this object is active.</returns>
		bool IsActive();

		/// <summary>
		/// Return the transform of this PoolableObject.
		/// It is used to find the object.
		/// </summary>
		/// <returns>The Transform associated with this object.</returns>
		Transform GetTransform();
	}
}
