/*
 * Builds a mod content pack whose content key comes from a mod config file. That file is loaded at
 * construction from the folder of the assembly that defines the concrete subclass.
 */
using Microsoft.Xna.Framework.Graphics;
using System;
using System.IO;
using System.Reflection;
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
    public class ChaoticModPack : ChaoticContentPack
    {
        private vxModConfig pluginConfig;
        public sealed override string ContentKey => pluginConfig.ID.ToString();
        public sealed override vxPluginType PluginType => vxPluginType.Mod;

        private Assembly GetAssembly()
        {
            // GetType() is the runtime type, so for a subclass in a mod assembly this returns that
            // mod's assembly rather than this SDK's.
            return Assembly.GetAssembly(GetType());
        }
        /// <summary>
        /// Reading Author throws unless a subclass overrides it.
        /// </summary>
        protected virtual string Author => throw new Exception("An Authors Name has not been provided for the Mod '" + Name + "'");

        public ChaoticModPack(string dlcPackName) : base(dlcPackName)
        {
            var asm = GetAssembly();
            var currentpath = Path.GetDirectoryName(GetAssembly().Location);
            pluginConfig = vxModConfig.Load(currentpath);

            vxConsole.WriteLine("ID: " + pluginConfig.ID.ToString());
        }
    }

}
