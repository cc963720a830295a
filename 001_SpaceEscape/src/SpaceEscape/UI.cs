/*
 * Shapes the UI sprite-sheet JSON is deserialized into: a root with Width, Height and a Sprites
 * list, and entries pairing a UIKeys name with a Rectangle.
 */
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
    public class SpriteSheetEntryForUI
    {
        
        /// <summary>
        /// The JSON gives the enum member's name as a string.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public UIKeys Name;
        public Rectangle Bounds;
    }

    public class SpriteSheetDefnForUI
    {
        public int Width;
        public int Height;
        public List<SpriteSheetEntryForUI> Sprites;
    }


}
