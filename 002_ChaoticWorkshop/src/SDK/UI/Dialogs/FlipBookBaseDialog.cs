/*
 * Base screen for flip-book style dialogs: a centred panel with a close button, plus next and
 * previous arrows depending on the current slide. LoadContent works out the bounds from the form
 * size and padding and builds the buttons into its own GUI manager. Update and Draw drive that
 * manager with the screen's transition alpha. The arrow click handlers do nothing here, so
 * subclasses decide how slides change.
 */
using VerticesEngine.UI.Menus;
using VerticesEngine.UI;
using Microsoft.Xna.Framework;
using VerticesEngine.Graphics;
using VerticesEngine.UI.Controls;
using Microsoft.Xna.Framework.Graphics;
using VerticesEngine.UI.Events;
using VerticesEngine.UI.Themes;
using System;
using static VerticesEngine.UI.Themes.vxGUITheme;

namespace ChaoticWorkshop.SDK.UI.Dialogs
{
    public class FlipBookBaseDialog : vxMenuBaseScreen
    {
        /// <summary>
        /// Created in LoadContent, so Update and Draw rely on LoadContent having run first.
        /// </summary>
        protected vxGUIManager UIManager;
        protected Rectangle MainBounds { get; private set; }
        protected Rectangle BackgroundBounds { get; private set; }
        public virtual int SlideIndex { get; set; }

        /// <summary>
        /// Highest slide index; the next arrow is only added below it.
        /// </summary>
        protected virtual int MaxSlide => 16;
        protected virtual SpriteFont Font => Fonts.FontSmall;

        protected virtual int FormWidth => vxLayout.GetScaledWidth(900);
        /// <summary>
        /// The form is always twice as wide as it is tall.
        /// </summary>
        protected virtual int FormHeight => FormWidth / 2;

        protected virtual int BtnSize => vxLayout.GetScaledSize(96);

        public virtual Point Padding => vxLayout.GetScaledSize(96, 96).ToPoint();

        public FlipBookBaseDialog(string Title, int SlideIndex) : base(Title)
        {
            this.SlideIndex = SlideIndex;
            // A fast 0.2 s fade in and out, which also drives the UI alpha in Update.
            TransitionOnTime = TimeSpan.FromSeconds(0.2);
            TransitionOffTime = TimeSpan.FromSeconds(0.2);
        }

        public override void LoadContent()
        {
            base.LoadContent();
            UIManager = new vxGUIManager(Engine);
            // Centres the form: with FormWidth 900 on a 1920-wide viewport, the left edge is (1920
            // - 900) / 2 = 510.
            MainBounds = new Rectangle((Viewport.Bounds.Width - FormWidth) / 2, (Viewport.Bounds.Height - FormHeight) / 2, FormWidth, FormHeight);
            BackgroundBounds = MainBounds.GetBorder(Padding);
            // The close button sits at the top-right corner of the background, half over its right
            // edge.
            vxButtonImageControl button = new vxButtonImageControl(Engine, new Vector2(BackgroundBounds.Right - BtnSize / 2, BackgroundBounds.Top), new Rectangle(360, 360, 72, 72), new Rectangle(360, 432, 72, 72))
            {
                DrawHoverBackground = false,
                Width = BtnSize,
                Height = BtnSize
            }; button.Clicked += (object sender, vxGuiItemClickEventArgs e) => { OnCancel(PlayerIndex.One); };
            UIManager.Add(button);

            // Buttons are chosen once, from SlideIndex at load time, so they reflect the starting
            // slide.
            if (SlideIndex < MaxSlide)
            {
                // The next arrow is centred on the midpoint of the right edge.
                vxButtonImageControl next = new vxButtonImageControl(Engine, new Vector2(BackgroundBounds.Right, (BackgroundBounds.Top + BackgroundBounds.Bottom) / 2) - new Vector2(BtnSize / 2), SpriteSheetLoc.ArrowBtnFwd, SpriteSheetLoc.ArrowBtnFwd)
                {
                    DrawHoverBackground = false,
                    DoBorder = true,
                    BorderSize = 2,
                    Width = BtnSize,
                    Height = BtnSize
                }; next.Clicked += NextSlide_Clicked;
                UIManager.Add(next);
            }

            // The previous arrow appears only past the first slide, centred on the left edge's
            // midpoint.
            if (SlideIndex > 0)
            {
                vxButtonImageControl prev = new vxButtonImageControl(Engine, new Vector2(BackgroundBounds.Left, (BackgroundBounds.Top + BackgroundBounds.Bottom) / 2) - new Vector2(BtnSize / 2), SpriteSheetLoc.ArrowBtnBack, SpriteSheetLoc.ArrowBtnBack)
                {
                    DrawHoverBackground = false,
                    DoBorder = true,
                    BorderSize = 2,
                    Width = BtnSize,
                    Height = BtnSize
                }; prev.Clicked += PrevSlide_Clicked;
                UIManager.Add(prev);
            }
        }

        public override void OnCancel(PlayerIndex playerIndex)
        {
            base.OnCancel(playerIndex);
        }

        /// <summary>
        /// Empty by default; subclasses override it to move between slides.
        /// </summary>
        public virtual void NextSlide_Clicked(object sender, vxGuiItemClickEventArgs e)
        {
        }

        public virtual void PrevSlide_Clicked(object sender, vxGuiItemClickEventArgs e)
        {
        }

        public override void Update()
        {
            // The controls fade with the screen transition and must be set before their Update.
            UIManager.Alpha = TransitionAlpha;

            UIManager.Update();
            base.Update();
        }

        public override void Draw()
        {
            base.Draw();

            vxGraphics.SpriteBatch.Begin("UI.Tutorial");
            // A black copy two units larger is drawn first, so it shows as a frame around the
            // background.
            vxGraphics.SpriteBatch.Draw(SpriteSheet, BackgroundBounds.GetBorder(2), ChaoticUI.UITextureLocs.DialogBckgrndLocation, Color.Black * TransitionAlpha);
            vxGraphics.SpriteBatch.Draw(SpriteSheet, BackgroundBounds, ChaoticUI.UITextureLocs.DialogBckgrndLocation, Color.White * TransitionAlpha);
            vxGraphics.SpriteBatch.End();

            // Controls are drawn after the background so they sit on top of it.
            UIManager.Draw();
        }
    }
}
