using System;
using UnityEngine;

namespace Assets.Scripts.UI
{
    /// <summary>
    /// Defines common pixel coordinates. These coordinates can be extended to display.
    /// </summary>
    public static class Extensions
    {
        /// <summary>
        /// Returns the pixel coordinates this anchor matches against the screen.
        /// </summary>
        public static Vector2 Position(this Anchor e)
        {
            // Uses the full screen as the origin, so CENTRE on a 1920x1080 screen gives (960,
            // 540).
            return Position(e, new Vector2(Screen.width, Screen.height));
        }

        /// <summary>
        /// Returns the pixel coordinates this anchor matches against the given <paramref name="origin"/> coordinates.
        /// </summary>
        public static Vector2 Position(this Anchor e, Vector2 origin)
        {
            // Coordinates are GUI-style with y growing downward: NORTH has y 0 and SOUTH has y
            // equal to the origin height.
            switch (e)
            {
                case Anchor.CENTRE:
                    return new Vector2(origin.x / 2, origin.y / 2);
                case Anchor.NORTH:
                    return new Vector2(origin.x / 2, 0);
                case Anchor.NORTH_EAST:
                    return new Vector2(origin.x, 0);
                case Anchor.EAST:
                    return new Vector2(origin.x, origin.y / 2);
                case Anchor.SOUTH_EAST:
                    return new Vector2(origin.x, origin.y);
                case Anchor.SOUTH:
                    return new Vector2(origin.x / 2, origin.y);
                case Anchor.SOUTH_WEST:
                    return new Vector2(0, origin.y);
                case Anchor.WEST:
                    return new Vector2(0, origin.y / 2);
                case Anchor.NORTH_WEST:
                    return new Vector2(0, 0);
            }
            // Reached only for a value outside the nine named anchors, such as a cast integer.
            throw new ArgumentOutOfRangeException("e");
        }
    }
}
