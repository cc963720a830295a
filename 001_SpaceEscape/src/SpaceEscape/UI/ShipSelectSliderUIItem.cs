/*
 * One entry in the ship selection slider: for a ship key it reads that ship's stats and the
 * player's unlock state. It draws either the ship icon over a faint explosion cloud, or a darkened
 * silhouette with a lock. When the entry is selected it also draws speed, agility and strength
 * bars below its title and description, and for a locked ship a colour-cycling line with the
 * unlock goal. The unlock state is read once in the constructor, so title, description and icon
 * style reflect progress at the time the entry was built.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using VerticesEngine;
using VerticesEngine.Audio;
using VerticesEngine.Input;
using VerticesEngine.UI;
using VerticesEngine.UI.Controls;
using VerticesEngine.Graphics;
using VerticesEngine.UI.Menus;
using VerticesEngine.UI.Themes;
using SpaceEscape.UI;
using SpaceEscape.Entities;

namespace SpaceEscape.UI
{
    public class ShipSelectSliderUIItem : BaseModeSelectSliderChoiceButton
    {
        public ShipsKeys ShipsKeys;
        ShipStats ShipStats;
        Rectangle IconLocation;
        float ImgRotation;
        public bool IsUnlocked;
        string Description;

        public ShipSelectSliderUIItem(BaseSliderControl sliderControl, ShipsKeys shipsKeys, int i) : base(sliderControl, "", i)
        {
            ShipsKeys = shipsKeys;

            ShipStats = new ShipStats(ShipsKeys);
            // Locked entries are disabled as well as drawn differently, both from the same unlock
            // check.
            IsEnabled = PlayerGameProgress.Instance.CheckUnlockedCriteria(ShipsKeys);

            IsUnlocked = PlayerGameProgress.Instance.CheckUnlockedCriteria(ShipsKeys);

            IconLocation = ShipStats.SpriteSheetLocation;
            if (IsUnlocked)
            {
                Title = ShipStats.Title;
            }
            else
            {
                Title = vxLocalizer.GetText("Ship/Status/Locked");
            }

            // Tilts the ship and cloud icons 45 degrees; the lock icon is drawn upright.
            ImgRotation = MathHelper.PiOver4;

            // Called after ShipStats and IsUnlocked are set, since the text depends on both.
            Description = GetDescriptionText();
        }

        protected override string GetDescriptionText()
        {
            // Returns "none" if ShipStats has not been assigned yet.
            if (ShipStats != null)
            {
                if (IsUnlocked)
                {
                    return ShipStats.Description;
                }
                else
                {
                    return "*REDACTED*";
                }

            }

            return "none";
        }

        protected override void DrawIcon()
        {
            // The icon centre sits a scaled 32 px in from the left padding and halfway down the
            // entry.
            float pad = Padding.X + 32f * vxLayout.Scale.X;
            Vector2 Location = Position + new Vector2(pad, Height / 2);
            Vector2 finalScale = Vector2.One * vxLayout.ScaleAvg * 3;

            if (IsUnlocked)
            {
                // The cloud uses the ship icon's half-size as its origin, so both sprites share
                // the same centre point.
                SpriteBatch.Draw(SpriteSheets.EntitiesSpriteSheet, Location, SpriteSheets.GetSpriteInfo(EntitiesKeys.ExplosionCloud2).Bounds, Color.White * 0.5f * Alpha, ImgRotation, IconLocation.Size.ToVector2() / 2, finalScale, SpriteEffects.None, 1f);

                SpriteBatch.Draw(SpriteSheets.ShipsSpriteSheet, Location, IconLocation, Color.White * Alpha, ImgRotation, IconLocation.Size.ToVector2() / 2, finalScale, SpriteEffects.None, 1f);
            }
            else
            {
                // Locked ships show only as a half-transparent black silhouette under a lock icon
                // at 70% of the ship scale.
                SpriteBatch.Draw(SpriteSheets.ShipsSpriteSheet, Location, IconLocation, Color.Black * 0.5f * Alpha, ImgRotation, IconLocation.Size.ToVector2() / 2, finalScale, SpriteEffects.None, 1f);
                SpriteBatch.Draw(SpriteSheets.UISpriteSheet, Location, SpriteSheets.GetSpriteInfo(UIKeys.item_locked).Bounds, Color.White * Alpha, 0, SpriteSheets.GetSpriteInfo(UIKeys.item_locked).Bounds.Size.ToVector2() / 2, 0.7f * finalScale, SpriteEffects.None, 1f);
            }

            if (IsSettingSelected)
            {
                float txtX = txtPos.X;
                // Places the stats below the title and the description text, one line spacing per
                // stat bar, then two more lines before the unlock goal.
                var txtY = Position.Y + Font.MeasureString(Title).Y * vxLayout.Scale.Y + Padding.Y;
                var txtFont = vxGUITheme.Fonts.Size12;
                txtY += txtFont.MeasureString(Description).Y * vxLayout.Scale.Y + Padding.Y * 2;
                DrawStatsBar("", new Vector2(txtX, txtY), UIKeys.speedometer, (int)ShipStats.Speed);
                txtY += txtFont.LineSpacing;
                DrawStatsBar("", new Vector2(txtX, txtY), UIKeys.arrow_switch, (int)ShipStats.Agility);
                txtY += txtFont.LineSpacing;
                DrawStatsBar("", new Vector2(txtX, txtY), UIKeys.shield, (int)ShipStats.Strength);
                txtY += txtFont.LineSpacing * 2;

                // The unlock goal shows only for locked ships that have an entry in
                // UnlockCriteria; a criteria type not matched below leaves the text empty.
                if (!IsUnlocked && PlayerGameProgress.UnlockCriteria.TryGetValue(ShipsKeys, out var criteria))
                {
                    string text = "";


                    switch (criteria.CriteriaType)
                    {
                        case CriteriaType.MissilesDestroyed:
                            text = $"Destroy {criteria.CriteriaValue}\nMissiles!";
                            break;
                        case CriteriaType.MinesDesroyed:
                            text = $"Destroy {criteria.CriteriaValue} Mines!";
                            break;
                        case CriteriaType.AltitudeReached:
                            // The format groups thousands, e.g. 12500 becomes "12,500" and 0 stays
                            // "0".
                            text = "Reach an Altitude \nof " + criteria.CriteriaValue.ToString("#,###,##0") +" m";
                            break;
                        case CriteriaType.ScoreAchieved:
                            text = "Get a Score \nof " + criteria.CriteriaValue.ToString("#,###,##0") + "!";
                            break;
                    }

                    txtFont = vxGUITheme.Fonts.Size20;
                    // The lerp amount is the absolute sine of scaled game time, so the colour
                    // swings back and forth between magenta and cyan.
                    Color glowingColor = Color.Lerp(Color.Magenta, Color.Cyan, Math.Abs(vxMathHelper.Sin(MathHelper.ToDegrees(vxTime.TotalGameTime * 3f))));
                    // Shifts the larger goal text left by two of its line spacings.
                    txtX -= txtFont.LineSpacing*2;
                    SpriteBatch.DrawString(txtFont, text, new Vector2(txtX, txtY) + Vector2.One * 2, Color.Black);
                    SpriteBatch.DrawString(txtFont, text, new Vector2(txtX, txtY), glowingColor);
                }
            }
        }

        /// <summary>
        /// Draws a small stat icon left of Pos, the title text, an outlined track half the entry's
        /// width, and one pink pip per score point. The track is split into five slots, and each
        /// pip is a slot wide minus a 2 px gap. For example, Bounds.Width 400 gives a 200 track, 40
        /// px slots, and 38 px pips at offsets 0, 40 and 80 for a score of 3.
        /// </summary>
        void DrawStatsBar(string title, Vector2 Pos, UIKeys uiKey, int score)
        {
            int width = Bounds.Width / 2;
            int scoreHeight = 4;
            int gap = 2;

            SpriteBatch.Draw(SpriteSheets.UISpriteSheet, new Rectangle(Pos.ToPoint() - new Point((int)(20 * vxLayout.Scale.X), 0), new Point(16)), SpriteSheets.GetSpriteInfo(uiKey).Bounds, Color.White * Alpha);
            SpriteBatch.DrawString(vxGUITheme.Fonts.Size12, title, Pos, Color.Black * 0.75f * Alpha, 0, Vector2.Zero, GetScalerAvg * TransitionAlpha, SpriteEffects.None, 1);

            // The track starts 10 px right and 6 px down from Pos, clear of the icon.
            Point loc = Pos.ToPoint() + new Point(10, 6);
            SpriteBatch.Draw(DefaultTexture, new Rectangle(loc, new Point(width, scoreHeight)).GetBorder(1), Color.Black * 0.5f * Alpha);

            Rectangle final = new Rectangle(loc, new Point(width / 5 - gap, scoreHeight));
            for (int i = 0; i < score; i++)
            {
                SpriteBatch.Draw(DefaultTexture, final, Color.DeepPink * Alpha);
                final.Location += new Point(width / 5, 0);
            }
        }
    }
}
