/*
 * Keeps the player's level progress in one static profile and saves it as XML in a Profiles folder
 * under the external root. The constructor must run before Load or Save, because it sets the
 * static folder path and seeds the default profile that Load falls back to. Load replaces that
 * profile with the saved one and pads both stat lists to 100 entries, rewriting the file if it
 * padded them. Any failure is logged and the profile in memory is saved instead.
 */
using Newtonsoft.Json;
using VerticesEngine;
using VerticesEngine.Utilities;
using Microsoft.Xna.Framework;
using System;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

namespace ChaoticWorkshop.SDK
{
    public class ChaoticProfile
    {
        public static CrtnLevelProfile PlayerProfile;

        /// <summary>
        /// Recomputed on every read by walking both stat lists.
        /// </summary>
        public static int StarCount { get { return GetStarCount(); } }
        static string path = "";
        static string LevelSettingsFileName = "levels.xml";

        static int GetStarCount()
        {
            int StarCount = 0;

            if (PlayerProfile != null)
            {
               
                foreach (var item in PlayerProfile.PuzzleLevelStats)
                {
                    // Each score counts for 0 to 3 stars, so scores of 5, 2 and -1 add 3 + 2 + 0 =
                    // 5. With the default 100 entries per list, the total is at most 600.
                    StarCount += MathHelper.Clamp(item.LevelScore, 0, 3);
                }
                foreach (var item in PlayerProfile.ChaoticStats)
                {
                    StarCount += MathHelper.Clamp(item.LevelScore, 0, 3);
                }

               
            }
            return StarCount;
        }

        public ChaoticProfile()
        {

            PlayerProfile = new CrtnLevelProfile();
           
            path = Path.Combine(vxIO.PathToRootExternal, "Profiles");
            

            vxIO.EnsureDirExists(path);

            // Entries start locked with score 0, and each list index equals its level number,
            // which other code reads by index.
            for (int i = 0; i < 100; i++)
            {
                PlayerProfile.PuzzleLevelStats.Add(new CrtnLevelStats(i, 0, true));
            }

            for (int i = 0; i < 100; i++)
            {
                PlayerProfile.ChaoticStats.Add(new CrtnLevelStats(i, 0, true));
            }

            // Index 1 is the first playable level in each mode, while entry 0 stays locked.
            PlayerProfile.PuzzleLevelStats[1].Locked =false;
            PlayerProfile.ChaoticStats[1].Locked = false;
        }
        public static void Load()
        {
            Console.WriteLine("Loading Player Profile");
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(CrtnLevelProfile));
                TextReader reader = new StreamReader(Path.Combine(path, LevelSettingsFileName.ToString()));
                PlayerProfile = (CrtnLevelProfile)serializer.Deserialize(reader);
                reader.Close();

                //for migration from old save format
                if (PlayerProfile.PuzzleLevelStats.Count() < 100)
                {
                    // Older files with fewer entries are padded with locked entries whose level
                    // number is the current count, which keeps index and level number aligned.
                    while (PlayerProfile.PuzzleLevelStats.Count() < 100)
                    {
                        PlayerProfile.PuzzleLevelStats.Add(new CrtnLevelStats(PlayerProfile.PuzzleLevelStats.Count(), 0, true));
                    }
                    Save();
                }
                //for migration from old save format
                if (PlayerProfile.ChaoticStats.Count() < 100)
                {
                    while (PlayerProfile.ChaoticStats.Count() < 100)
                    {
                        PlayerProfile.ChaoticStats.Add(new CrtnLevelStats(PlayerProfile.ChaoticStats.Count(), 0, true));
                    }
                    Save();
                }
                Console.WriteLine("Done");

            }
            catch (Exception e)
            {
                // A missing or unreadable file ends up here, and saving then writes out whatever
                // profile is in memory, which is the constructor's default if Load failed before
                // assigning.
                vxConsole.WriteException(PlayerProfile, e);
                Save();
            }
        }
        public static void Save()
        {
            try
            {
                XmlSerializer x = new XmlSerializer(typeof(CrtnLevelProfile));
                using (TextWriter writer = new StreamWriter(path + "/" + LevelSettingsFileName.ToString()))
                {
                    x.Serialize(writer, PlayerProfile);
                }
            }
            catch (Exception e)
            {
                // Errors are logged and not rethrown, so callers are not told that the save
                // failed.
                vxConsole.WriteException("ChaoticProfile", e);
            }
        }
    }
}
