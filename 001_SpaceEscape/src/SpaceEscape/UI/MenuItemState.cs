/*
 * Marks a menu item as Normal, Construction or Locked. Normal is 0, so it is the default value.
 */
using Microsoft.Xna.Framework;
using VerticesEngine;
using VerticesEngine.UI;
using VerticesEngine.Graphics;

namespace SpaceEscape.UI
{
    public enum MenuItemState
    {
        Normal,
        Construction,
        Locked
    }
}
