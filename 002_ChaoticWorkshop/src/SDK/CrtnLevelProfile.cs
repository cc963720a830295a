/*
 * XML shape of the saved profile: two level-stat lists, three tutorial flags and the hot-key set.
 * The puzzle list is stored under the element name LevelStats rather than its property name.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace ChaoticWorkshop.SDK
{
    [XmlRoot("CrtnLevelProfile")]
    public class CrtnLevelProfile
    {
        [XmlArray("LevelStats")]
        public List<CrtnLevelStats> PuzzleLevelStats
        {
            get; set;
        }
        [XmlArray("ChaoticStats")]
        public List<CrtnLevelStats> ChaoticStats
        {
            get; set;
        }
        [XmlElement("ShowSandboxTutorial")]
        public bool ShowSandboxTutorial = true;
        [XmlElement("ShowPuzzleModeTutorial")]
        public bool ShowPuzzleModeTutorial = true;
        [XmlElement("ShowChaoticModeTutorial")]
        public bool ShowChaoticModeTutorial = true;
        [XmlElement("HotKeys")]
        public CrtnLevelHotKeys LevelHotKeys = new CrtnLevelHotKeys();

        /// <summary>
        /// Both lists start empty here and callers such as ChaoticProfile fill them. XmlSerializer
        /// relies on this parameterless constructor.
        /// </summary>
        public CrtnLevelProfile()
        {
            PuzzleLevelStats = new List<CrtnLevelStats>();
            ChaoticStats = new List<CrtnLevelStats>();
        }
    }
}
