/*
 * Holds per-level milestone data: a Stage marks an altitude given in thousands and keeps message
 * key pairs, one of which is picked at random to build an InGameMessage.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Content;
using VerticesEngine;
using SpaceEscape.UI;

namespace SpaceEscape
{
    public class StageTextPair
    {
        public string TextKey;
        public string SubTextKey;

        public StageTextPair(string Text,string SubText)
        {
            TextKey = Text;
            SubTextKey = SubText;
        }
    }

    /// <summary>
    /// A class created to store stage encurage message pairs and altitude
    /// </summary>
    public class Stage
    {
        public bool IsReached;
        /// <summary>
        /// A disabled stage reports int.MaxValue, which sits at or above any int altitude.
        /// </summary>
        public int Altitude { get => IsIsEnabled ? _altitude:int.MaxValue; }

        int _altitude = 100;
        List<StageTextPair> TextPairs = new List<StageTextPair>();
        public bool IsIsEnabled = true;

        public Stage(int altitude)
        {
            // For example, Stage(5) stores 5000.
            _altitude = altitude * 1000;
        }

        public void Add(string text, string subtext)
        {
            TextPairs.Add(new StageTextPair(text,subtext));
        }

        public InGameMessage GetStageMsg()
        {
            // Needs at least one pair from Add; with none, Next(0, 0) returns 0 and indexing the
            // empty list throws.
            var ins = new Random().Next(0, TextPairs.Count);
            return new InGameMessage(TextPairs[ins].TextKey, TextPairs[ins].SubTextKey, 30);
        }
    }
}
