/*
 * Shapes the ships sprite-sheet JSON is deserialized into: a root with Width, Height and a Sprites
 * list, and entries pairing a ShipsKeys name with a Rectangle.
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
    public class SpriteSheetEntryForShips
    {
        
        /// <summary>
        /// The JSON gives the enum member's name as a string.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public ShipsKeys Name;
        public Rectangle Bounds;
    }

    public class SpriteSheetDefnForShips
    {
        public int Width;
        public int Height;
        public List<SpriteSheetEntryForShips> Sprites;
    }


}
