/*
 * Base screen for one slide of a tutorial slideshow. The constructor reads tutorial.json under
 * ConfigPath into a list of TutorialSlideInfo. LoadContent then builds the slide at SlideIndex:
 * caption, image, centred layout and navigation buttons. Subclasses provide ConfigPath and the
 * NextSlide_Clicked and PrevSlide_Clicked handlers, which do nothing here. Update fades the
 * buttons with the screen transition, and Draw paints the background, framed image and caption
 * before drawing the buttons on top.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using VerticesEngine;
using VerticesEngine.Graphics;
using VerticesEngine.UI;
using VerticesEngine.UI.Controls;
using VerticesEngine.UI.Menus;
using VerticesEngine.UI.Themes;
using VerticesEngine.Utilities;
using Newtonsoft.Json;
using System.Collections.Generic;
using System;
using System.IO;
using ChaoticWorkshop.SDK.UI;

namespace ChaoticWorkshop.SDK
{
    public class TutorialBaseScreen : vxMenuBaseScreen
    {
        vxGUIManager UIManager;
        public Texture2D texture;

        Rectangle backgroundBounds;
        Rectangle txtrBounds;
        Rectangle txtrBoundsBorder;

        SpriteFont Font;
        public String Text = "";

        int width = 640;
        int height = 400;

        /// <summary>
        /// Read from the base constructor, so an override runs before the subclass constructor body
        /// and must not rely on state that body sets.
        /// </summary>
        virtual protected string ConfigPath { get { return ""; } }

        /// <summary>
        /// Zero-based index into Slides; the constructor overwrites this default.
        /// </summary>
        public int SlideIndex = 1;
        /// <summary>
        /// LoadContent replaces this default with Slides.Count - 1, the last valid index.
        /// </summary>
        public int MaxSlide = 16;

        public List<TutorialSlideInfo> Slides = new List<TutorialSlideInfo>();

        public TutorialBaseScreen(string Title, int SlideIndex) : base(Title)
        {
            this.SlideIndex = SlideIndex;

            texture = null;

            TransitionOnTime = TimeSpan.FromSeconds(0.2);
            TransitionOffTime = TimeSpan.FromSeconds(0.2);

            string text = "";
            try
            {
                // If this loader throws, the catch reads the same file from a path relative to the
                // working directory. If that read also fails, the exception leaves the
                // constructor.
                text = vxIO.LoadTextFile(Path.Combine(ConfigPath, "tutorial.json")).ReadToEnd();
            }
            catch
            {
                text = new StreamReader(Path.Combine("../Resources/" + ConfigPath, "tutorial.json")).ReadToEnd();//for Desktop
            }

            Slides = JsonConvert.DeserializeObject<List<TutorialSlideInfo>>(text);
        }

        public override void LoadContent()
        {
            base.LoadContent();
            UIManager = new vxGUIManager(Engine);
            Font = vxGUITheme.Fonts.FontSmall;

            // The mobile caption is used on Android or iOS whenever a slide has one. The image
            // choice below also depends on the platform.
            Text = (vxEngine.PlatformOS == vxPlatformOS.Android || vxEngine.PlatformOS == vxPlatformOS.iOS) && Slides[SlideIndex].hasMobileVersion ? Slides[SlideIndex].mobileText : Slides[SlideIndex].text;

            // An asset name for the content manager, not a file path.
            string texture2DName = Slides[SlideIndex].pathToImg;
            
            if (vxEngine.PlatformOS == vxPlatformOS.Android || vxEngine.PlatformOS == vxPlatformOS.iOS)
            {
                // On mobile, a slide flagged hasMobileImg loads "name_mobile" in place of "name".
                texture2DName += Slides[SlideIndex].hasMobileImg ? "_mobile" : "";
            }

            width = vxLayout.GetScaledWidth(900);
            // The image area is kept at 2:1, e.g. a scaled width of 900 gives a height of 450.
            height = width / 2;

            texture = Engine.Game.Content.Load<Texture2D>(texture2DName);

            Point arrowSize = vxLayout.GetScaledSize(96, 96).ToPoint();

            // Centres the image in the viewport, e.g. 1280x720 with 900x450 gives X = 190, Y =
            // 135.
            txtrBounds = new Rectangle((Viewport.Bounds.Width - width) / 2, (Viewport.Bounds.Height - height) / 2, width, height);
            txtrBoundsBorder = txtrBounds.GetBorder((int)(2 * vxLayout.ScaleAvg));

            // Wrapping to the image width must happen before the height is measured below, so that
            // the measure counts every wrapped line.
            Text = vxExtensions.WrapString(Font, Text, txtrBounds.Width, 1f);

            MaxSlide = Slides.Count - 1;
            int textHeight = vxLayout.GetScaledHeight(Font.MeasureString(Text).Y);

            // Pads the image by one arrow size on every side and adds the caption height below it,
            // e.g. X = 190 - 96 = 94 and width 900 + 192 = 1092.
            backgroundBounds = new Rectangle(
                txtrBounds.X - arrowSize.X,
                txtrBounds.Y - arrowSize.Y,
                txtrBounds.Width + arrowSize.X * 2,
                txtrBounds.Height + textHeight + arrowSize.Y * 2
                );

            int controlSize = vxLayout.GetScaledSize(96);

            // The close button sits on the top edge, centred across the background's right edge.
            // The two rectangles are its normal and hover sprites.
            vxButtonImageControl closeButton = new vxButtonImageControl(Engine,
                new Vector2(backgroundBounds.Right - controlSize / 2, backgroundBounds.Top),
                new Rectangle(360, 360, 72, 72),
                new Rectangle(360, 432, 72, 72),
                true)
            {
                DrawHoverBackground = false,
                Width = controlSize,
                Height = controlSize
            };
            closeButton.Clicked += (e, s) => { OnCancel(PlayerIndex.One); };
            UIManager.Add(closeButton);

            // A forward arrow only when a later slide exists. It sits on the right edge at
            // mid-height, shifted by a fixed 36 pixels that, unlike its size, is not scaled.
            if(SlideIndex < MaxSlide)
            {
                var button = new vxButtonImageControl(Engine,
                new Vector2(backgroundBounds.Right, (backgroundBounds.Top + backgroundBounds.Bottom) / 2) - new Vector2(36),
                vxGUITheme.SpriteSheetLoc.ArrowBtnFwd,
                vxGUITheme.SpriteSheetLoc.ArrowBtnFwd,
                true)
                {
                    DrawHoverBackground = false
                };

                button.DoBorder = true;
                button.BorderSize = 2;

                button.Width = controlSize;
                button.Height = controlSize;

                button.Clicked += NextSlide_Clicked;

                UIManager.Add(button);
            }

            // A back arrow only when an earlier slide exists, placed the same way on the left
            // edge.
            if (SlideIndex > 0)
            {
                var button = new vxButtonImageControl(Engine,
                new Vector2(backgroundBounds.Left, (backgroundBounds.Top + backgroundBounds.Bottom) / 2) - new Vector2(36),
                vxGUITheme.SpriteSheetLoc.ArrowBtnBack,
                vxGUITheme.SpriteSheetLoc.ArrowBtnBack,
                true)
                {
                    DrawHoverBackground = false
                };

                button.DoBorder = true;
                button.BorderSize = 2;

                button.Width = controlSize;
                button.Height = controlSize;

                button.Clicked += PrevSlide_Clicked;

                UIManager.Add(button);
            }
        }

        public override void OnCancel(PlayerIndex playerIndex)
        {
            base.OnCancel(playerIndex);
        }

        public virtual void NextSlide_Clicked(object sender, VerticesEngine.UI.Events.vxGuiItemClickEventArgs e)
        {
        }

        public virtual void PrevSlide_Clicked(object sender, VerticesEngine.UI.Events.vxGuiItemClickEventArgs e)
        {
        }

        public override void Update()
        {
            // The buttons take the screen's transition alpha so they fade in and out with it.
            UIManager.Alpha = TransitionAlpha;
            UIManager.Update();
            base.Update();
        }

        public override void Draw()
        {
            base.Draw();

            vxGraphics.SpriteBatch.Begin("UI.Tutorial");

            // The background is drawn twice: first black into a rectangle grown by 2 to form an
            // outline, then in white over it.
            vxGraphics.SpriteBatch.Draw(vxGUITheme.SpriteSheet, backgroundBounds.GetBorder(2), ChaoticWorkshop.SDK.UI.ChaoticUI.UITextureLocs.DialogBckgrndLocation, Color.Black * TransitionAlpha);
            vxGraphics.SpriteBatch.Draw(vxGUITheme.SpriteSheet, backgroundBounds, ChaoticWorkshop.SDK.UI.ChaoticUI.UITextureLocs.DialogBckgrndLocation, Color.White * TransitionAlpha);

            // A blank texture, offset by 5 at half black, acts as a drop shadow under the image
            // frame.
            vxGraphics.SpriteBatch.Draw(vxInternalAssets.Textures.Blank, txtrBoundsBorder.GetOffset(5), Color.Black * 0.5f * TransitionAlpha);
            // Drawing the image in black into the larger border rectangle leaves a dark frame once
            // the image is drawn over it.
            vxGraphics.SpriteBatch.Draw(texture, txtrBoundsBorder, Color.Black * TransitionAlpha);
            vxGraphics.SpriteBatch.Draw(texture, txtrBounds, Color.White * TransitionAlpha);

            // The caption starts 10 pixels under the frame. A second copy, shifted 2 pixels at
            // quarter strength, gives it a soft shadow.
            vxGraphics.SpriteBatch.DrawString(Font, Text, new Vector2(txtrBoundsBorder.Left, txtrBoundsBorder.Bottom + 10), Color.Black * TransitionAlpha);
            vxGraphics.SpriteBatch.DrawString(Font, Text, new Vector2(txtrBoundsBorder.Left + 2, txtrBoundsBorder.Bottom + 10 + 2), Color.Black * TransitionAlpha * 0.25f);

            vxGraphics.SpriteBatch.End();

            // The buttons are drawn after the batch ends, so they appear above everything drawn in
            // it.
            UIManager.Draw();
        }
    }
}
