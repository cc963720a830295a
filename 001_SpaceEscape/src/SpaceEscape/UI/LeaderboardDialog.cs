/*
 * Shows leaderboard results and reward screens. LeaderboardDialog requests a board from
 * AppDashManager and sorts the returned entries by score. It fills its scroll panel with ranked
 * rows, can place the run just played in its ranked slot, scrolls toward that slot and fades out
 * an animated loading label. LeaderboardDialogItem draws one row with a ship icon and highlights
 * the current run or any entry of the signed-in player. The other screens show a new high score
 * notice, an unlocked ship with rays and pulsing outlines, and a button whose background cycles
 * colours.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SpaceEscape.Entities;
using SpaceEscape.UI;
using System;
using System.Collections.Generic;
using VerticesEngine;
using VerticesEngine.AppDash;
using VerticesEngine.Audio;
using VerticesEngine.Graphics;
using VerticesEngine.Input;
using VerticesEngine.Profile;
using VerticesEngine.UI;
using VerticesEngine.UI.Controls;
using VerticesEngine.UI.Dialogs;
using VerticesEngine.UI.Events;
using VerticesEngine.UI.Menus;
using VerticesEngine.UI.Themes;

namespace SpaceEscape.UI
{
    public class LeaderboardDialog : ScrollPanelDialog
    {
        /// <summary>
        /// The loading label is centred on the scroll panel. Its alpha eases toward 1 while
        /// isLoadingVisible is true and toward 0 once the callback clears it.
        /// </summary>
        SpriteFont loadingFont;
        string loadingText;
        Vector2 loadingTxtPos, loadingTxtSize;
        float loadingAlpha = 1;
        bool isLoadingVisible = true;
        Action requestEntries;
        /// <summary>
        /// Counts Draw calls and sets how many trailing dots the loading label shows.
        /// </summary>
        int dotIncrementer;
        /// <summary>
        /// A score of -1 skips ranking the current run, and the null name keeps it from being
        /// appended, so only the fetched entries are listed.
        /// </summary>
        public LeaderboardDialog(string leaderboardId, GamePlayType gameMode)
            : this(leaderboardId, gameMode, new LeaderboardEntry() { score = -1 }) { }
        public LeaderboardDialog(string leaderboardId, GamePlayType gameMode, LeaderboardEntry currentRun)
            : base("Profile/Leaderboards", vxEnumButtonTypes.OK)
        {
            // The game mode name prefixes the title; the same name in lower case is sent with the
            // request and filters the returned entries.
            Title = gameMode.ToString() + "-" + Title;
            var gameModeString = gameMode.ToString().ToLower();
            // Results come back in a callback, so the loading text stays up until it runs. The request
            // goes out once LoadContent has built the scroll panel that the callback fills.
            requestEntries = () => AppDashManager.Instance.GetLeaderboard(
                leaderboardId,
                gameModeString,
                new Action<List<LeaderboardEntry>>(entries =>
                {
                    // hasPosition makes sure the current run is placed at most once.
                    // currentRunIsDrawn marks whether the row added in this iteration is that run.
                    var hasPosition = false;
                    var currentRunIsDrawn = false;
                    // Sort list desc
                    entries.Sort((x, y) => y.score.CompareTo(x.score));
                    // i numbers only the rows actually added, so entries of other game modes leave
                    // no gaps in the ranks. positionFloat keeps the raw list index x for
                    // scrolling.
                    int i = 0;
                    float positionFloat = 0;
                    for (int x = 0; x < entries.Count; x++)
                    {
                        currentRunIsDrawn = false;
                        if (entries[x].gameMode == gameModeString)
                        {
                            // Ranking needs a positive score and happens at the first entry with a
                            // lower score, or with an equal score and the same id. Example: sorted
                            // scores 500, 300, 100 and a run of 350 match at x = 1, so the rows
                            // read 500, the run, 100.
                            if (currentRun.score > 0)
                            {
                                if (!hasPosition)
                                {
                                    if (entries[x].score < currentRun.score ||
                                        (entries[x].score == currentRun.score &&
                                        entries[x].id == currentRun.id))
                                    {
                                        positionFloat = x;
                                        hasPosition = true;
                                        currentRunIsDrawn = true;
                                    }
                                }
                            }


                            // On the matched slot the current run is shown in place of entries[x]
                            // and flagged as the current run; every other entry of this mode is
                            // shown as fetched.
                            ScrollPanel.AddItem(new LeaderboardDialogItem(i++, (currentRunIsDrawn ? currentRun : entries[x]), currentRunIsDrawn));
                        }
                    }

                    // A named run that was not placed above is appended as the last row. That
                    // happens when its score is zero or less, or when no entry scored lower and no
                    // tie matched its id.
                    if (!hasPosition && currentRun.name != null)
                    {
                        hasPosition = true;
                        ScrollPanel.AddItem(new LeaderboardDialogItem(i++, currentRun, true));
                    }
                    ScrollPanel.ResetLayout();
                    // Scrolls to the run's list index as a fraction of the entry count: x = 1 of 3
                    // entries moves the bar one third of MaxTravel. With no entries the division
                    // is skipped.
                    if (entries.Count > 0)
                        ScrollPanel.ScrollBar.TravelPosition = (ScrollPanel.ScrollBar.MaxTravel * (positionFloat / entries.Count));
                    // Clearing this lets Draw fade the loading label out.
                    isLoadingVisible = false;
                }));
        }

        /// <summary>
        /// After the request goes out, the label is placed at the scroll panel's centre and
        /// measured once; half that size later serves as the draw origin.
        /// </summary>
        public override void LoadContent()
        {
            base.LoadContent();
            requestEntries();
            OKButton.SetLocalisedText("Back");

            loadingFont = vxGUITheme.Fonts.Size20;
            loadingText = "Loading";
            loadingTxtPos = ScrollPanel.Bounds.Center.ToVector2();

            loadingTxtSize = loadingFont.MeasureString(loadingText);
        }


        public override void Draw()
        {
            // The dot count cycles from 0 to 4, and each count lasts 7 draws: dotIncrementer 20
            // gives 20 / 7 = 2, so "Loading..". The timing follows draw calls, not elapsed time.
            dotIncrementer++;
            base.Draw();

            // Eases alpha toward 1 while loading and toward 0 after the results arrive, so the
            // label fades instead of vanishing.
            loadingAlpha = vxMathHelper.Smooth(loadingAlpha, isLoadingVisible ? 1 : 0, 4f);
            var dots = loadingText + new String('.', (dotIncrementer / 7) % 5);
            vxGraphics.SpriteBatch.Begin("Loading");
            // A black copy offset by 4 pixels at 75% alpha is the shadow. Both copies use half the
            // size of "Loading" without dots as origin, so the word stays centred and the dots
            // extend to the right.
            vxGraphics.SpriteBatch.DrawString(loadingFont, dots, loadingTxtPos + (Vector2.One * 4),
                Color.Black * 0.75f * loadingAlpha, vxLayout.ScaleAvg, loadingTxtSize / 2);

            vxGraphics.SpriteBatch.DrawString(loadingFont, dots, loadingTxtPos, Color.White * loadingAlpha,
                vxLayout.ScaleAvg, loadingTxtSize / 2);
            vxGraphics.SpriteBatch.End();
        }
    }

    public class LeaderboardDialogItem : vxScrollPanelItem
    {
        string Title, Description;
        int ImgSize = 64;
        Rectangle IconLocation;
        float pulseScale;
        string positionIndex;
        /// <summary>
        /// True for the run just played and for any entry whose id matches the signed-in player;
        /// either way the row pulses.
        /// </summary>
        bool IsCurrentRun;
        /// <summary>
        /// Magenta marks the run just played; cyan marks the player's other entries.
        /// </summary>
        Color pulseColour = Color.Magenta;
        Vector2 txtScalar;
        public LeaderboardDialogItem(int index, LeaderboardEntry entry, bool IsCurrentRun = false) : base("", Vector2.Zero, null, 0)
        {
            this.IsCurrentRun = IsCurrentRun;
            // The signed-in player's own entries get the cyan highlight even when they are not the
            // current run. The coin sound below tests the constructor argument, which shadows the
            // field, so it plays only for the run just played.
            if (!IsCurrentRun && entry.id == vxPlatform.Player.Id)
            {
                pulseColour = Color.Cyan;
                this.IsCurrentRun = true;
            }
            // Ranks are shown one-based: index 0 appears as 1.
            positionIndex = string.Format("{0}", index + 1);
            Title = entry.name;
            // Adds thousands separators and keeps at least one digit: 1234567 appears as 1,234,567
            // and 0 as 0.
            Description = entry.score.ToString("#,##0");
            ShipsKeys shipsKeys = ShipsKeys.MarkTwo;
            // Reads the icon as a ShipsKeys name; an unknown or missing name keeps the MarkTwo
            // icon.
            if (Enum.TryParse(typeof(ShipsKeys), entry.icon, out object shipKeyObj))
            {
                shipsKeys = (ShipsKeys)shipKeyObj;
            }

            IconLocation = SpriteSheets.GetSpriteInfo(shipsKeys).Bounds;

            ImgSize = GetScaledSize(48);
            this.Height = GetScaledSize(72);
            Padding = new Vector2(10);

            txtScalar = Vector2.One;

            if (IsCurrentRun)
            {
                vxAudioManager.PlaySound(this, SoundEffectKey.Coin, 1f, 0.25f + (float)vxRandom.GetRandomValue() * 0.05f, true);
            }
        }

        public override void Draw()
        {
            Font = vxGUITheme.Fonts.Size16;
            Color myOutlineColour = Color.White;
            // pulseScale eases from 0 toward 144 over successive draws. The outer border drawn at
            // that offset has alpha 1 - pulseScale / 144, so at 72 it is half opaque and it fades
            // out as the value nears 144.
            pulseScale = vxMathHelper.Smooth(pulseScale, 144, 8);

            if (IsCurrentRun)
            {
                // The outline colour swings between the pulse colour and white, following the
                // absolute sine of game time.
                myOutlineColour = Color.Lerp(pulseColour, Color.White,
                    Math.Abs(vxMathHelper.Sin(MathHelper.ToDegrees((float)vxTime.TotalGameTime * 3))));

                SpriteBatch.Draw(DefaultTexture, Bounds.GetBorder(2), myOutlineColour);
                SpriteBatch.Draw(DefaultTexture, Bounds.GetBorder((int)pulseScale), Color.White * (1 - (pulseScale / 144)));
            }

            SpriteBatch.Draw(DefaultTexture, Bounds, Color.Black);

            SpriteBatch.Draw(DefaultTexture, Bounds.GetBorder(-1), Color.DarkGray * 0.25f);

            // The icon square sits at the top left inside the padding. An aura sprite is drawn
            // around it at half the outline colour's strength, and the ship icon goes on top.
            var imgRect = new Rectangle((int)(Position.X + Padding.X), (int)(Position.Y + Padding.Y), ImgSize, ImgSize);

            SpriteBatch.Draw(SpriteSheets.EntitiesSpriteSheet, imgRect.GetBorder(5), // Aura Image
                SpriteSheets.GetSpriteInfo(EntitiesKeys.ExplosionCloud2).Bounds,
                myOutlineColour * Alpha * 0.5f, 0, Vector2.Zero, SpriteEffects.None, 1);

            SpriteBatch.Draw(SpriteSheets.ShipsSpriteSheet, imgRect, // Icon Type Image
                IconLocation,
                Color.White * Alpha, 0, Vector2.Zero, SpriteEffects.None, 1);


            // Position Index:
            SpriteFont PositionIndexFont = vxGUITheme.Fonts.Size24;
            // The rank is drawn two paddings past the icon. The name follows four paddings plus
            // the rank's measured width past the icon.
            vxGraphics.SpriteBatch.DrawString(PositionIndexFont, positionIndex,
                Position + Padding + new Vector2(imgRect.Width + Padding.X * 2, 0),
                myOutlineColour, 0, Vector2.Zero, txtScalar * TransitionAlpha, SpriteEffects.None, 1);

            // Title:
            vxGraphics.SpriteBatch.DrawString(Font, Title,
                Position + Padding + new Vector2(imgRect.Width + Padding.X * 4 + PositionIndexFont.MeasureString(positionIndex).X, 0),
                myOutlineColour, 0, Vector2.Zero, txtScalar * TransitionAlpha, SpriteEffects.None, 1);

            SpriteFont descriptionFont = vxGUITheme.Fonts.Size16;
            Vector2 descriptionTxtRect = descriptionFont.MeasureString(Description);
            // Right-aligns the score: with Bounds.Right 500, padding 10 and a text width of 60,
            // the text starts at x = 430.
            Point myPos = new Point((int)(Bounds.Right - Padding.X - descriptionTxtRect.X),
                (int)(Position.Y + Padding.Y));
            // Description:
            vxGraphics.SpriteBatch.DrawString(descriptionFont, Description,
                myPos.ToVector2(), myOutlineColour, 0, Vector2.Zero, txtScalar * TransitionAlpha, SpriteEffects.None, 1);

        }

    }

    public class NewHighScoreLeaderboardScreen : vxMenuBaseScreen
    {
        PlayerNotificationControl slider;
        public NewHighScoreLeaderboardScreen(GamePlayType GamePlayType, ShipsKeys shipsKeys, int newScore, int prevScore) : base("New High Score!")
        {
            // The notification control is created here, so it already exists when LoadContent adds
            // it and places the OK button against its bounds.
            slider = new PlayerNotificationControl(shipsKeys, newScore, prevScore);
        }

        public override void LoadContent()
        {
            base.LoadContent();
            UIManager.Add(slider);
            var okBtn = new vxButtonControl("Misc/Action/OK",
                new Vector2(8, VerticesEngine.vxScreen.Height - vxButtonControl.DefaultHeight - 8));
            // Replaces the constructor position: the button sits 32 scaled units right of the
            // control's horizontal centre and one button height below its bottom edge.
            okBtn.Position = new Vector2(slider.Bounds.Center.X + vxLayout.Scale.X * 32, slider.Bounds.Bottom + okBtn.Height);
            AddUIItem(okBtn, false);
            okBtn.Clicked += OkBtn_Clicked;
        }

        private void OkBtn_Clicked(object sender, vxGuiItemClickEventArgs e)
        {
            // Closing goes through OnCancel, the same path that Update uses for the A button and
            // Enter.
            OnCancel(PlayerIndex.One);
        }

        public override void Update()
        {
            base.Update();
            if (vxInput.IsNewButtonPressed(Microsoft.Xna.Framework.Input.Buttons.A) ||
                vxInput.IsNewKeyPress(Microsoft.Xna.Framework.Input.Keys.Enter))
            {
                // Passes null sender and arguments; the handler reads neither.
                OkBtn_Clicked(null, null);
            }
        }
    }

    public class ShipUnlockScreen : vxDialogBase
    {
        ShipStats ShipStats;
        float pulseScale;
        List<UnlockRays> rays = new List<UnlockRays>();
        public ShipUnlockScreen(ShipsKeys shipsKeys) : base("Ship Unlocked!", vxEnumButtonTypes.OK)
        {
            ShipStats = new ShipStats(shipsKeys);
        }

        public override void LoadContent()
        {
            base.LoadContent();
            vxAudioManager.PlaySoundNow(SoundEffectKey.ShipDeploy, 1, 0, true);
            // Places one ray every 40 pixels of viewport width, so 1280 pixels give 32 rays. Each
            // second coordinate comes from a Random seeded with i * i and falls between 0 and
            // width - 2, so the layout is the same every time the screen opens.
            for (int i = 0; i < GraphicsDevice.Viewport.Width; i++)
            {
                if (i % 40 == 0)
                {
                    rays.Add(new UnlockRays(new Vector2(i, new Random(i * i).Next(0, GraphicsDevice.Viewport.Width - 1))));
                }
            }
        }

        public override void Draw()
        {
            base.Draw();

            // Draw order: rays, a rotated glow sprite, the ship's shadow offset by 5 pixels, the
            // ship at three times the average layout scale, the pulsing outlines, a themed box and
            // the two captions.
            SpriteBatch.Begin(samplerState: SamplerState.PointClamp);

            foreach (var ray in rays)
            {
                ray.Draw();
            }

            Vector2 shipPos = new Vector2(ArtProvider.FormBounds.Center.X, ArtProvider.FormBounds.Center.Y);
            float scalar = vxLayout.ScaleAvg * 3;
            // The glow is a fixed 64 by 64 region of the main sprite sheet, rotated a quarter
            // turn, and it uses the ship sprite's half size as origin.
            SpriteBatch.Draw(vxGraphics.MainSpriteSheet, shipPos, new Rectangle(64, 192, 64, 64), Color.White * 0.5f * TransitionAlpha,
                MathHelper.PiOver2, ShipStats.SpriteSheetLocation.Size.ToVector2() / 2, scalar, SpriteEffects.None, 1);

            //Shadow of Ship at Level Start
            SpriteBatch.Draw(SpriteSheets.ShipsSpriteSheet, shipPos + new Vector2(5), ShipStats.SpriteSheetLocation,
                Color.Black * 0.75f * TransitionAlpha, 0, ShipStats.SpriteSheetLocation.Size.ToVector2() / 2, scalar, SpriteEffects.None, 1);
            //Ship at Level Start
            SpriteBatch.Draw(SpriteSheets.ShipsSpriteSheet, shipPos, ShipStats.SpriteSheetLocation,
                Color.White * TransitionAlpha, 0, ShipStats.SpriteSheetLocation.Size.ToVector2() / 2, scalar, SpriteEffects.None, 1);

            //Text to Draw
            string ShipName = ShipStats.Title;
            var regularText = vxGUITheme.Fonts.Size24;
            Vector2 ShipNameTxtSize = regularText.MeasureString(ShipName);
            // The ship name sits three scaled line heights above the form's bottom edge, and the
            // "Unlocked" caption one scaled line below it; both are horizontally centred.
            var shipNamePos = new Vector2(ArtProvider.FormBounds.Center.X, ArtProvider.FormBounds.Bottom - regularText.LineSpacing * 3 * vxLayout.Scale.Y);

            var unlockTxt = vxLocalizer.GetText("Ship/Status/Unlocked") + "!";
            var unlockFont = vxGUITheme.Fonts.Size20;
            var unlockTxtSize = unlockFont.MeasureString(unlockTxt);
            var unlockedPos = new Vector2(ArtProvider.FormBounds.Center.X, shipNamePos.Y + unlockFont.LineSpacing * vxLayout.Scale.Y);

            // The box starts at whichever caption's left edge lies further left and is as wide as
            // the wider caption. Its height is both fonts' line spacing, starting 12 pixels above
            // the name's centre line.
            var outlineRect = vxLayout.GetRect(
                Math.Min(shipNamePos.X - (ShipNameTxtSize.X / 2) * vxLayout.Scale.X,
                unlockedPos.X - unlockTxtSize.X / 2 * vxLayout.Scale.X),
                shipNamePos.Y - 12,
                Math.Max(ShipNameTxtSize.X, unlockTxtSize.X) * vxLayout.Scale.X,
                regularText.LineSpacing + unlockFont.LineSpacing);

            // Runs the same 0-to-144 pulse as the leaderboard rows: the dialog border and the
            // caption box border both fade out as the value nears 144.
            pulseScale = vxMathHelper.Smooth(pulseScale, 144, 8);

            //White Outline
            SpriteBatch.Draw(vxInternalAssets.Textures.Blank, Bounds.GetBorder((int)pulseScale),
                Color.White * (1 - (pulseScale / 144)));

            SpriteBatch.Draw(vxInternalAssets.Textures.Blank, outlineRect.GetBorder((int)pulseScale),
                Color.White * (1 - (pulseScale / 144)));

            // The themed box is drawn behind the captions. Each caption is drawn twice: a 75%
            // black copy offset by 3 pixels as shadow, then white, centred by half its measured
            // size.
            RenderUtil.DrawThemeBackground(outlineRect.GetBorder(8), Color.DeepPink * 1.125f, TransitionAlpha, 8);

            SpriteBatch.DrawString(regularText, ShipName,
                shipNamePos + Vector2.One * 3, Color.Black * 0.75f,
                    0, ShipNameTxtSize / 2, vxLayout.Scale, SpriteEffects.None, 1);
            SpriteBatch.DrawString(regularText, ShipName, shipNamePos, Color.White,
                0, ShipNameTxtSize / 2, vxLayout.Scale, SpriteEffects.None, 1);

            SpriteBatch.DrawString(unlockFont, unlockTxt,
                unlockedPos + Vector2.One * 3, Color.Black * 0.75f,
                    0, unlockTxtSize / 2, vxLayout.Scale, SpriteEffects.None, 1);
            SpriteBatch.DrawString(unlockFont, unlockTxt, unlockedPos, Color.White,
                0, unlockTxtSize / 2, vxLayout.Scale, SpriteEffects.None, 1);

            SpriteBatch.End();
        }
    }

    public class FlashingButton : vxButtonControl
    {
        public FlashingButton(string localTextKey, Vector2 Position) : base(localTextKey, Position)
        {
        }

        public FlashingButton(string localTextKey, Vector2 Position, int Width, int Height) : base(localTextKey, Position, Width, Height)
        {
        }

        bool HasIcon;
        Rectangle IconRect;

        public override void Draw()
        {
            var btn = this;
            Theme.SetState(btn);
            Padding = new Vector2(10, 5);
            float totalAlpha = 1;
            // Without a UI manager the button draws at full alpha; otherwise the manager's alpha
            // and the button's alpha are multiplied.
            if (btn.UIManager != null)
            {
                totalAlpha = btn.UIManager.Alpha * Alpha;
            }

            // The background colour sweeps between magenta and orange with the absolute sine of
            // game time.
            var colour = Color.Lerp(Color.Magenta, Color.Orange, 
                Math.Abs(vxMathHelper.Sin(MathHelper.ToDegrees((float)vxTime.TotalGameTime * 2))));
            RenderUtil.DrawThemeBackground(vxGraphics.SpriteBatch, btn.Bounds, colour, Opacity * totalAlpha, 8);

            // The label is centred on the button by using half its measured size as origin. The
            // first copy is a half-strength black shadow 2 pixels down and to the right.
            vxGraphics.SpriteBatch
                .DrawString(Font, btn.Text, btn.Bounds.Location.ToVector2() + btn.Bounds.Size.ToVector2() / 2 + Vector2.One * 2,
                Color.Black * Opacity * totalAlpha * 0.5f, 0f, Font.MeasureString(btn.Text) / 2, vxLayout.Scale,
                SpriteEffects.None, 1f);
            vxGraphics.SpriteBatch
                .DrawString(Font, btn.Text, btn.Bounds.Location.ToVector2() + btn.Bounds.Size.ToVector2() / 2, Theme.Text.Color * Opacity * totalAlpha,
                0f, Font.MeasureString(btn.Text) / 2, vxLayout.Scale,
                SpriteEffects.None, 1f);

            // The icon is centred left of the label: half the label width plus 32 units, scaled,
            // back from the button's centre.
            if (HasIcon)
            {
                vxGraphics.SpriteBatch.Draw(vxGUITheme.SpriteSheet,
                btn.Bounds.Location.ToVector2() + btn.Bounds.Size.ToVector2() / 2 - (new Vector2(Font.MeasureString(btn.Text).X / 2 + 32, 0) * vxLayout.Scale),
                IconRect,
                Color.White * totalAlpha,
                0f, new Vector2(IconRect.Width / 2, IconRect.Height / 2), vxLayout.ScaleAvg * 1.25f,
                SpriteEffects.None, 1f);
            }
        }
    }
}
