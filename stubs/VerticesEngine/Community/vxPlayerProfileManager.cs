// Stand-in for the VerticesEngine game engine: the player's profile as the community parts see it.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;
using VerticesEngine.Community;
using VerticesEngine.Community.Events;

namespace VerticesEngine.Profile
{
    /// <summary>
    /// The signed-in player (the platform's local player): name, sign-in, URLs (recorded by the
    /// platform) and the workshop, where Publish raises ItemPublished with the item's id.
    /// </summary>
    public class vxPlayerCommunityProfile
    {
        public bool IsSignedIn => vxPlatform.Player.IsSignedIn;
        public string DisplayName => vxPlatform.Player.Name;
        /// <summary>The player's picture; the local player has none, so it is the engine's blank texture.</summary>
        public Texture2D Avatar => vxInternalAssets.Textures.Blank;

        public event EventHandler<vxWorkshopItemPublishedEventArgs> ItemPublished;

        public void OpenURL(string url) => vxPlatform.Player.OpenURL(url);

        /// <summary>
        /// Publishes the folder (or file) with its preview image and tags, as a new item or as an
        /// update of idToUpdate, then raises ItemPublished (unsuccessful, with the reason, when it
        /// fails).
        /// </summary>
        public void Publish(string title, string description, string imagePath, string contentPath, string[] tags, ulong idToUpdate = 0, string changeNotes = "")
        {
            vxWorkshopItemPublishedEventArgs result;
            try
            {
                ulong id = vxWorkshop.Publish(DisplayName, title, description, imagePath, contentPath, tags, idToUpdate, changeNotes);
                result = new vxWorkshopItemPublishedEventArgs(true, id, "");
            }
            catch (Exception ex) when (ex is System.IO.IOException || ex is UnauthorizedAccessException)
            {
                vxConsole.WriteException(this, ex);
                result = new vxWorkshopItemPublishedEventArgs(false, idToUpdate, ex.Message);
            }
            ItemPublished?.Invoke(this, result);
        }

        /// <summary>Searches the workshop (see vxWorkshop.Search).</summary>
        public List<vxIWorkshopItem> Search(vxWorkshopSearchCriteria criteria) => vxWorkshop.Search(criteria, DisplayName);
    }

    public static class vxPlayerProfileManager
    {
        public static vxPlayerCommunityProfile DefaultProfile { get; } = new vxPlayerCommunityProfile();
    }
}
