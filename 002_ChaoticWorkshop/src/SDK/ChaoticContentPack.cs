using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using VerticesEngine;
using VerticesEngine.Graphics;
using VerticesEngine.Plugins;

namespace ChaoticWorkshop.SDK
{
    /// <summary>
    /// The base of the game's content packs (the base game, DLC and mods). The engine loads a
    /// pack once: its sprite sheet first, since items and sprites are addressed in it, then its
    /// game modes, sound effects, music, level themes and textures.
    /// </summary>
    public abstract class ChaoticContentPack : vxIPlugin
    {
        public string Name { get; }

        public vxEngine Engine => vxEngine.Instance;

        /// <summary>The key the pack's items name as their content pack.</summary>
        public virtual string ContentKey => Name;

        public virtual vxPluginType PluginType => vxPluginType.DLC;

        public Texture2D MainSpriteSheet { get; private set; }

        protected ChaoticContentPack(string name)
        {
            Name = name;
        }

        public virtual void LoadContent()
        {
            MainSpriteSheet = LoadSpriteSheet();

            // Game modes may only be added while the pack registers them.
            ChaoticGameModeManager.AcceptNewModes = true;
            OnRegisterGameModes();
            ChaoticGameModeManager.AcceptNewModes = false;

            LoadSoundEffects();
            LoadMusic();
            OnRegisterLevelThemes();
            LoadTextures();
        }

        protected virtual Texture2D LoadSpriteSheet() => vxGraphics.MainSpriteSheet;

        protected virtual void OnRegisterGameModes() { }

        protected virtual void LoadSoundEffects() { }

        protected virtual void LoadMusic() { }

        protected virtual void OnRegisterLevelThemes() { }

        protected virtual void LoadTextures() { }

        protected void RegisterGameMode(IChaoticGameMode gameMode)
        {
            ChaoticGameModeManager.Add(gameMode);
        }

        /// <summary>Names a group of this pack's items and gives it its icon and colour.</summary>
        protected void RegisterNewCategory(string name, object group, Rectangle iconSource, Color colour)
        {
            vxEntityRegister.RegisterCategory(ContentKey, name, group, iconSource, colour);
        }
    }
}
