/*
 * Shows achievement progress as text such as "Mines Destroyed : 3 of 7". The constructor reads the
 * matching static counter from LevelScreenBaseClass and builds the text once, so later counter
 * changes do not alter it. Each Draw glides the text toward Height at the right edge, eases its
 * colour to white, fades it over the last 50 frames and uses up one unit of Life. Once Life
 * reaches 0, nothing is drawn.
 */
using System;
using System.Linq;
using VerticesEngine;
using VerticesEngine.UI.Themes;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using VerticesEngine.Diagnostics;
using VerticesEngine.Graphics;

namespace SpaceEscape.UI
{
    public class AcvhievmentIncNotify : vxGameObject
    {
        float alpha;
        string text = "";
        LevelScreenBaseClass level;

        /// <summary>
        /// Frames left to show. Alpha stays at 1 until Life drops below 50, so a notice starting at
        /// 200 shows fully for 150 frames.
        /// </summary>
        public float Life = 200;

        public AcvhievmentIncNotify(LevelScreenBaseClass level, Achievments achievment)
        {
            this.level = level;

            var ach = "";
            int ach_Val = 0;
            // These defaults apply when no case matches: an empty name, "0 of 10" and DeepPink.
            int ach_Max = 10;
            color = Color.DeepPink;
            
            switch (achievment)
            {
                case Achievments.ReachedSpace10Times:
                    ach = "Reached Space";
                    ach_Val = LevelScreenBaseClass.AchvmntCntReachedSpace;
                    ach_Max = 10;
                    color = Color.Purple;
                    break;
                case Achievments.Destroy25Fighters:
                    ach = "Fighters Destroyed";
                    ach_Val = LevelScreenBaseClass.AchvmntCntFightersDestroyed;
                    ach_Max = 25;
                    color = Color.Red;
                    break;
                case Achievments.Destroy7Mines:
                    ach = "Mines Destroyed";
                    ach_Val = LevelScreenBaseClass.AchvmntCntMinesDestroyed;
                    ach_Max = 7;
                    color = Color.DeepPink;
                    break;
                case Achievments.Destroy5OrbitalGuns:
                    ach = "Gun Platforms Down";
                    ach_Val = LevelScreenBaseClass.AchvmntCntGunHit;
                    // Gun platforms take their maximum from LevelScreenBaseClass rather than a
                    // fixed number.
                    ach_Max = LevelScreenBaseClass.AchvmntCntGunHitMax;
                    color = Color.DeepSkyBlue;
                    break;
                case Achievments.Destroy5Satellites:
                    ach = "Satellites Taken Out";
                    ach_Val = LevelScreenBaseClass.AchvmntCntSatellitesDestroyed;
                    ach_Max = 5;
                    color = Color.Purple;
                    break;
            }

            text = ach + " : " +(ach_Val).ToString()+" of "+(ach_Max).ToString();
        }

        /// <summary>
        /// Target vertical position; curHeight eases toward it in Draw, so changing it makes the
        /// notice glide.
        /// </summary>
        public float Height;
        float curHeight;
        Color color;
        public void Draw()
        {
            if (Life > 0)
            {
                var scale = 0.75f;
                var font = vxGUITheme.Fonts.Size16;
                curHeight = vxMathHelper.Smooth(curHeight, Height, 8);
                // Right-aligned with a 16-pixel margin, using the text width at scale 0.75.
                var pos = new Vector2(vxScreen.Viewport.Width - (font.MeasureString(text).X * scale) - 16, curHeight);
                // Life 25 gives alpha 0.5; the shadow uses alpha cubed, 0.125, so it fades first.
                alpha = Math.Min(1, Life / 50);
                // The achievement colour is eased toward white on every frame.
                color = vxMathHelper.Smooth(color, Color.White, 12);
                vxGraphics.SpriteBatch.DrawString(font, text, pos +  Vector2.One * 2, Color.Black * alpha* alpha*alpha, scale, Vector2.Zero);
                vxGraphics.SpriteBatch.DrawString(font, text, pos, color * alpha, scale, Vector2.Zero);
                Life--;
            }
        }
    }
}
