using Microsoft.Xna.Framework;
using VerticesEngine;
using VerticesEngine.Animations;
using VerticesEngine.UI;
using VerticesEngine.UI.Presets;
using VerticesEngine.Graphics;
using VerticesEngine.ECS.ECS2D.Components;

namespace SpaceEscape.UI
{
    /// <summary>
    /// Normal means the item is usable; the other two states block selection.
    /// </summary>
    public enum MenuItemState
    {
        Normal,
        Construction,
        Locked
    }
}
