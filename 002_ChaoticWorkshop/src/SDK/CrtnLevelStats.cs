/*
 * Per-level progress record serialized into the profile, holding a level number, a score and a
 * lock state.
 */
using VerticesEngine;
using System.Xml;
using System.Xml.Serialization;

namespace ChaoticWorkshop.SDK
{
    public class CrtnLevelStats
    {

        [XmlElement("LevelNumber")]
        public int LevelNumber { get; set; }


        [XmlElement("LevelScore")]
        public int LevelScore { get; set; } = 0;

        [XmlElement("Locked")]
        public bool Locked { get; set; } = false;

        /// <summary>
        /// XmlSerializer builds instances through this empty constructor.
        /// </summary>
        public CrtnLevelStats()
        {

        }

        /// <summary>
        /// The third argument sets Locked, so passing true creates a locked level.
        /// </summary>
        public CrtnLevelStats(int LevelNumber, int LevelScore, bool LevelAvailble)
        {
            this.LevelNumber = LevelNumber;
            this.LevelScore = LevelScore;
            this.Locked = LevelAvailble;
        }
    }
}
