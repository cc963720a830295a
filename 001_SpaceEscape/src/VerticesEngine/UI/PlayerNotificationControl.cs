/*
 * Draws a full-width "New High Score!" banner that slides in as the control's TransitionAlpha
 * rises toward 1. It shows the new and previous scores and the ship that set them. The constructor
 * looks up the ship's sprite through ShipStats, places the panel as a strip a third of the way
 * down the screen, and plays the coin and ship-deploy sounds at once. Each frame, Draw derives the
 * layout from TransitionAlpha: the background strip widens with its cube, the title box slides in
 * from the right while its text types out, and the score texts and ship slide in with it.
 */
using Microsoft.Xna.Framework;
using System;
using VerticesEngine.Audio;
using VerticesEngine.Graphics;
using VerticesEngine.UI.Controls;
using VerticesEngine.Input;
using Microsoft.Xna.Framework.Input;
using VerticesEngine.UI.Themes;
using System.Linq;
using Microsoft.Xna.Framework.Graphics;
using VerticesEngine;
using SpaceEscape.Entities;

namespace VerticesEngine.UI
{
    public class PlayerNotificationControl : vxPanel
    {
        string Title;
        /// <summary>
        /// Built from the ship key. Only its SpriteSheetLocation is read, to pick the ship image
        /// from the ships sprite sheet.
        /// </summary>
        ShipStats ShipStats;
        int newScore;
        int prevScore;
        SpaceEscape.ShipsKeys ships;
        /// <summary>
        /// Characters revealed so far by catString. It only grows, so the title types out once for
        /// each control.
        /// </summary>
        float titleStringLength;

        //colors
        protected float secondaryAlpha = 1f;
        protected float reqSecondaryAlpha = 1f;
        SpriteFont titleFont = vxGUITheme.Fonts.Size36;

        public PlayerNotificationControl(SpaceEscape.ShipsKeys ships, int newScore, int prevScore) : base(Rectangle.Empty)
        {
            this.ships = ships;
            ShipStats = new SpaceEscape.Entities.ShipStats(ships);
            Title = vxLocalizer.GetText("New High Score!");
            this.newScore = newScore;
            this.prevScore = prevScore;

            Width = (vxLayout.GetScaledWidth(237));
            Height = (vxLayout.GetScaledHeight(273));

            Position = new Vector2(0, vxScreen.Height/3);
            // Bounds spans the full screen width and a quarter of its height, starting at
            // Position.
            Bounds = vxLayout.GetRect(Position, vxScreen.Width, vxScreen.Height/4);

            vxAudioManager.PlaySound(this, SpaceEscape.SoundEffectKey.Coin, 1, 0.25f + (float)vxRandom.GetRandomValue() * 0.05f, true);
            vxAudioManager.PlaySound(this, SpaceEscape.SoundEffectKey.ShipDeploy, 1, 0.25f + (float)vxRandom.GetRandomValue() * 0.05f, true);
        }


        Vector2 ScreenCenter
        {
            get
            {
                return vxScreen.Viewport.Bounds.Center.ToVector2();
            }
        }

        public override void Draw()
        {
            // The strip's width follows the cube of TransitionAlpha, so it grows slowly and then
            // fast: at 0.5 it covers an eighth of the screen width, at 1 all of it. It reaches 32
            // pixels above and below Bounds.
            Rectangle gradientRect = new Rectangle(0, Bounds.Y - 32, (int)(vxScreen.Width* TransitionAlpha * TransitionAlpha * TransitionAlpha), Bounds.Height + 64);

            // On desktop a translucent black strip is drawn. Elsewhere the blurred scene is drawn
            // with the strip as both destination and source rectangle, so the same screen region
            // shows through blurred, framed by a black border.
            if (vxEngine.PlatformType == vxPlatformHardwareType.Desktop)
            {
                vxGraphics.SpriteBatch.Draw(DefaultTexture, gradientRect, gradientRect, Color.Black * 0.75f * Alpha);
            }
            else
            {
                vxGraphics.SpriteBatch.Draw(DefaultTexture, gradientRect.GetBorder(2), Color.Black * Alpha);
                vxGraphics.SpriteBatch.Draw(vxRenderPipeline.Instance.BlurredScene, gradientRect, gradientRect, Color.White * 0.5f * Alpha);
            }

            var pos = new Vector2(gradientRect.X + 64, gradientRect.Y-titleFont.LineSpacing*1.125f);
            // The factor 0.5 + 0.5 × sine keeps the lerp amount between 0 and 1, so the colour
            // cycles between magenta and cyan over time.
            Color color = Color.Lerp(Color.Magenta, Color.Cyan, Math.Abs(0.5f + 0.5f * vxMathHelper.Sin(MathHelper.ToDegrees(vxTime.TotalGameTime * 3))));
            // The title box starts at x = screen width × (1 − TransitionAlpha), so it enters from
            // the right edge.
            Rectangle titleRect = vxLayout.GetRect(vxScreen.Width * (1f - TransitionAlpha), pos.Y, vxScreen.Width, titleFont.LineSpacing);
            // Typing speed scales with TransitionAlpha and is cut to an int: at 0.5 it is 22, and
            // nothing advances while TransitionAlpha is 0.
            string catStr = catString(Title, (int)(45 * TransitionAlpha), ref titleStringLength);

            // Two borders, a black one and then a thinner coloured one, are drawn before the text
            // so the text lies on top. Each string below is drawn first in black at a small
            // offset, as a drop shadow.
            vxGraphics.SpriteBatch.Draw(DefaultTexture, titleRect.GetBorder(6), Color.Black * TransitionAlpha);
            vxGraphics.SpriteBatch.Draw(DefaultTexture, titleRect.GetBorder(4), color * TransitionAlpha);
            vxGraphics.SpriteBatch.DrawString(titleFont, catStr, pos + Vector2.One * 2, Color.Black * 0.5f * TransitionAlpha);
            vxGraphics.SpriteBatch.DrawString(titleFont, catStr, pos, Color.White * TransitionAlpha);

            SpriteFont font = vxGUITheme.Fonts.Size20;
            // The offset Bounds.Width × (1 − TransitionAlpha³) slides the heading in from the
            // right and reaches zero when fully shown.
            var newPos = new Vector2(Bounds.Center.X, titleRect.Bottom + Padding.Y * 2) + new Vector2(Bounds.Width * (1f - (TransitionAlpha * TransitionAlpha * TransitionAlpha)), 0);
            string title = "New High Score!";

            vxGraphics.SpriteBatch.DrawString(font, title, newPos + Vector2.One * 4 * vxLayout.ScaleAvg, Color.Black);
            color = Color.Lerp(Color.Magenta, Color.White, Math.Abs(0.5f + 0.5f * vxMathHelper.Sin(MathHelper.ToDegrees(vxTime.TotalGameTime * 3))));
            vxGraphics.SpriteBatch.DrawString(font, title, newPos, color);

            var newStr = new Vector2(Bounds.Center.X + font.LineSpacing, titleRect.Bottom + Padding.Y * 2) + new Vector2(Bounds.Width * (1f - (TransitionAlpha * TransitionAlpha * TransitionAlpha)), font.LineSpacing);
            // "#,##0" adds group separators in the current culture, so 12345 shows as "12,345m"
            // where that separator is a comma.
            string str = newScore.ToString("#,##0") + "m";
            SpriteFont fontHS = vxGUITheme.Fonts.Size36;

            vxGraphics.SpriteBatch.DrawString(fontHS, str, newStr + Vector2.One * 4 * vxLayout.ScaleAvg, Color.Black);
            vxGraphics.SpriteBatch.DrawString(fontHS, str, newStr, color);


            var prevPos = new Vector2(newPos.X, newStr.Y + fontHS.LineSpacing * 1.5f);
            string pStr = "Previous Score!";
            SpriteFont prevFont = vxGUITheme.Fonts.Size20;
            vxGraphics.SpriteBatch.DrawString(prevFont, pStr, prevPos + Vector2.One * 4 * vxLayout.ScaleAvg, Color.Black);
            vxGraphics.SpriteBatch.DrawString(prevFont, pStr, prevPos, Color.White);


            var prevPosStr = new Vector2(newStr.X, prevPos.Y + font.LineSpacing);
            string prevStrNum = prevScore.ToString("#,##0") + "m";
            SpriteFont prevNumFont = vxGUITheme.Fonts.Size20;
            vxGraphics.SpriteBatch.DrawString(prevNumFont, prevStrNum, prevPosStr + Vector2.One * 4 * vxLayout.ScaleAvg, Color.Black);
            vxGraphics.SpriteBatch.DrawString(prevNumFont, prevStrNum, prevPosStr, Color.White);

            float shipScale = 4 * vxLayout.ScaleAvg;
            float shipRot = -(float)Math.PI / 4;
            Rectangle cloudRect = SpaceEscape.SpriteSheets.GetSpriteInfo(SpaceEscape.EntitiesKeys.ExplosionCloud2).Bounds;
            // The ship sits left of the new score, by the cloud sprite's width at shipScale, and a
            // little below it.
            Vector2 shipPosition = new Vector2(newStr.X - cloudRect.Width * shipScale, newStr.Y + cloudRect.Height * shipScale / 2 + vxLayout.Scale.Y * 16);

            // Desktop screens that are not TV shift the ship right by a third of the scaled cloud
            // width and down by twice the scaled padding.
            if (vxEngine.PlatformType == vxPlatformHardwareType.Desktop && !SpaceEscape.MainGame.IsTV)
            {
                shipPosition += new Vector2(cloudRect.Width * shipScale / 3, Padding.Y * vxLayout.Scale.Y * 2);
            }

            // Layers are drawn back to front. First comes an explosion cloud turned 90 degrees at
            // half opacity, then the ship's dark shadow offset by 8 scaled pixels, then the ship
            // itself; the shadow and ship are both tilted −45 degrees. Every layer uses half the
            // ship sprite's size as its origin.
            SpriteBatch.Draw(SpaceEscape.SpriteSheets.EntitiesSpriteSheet, shipPosition, cloudRect, Color.White * 0.5f * TransitionAlpha, (float)Math.PI / 2, ShipStats.SpriteSheetLocation.Size.ToVector2() / 2, shipScale, SpriteEffects.None, 1f);
            SpriteBatch.Draw(SpaceEscape.SpriteSheets.ShipsSpriteSheet, shipPosition + new Vector2(8) * vxLayout.ScaleAvg, ShipStats.SpriteSheetLocation, Color.Black * 0.75f * TransitionAlpha, shipRot, ShipStats.SpriteSheetLocation.Size.ToVector2() / 2, shipScale, SpriteEffects.None, 1f);
            SpriteBatch.Draw(SpaceEscape.SpriteSheets.ShipsSpriteSheet, shipPosition, ShipStats.SpriteSheetLocation, Color.White * TransitionAlpha, shipRot, ShipStats.SpriteSheetLocation.Size.ToVector2() / 2, shipScale, SpriteEffects.None, 1f);
        }

        /// <summary>
        /// curLenth advances by DeltaTime × resp. Its integer part, capped at the text length, is
        /// the number of characters shown, with a trailing "_" until the title is complete. Unlike
        /// the slider button's version, no wrapping is done here.
        /// </summary>
        private string catString(string fullText, int resp, ref float curLenth)
        {
            string displayString = fullText;
            curLenth += vxTime.DeltaTime * resp;
            int curIndex = MathHelper.Min((int)curLenth, displayString.Length);
            displayString = fullText.Substring(0, curIndex);
            if (curIndex < fullText.Length) displayString += "_";
            return displayString;
        }
    }
}
