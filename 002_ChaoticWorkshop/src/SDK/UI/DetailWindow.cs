/*
 * Magnifier window that shows an enlarged crop of the final frame around the level's selected
 * item. While enabled, each Draw call fades the window in while the main input is held on a
 * selected item outside the GUI. The window then stays until a 60-call counter runs out after
 * release, or until Close is called. When the cursor hovers it, the window slides to the opposite
 * top corner, and it samples the final back buffer through a source rectangle that follows the
 * item. Every size and both dock positions come from the viewport in OnGraphicsRefresh.
 */
using System;
using VerticesEngine;
using VerticesEngine.Graphics;
using VerticesEngine.Input;
using VerticesEngine.UI;
using VerticesEngine.UI.Controls;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace ChaoticWorkshop.SDK.UI
{
    public class DetailWindow : vxGameObject
    {
        /// <summary>
        /// Level must be assigned before OnGraphicsRefresh, which reads the level's toolbar button
        /// size.
        /// </summary>
        public DetailWindow(ChaoticBaseLevelScene Level)
        {
            this.Level = Level;
            OnGraphicsRefresh();
        }

        ChaoticBaseLevelScene Level;
        vxGUIManager UIManager => Level.UIManager;

        Vector2 WindowPos = new Vector2(5);
        Vector2 ReqWindowPos = new Vector2(5);

        vxEnumTextHorizontalJustification WindowJustification = vxEnumTextHorizontalJustification.Left;

        /// <summary>
        /// The crop is one fifth of the viewport and the window one third. On 1920x1080, a 384x216
        /// crop fills a 640x360 window, about 1.67x magnification.
        /// </summary>
        int VPZoomScale = 5;

        float WindowAlpha;
        bool IsMoving = false;
        float ReqAlpha;

        Point WindowSize = new Point(1);
        Point CursorVPSize;
        Rectangle CursorViewPort;

        Vector2 LeftPosition;
        Vector2 RightPosition;

        Vector2 ShdwOfst;

        public override void OnGraphicsRefresh()
        {
            base.OnGraphicsRefresh();
            WindowSize = new Point(Viewport.Width / 3, Viewport.Height / 3);
            ReqWindowPos = new Vector2(15, 15) * vxLayout.Scale + Vector2.UnitY * Level.ToolBarBtnSize;
            CursorVPSize = new Point(Viewport.Width / VPZoomScale, Viewport.Height / VPZoomScale);
            CursorViewPort = new Rectangle(0, 0, CursorVPSize.X, CursorVPSize.Y);

            LeftPosition = ReqWindowPos;
            // Right dock: the viewport width minus the window width minus a scaled 15-pixel
            // margin, at the same height as the left dock.
            RightPosition = new Vector2(Viewport.Width - WindowSize.X - (15 * vxLayout.Scale.X), ReqWindowPos.Y);
            ShdwOfst = new Vector2(8) * vxLayout.Scale;
        }
        /// <summary>
        /// Smoothing rate passed to vxMathHelper.Smooth for alpha; it is 4 while pressed or closing
        /// and 16 after a release.
        /// </summary>
        float resp = 4;

        public void Close()
        {
            resp = 4;
            ReqAlpha = 0;
            // Setting Reset keeps a later release from switching the rate to 16 until the next
            // press.
            Reset = true;
        }

        bool Reset;

        int cnt = 0;

        public void Draw()
        {
            if (IsEnabled)
            {
                // count timer, delay for close once enabled, to avoid unwanted closing from unwanted mouse inputs.
                cnt++;
                // Once more than 60 draw calls pass without a qualifying press, the target alpha
                // drops to 0 and the window fades.
                if (cnt > 60)
                {
                    ReqAlpha = 0;
                }
                
                // Each call with the input held on a selected item keeps the window fully
                // requested and restarts the counter.
                if (Level.SelectedItem != null && vxInput.IsMainInputDown() && !UIManager.HasFocus)
                {
                    ReqAlpha = 1;
                    resp = 4;
                    cnt = 0;
                    Reset = false;
                }
                else if (vxInput.IsMainInputUp() && !Reset)
                {
                    resp = 16;
                }
                        
                WindowAlpha = vxMathHelper.Smooth(WindowAlpha, ReqAlpha, resp);

                Rectangle r = new Rectangle(WindowPos.ToPoint(), WindowSize);
                // Only X is compared because both docks share Y. The 1-pixel threshold stops the
                // window toggling again while it is still sliding under the cursor.
                IsMoving = Math.Abs(ReqWindowPos.X - WindowPos.X) > 1;

                // Hovering flips the dock side, so the window moves out from under the cursor.
                if (r.Contains(vxInput.Cursor) && !IsMoving)
                {
                    if (WindowJustification == vxEnumTextHorizontalJustification.Left)
                    {
                        WindowJustification = vxEnumTextHorizontalJustification.Right;
                        ReqWindowPos = RightPosition;
                    }
                    else
                    {
                        WindowJustification = vxEnumTextHorizontalJustification.Left;
                        ReqWindowPos = LeftPosition;
                    }
                }

                WindowPos = vxMathHelper.Smooth(WindowPos, ReqWindowPos, 8);

                if (Level.SelectedItem != null)
                {
                    var item = Level.ActiveCamera.ConvertWorldToScreen(FarseerPhysics.ConvertUnits.ToSimUnits(Level.SelectedItem.Position));
                    // The item's position is converted to simulation units, projected to the
                    // screen, and the crop is centred on it; the crop is not clamped to the screen
                    // edges.
                    CursorViewPort.Location = item.ToPoint() - (CursorVPSize.ToVector2() / 2).ToPoint();
                }

                // Drawn in order: the offset shadow, a 2-pixel border, then the magnified crop of
                // the final back buffer.
                SpriteBatch.Draw(DefaultTexture, r.GetOffset(ShdwOfst.ToPoint()), CursorViewPort, Color.Black * 0.5f * WindowAlpha, 0, Vector2.Zero, SpriteEffects.None, 1);
                SpriteBatch.Draw(DefaultTexture, r.GetBorder(2), CursorViewPort, Color.White * WindowAlpha, 0, Vector2.Zero, SpriteEffects.None, 1);
                SpriteBatch.Draw(vxGraphics.FinalBackBuffer, r, CursorViewPort, Color.White * WindowAlpha, 0, Vector2.Zero, SpriteEffects.None, 1);
            }
        }
    }
}
