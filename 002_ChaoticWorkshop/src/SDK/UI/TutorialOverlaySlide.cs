/*
 * GUI control that dims the whole viewport and writes a title just below a target control. The
 * base control draws first, then the overlay and the title.
 */
using Microsoft.Xna.Framework;
using VerticesEngine;
using VerticesEngine.UI;

namespace ChaoticWorkshop.SDK.UI
{
    public class TutorialOverlaySlide : vxGUIControlBaseClass
    {
        vxGUIControlBaseClass UIItem;
        string Title;
        string Desription;
        public TutorialOverlaySlide(vxEngine Engine, vxGUIControlBaseClass UIItem, string Title, string Desription) : base(Engine)
        {
            this.Title = Title;
            this.Desription = Desription;
            this.UIItem = UIItem;
        }

        public override void Update()
        {
            base.Update();
        }

        public override void Draw()
        {
            base.Draw();
            // Half-transparent black over the full viewport bounds.
            SpriteBatch.Draw(DefaultTexture, Viewport.Bounds, Color.Black * 0.5f);
            // Offsetting by the target's height places the title directly under that control.
            SpriteBatch.DrawString(Font, Title, UIItem.Position + Vector2.UnitY * UIItem.Height, Color.White);
        }
    }
}
