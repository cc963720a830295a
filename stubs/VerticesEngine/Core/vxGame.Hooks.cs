// Stand-in for the VerticesEngine game engine: the game hooks of the older engine form (used by ChaoticWorkshop).
using System;
using System.Collections.Generic;
using VerticesEngine.Localization;
using VerticesEngine.UI.Menus;

namespace VerticesEngine
{
    public abstract partial class vxGame
    {
        /// <summary>Loads the player's profile (the older, single-call form of OnLoadPlayerProfile).</summary>
        public virtual void LoadPlayerProfile() { }

        /// <summary>Sets up the ad service (the older form of OnInitAdProvider).</summary>
        protected virtual void OnAdManagerInit() { }

        /// <summary>The GUI theme (the older form of OnLoadUIAssets).</summary>
        public virtual void LoadGUITheme() { }

        /// <summary>Content shared by every scene, loaded before the main content pack.</summary>
        protected virtual void LoadGlobalContent() { }

        /// <summary>Overlays (ads) set up after the content.</summary>
        protected virtual void InitOverlays() { }

        /// <summary>The text of the default language, loaded into vxLocalizer.</summary>
        public virtual vxLanguagePack CreateDefaultLangaugePack() => new vxLanguagePack("English", "en");

        public virtual string[] GetSupportedLanguages() => new[] { "en" };

        /// <summary>Folders of extra content packs (DLC) to load.</summary>
        protected virtual string[] GetDLCPaths() => new string[0];

        /// <summary>Called once at the start when the game's version differs from the last run's.</summary>
        public virtual void OnShowUpdateInfoScreen() { }

        public virtual void OnShowReviewPrompt() { }
        /// <summary>Shows the credits: a plain box with the game's name and version and the libraries it runs on.</summary>
        public virtual void OnShowCreditsPage() =>
            UI.MessageBoxs.vxMessageBox.Show("Credits", $"{Name} {Version}\n\nRuns on MonoGame, FarseerPhysics, Newtonsoft.Json and VerticesEngine.");
        public virtual void OnGetModSDK() { }
        public virtual void OnUploadMod() { }

        /// <summary>Lets the game add its own entries to the settings screen.</summary>
        public virtual void AddSettingsScreens(vxSettingsMenuScreen settingsMenuScreen) { }

        /// <summary>Opens the store page of the product (recorded by the platform stand-in).</summary>
        public void OpenStorePage(string storeId) => Profile.vxPlatform.Player.OpenStorePage(storeId);
    }
}

namespace VerticesEngine.Localization
{
    /// <summary>The engine's own localisation keys.</summary>
    public static class Localization
    {
        public const string Chapter = "Chapter";
    }

    /// <summary>The texts of one language, by key.</summary>
    public class vxLanguagePack
    {
        public string Name { get; }
        public string LanguageCode { get; }
        public Dictionary<string, string> Texts { get; } = new Dictionary<string, string>();

        public vxLanguagePack(string name, string languageCode)
        {
            Name = name;
            LanguageCode = languageCode;
        }

        public void Add(object key, string text, string description = "") => Texts[key.ToString()] = text;

        public string this[object key] => Texts.TryGetValue(key.ToString(), out var text) ? text : key.ToString();
    }
}

namespace VerticesEngine
{
    public abstract partial class vxGame
    {
        /// <summary>Opens a workshop item the player chose.</summary>
        public virtual void OnWorkshopItemOpen(Community.vxIWorkshopItem item) { }
    }
}
