/*
 * Draws a paired game entity's sprite each frame and eases its alpha toward a requested value. It
 * then checks whether the entity is inside the viewport. Entities that allow it, and are off
 * screen but within 5000 units of the camera, get their off-screen drawing.
 */
using Microsoft.Xna.Framework.Graphics;
using SpaceEscape.Entities;
using VerticesEngine;
using VerticesEngine.Graphics;
using Microsoft.Xna.Framework;

namespace SpaceEscape.Graphics
{
    public class EntitySpriteRenderer : vxSpriteRenderer
    {
        BaseEntity PairedEntity;

        protected override void Initialise()
        {
            base.Initialise();
            // Caches the base pairing as BaseEntity so Draw can reach entity-specific members
            // without casting every frame.
            PairedEntity = (BaseEntity)base.PairedEntity;
        }

        private Vector2 ScreenPosition;
        /// <summary>
        /// Starts true and is only updated for entities that are drawable off screen.
        /// </summary>
        private bool _isOnScreen = true;

        public bool IsOnScreen
        {
            get { return _isOnScreen; }
        }

        public override void Draw(vxCamera Camera, string renderpass)
        {
            if (!PairedEntity.IsEnabled)
                return;

            // Alpha moves a step toward Alpha_Req each draw, so fades happen over several frames.
            PairedEntity.Alpha = vxMathHelper.Smooth(PairedEntity.Alpha, PairedEntity.Alpha_Req, PairedEntity.AlphaChnageSteps);

            vxGraphics.SpriteBatch.Draw(SpriteSheets.EntitiesSpriteSheet, PairedEntity.Position, PairedEntity.SpriteSourceRectangle, PairedEntity.DisplayColor * PairedEntity.Alpha, PairedEntity.Rotation, PairedEntity.Origin, PairedEntity.Scale, PairedEntity.SpriteEffect, PairedEntity.LayerDepth);

            //Generates off screen arrows
            vxCamera2D Camera2d = (vxCamera2D)Camera;
            // The distance is recorded for every enabled entity, even those that never draw an
            // off-screen marker.
            PairedEntity.OffScreenDistance = (PairedEntity.Position - Camera2d.Position).Length();
            if (PairedEntity.IsDrawableOffScreen)
            {
                // The View matrix converts the world position to screen space, so it can be
                // compared with the viewport bounds.
                ScreenPosition = Vector2.Transform(PairedEntity.Position, Camera.View);
                _isOnScreen = vxGraphics.GraphicsDevice.Viewport.Bounds.Contains(ScreenPosition);
                if (!_isOnScreen && PairedEntity.OffScreenDistance < 5000)
                {
                    PairedEntity.DrawOffScreen(Camera2d);
                }
            }
        }
    }
}
