/*
 * Loads three sprite sheets (entities, ships, UI), each as a texture plus a JSON definition, and
 * exposes lookups from enum key to sprite entry. Each loader is an extension on ContentManager. It
 * loads the "_sheet" texture through that ContentManager, but reads the JSON through
 * vxContentManager.Instance. It then fills a static dictionary keyed by the matching enum. All
 * state is static and shared, so a loader must run before its GetSpriteInfo overload is called.
 * The dictionaries are never cleared, so a second load adds only keys that are still missing.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Graphics.PackedVector;
using Microsoft.Xna.Framework.Input;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using VerticesEngine.ContentManagement;

namespace SpaceEscape
{
    public class SpriteSheetEntryForEntities
    {
        
        [JsonConverter(typeof(StringEnumConverter))]
        public EntitiesKeys Name;
        public Rectangle Bounds;
    }

    /// <summary>
    /// Root object of the JSON file; the loader iterates Sprites directly, so a missing Sprites
    /// array makes the load throw a NullReferenceException.
    /// </summary>
    public class SpriteSheetDefnForEntities
    {
        public int Width;
        public int Height;
        public List<SpriteSheetEntryForEntities> Sprites;
    }

    public static class SpriteSheets
    {
        /// <summary>
        /// Holds only enum keys whose name appears in the JSON; keys absent from the file get no
        /// entry.
        /// </summary>
        public static Dictionary<EntitiesKeys, SpriteSheetEntryForEntities> EntitiesLocations = new Dictionary<EntitiesKeys, SpriteSheetEntryForEntities>();
        public static Texture2D EntitiesSpriteSheet;
        public static SpriteSheetDefnForEntities EntitiesSheet;


        public static void LoadSpriteSheetForEntities(this ContentManager contentManager, string rootpath)
        {
            EntitiesSpriteSheet = contentManager.Load<Texture2D>(rootpath + "/Entities_sheet");
            string texturepath = rootpath + "/Entities";
            EntitiesSheet = vxContentManager.Instance.LoadJson<SpriteSheetDefnForEntities>(texturepath);

            // Outer loop over enum values, inner over JSON entries; the ContainsKey check keeps
            // the first match, so if the file lists the same name twice, the first entry's Bounds
            // wins.
            foreach (EntitiesKeys item in Enum.GetValues(typeof(EntitiesKeys)))
            {
                foreach (SpriteSheetEntryForEntities spriteSheetEntry in EntitiesSheet.Sprites)
                {
                    if(item == spriteSheetEntry.Name)
                    {
                        if (!EntitiesLocations.ContainsKey(spriteSheetEntry.Name))
                        {
                            EntitiesLocations.Add(item, spriteSheetEntry);
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Throws KeyNotFoundException for a key the loader never added, including every key if
        /// LoadSpriteSheetForEntities has not run yet.
        /// </summary>
        public static SpriteSheetEntryForEntities GetSpriteInfo(EntitiesKeys key)
        {
            return EntitiesLocations[key];
        }

        public static Dictionary<ShipsKeys, SpriteSheetEntryForShips> ShipsLocations = new Dictionary<ShipsKeys, SpriteSheetEntryForShips>();
        public static Texture2D ShipsSpriteSheet;
        public static SpriteSheetDefnForShips ShipsSheet;


        /// <summary>
        /// Same steps as the entities loader, using the Ships texture and JSON and filling
        /// ShipsLocations.
        /// </summary>
        public static void LoadSpriteSheetForShips(this ContentManager contentManager, string rootpath)
        {
            ShipsSpriteSheet = contentManager.Load<Texture2D>(rootpath + "/Ships_sheet");
            string texturepath = rootpath + "/Ships";
            ShipsSheet = vxContentManager.Instance.LoadJson<SpriteSheetDefnForShips>(texturepath);

            foreach (ShipsKeys item in Enum.GetValues(typeof(ShipsKeys)))
            {
                foreach (SpriteSheetEntryForShips spriteSheetEntry in ShipsSheet.Sprites)
                {
                    if(item == spriteSheetEntry.Name)
                    {
                        if (!ShipsLocations.ContainsKey(spriteSheetEntry.Name))
                        {
                            ShipsLocations.Add(item, spriteSheetEntry);
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Throws KeyNotFoundException unless LoadSpriteSheetForShips added this key.
        /// </summary>
        public static SpriteSheetEntryForShips GetSpriteInfo(ShipsKeys key)
        {
            return ShipsLocations[key];
        }

        public static Dictionary<UIKeys, SpriteSheetEntryForUI> UILocations = new Dictionary<UIKeys, SpriteSheetEntryForUI>();
        public static Texture2D UISpriteSheet;
        public static SpriteSheetDefnForUI UISheet;


        /// <summary>
        /// Same steps as the entities loader, using the UI texture and JSON and filling
        /// UILocations.
        /// </summary>
        public static void LoadSpriteSheetForUI(this ContentManager contentManager, string rootpath)
        {
            UISpriteSheet = contentManager.Load<Texture2D>(rootpath + "/UI_sheet");
            string texturepath = rootpath + "/UI";
            UISheet = vxContentManager.Instance.LoadJson<SpriteSheetDefnForUI>(texturepath);

            foreach (UIKeys item in Enum.GetValues(typeof(UIKeys)))
            {
                foreach (SpriteSheetEntryForUI spriteSheetEntry in UISheet.Sprites)
                {
                    if(item == spriteSheetEntry.Name)
                    {
                        if (!UILocations.ContainsKey(spriteSheetEntry.Name))
                        {
                            UILocations.Add(item, spriteSheetEntry);
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Throws KeyNotFoundException unless LoadSpriteSheetForUI added this key.
        /// </summary>
        public static SpriteSheetEntryForUI GetSpriteInfo(UIKeys key)
        {
            return UILocations[key];
        }


    }
}
