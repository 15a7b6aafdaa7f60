using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

namespace Assets.Scripts.SelectorSystem
{
    /// <summary>
    /// Marks the last field of a selectable group.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class EndOfGroupAttribute : Attribute
    {
    }

    /// <summary>
    /// Marks a class whose fields can be shown by selection.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class SelectableSerializableAttribute : Attribute
    {
    }

    /// <summary>
    /// Marks the field that holds the selection.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class SelectorAttribute : Attribute
    {
    }

    /// <summary>
    /// Selectable attribute to display in inspector.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class ShowOnSelectionAttribute : Attribute
    {
        /// <summary>
        /// Possible selection IDs.
        /// </summary>
        private int[] selectionIDs;

        /// <summary>
        /// ShowOnSelectionAttribute constructor for a single selection ID.
        /// </summary>
        /// <param name="selectionID">Selection ID.</param>
        public ShowOnSelectionAttribute(int selectionID)
        {
            // A single ID is wrapped so matching always uses the same array.
            this.selectionIDs = new int[1] { selectionID };
        }

        /// <summary>
        /// ShowOnSelectionAttribute constructor for multiple selections IDs.
        /// </summary>
        /// <param name="selectionIDs">Selection IDs.</param>
        public ShowOnSelectionAttribute(params int[] selectionIDs)
        {
            // A call with no arguments leaves an empty array, which never matches.
            this.selectionIDs = selectionIDs;
        }

        /// <summary>
        /// Matches the inputted selection to the show on selection attribute.
        /// </summary>
        /// <param name="selection">Selection ID.</param>
        /// <returns>True if selection ID matches the show on selection attribute.</returns>
        public bool MatchesSelection(int selection)
        {
            // A null array from an explicit null argument would throw here.
            return selectionIDs.Contains(selection);
        }

        /// <summary>
        /// Returns the selection IDs as a string displayed in the inspector.
        /// </summary>
        /// <returns>Selection IDs as a string displayed in the inspector.</returns>
        public override string ToString()
        {
            // An empty list would otherwise leave nothing to trim below.
            if (selectionIDs.Length == 0)
            {
                return "No Selections";
            }

            var stringBuilder = new StringBuilder();
            foreach (var selectionID in selectionIDs)
            {
                // Every ID is followed by ", ".
                stringBuilder.Append(selectionID + ", ");
            }

            // Strips the last separator, e.g. "1, 2, " becomes "1, 2".
            stringBuilder.Remove(stringBuilder.Length - 2, 2);

            return stringBuilder.ToString();
        }
    }
}
