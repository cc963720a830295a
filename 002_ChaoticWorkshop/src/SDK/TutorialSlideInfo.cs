/*
 * Holds the data for one tutorial slide: an image path and text, plus mobile text and flags for
 * mobile variants. Its public fields and parameterless constructor fit XmlSerializer.
 */
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using VerticesEngine;
using VerticesEngine.UI;
using VerticesEngine.UI.Controls;
using VerticesEngine.Diagnostics;

namespace ChaoticWorkshop.SDK
{
    public class TutorialSlideInfo
    {
        public bool hasMobileVersion = false;
        public bool hasMobileImg = false;

        public string pathToImg = "";
        public string text = "";

        public string mobileText = "";

        public TutorialSlideInfo()
        {
        }
    }
}
