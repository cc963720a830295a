/*
 * Static drawing helpers, colours and shared lookup tables for the game's UI. Every bolt helper
 * ends in the Color overload of DrawBolt, which draws the bolt cut-out from the UI sprite sheet
 * through the engine's shared SpriteBatch, so a batch must already be begun. Bolt colours come
 * from Colors, whose fields hold default transparent-black values until Colors.Initialise runs.
 * ChaoticUI.Initialise should therefore run before any bolt is drawn, and before a LevelTheme is
 * built with its parameterless constructor, which copies the blueprint colours.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Collections.Generic;
using System.Collections.Specialized;
using VerticesEngine;
using VerticesEngine.Graphics;
using VerticesEngine.UI;
using VerticesEngine.UI.Themes;

namespace ChaoticWorkshop.SDK.UI
{
    public static class ChaoticUI
    {
        public static void Initialise()
        {
            Colors.Initialise();
        }

        #region Biolerplate Graphics

        /// <summary>
        /// Half-transparent black used for every bolt shadow; shadow passes are drawn before the
        /// coloured bolts so no shadow covers a bolt.
        /// </summary>
        private static Color shadowBlack = Color.Black * 0.5f;
        /// <summary>
        /// The shadow shift is a fixed 2 pixels right and down, not multiplied by the bolt scale or
        /// the layout scale.
        /// </summary>
        private static Vector2 shadowOffset = new Vector2(2);
        /// <summary>
        /// Multiplies the white used for the title and body text in DrawTextBlock; at 1 the text is
        /// fully opaque white.
        /// </summary>
        private static float TitleBlockAlpha = 1;

        /// <summary>
        /// Draws a cluster of three bolts: the main bolt, a flipped 0.75-size bolt and a 0.5-size
        /// bolt. Their offsets grow with scale times 1.25, so at scale 1 they sit at (30,20) and
        /// (-10,30) from position.
        /// </summary>
        public static void DrawGoldBolt(Vector2 position, float rotation = 0, float scale = 1, SpriteEffects spriteEffects = SpriteEffects.None)
        {
            // All three shadows go down first so that each coloured bolt lands on top of every
            // shadow.
            DrawBolt(position + shadowOffset, shadowBlack, rotation, scale, spriteEffects);
            DrawBolt(position + new Vector2(24, 16) * scale * 1.25f + shadowOffset, shadowBlack, rotation, scale * 0.75f, SpriteEffects.FlipVertically);
            DrawBolt(position + new Vector2(-8, 24) * scale * 1.25f + shadowOffset, shadowBlack, rotation, scale * 0.5f, SpriteEffects.None);
            DrawBolt(position, BoltScoreType.Gold, rotation, scale, spriteEffects);
            // Multiplying a Color by a float scales every channel, alpha included, and values
            // above 255 saturate, so the smaller bolts come out slightly brighter than the main
            // one.
            DrawBolt(position + new Vector2(24, 16) * scale * 1.25f, Colors.GetBoltScoreColour(BoltScoreType.Gold) * 1.1f, rotation, scale * 0.75f, SpriteEffects.FlipVertically);
            DrawBolt(position + new Vector2(-8, 24) * scale * 1.25f, Colors.GetBoltScoreColour(BoltScoreType.Gold) * 1.25f, rotation, scale * 0.5f, SpriteEffects.None);
        }

        /// <summary>
        /// Two-bolt version of the gold cluster. The offset is not multiplied by 1.25, so at scale
        /// 1 the small flipped bolt sits at (24,16).
        /// </summary>
        public static void DrawSilverBolt(Vector2 position, float rotation = 0, float scale = 1, SpriteEffects spriteEffects = SpriteEffects.None)
        {
            DrawBolt(position + shadowOffset, shadowBlack, rotation, scale, spriteEffects);
            DrawBolt(position + new Vector2(24, 16) * scale + shadowOffset, shadowBlack, rotation, scale * 0.75f, SpriteEffects.FlipVertically);
            DrawBolt(position, BoltScoreType.Silver, rotation, scale, spriteEffects);
            DrawBolt(position + new Vector2(24, 16) * scale, Colors.GetBoltScoreColour(BoltScoreType.Silver) * 1.1f, rotation, scale * 0.75f, SpriteEffects.FlipVertically);
        }

        /// <summary>
        /// A single bolt, with its shadow also drawn at half the requested scale.
        /// </summary>
        public static void DrawBronzeBolt(Vector2 position, float rotation = 0, float scale = 1, SpriteEffects spriteEffects = SpriteEffects.None)
        {
            DrawBolt(position + shadowOffset, shadowBlack, rotation, scale * 0.5f, spriteEffects);
            DrawBolt(position, BoltScoreType.Bronze, rotation, scale * 0.5f, spriteEffects);
        }

        /// <summary>
        /// Maps the score tier to its colour; a tier with no matching case is drawn white.
        /// </summary>
        public static void DrawBolt(Vector2 position, BoltScoreType boltScoreType, float rotation = 0, float scale = 1, SpriteEffects spriteEffects = SpriteEffects.None)
        {
            DrawBolt(position, Colors.GetBoltScoreColour(boltScoreType), rotation, scale, spriteEffects);
        }

        /// <summary>
        /// Gold, silver and bronze bolts in one cluster without shadows. The offsets stay fixed in
        /// pixels and ignore scale, so large scales make the bolts overlap.
        /// </summary>
        public static void DrawThreeBolts(Vector2 position, float rotation = 0, float scale = 1, SpriteEffects spriteEffects = SpriteEffects.None)
        {
            DrawBolt(position, BoltScoreType.Gold, rotation, scale, spriteEffects);
            DrawBolt(position + new Vector2(24, 16), Colors.GetBoltScoreColour(BoltScoreType.Silver) * 1.1f, rotation, scale * 0.75f, SpriteEffects.FlipVertically);
            DrawBolt(position + new Vector2(-8, 24), Colors.GetBoltScoreColour(BoltScoreType.Bronze) * 1.25f, rotation, scale * 0.5f, SpriteEffects.None);
        }

        public static void DrawBolt(Vector2 position, Color color, float rotation = 0, float scale = 1, SpriteEffects spriteEffects = SpriteEffects.None)
        {
            // The origin is half the 64x64 source rectangle, (32,32), so position marks the bolt's
            // centre. The final scale is layout scale times scale times 2, so scale 1 draws about
            // 128 pixels per layout unit.
            vxGraphics.SpriteBatch.Draw(vxGUITheme.SpriteSheet, position, UITextureLocs.Bolt, color, rotation, UITextureLocs.Bolt.Size.ToVector2() / 2, vxLayout.Scale * scale * 2, spriteEffects, 1);
        }

        /// <summary>
        /// Draws a title in the viewer font with an indented body below it. The body is wrapped to
        /// MaxWidth unless that is -1. The return value is the unscaled size of the body text
        /// alone, without the title or the border.
        /// </summary>
        public static Vector2 DrawTextBlock(string Title, string Text, Vector2 position, int MaxWidth = -1, float scale = 1)
        {
            // Integer division gives a border of (4,2) and a title border of (4,4).
            Vector2 BorderSize = new Vector2(8 / 2, 4 / 2);
            Vector2 TitleBorderSize = new Vector2(8 / 2);
            Color BorderColor = Color.White * 0.5f;
            SpriteFont DefaultFont = vxGUITheme.Fonts.Font;
            SpriteFont TitleFont = vxInternalAssets.Fonts.ViewerFont;
            string FormattedText = Text;

            if (MaxWidth != -1)
            {
                FormattedText = DefaultFont.WrapString(Text, MaxWidth);
            }

            BorderColor = Color.White * TitleBlockAlpha;
            Vector2 TitleLoc = position + BorderSize;
            // The body is indented 24 pixels from position. It starts below the title's measured
            // height plus 8 more pixels: for a 20-pixel title, the body starts 28 pixels down.
            Vector2 TextLoc = position + BorderSize + new Vector2(BorderSize.X * 5, TitleFont.MeasureString(Title).Y + BorderSize.Y + TitleBorderSize.Y);

            vxGraphics.SpriteBatch.DrawString(TitleFont, Title, TitleLoc, BorderColor, 0, Vector2.Zero, vxLayout.Scale, SpriteEffects.None, 0);
            // The drop shadow is drawn 2 pixels down-right before the white pass so the text sits
            // on top of it.
            vxGraphics.SpriteBatch.DrawString(DefaultFont, FormattedText, TextLoc + Vector2.One * 2, Color.Black * 0.5f, 0, Vector2.Zero, vxLayout.Scale * scale, SpriteEffects.None, 0);
            vxGraphics.SpriteBatch.DrawString(DefaultFont, FormattedText, TextLoc, BorderColor, 0, Vector2.Zero, vxLayout.Scale * scale, SpriteEffects.None, 0);

            return DefaultFont.MeasureString(FormattedText);
        }

        #endregion
        #region Colours

        public static class Colors
        {
            public static Color BlueprintBlue { get; internal set; }
            public static Color MajorConstructionLine { get; internal set; }
            public static Color MinorConstructionLine { get; internal set; }

            /// <summary>
            /// Sets the bolt tier colours and the blueprint palette. SaddleBrown times 1.125
            /// brightens it, and its alpha saturates at 255.
            /// </summary>
            public static void Initialise()
            {
                BoltBronze = Color.SaddleBrown * 1.125f;
                BoltSilver = Color.AntiqueWhite;
                BoltGold = Color.Gold;

                BlueprintBlue = new Color(43, 125, 216);
                MinorConstructionLine = new Color(80, 144, 214);
                MajorConstructionLine = new Color(130, 169, 213);
            }

            public static OrderedDictionary SubCategoryColours = new OrderedDictionary();

            /// <summary>
            /// These stay transparent black until Initialise assigns them, so bolts drawn earlier
            /// are invisible.
            /// </summary>
            public static Color BoltBronze = new Color();
            public static Color BoltSilver = new Color();
            public static Color BoltGold = new Color();

            /// <summary>
            /// Starts from white so that any enum value without a case still returns a visible
            /// colour.
            /// </summary>
            public static Color GetBoltScoreColour(BoltScoreType boltScoreType)
            {
                Color color = Color.White;

                switch (boltScoreType)
                {
                    case BoltScoreType.Gold:
                        color = BoltGold;
                        break;
                    case BoltScoreType.Silver:
                        color = BoltSilver;
                        break;
                    case BoltScoreType.Bronze:
                        color = BoltBronze;
                        break;
                }

                return color;
            }
        }

        #endregion
        #region Themes

        /// <summary>
        /// Themes are keyed by string; a plain Dictionary throws on duplicate keys added with Add
        /// and on missing keys read through the indexer.
        /// </summary>
        public static Dictionary<string, LevelTheme> LevelThemes = new Dictionary<string, LevelTheme>();

        #endregion
        #region UI Textures

        /// <summary>
        /// Graphics loaded from the xml in "Assets/Sprites/spritesheet3_ui.xnb"
        /// </summary>
        public static class Textures
        {
            public static Texture2D CrumpledPaper;
            public static Texture2D ExplsnDistortion;

            /// <summary>
            /// Dictionary of all paper textures, the key being the paper parameter you wish to use in the <see cref="SceneViewDefinition"/>
            /// </summary>
            public static Dictionary<string, Texture2D> PaperCollection = new Dictionary<string, Texture2D>();
        }

        /// <summary>
        /// Rectangles for the locations of graphics on the UI sprite sheet
        /// </summary>
        public static class UITextureLocs
        {
            /// <summary>
            /// The bounds of the bolt on the UI sprite sheet
            /// </summary>
            public static Rectangle Bolt = new Rectangle(790, 136, 64, 64);

            /// <summary>
            /// Rectangle with the location, size and borders of the dialog background
            /// </summary>
            public static Rectangle DialogBckgrndLocation = new Rectangle(0, 504, 640, 388);

            /// <summary>
            /// The bounds of the Unlock Button, displaying the price in gold bolts. Used for unlocking the full version of the Game.
            /// </summary>
            public static Rectangle UnlockFullButtonLoc = new Rectangle(641, 757, 383, 128);

            /// <summary>
            /// UI Button
            /// </summary>
            public static Rectangle ButtonBlank = new Rectangle(952, 0, 72, 72);

            /// <summary>
            /// UI Button
            /// </summary>
            public static Rectangle ButtonBlank_Hover = new Rectangle(952, 72, 72, 72);
        }

        #endregion
    }
}
