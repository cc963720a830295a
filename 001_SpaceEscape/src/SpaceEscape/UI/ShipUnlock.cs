/*
 * Shows a message box announcing a newly unlocked ship, with white streaks falling behind it.
 * ShipUnlockDialog builds its stats from the ship key. On LoadContent it plays a sound and spaces
 * UnlockRays across the screen width. Each Draw moves and draws every ray, then draws the ship
 * sprite and an "unlocked" caption centred on the form. UnlockRays keeps its own position, so the
 * streak motion lives in its Draw.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SpaceEscape.Entities;
using System;
using System.Collections.Generic;
using VerticesEngine;
using VerticesEngine.Audio;
using VerticesEngine.Graphics;
using VerticesEngine.UI;
using VerticesEngine.UI.Controls;
using VerticesEngine.UI.MessageBoxs;
using VerticesEngine.UI.Themes;

namespace SpaceEscape.UI
{
    /// <summary>
    /// A single falling streak; each Draw both advances it and draws it, so it moves 10 px per
    /// frame.
    /// </summary>
    public class UnlockRays: vxGameObject
    {
        Texture2D txtr;
        Vector2 Position;

        Rectangle size = new Rectangle(0, 0, 2, 100);
        int height = 100;

        public UnlockRays(Vector2 strtPos)
        {
            txtr = vxInternalAssets.Textures.Blank;
            Position = strtPos;
            // Width 1 and the 100 px height replace the 2 px width from the field initialiser.
            size = new Rectangle(0, 0, 1, height);
        }

        public void Draw()
        {
            Position += new Vector2(0, 10);

            // Once the streak's top passes the bottom edge, it restarts fully above the screen at
            // -height and slides back in.
            if(Position.Y > vxGraphics.GraphicsDevice.Viewport.Height)
            {
                Position = new Vector2(Position.X, -height);
            }

            vxGraphics.SpriteBatch.Draw(txtr, Position,size,Color.White);
        }
    }

    public class ShipUnlockDialog : vxMessageBox
    {
        public vxScrollPanel ScrollPanel;
        ShipStats ShipStats;

        Vector4 Margin = new Vector4(0);

        public new LevelScreenBaseClass CurrentLevel => (LevelScreenBaseClass)vxEngine.Instance.CurrentScene;

        List<UnlockRays> rays = new List<UnlockRays>();


        /// <summary>
        /// The blank spaces and newlines give the box an empty body large enough to draw the ship
        /// and caption over.
        /// </summary>
        public ShipUnlockDialog(ShipsKeys shipsKeys) : base("                              " +
            "\n\n\n\n\n\n\n\n\n\n\n\n\n\n", "Ship Unlocked")
        {
            ShipStats = new ShipStats(shipsKeys);
        }

        public override void LoadContent()
        {
            base.LoadContent();

            vxAudioManager.PlaySoundNow(SoundEffectKey.ShipDeploy);

            // One ray every 40 px of width: a 1280-wide viewport gives rays at 0, 40, ..., 1240,
            // 32 in all. Each start height comes from a Random seeded with i*i, so the layout is
            // the same every time the dialog opens.
            for(int i = 0; i < GraphicsDevice.Viewport.Width; i++)
            {
                if(i % 40==0)
                rays.Add(new UnlockRays(new Vector2(i, (float)new Random(i*i).Next(0,GraphicsDevice.Viewport.Width - 1))));
            }
        }

        public override void Draw()
        {
            base.Draw();

            // Opens its own batch with point sampling after base.Draw and closes it at the end of
            // this method.
            SpriteBatch.Begin(samplerState: SamplerState.PointClamp);


            foreach (UnlockRays r in rays)
            {
                r.Draw();
            }


            Vector2 Center = new Vector2(ArtProvider.FormBounds.Center.X, ArtProvider.FormBounds.Center.Y);

            float scale = 2;

            // A main-sheet sprite, rotated a quarter turn, sits behind the ship at half opacity.
            SpriteBatch.Draw(vxGraphics.MainSpriteSheet, Center, new Rectangle(64, 128 + 64, 64, 64), Color.White * 0.5f * TransitionAlpha, MathHelper.PiOver2, ShipStats.SpriteSheetLocation.Size.ToVector2() / 2, scale, SpriteEffects.None, 1);

            // A black copy offset by 5 px serves as a drop shadow, then the ship itself is drawn
            // at double size.
            SpriteBatch.Draw(SpriteSheets.ShipsSpriteSheet,
                    Center + new Vector2(5), ShipStats.SpriteSheetLocation, Color.Black * 0.75f * TransitionAlpha, 0, ShipStats.SpriteSheetLocation.Size.ToVector2() / 2, scale, SpriteEffects.None, 1);

            SpriteBatch.Draw(SpriteSheets.ShipsSpriteSheet,
                    Center, ShipStats.SpriteSheetLocation, Color.White * TransitionAlpha, 0, ShipStats.SpriteSheetLocation.Size.ToVector2() / 2, scale, SpriteEffects.None, 1);

            float padding = vxLayout.GetScaledSize(25);

            string text = ShipStats.Title + " \n" + vxLocalizer.GetText("Ship/Status/Unlocked") + "!";
            SpriteFont font = vxGUITheme.Fonts.Size16;
            Vector2 size = font.MeasureString(text);

            Vector2 pos = new Vector2(ArtProvider.FormBounds.Center.X,
                    ArtProvider.TitlePosition.Y + font.LineSpacing * 3);

            Vector2 padd = new Vector2(2, 5);

            // A themed box sized to the unscaled text plus 2 px by 5 px padding on each side,
            // centred on pos.
            RenderUtil.DrawThemeBackground(SpriteBatch, new Rectangle((int)(pos.X - size.X / 2 - padd.X),
                    (int)(pos.Y - size.Y / 2 - padd.Y),
                    (int)(size.X + padd.X * 2), (int)(size.Y + padd.Y * 2)),
                    new Rectangle(0, 0, 1, 1), Color.DeepSkyBlue,
                    TransitionAlpha, 8);

            // The shadow, then the caption, both drawn around their centre at 1.25 times the
            // layout scale.
            SpriteBatch.DrawString(font, text, pos + new Vector2(2), Color.Black * 0.75f,
                0, size / 2, vxLayout.ScaleAvg * 1.25f, SpriteEffects.None, 1);

            SpriteBatch.DrawString(font, text, pos,
                Color.White, 0, size / 2, vxLayout.ScaleAvg * 1.25f, SpriteEffects.None, 1);

            SpriteBatch.End();
        }
    }
}
