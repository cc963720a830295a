// Stand-in for the VerticesEngine game engine: labels, images and the engine's localisation keys.
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using VerticesEngine.UI.Themes;

namespace VerticesEngine
{
    /// <summary>Keys of the engine's own texts; with no language entry the localiser shows the key, so each is its English text.</summary>
    public static class vxLocalisationKey
    {
        public const string ResumeGame = "Resume Game";
        public const string QuitGame = "Quit Game";
        public const string Quit = "Quit";
        public const string QuitWarn = "Are you sure you want to quit?";
        public const string QuitWarnHeader = "Quit?";
        public const string Settings = "Settings";
        public const string Options = "Options";
        public const string ControlsStr = "Controls";
        public const string AssetStudioTutorial = "Tutorials";
        public const string StoreListing = "Rate the Game";
        public const string RemoveAds = "Remove Ads";
        public const string Buy_Game = "Buy Game";
        public const string Mods = "Mods";
        public const string Workshop = "Workshop";
        public const string Sandbox = "Sandbox";
        public const string Sandbox_Sandbox = "New Sandbox";
        public const string Sandbox_Challenges = "Challenges";
    }
}

namespace VerticesEngine.UI.Controls
{
    /// <summary>A line (or lines) of text, drawn by the theme's label art provider.</summary>
    public partial class vxLabel : vxGUIControlBaseClass
    {
        public float Rotation { get; set; }
        public Vector2 Origin { get; set; }
        public float Scale { get; set; } = 1;
        /// <summary>When true the text is drawn at scale 1 whatever Scale holds.</summary>
        public bool IsScaleFixed { get; set; }
        public vxArtProviderBase ArtProvider { get; set; } = vxGUITheme.ArtProviderForLabels;

        /// <summary>The text's unscaled width.</summary>
        public int DefaultWidth => (int)Font.MeasureString(Text ?? "").X;

        string text = "";
        int maxWidth;

        /// <summary>The text, wrapped to MaxWidth when that is set.</summary>
        public override string Text
        {
            get => base.Text;
            set
            {
                text = value ?? "";
                base.Text = maxWidth > 0 && Font != null ? Font.WrapString(text, maxWidth) : text;
                UpdateSize();
            }
        }

        /// <summary>The widest the (unscaled) text may be; longer lines wrap. 0 for no limit.</summary>
        public int MaxWidth
        {
            get => maxWidth;
            set
            {
                maxWidth = value;
                Text = text;
            }
        }

        public vxLabel(vxEngine engine, string text, Vector2 position) : base(engine, position)
        {
            Font = vxGUITheme.Fonts.Font;
            Text = text;
        }

        void UpdateSize()
        {
            if (Font == null)
                return;
            var size = Font.MeasureString(Text) * (IsScaleFixed ? 1 : Scale);
            Width = (int)size.X;
            Height = (int)size.Y;
        }

        public override void Update()
        {
            UpdateSize();
            base.Update();
        }

        public override void Draw() => DrawText();

        public override void DrawText()
        {
            if (ArtProvider != null)
            {
                ArtProvider.Draw(this);
                return;
            }
            float scale = IsScaleFixed ? 1 : Scale;
            if (IsShadowVisible)
                SpriteBatch.DrawString(Font, Text, Position + ShadowOffset, ShadowColour * ShadowTransparency * Alpha * TransitionAlpha, Rotation, Origin, scale, SpriteEffects.None, 0);
            SpriteBatch.DrawString(Font, Text, Position, Theme.Text.Color * Alpha * TransitionAlpha, Rotation, Origin, scale, SpriteEffects.None, 0);
        }
    }

    /// <summary>A texture (or a region of the theme's sprite sheet) stretched over its bounds.</summary>
    public partial class vxImage : vxGUIControlBaseClass
    {
        public Texture2D Texture { get; set; }
        /// <summary>The sprite sheet region drawn when the image has no texture of its own.</summary>
        public Rectangle SpriteSheetLocation { get; set; }
        public Color Color { get; set; } = Color.White;

        public vxImage(vxEngine engine, Texture2D texture, Vector2 position) : this(engine, texture, position, texture?.Width ?? 0, texture?.Height ?? 0) { }

        public vxImage(vxEngine engine, Texture2D texture, Vector2 position, int width, int height)
            : this(engine, texture, new Rectangle((int)position.X, (int)position.Y, width, height)) { }

        public vxImage(vxEngine engine, Texture2D texture, Rectangle bounds) : base(engine, bounds)
        {
            Texture = texture;
        }

        public vxImage(vxEngine engine, Rectangle spriteSheetLocation, Rectangle bounds) : base(engine, bounds)
        {
            SpriteSheetLocation = spriteSheetLocation;
        }

        /// <summary>Images show, they take no clicks.</summary>
        protected override void HandleInput() { }

        public override void Draw()
        {
            var color = Color * Alpha * Opacity * TransitionAlpha;
            if (IsShadowVisible)
                DrawImage(new Rectangle(Bounds.Location + ShadowOffset.ToPoint(), Bounds.Size), ShadowColour * ShadowTransparency * Alpha * TransitionAlpha);
            DrawImage(Bounds, color);
        }

        void DrawImage(Rectangle bounds, Color color)
        {
            if (Texture != null)
                SpriteBatch.Draw(Texture, bounds, color);
            else if (SpriteSheetLocation != Rectangle.Empty)
                SpriteBatch.Draw(vxGUITheme.SpriteSheet, bounds, SpriteSheetLocation, color);
        }
    }
}
