/*
 * A panel that draws a titled banner and tracks a selected index over a list of choice buttons.
 * The choices are stored here but not drawn by this class. HandleInput moves the index with
 * left/right navigation, or with a horizontal drag past a twelfth of the screen width. The index
 * wraps at both ends. Draw sizes the backdrop from TransitionAlpha and reveals the title a few
 * characters per frame in a typewriter style. OnSelected fires only when CallOnSelected is
 * invoked, not when the index moves.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VerticesEngine.Graphics;
using VerticesEngine.Input;
using VerticesEngine.ContentManagement;
using VerticesEngine.UI.Controls;
using VerticesEngine.UI.Themes;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace VerticesEngine.UI
{

    public class BaseSliderControl : vxPanel
    {
        protected float secondaryAlpha = 1;
        protected float reqSecondaryAlpha = 1;
        protected virtual bool IsSettingSelected => false;

        private int m_selectedIndex = 0;
        /// <summary>
        /// The setter stores any value without a range check; the increment methods expect it to
        /// lie within 0 to Count-1.
        /// </summary>
        public int SelectedIndex 
        {
            get => m_selectedIndex; 
            set { m_selectedIndex = value; }
        }

        /// <summary>
        /// Receives the current index each time CallOnSelected runs.
        /// </summary>
        public event Action<int> OnSelected;

        private SpriteFont titleFont = vxGUITheme.Fonts.Size36;

        private string Title;

        private List<BaseModeSelectSliderChoiceButton> choices = new List<BaseModeSelectSliderChoiceButton>();

        public int Count => choices.Count;

        /// <summary>
        /// Looks the title up through the localizer; Bounds spans the full screen width and a
        /// quarter of its height, starting a third of the way down.
        /// </summary>
        public BaseSliderControl(string title)
            : base(Rectangle.Empty)
        {
            Title = vxLocalizer.GetText(title);
            Width = vxLayout.GetScaledWidth(237);
            Height = vxLayout.GetScaledHeight(273);
            Position = new Vector2(0, vxScreen.Height / 3);
            Bounds = vxLayout.GetRect(Position, vxScreen.Width, vxScreen.Height / 4);
        }

        public void AddChoice(BaseModeSelectSliderChoiceButton choice)
        {
            choices.Add(choice);
        }

        private float getHorizontalPos(int indexDif)
        {
            return indexDif * (vxScreen.Width * 0.5f) - (this.Width * 0.75f);
        }

        private Vector2 ScreenCenter => vxScreen.Viewport.Bounds.Center.ToVector2();

        internal void CallOnSelected()
        {
            OnSelected?.Invoke(m_selectedIndex);
        }

        /// <summary>
        /// Wraps to zero: with 3 choices, index 2 becomes 3 % 3 = 0; with no choices the modulo
        /// throws DivideByZeroException.
        /// </summary>
        protected void IncrementRight()
        {
            m_selectedIndex++;
            m_selectedIndex %= Count;
        }
        /// <summary>
        /// Wraps to the end: with 3 choices, index 0 becomes 2; with no choices it becomes -1.
        /// </summary>
        protected void IncrementLeft()
        {
            m_selectedIndex--;
            if(m_selectedIndex < 0)
            {
                m_selectedIndex = Count - 1;
            }
        }

        /// <summary>
        /// A drag remembers the cursor X at press time and is compared against it every frame until
        /// released or a step is taken.
        /// </summary>
        private bool isDragging = false;
        private float dragAnchor = 0;

        protected override void HandleInput()
        {
            base.HandleInput();
            // Navigation and dragging are checked separately, so both can move the index in the
            // same frame.
            if (vxInput.IsNewMainNavLeft())
            {
                IncrementLeft();
            }
            if (vxInput.IsNewMainNavRight())
            {
                IncrementRight();
            }

            if (vxInput.IsNewMainInputDown())
            {
                isDragging = true;
                dragAnchor = vxInput.Cursor.X;
            }
            else if (vxInput.IsNewMainInputUp())
            {
                isDragging = false;
            }

            // Drag threshold; on a 1200-wide screen the cursor must travel 100 pixels.
            float max = vxScreen.Width / 12;

            if (isDragging)
            {
                // Dragging right steps left and dragging left steps right; the drag then ends, so
                // one press moves the index at most one step.
                float dif = vxInput.Cursor.X - dragAnchor;
                if(dif > max)
                {
                    IncrementLeft();
                    isDragging = false;
                }
                if (dif < -max)
                {
                    IncrementRight();
                    isDragging = false;
                }
            }
        }

        

        public override void Draw()
        {
            // The backdrop width grows with the cube of TransitionAlpha: at 0.5 it covers one
            // eighth of the screen. It extends 32 pixels above and below Bounds.
            Rectangle titleBounds = new Rectangle(0, Bounds.Y - 32, (int)(vxScreen.Width * TransitionAlpha * TransitionAlpha * TransitionAlpha), Bounds.Height + 64);

            // Mobile draws a translucent black band; other platforms draw a border plus the
            // blurred scene sampled from the same rectangle.
            if (vxEngine.PlatformType == vxPlatformHardwareType.Mobile)
            {
                vxGraphics.SpriteBatch.Draw(DefaultTexture, titleBounds, titleBounds, Color.Black * 0.5f * Alpha);
            }
            else
            {
                vxGraphics.SpriteBatch.Draw(DefaultTexture, titleBounds.GetBorder(2), Color.Black * Alpha);
                vxGraphics.SpriteBatch.Draw(vxRenderPipeline.Instance.BlurredScene, titleBounds, titleBounds, Color.White * 0.35f * Alpha);
            }
            // The title sits 64 pixels in from the backdrop's left edge and one and an eighth line
            // heights above its top.
            Vector2 titleStartPoint = new Vector2(titleBounds.X + 64, titleBounds.Y - titleFont.LineSpacing * 1.125f);
            // The bar's left edge is at screen width times (1 - TransitionAlpha), so it slides in
            // from the right as the transition completes.
            Rectangle titleBarBounds = vxLayout.GetRect(vxScreen.Width * (1 - TransitionAlpha), titleStartPoint.Y, vxScreen.Width, titleFont.LineSpacing);
            // The reveal rate scales with TransitionAlpha, up to 45 characters per unit of
            // vxTime.DeltaTime.
            var displayTitle = catString(Title, (int)(45 * TransitionAlpha), ref titleStringLength);
            vxGraphics.SpriteBatch.Draw(DefaultTexture, titleBarBounds.GetBorder(6), Color.Black * TransitionAlpha);
            vxGraphics.SpriteBatch.Draw(DefaultTexture, titleBarBounds.GetBorder(4), Color.DarkOrange * TransitionAlpha);
            vxGraphics.SpriteBatch.DrawString(titleFont, displayTitle, titleStartPoint + Vector2.One * 2, Color.Black * 0.5f * TransitionAlpha);
            vxGraphics.SpriteBatch.DrawString(titleFont, displayTitle, titleStartPoint, Color.White * TransitionAlpha);
        }

        /// <summary>
        /// Carries the revealed length across frames; nothing here resets it, so once the title is
        /// fully shown it stays shown.
        /// </summary>
        private float titleStringLength = 0;
        /// <summary>
        /// Adds DeltaTime times resp to curLenth and shows that many whole characters, with a
        /// trailing underscore while any remain hidden. With DeltaTime 0.1 and resp 45, one frame
        /// adds 4.5, so "Sel_" of "Select" appears.
        /// </summary>
        private string catString(string fullText, int resp, ref float curLenth)
        {
            string retStr = fullText;

            curLenth += vxTime.DeltaTime * resp;

            int visibleTextLength = MathHelper.Min((int)curLenth, retStr.Length);

            retStr = fullText.Substring(0, visibleTextLength);

            if (visibleTextLength < fullText.Length)
            {
                retStr+= "_";
            }
            return retStr;
        }
    }
}
