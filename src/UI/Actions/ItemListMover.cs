using Assets.Scripts.Attributes;
using Assets.Scripts.UI.Framework;
using UnityEngine;

namespace Assets.Scripts.UI.Actions {
    /// <summary>
    /// Moves the selected item from one list into the other.
    /// </summary>
    [MonoDoc("Removes the selected item from one list and adds it to the other")]
	public class ItemListMover : ButtonAction
	{
        // Determines whether or not the item should be completly removed from the from list
        public bool shouldRemove;

        // Determines whether or not the item should be added to the to list
        public bool shouldAdd;

        // The ItemList to remove the selected item from
        public ItemList from;

        // The ItemList to add the selected item to
        public ItemList to;

		/// <summary>
		/// A selected index of -1 means no selection, and nothing happens.
		/// </summary>
		public override void Preform() {
			// Grab the current id from the from list
            int id = from.GetSelectedIndex();

            // Check a valid selection ID
		    if (id != -1) {
                // Check if the item should be added
			    if ( shouldAdd ) {
			        // Get the object by the id and add it to the to list
			        to.AddObject(from.GetSelected()) ;
                }
                // Check if the item should be removed
                if ( shouldRemove ) {
                    // Remove the object from the from list
                    from.RemoveObject(id);
                }
		    }

		}
	}
}
