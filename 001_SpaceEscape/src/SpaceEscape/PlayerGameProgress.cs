/*
 * Keeps the player's best single-run stats in one shared instance, saved to profile.xml with
 * XmlSerializer, and decides which ships are unlocked by comparing those bests against a static
 * table of criteria. Init registers the criteria and creates a fresh instance. Load then replaces
 * that instance from disk and recomputes unlock status, or writes the current instance out if
 * reading fails. After a run, ProcessNewScores raises the bests and CheckForNewUnlocks reports
 * ships whose criteria are newly met. Unlock status is private, so it is never serialized and is
 * always rebuilt from the stats.
 */
using Microsoft.Xna.Framework;
using SpaceEscape.UI;
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using VerticesEngine;
using VerticesEngine.Graphics;
using VerticesEngine.Profile;
using VerticesEngine.UI.Themes;
using VerticesEngine.Utilities;
using static Microsoft.Xna.Framework.MathHelper;

namespace SpaceEscape
{
    public class PlayerGameProgress
    {
        /// <summary>
        /// Static, so it is shared by every instance; Init must run only once, because AddCriteria
        /// uses Dictionary.Add, which throws on a duplicate ship key.
        /// </summary>
        private static Dictionary<ShipsKeys, ShipUnlockCriteria> _unlockCriteria = new Dictionary<ShipsKeys, ShipUnlockCriteria>();
        /// <summary>
        /// InitScore gives this an entry for every ShipsKeys value, and CheckForNewUnlocks relies
        /// on that when it indexes it directly.
        /// </summary>
        private Dictionary<ShipsKeys, bool> ShipUnlockStatus = new Dictionary<ShipsKeys, bool>();

        private static PlayerGameProgress _instance;

        public static PlayerGameProgress Instance
        {
            get
            {
                // Lazily creates an instance if neither Init nor Load has set one yet.
                if (_instance == null)
                {
                    _instance = new PlayerGameProgress();
                }

                return _instance;
            }
        }

        public static Dictionary<ShipsKeys, ShipUnlockCriteria> UnlockCriteria => _unlockCriteria;

        [XmlElement(nameof(TopTotalMissiles))]
        public int TopTotalMissiles;
        [XmlElement(nameof(TopTotalMines))]
        public int TopTotalMines;
        [XmlElement(nameof(TopTotalScore))]
        public int TopTotalScore;
        [XmlElement(nameof(TopAltitude))]
        public int TopAltitude;
        [XmlElement(nameof(LongestTime))]
        public int LongestTime;

        public static void Init()
        {
            // A threshold of -1 is met by any non-negative missile count, so MarkTwo starts
            // unlocked. Any ship left out of this table is never unlocked, because
            // CheckUnlockedCriteria returns false for it.
            AddCriteria(ShipsKeys.MarkTwo,      CriteriaType.MissilesDestroyed, -1);
            AddCriteria(ShipsKeys.RazorBack,    CriteriaType.MissilesDestroyed, 15);
            AddCriteria(ShipsKeys.BlueArrow,    CriteriaType.MissilesDestroyed, 35);
            AddCriteria(ShipsKeys.Hornet,       CriteriaType.MissilesDestroyed, 60);
            AddCriteria(ShipsKeys.TheBeast,     CriteriaType.MinesDesroyed,      5);
            AddCriteria(ShipsKeys.Javelins,     CriteriaType.AltitudeReached, 150000);
            AddCriteria(ShipsKeys.Icaris,       CriteriaType.ScoreAchieved,     2000);
            AddCriteria(ShipsKeys.Spiker,       CriteriaType.ScoreAchieved,    45000);
            AddCriteria(ShipsKeys.Lifter,       CriteriaType.MinesDesroyed,      10);

            // Created after the table is filled, so the constructor's InitScore already sees the
            // criteria; for example, MarkTwo is unlocked at zero missiles.
            _instance = new PlayerGameProgress();

        }

        private static void AddCriteria(ShipsKeys ship, CriteriaType type, int amount)
        {
            _unlockCriteria.Add(ship, new ShipUnlockCriteria(ship, type, amount));
        }

        public static void Load()
        {

            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(PlayerGameProgress));
                using (TextReader textReader = new StreamReader(vxIO.PathToSettings + "/profile.xml"))
                {
                    // Deserialize builds the object through the parameterless constructor, whose
                    // InitScore runs before the loaded fields are set, so InitScore is called
                    // again here.
                    _instance = (PlayerGameProgress)serializer.Deserialize(textReader);
                    _instance.InitScore();
                }
            }
            catch (Exception)
            {
                // Any read or parse failure, such as a missing file on first launch, writes the
                // current instance to disk as the new profile.
                Save();
            }


        }

        public static void Save()
        {

            XmlSerializer serializer = new XmlSerializer(typeof(PlayerGameProgress));

            using (TextWriter textWriter = new StreamWriter(vxIO.PathToSettings + "/profile.xml"))
            {
                serializer.Serialize(textWriter, _instance);
            }

        }

        public PlayerGameProgress()
        {
            InitScore();
        }

        public void InitScore()
        {
            foreach (ShipsKeys sk in Enum.GetValues(typeof(ShipsKeys)))
            {
                // Updating existing keys instead of adding them lets this run more than once on
                // the same instance without a duplicate-key exception.
                if (ShipUnlockStatus.ContainsKey(sk))
                {
                    ShipUnlockStatus[sk] = CheckUnlockedCriteria(sk);
                }
                else
                {
                    ShipUnlockStatus.Add(sk, CheckUnlockedCriteria(sk));
                }
            }
        }

        /// <summary>
        /// Chains to this(), so InitScore runs while the stats are still zero; unlock status does
        /// not reflect these values until InitScore is called again.
        /// </summary>
        public PlayerGameProgress(int TopTotalMissiles, int TopTotalMines, int TopTotalScore, int TopAltitude, int LongestTime) : this()
        {
            this.TopTotalMissiles = TopTotalMissiles;
            this.TopTotalMines = TopTotalMines;
            this.TopTotalScore = TopTotalScore;
            this.TopAltitude = TopAltitude;
            this.LongestTime = LongestTime;
        }

        public void ProcessNewScores(ScoreHandler scoreHandler)
        {
            // Each stat keeps the best single-run value: a best of 40 missiles followed by a run
            // of 25 stays at 40. Time is stored in whole milliseconds.
            TopTotalMissiles = Math.Max(TopTotalMissiles, scoreHandler.MissileCount);
            TopTotalMines = Math.Max(TopTotalMines, scoreHandler.MineCount);
            TopAltitude = Math.Max(TopAltitude, scoreHandler.Height);
            TopTotalScore = Math.Max(TopTotalScore, scoreHandler.Score);
            LongestTime = Math.Max(LongestTime, (int)scoreHandler.Time.TotalMilliseconds);
        }

        /// <summary>
        /// Marks and returns the first newly unlocked ship in enum order as its int value, or -1 if
        /// there is none, so finding several unlocks takes repeated calls until it returns -1.
        /// </summary>
        public int CheckForNewUnlocks()
        {
            foreach (ShipsKeys sk in Enum.GetValues(typeof(ShipsKeys)))
            {
                if (ShipUnlockStatus[sk] == false && CheckUnlockedCriteria(sk))
                {
                    Console.WriteLine("NEW SHIP UNLOCKED: " + sk.ToString());
                    ShipUnlockStatus[sk] = true;
                    return (int)sk;
                }
            }
            return -1;
        }

        public bool CheckUnlockedCriteria(ShipsKeys ship) 
        {
            ShipUnlockCriteria ul;
            if (_unlockCriteria.TryGetValue(ship, out ul))
            {
                bool result = false;
                switch (ul.CriteriaType)
                {
                    case CriteriaType.MissilesDestroyed:
                        // Inclusive test: RazorBack needs 15, so a best of exactly 15 missiles
                        // unlocks it. LongestTime is not checked by any criteria type.
                        result = (TopTotalMissiles >= ul.CriteriaValue);
                        break;
                    case CriteriaType.MinesDesroyed:
                        result = (TopTotalMines >= ul.CriteriaValue);
                        break;
                    case CriteriaType.AltitudeReached:
                        result = (TopAltitude >= ul.CriteriaValue);
                        break;
                    case CriteriaType.ScoreAchieved:
                        result = (TopTotalScore >= ul.CriteriaValue);
                        break;
                    default:
                        break;
                }
                return result;
            }
            return false;
        }

    }
}
