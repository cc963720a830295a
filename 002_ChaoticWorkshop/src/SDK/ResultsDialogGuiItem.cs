/*
 * One animated row of a results dialog: an icon, a title label and a value label laid out relative
 * to the row's position. The children keep their offsets in OriginalPosition and are re-placed
 * from the row's Position on every draw. Draw also runs the entry animation. Rows wait their turn
 * by index, then each one shrinks from double size to normal while fading in, and plays one random
 * creation sound partway through.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using VerticesEngine;
using VerticesEngine.Audio;
using VerticesEngine.Graphics;
using VerticesEngine.UI;
using VerticesEngine.UI.Controls;
using ChaoticWorkshop.SDK.Audio;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Input;
using VerticesEngine.UI.Themes;

namespace ChaoticWorkshop.SDK
{
    public class ResultsDialogGuiItem : vxGUIControlBaseClass
    {
        public vxImage Icon;

        public vxLabel Label;

        public vxLabel Value;

        int ListIndex;

        Rectangle iconBounds;

        int updateCount;

        public ChaoticBaseLevelScene CurrentLevel { get { return (ChaoticBaseLevelScene)Engine.CurrentScene; } }

        public string Text { get { return Label.Text; } set { Label.Text = value; } }
        List<vxGUIControlBaseClass> GUIItemList = new List<vxGUIControlBaseClass>();
        float scaleInFactor = 2;
        public ResultsDialogGuiItem(vxEngine Engine, Rectangle location, string title, string value, Vector2 Position, int index) : base(Engine)
        {
            ListIndex = index;
            this.Engine = Engine;
            this.Position = Position;

            OriginalPosition = Position;

            Font = vxGUITheme.Fonts.Font;
            Padding = new Vector2(5);
            Height = vxLayout.GetScaledSize(48);
            // The row fills up to x = 450, so a larger X gives a narrower row.
            Width = 450 - (int)Position.X;

            int iconSize = Height - (int)(Padding.ToPoint().X * 2);


            Icon = new vxImage(Engine, location, new Rectangle(Padding.ToPoint().X * 2, Padding.ToPoint().Y, Height, Height));
            Icon.Position = this.Position + Icon.OriginalPosition;
            GUIItemList.Add(Icon);
            iconBounds = Icon.Bounds;
            // Offset that centres one scaled font line within the row height.
            float titleY = Height / 2 - vxGUITheme.Fonts.Font.LineSpacing * vxLayout.ScaleAvg / 2;
            // The label starts past the icon, at six paddings plus the icon size.
            Label = new vxLabel(Engine, title, new Vector2(Padding.ToPoint().X * 6 + iconSize, Padding.ToPoint().Y * 2 + titleY)) { IsShadowVisible = true };
            Label.ShadowTransparency = 0.25f;
            Label.Scale = vxLayout.ScaleAvg;
            Label.Position = this.Position + Label.OriginalPosition;
            Label.ArtProvider.Theme = new vxGUIControlTheme(new vxColourTheme(Color.Black), new vxColourTheme(Color.Black));
            GUIItemList.Add(Label);
            // The value column sits a scaled 337.5 further right than the label.
            Value = new vxLabel(Engine, value, new Vector2(Padding.ToPoint().X * 6 + iconSize + vxLayout.GetScaledSize(337.5f), Padding.ToPoint().Y * 2 + titleY)) { IsShadowVisible = true };
            Value.ShadowTransparency = 0.25f;

            Value.Position = this.Position + Value.OriginalPosition;
            Value.Scale = vxLayout.ScaleAvg;

            Value.ArtProvider.Theme = new vxGUIControlTheme(new vxColourTheme(Color.Black), new vxColourTheme(Color.Black));
            GUIItemList.Add(Value);






            foreach (vxGUIControlBaseClass item in GUIItemList)
            {
                item.Font = Font;
            }
        }


        public override void Draw()
        {
            updateCount++;
            // Rows appear in turn: row 2 waits until its 41st draw, since counting happens in Draw
            // and not in Update.
            if (updateCount > ListIndex * 20)
            {
                // The factor goes 2, 1.75, 1.5, 1.25 and then 1 over the first four shown draws,
                // and then stays at 1.
                if (scaleInFactor > 1)
                {
                    scaleInFactor -= 0.25f;
                }
                // Exact comparison works because quarter steps are exact in floating point. The
                // factor passes 1.25 only once, so each row plays the sound once.
                if (scaleInFactor == 1.25f)
                {
                    float SoundInt = vxRandom.GetRandomValue(1, 10);
                    GeneralSoundEffects effect = GeneralSoundEffects.OnCreation1;
                    // Multiples of 3 take OnCreation3, other multiples of 4 take OnCreation2, and
                    // everything else takes OnCreation1.
                    if (SoundInt % 3 == 0)
                    {
                        effect = GeneralSoundEffects.OnCreation3;
                    }
                    else if (SoundInt % 4 == 0)
                    {
                        effect = GeneralSoundEffects.OnCreation2;
                    }
                    vxAudioManager.PlaySound(this, effect, 1f, 0f, true);
                }
                // The border amount is two icon widths at factor 2 and falls to 0 at factor 1.
                Icon.Bounds = iconBounds.GetBorder((int)(iconBounds.Width * (2 * scaleInFactor - 2)));
                Label.Scale = vxLayout.ScaleAvg * scaleInFactor;
                Value.Scale = vxLayout.ScaleAvg * scaleInFactor;
                foreach (vxGUIControlBaseClass item in GUIItemList)
                {
                    item.Position = Position + item.OriginalPosition;
                    item.Update();
                    // Opacity runs opposite to size: zero at factor 2 and full at factor 1.
                    item.Alpha = Alpha * (2 - scaleInFactor);
                }
                base.Draw();
                foreach (vxGUIControlBaseClass item in GUIItemList)
                {
                    item.Draw();
                }
            }

        }
    }
}
