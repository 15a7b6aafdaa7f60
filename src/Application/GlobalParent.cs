using Assets.Scripts.Attributes;
using UnityEngine;


namespace Assets.Scripts.Application
{
	/// <summary>
	/// Allows scripts to easily parent stray gameObjects for easier scene management at runtime.
	/// </summary>
	[MonoDoc("Allows scripts to easily parent stray gameObjects for easier scene management at runtime.")]
	public class GlobalParent : MonoBehaviour
	{
		private static Transform globalParent;


        /// <summary>
        /// Initializes the global parent transform object.
        /// </summary>
		private void Awake()
		{
			// The static is set by whichever instance wakes last. Before any Awake, getters return
			// null.
			globalParent = transform;
		}


		/// <summary>
		/// Gets the global (root) parent.
		/// </summary>
		/// <returns></returns>
		public static Transform GetGlobalParent()
		{
			if (globalParent == null)
			{
				Debug.LogWarning("Global Parent was not yet loaded, but an object attempted to get it.");
			}
			return globalParent;
		}


		/// <summary>
		/// Gets the sub global parent with the given name that is a child of such as Projecticles, Effects, etc.
		/// If it does not exist, it is created.
		/// </summary>
		/// <param name="name">The name.</param>
		/// <returns>The subparent.</returns>
		public static Transform GetSubParent(string name)
		{
			Transform globalParent = GetGlobalParent();
			// Find with a plain name searches direct children only, so each name maps to one
			// immediate child.
			Transform retVal = globalParent.Find(name);
			if (retVal == null)
			{
				// A missing subparent is created under the global parent, so later calls with the
				// same name return the same transform.
				retVal = new GameObject(name).transform;
				retVal.parent = globalParent;
			}
			return retVal;
		}


		/// <summary>
		/// Gets the miscellaneous global parent, and creates it if it does not exist.
		/// </summary>
		/// <returns></returns>
		public static Transform GetMiscellaneousParent()
		{
			return GetSubParent("Miscellaneous");
		}
	}
}
