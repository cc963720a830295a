/*
 * Marks a content pack as downloadable content. The plugin type override is sealed, so derived
 * packs cannot report another type.
 */
using Microsoft.Xna.Framework.Graphics;
using VerticesEngine;
using VerticesEngine.ContentManagement;
using VerticesEngine.Diagnostics;
using VerticesEngine.Plugins;
using VerticesEngine.Serilization;
using VerticesEngine.UI.Controls;
using VerticesEngine.UI.Events;
using VerticesEngine.UI.Menus;
using VerticesEngine.Utilities;

namespace ChaoticWorkshop.SDK
{
    public class ChaoticDLCPack : ChaoticContentPack
    {
        public sealed override vxPluginType PluginType => vxPluginType.DLC;

        public ChaoticDLCPack(string dlcPackName) : base(dlcPackName)
        {
        }
    }
}
