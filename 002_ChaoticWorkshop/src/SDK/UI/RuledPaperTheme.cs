/*
 * A LevelTheme that draws ruled notebook paper: horizontal rules on a WhiteSmoke background and a
 * doubled red margin line in place of a vertical grid.
 */
using System.Collections.Generic;
using VerticesEngine;
using VerticesEngine.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace ChaoticWorkshop.SDK.UI
{
    public class RuledPaperTheme : LevelTheme
    {
        /// <summary>
        /// A gap spacing of 0 disables gap skipping. Every multiple of the minor spacing 32 is also
        /// a multiple of the major spacing 8, so every rule takes the blue major colour.
        /// </summary>
        public RuledPaperTheme() : 
            base(Color.WhiteSmoke, 
                // GridColorMajor
                Color.Blue * 0.75f, 
                // GridColorMinor
                Color.DarkSlateGray * 0.75f, 
                // Diagram hue
                15, 
                // Major Spacing
                8, 
                // Minor Spacing
                32, 
                // Gap spacing
                0)
        {
        }

        /// <summary>
        /// Vertices are added in pairs, and each pair becomes one segment when the base class draws
        /// a LineList of length / 2 lines.
        /// </summary>
        protected override List<VertexPositionColor> GenerateGridLines(Rectangle SceneRectangle)
        {
            List<VertexPositionColor> _GridLines = new List<VertexPositionColor>();

            // Horizontal Lines

            for (int i = (SceneRectangle.Top / 2) + 150; i < SceneRectangle.Bottom; i++)
            {
                Color color = GridColourMinor;

                // Horizontal rules start at half the top edge plus 150. With a top of -1000, rules
                // begin at -350 and fall on each multiple of 32 down to the bottom edge.
                if (MinorGridSpacing > 0 && i % MinorGridSpacing == 0)
                {
                    if (GridGapSpacing <= 0 || i % GridGapSpacing != 0)
                    {
                        if (MajorGridSpacing > 0 && i % MajorGridSpacing == 0)
                        {
                            color = GridColourMajor;
                        }

                        _GridLines.Add(new VertexPositionColor(new Vector3(SceneRectangle.Left, i, 0), color));
                        _GridLines.Add(new VertexPositionColor(new Vector3(SceneRectangle.Right, i, 0), color));
                    }
                }
            }

            // Vertical Lines
            int cnt = (SceneRectangle.Left / 2) + 100;

            // Two red verticals, 3 units apart, at half the left edge plus 100; they replace the
            // base class's vertical grid.
            _GridLines.Add(new VertexPositionColor(new Vector3(cnt, SceneRectangle.Top, 0), Color.Red));
            _GridLines.Add(new VertexPositionColor(new Vector3(cnt, SceneRectangle.Bottom, 0), Color.Red));

            _GridLines.Add(new VertexPositionColor(new Vector3(cnt + 3, SceneRectangle.Top, 0), Color.Red));
            _GridLines.Add(new VertexPositionColor(new Vector3(cnt + 3, SceneRectangle.Bottom, 0), Color.Red));

            return _GridLines;
        }
    }
}
