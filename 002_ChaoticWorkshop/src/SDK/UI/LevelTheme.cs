using System.Collections.Generic;
using VerticesEngine;
using VerticesEngine.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace ChaoticWorkshop.SDK.UI
{
    /// <summary>
    /// Level Theme define's the level's look in the editor via color setup.
    /// This includes the general graphics of the background, a theme for the game's contained <see cref="vxComponent"/>'s
    /// and even a color scheme for selection colors.
    /// </summary>
    public class LevelTheme
    {
        #region Properties

        /// <summary>
        /// the colour of the level's background
        /// </summary>
        public Color BackgroundColor { get; set; }

        /// <summary>
        /// colour of each line every Major Grid Spacing
        /// </summary>
        public Color GridColourMajor { get; set; }

        /// <summary>
        /// Set this parameter to zero, to disable.
        /// </summary>
        public int MajorGridSpacing { get; set; }

        /// <summary>
        /// colour of each line every mionor grid spacing
        /// </summary>
        public Color GridColourMinor { get; set; }

        /// <summary>
        /// Set this parameter to zero, to disable.
        /// </summary>
        public int MinorGridSpacing { get; set; }

        /// <summary>
        /// Define space in amount of pixels where grid lines don't intercept
        /// </summary>
        public int GridGapSpacing { get; set; }

        #endregion

        #region Variables

        /// <summary>
        /// The key used to look up the paper texture in ChaoticUI.Textures.PaperCollection. An
        /// unknown key falls back to a blank texture.
        /// </summary>
        public string PaperKey = BasePaperKey.Crumpled.ToString();

        #endregion

        #region Constructor

        /// <summary>
        /// Implements default <see cref="LevelTheme"/>
        /// </summary>
        public LevelTheme()
        {
            // Reads colours from ChaoticUI.Colors, so ChaoticUI.Initialise must have run first or
            // these come out default.
            BackgroundColor = ChaoticUI.Colors.BlueprintBlue;
            GridColourMajor = ChaoticUI.Colors.MajorConstructionLine;
            GridColourMinor = ChaoticUI.Colors.MinorConstructionLine;
            MajorGridSpacing = 64;
            MinorGridSpacing = 32;
            GridGapSpacing = 128;
            DiagramHue = 0;
        }

        /// <summary>
        /// Create new LevelTheme, use <seealso cref="vxInternalAssets.Colors"/> for easier color access
        /// </summary>
        /// <param name="BackgroundColor"></param>
        /// <param name="GridColourMajor"></param>
        /// <param name="GridColourMinor"></param>
        /// <param name="MajorGridSpacing"></param>
        /// <param name="MinorGridSpacing"></param>
        /// <param name="GridGapSpacing"></param>
        public LevelTheme(Color BackgroundColor, Color GridColourMajor, Color GridColourMinor, int DiagramHue = 0, int MajorGridSpacing = 64, int MinorGridSpacing = 32, int GridGapSpacing = 128, string paperKey = "Crumpled")
        {
            this.BackgroundColor = BackgroundColor;
            this.GridColourMajor = GridColourMajor;
            this.GridColourMinor = GridColourMinor;
            this.DiagramHue = DiagramHue;
            this.MajorGridSpacing = MajorGridSpacing;
            this.MinorGridSpacing = MinorGridSpacing;
            this.GridGapSpacing = GridGapSpacing;
            this.PaperKey = paperKey;
        }

        #endregion
        #region Methods

        protected vxEngine Engine;
        protected Texture2D PaperTexture;
        protected BasicEffect _basicEffect;
        protected VertexPositionColor[] _gridLines;
        /// <summary>
        /// Must be called before DrawBackgroundGridLines, since it creates the effect and the
        /// vertex array used there.
        /// </summary>
        public virtual void Init(vxEngine engine, Rectangle SceneRectangle)
        {
            Engine = engine;
            _basicEffect = new BasicEffect(vxGraphics.GraphicsDevice);
            _basicEffect.VertexColorEnabled = true;
            _gridLines = GenerateGridLines(SceneRectangle).ToArray();
        }
        /// <summary>
        /// Builds a line list with two vertices per line. Lines fall on multiples of the minor
        /// spacing in scene coordinates, not relative to the rectangle's edge.
        /// </summary>
        protected virtual List<VertexPositionColor> GenerateGridLines(Rectangle SceneRectangle)
        {
            List<VertexPositionColor> _GridLines = new List<VertexPositionColor>();

            // Horizontal Lines
            for (int i = SceneRectangle.Top; i < SceneRectangle.Bottom; i++)
            {
                Color color = GridColourMinor;

                // A minor spacing of zero or less disables all lines, including major ones,
                // because major lines are only drawn where a minor line falls.
                if (MinorGridSpacing > 0 && i % MinorGridSpacing == 0)
                {
                    // Lines on multiples of the gap spacing are left out. With the defaults 32, 64
                    // and 128, rows at 0, 128 and 256 are skipped and 64 and 192 are drawn as
                    // major lines.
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
            for (int i = SceneRectangle.Left; i < SceneRectangle.Right; i++)
            {
                Color color = GridColourMinor;

                if (MinorGridSpacing > 0 && i % MinorGridSpacing == 0)
                {
                    if (GridGapSpacing <= 0 || i % GridGapSpacing != 0)
                    {
                        if (MajorGridSpacing > 0 && i % MajorGridSpacing == 0)
                        {
                            color = GridColourMajor;
                        }

                        _GridLines.Add(new VertexPositionColor(new Vector3(i, SceneRectangle.Top, 0), color));
                        _GridLines.Add(new VertexPositionColor(new Vector3(i, SceneRectangle.Bottom, 0), color));
                    }
                }
            }
            return _GridLines;
        }

        /// <summary>
        /// The texture is looked up once and cached, so changing PaperKey afterwards has no effect.
        /// </summary>
        public virtual void DrawBackgroundPaper(vxCamera camera, Rectangle sceneRectangle)
        {
            if (PaperTexture == null)
            {
                if(ChaoticUI.Textures.PaperCollection.ContainsKey(PaperKey))
                {
                    PaperTexture = ChaoticUI.Textures.PaperCollection[PaperKey];
                }
                else
                {
                    PaperTexture = vxInternalAssets.Textures.Blank;
                }
            }

            vxGraphics.SpriteBatch.Draw(
                    PaperTexture,
                    sceneRectangle,
                    BackgroundColor);
        }
        /// <summary>
        /// Uses the camera's projection and view, so the grid is drawn in world space rather than
        /// screen space.
        /// </summary>
        public virtual void DrawBackgroundGridLines(vxCamera camera, Rectangle sceneRectangle)
        {
            // Apply the basic effect technique and draw the grid lines

            vxGraphics.GraphicsDevice.SamplerStates[0] = SamplerState.AnisotropicClamp;

            _basicEffect.Projection = camera.Projection;
            _basicEffect.View = camera.View;
            _basicEffect.CurrentTechnique.Passes[0].Apply();

            // Render the vertices
            if (_gridLines.Length >= 2)
                vxGraphics.GraphicsDevice.DrawUserPrimitives(PrimitiveType.LineList, _gridLines, 0, _gridLines.Length / 2);
        }

        public virtual void DrawTheme()
        {

        }

        #endregion

        public int DiagramHue { get; set; }
    }
}
