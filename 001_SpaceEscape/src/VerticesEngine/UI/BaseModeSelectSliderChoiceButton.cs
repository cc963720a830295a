/*
 * A carousel item on a slider choice screen. Each subclass instance registers itself with its
 * BaseSliderControl and slides sideways to a place set by how far its index is from the slider's
 * selected index. Update handles input: a click selects the item when it is unselected, and
 * confirms it through the slider when it is selected. Update then eases the position and the
 * secondary alpha toward their targets. Draw calls the icon hook for every item; for the selected
 * one it also shows the title, an underline and a description typed out by catString.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using VerticesEngine;
using VerticesEngine.Graphics;
using VerticesEngine.Input;
using VerticesEngine.UI.Controls;
using VerticesEngine.UI.Themes;
using VerticesEngine.Audio;
using Microsoft.Xna.Framework.Input;

namespace VerticesEngine.UI
{
    public abstract class BaseModeSelectSliderChoiceButton : vxButtonControl
    {
        protected virtual bool IsSettingSelected
        {
            get
            {
                return m_itemIndex == SliderControl.SelectedIndex;
            }
        }
        /// <summary>
        /// The getter also stores the center in reqPosition; Update overwrites reqPosition right
        /// after reading it.
        /// </summary>
        Vector2 ScreenCenter
        {
            get
            {
                return reqPosition = vxScreen.Viewport.Bounds.Center.ToVector2();
            }
        }

        protected virtual int ItemIndex
        {
            get
            {
                return m_itemIndex;
            }
        }

        protected BaseSliderControl SliderControl
        {
            get
            {
                return m_sliderControl;
            }
        }

        int m_itemIndex;

        BaseSliderControl m_sliderControl;

        Vector2 reqPosition = Vector2.Zero;

        //text
        SpriteFont TitleFont = vxGUITheme.Fonts.Size16;
        SpriteFont DescriptionFont = vxGUITheme.Fonts.Size10;
        protected string Title = "title";
        protected string descriptionText = "";
        protected Vector2 txtPos;    

        //colors
        protected float secondaryAlpha = 1f;
        protected float reqSecondaryAlpha = 1f;
        private float titleStringLength;
        private float descStringLength;

        public BaseModeSelectSliderChoiceButton(BaseSliderControl sliderControl, string title ,int itemIndex) : base(title.ToString(), Vector2.Zero)
        {
            Title = vxLocalizer.GetText(title); 
            m_itemIndex = itemIndex;
            m_sliderControl = sliderControl;

            Width = (vxLayout.GetScaledWidth(237));
            Height =(vxLayout.GetScaledHeight(273));

            // Items start one screen height above the top, so on the first Updates they ease down
            // into the row a third of the way down the screen.
            Position = new Vector2(getHorizontalPos(m_itemIndex), -vxScreen.Height);
            reqPosition = Position;

            descriptionText = GetDescriptionText();
            // Registration comes last, so the slider receives a fully set-up button.
            sliderControl.AddChoice(this);
        }

        public override void Update()
        {
            base.Update();

            // When selected, a left click counts only with focus on this item, but the A button or
            // Enter confirms from anywhere.
            if (IsSettingSelected)
            {
                //If this item is selected, open the submenu, close it if selected again
                if (((vxInput.IsNewMouseButtonPress(MouseButtons.LeftButton) && HasFocus) || 
                    (vxInput.IsNewButtonPressed(Buttons.A)|| vxInput.IsNewKeyPress(Keys.Enter))))
                {
                    OnAdvanceSetup();
                }
            }
            else
            {
                // An unselected item becomes selected only when it has focus and receives the main
                // input.
                if (HasFocus && vxInput.IsNewMainInputDown()) //select and update slider
                {
                    OnSetSetting();
                }
            }

            int difIndex = GetSelectedIndexDeif();
            // The target x is the screen center plus the offset from getHorizontalPos. With a
            // 1280-wide screen and a Width of 200, the selected item (difference 0) aims at 640 −
            // 150 = 490. The next item (difference 1) aims at 490 + 960 = 1450, past the right
            // edge, so only the selected item sits on screen.
            float newPosHorz = ScreenCenter.X + getHorizontalPos(difIndex);

            float newPosVert = vxScreen.Height / 3;
            reqPosition = new Vector2(newPosHorz, newPosVert);

            Position = vxMathHelper.Smooth(Position, reqPosition, 4f);
            // secondaryAlpha eases toward reqSecondaryAlpha and is then scaled by the control's
            // Alpha.
            secondaryAlpha = vxMathHelper.Smooth(secondaryAlpha, reqSecondaryAlpha, 8f) * Alpha;
        }

        /// <summary>
        /// Spacing is three quarters of the screen width per index step, shifted left by three
        /// quarters of the button width.
        /// </summary>
        private float getHorizontalPos(int indexDif)
        {
            return indexDif * vxScreen.Width * 0.75f - Width * 0.75f;
        }

        protected virtual string GetDescriptionText()
        {
            return "default-description-text";
        }

        /// <summary>
        /// Positive when this item comes after the selected one, which places it to the right.
        /// </summary>
        protected virtual int GetSelectedIndexDeif()
        {
            return m_itemIndex - SliderControl.SelectedIndex;
        }

        protected virtual void OnSetSetting()
        {
            SliderControl.SelectedIndex = m_itemIndex;
        }

        protected virtual void OnAdvanceSetup()
        {
            this.PlaySound(vxGUITheme.SoundEffects.MenuConfirm, 0.3f, 0f);
            m_sliderControl.CallOnSelected();
        }

        protected virtual void DrawIcon()
        {

        }

        //Determines how icon is drawn when hilighted aka active
        protected virtual void DrawSelectionIcon()
        {
        }

        public override void Draw()
        {
            descriptionText = GetDescriptionText();
            // Only the selected item stays enabled, so the others are drawn with just their icon.
            IsEnabled = IsSettingSelected;

            DrawIcon();
            if (IsSettingSelected)
            {
                DrawSelectionIcon();

                txtPos = Bounds.Location.ToVector2() + new Vector2(Bounds.Width, 0);
                vxGraphics.SpriteBatch.DrawString(TitleFont, catString(Title,20, ref titleStringLength), txtPos, Color.White * secondaryAlpha);
                vxGraphics.SpriteBatch.Draw(DefaultTexture, vxLayout.GetRect(txtPos.X, txtPos.Y + TitleFont.LineSpacing, 256 , 1), Color.White * secondaryAlpha);

                txtPos = Bounds.Location.ToVector2() + new Vector2(Bounds.Width + 12, TitleFont.LineSpacing + 8);
                vxGraphics.SpriteBatch.DrawString(DescriptionFont, catString(descriptionText,60, ref descStringLength), txtPos, Color.White * secondaryAlpha);
            }
            else
            {
                // Resetting the counters makes the text type out again from the start each time
                // this item becomes selected.
                titleStringLength = 0;
                descStringLength = 0;
            }
        }

        /// <summary>
        /// The text is wrapped to a third of the screen width before truncation, so line breaks
        /// stay put while characters appear. curLenth grows by DeltaTime × resp on each call. With
        /// resp 20, once DeltaTime has summed to 0.5, the first 10 characters show followed by "_",
        /// and the underscore drops once the whole wrapped string is visible. Wrapping always uses
        /// the description font, even for the title.
        /// </summary>
        private string catString(string fullText, int resp, ref float curLenth)
        {
            string displayString = fullText;
            displayString = DescriptionFont.WrapString(displayString, vxScreen.Width/ 3, 1);
            curLenth += vxTime.DeltaTime * resp;
            int curIndex = MathHelper.Min((int)curLenth, displayString.Length);
            bool isTyping = curIndex < displayString.Length;
            displayString = displayString.Substring(0, curIndex);
            if (isTyping) displayString += "_";
            return displayString;
        }
    }
}
