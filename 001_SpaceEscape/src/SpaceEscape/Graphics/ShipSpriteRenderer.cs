/*
 * Draws a ship and its shield, and also drives ship state each frame. It eases the ship's Alpha
 * toward Alpha_Req and draws the hull. When health is low, it sets a shake factor and the engine
 * loop pitch. While ShieldStrength is above zero, the shield follows the physics body, drains and
 * is drawn around the ship. The shield values are public fields, so they can be set from outside
 * this class.
 */
using VerticesEngine;
using VerticesEngine.Diagnostics;
using VerticesEngine.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using VerticesEngine.UI.Themes;

namespace SpaceEscape.Graphics
{
    public class ShipSpriteRenderer : vxSpriteRenderer
    {

        Entities.ShipBase PairedEntity;

        protected override void Initialise()
        {
            base.Initialise();

            PairedEntity = (Entities.ShipBase)base.PairedEntity;

            // The shield's sprite bounds are looked up once here and stored on the ship.
            PairedEntity.SpriteSheetLocForShield = SpriteSheets.GetSpriteInfo(EntitiesKeys.Shield).Bounds;
        }
        
        public override void Draw(vxCamera Camera, string renderpass)
        {
            if (!PairedEntity.IsEnabled)
                return;
            PairedEntity.Alpha = vxMathHelper.Smooth(PairedEntity.Alpha, PairedEntity.Alpha_Req, PairedEntity.AlphaChnageSteps);
            
                vxGraphics.SpriteBatch.Draw(SpriteSheets.ShipsSpriteSheet, PairedEntity.Position, PairedEntity.SpriteSourceRectangle, PairedEntity.DisplayColor * PairedEntity.Alpha,
                    PairedEntity.Rotation, PairedEntity.Origin, PairedEntity.Scale, PairedEntity.SpriteEffect, PairedEntity.LayerDepth);

            if (PairedEntity.Health < 80)
            {
                // A random value is scaled by the missing share of health, clamped to 0..1, and
                // added to 1.
                PairedEntity.ThkFactor = (1 + vxRandom.GetRandomValue(0, 10) * (MathHelper.Clamp((100 - PairedEntity.Health) / 100, 0, 1)));
                // With 0 passed as the value and 0.5 - ThkFactor/10 as the lower bound, the result
                // is that bound when it is above 0, and 0 otherwise: ThkFactor 3 gives pitch 0.2,
                // while ThkFactor 6 gives 0.
                PairedEntity.ShipLoop.Pitch = MathHelper.Clamp(0,0.5f - (PairedEntity.ThkFactor/10),1);
            }
            
            // ShieldScale eases toward ReqShieldScale every frame, even when no shield is drawn.
            ShieldScale = vxMathHelper.Smooth(ShieldScale, ReqShieldScale, 4);

            // Without strength, the shield is parked at Vector2.Zero and ReqShieldScale drops to
            // 0, so ShieldScale eases back toward 0.
            if (ShieldStrength > 0)
            {
                PairedEntity.Shield.Position = PairedEntity.PhysicCollider.Position;
                ShieldColor = Color.Lerp(Color.Orange, Color.DeepSkyBlue, ShieldStrength);
                // Strength drains by 0.001 per drawn frame, so a strength of 1 lasts 1000 frames
                // if nothing else changes it. As it drains, the colour moves from DeepSkyBlue
                // toward Orange.
                ShieldStrength -= 0.001f;
                // ShieldBlend decays toward 0, so a flash set to 1 fades from white back to the
                // shield colour.
                ShieldBlend = vxMathHelper.Smooth(ShieldBlend, 0, 8);
                // Drawn at twice the ship's scale times ShieldScale, using the ship's rotation and
                // origin.
                vxGraphics.SpriteBatch.Draw(SpriteSheets.EntitiesSpriteSheet, PairedEntity.Position, PairedEntity.SpriteSheetLocForShield,
                   Color.Lerp(ShieldColor, Color.White, ShieldBlend), PairedEntity.Rotation, PairedEntity.Origin, PairedEntity.Scale*2* ShieldScale, PairedEntity.SpriteEffect, PairedEntity.LayerDepth);
            }
            else { PairedEntity.Shield.Position = Vector2.Zero; ReqShieldScale = 0; }
        }

        public float ShieldBlend;
        public float ShieldStrength;
        public float ShieldScale;
        public float ReqShieldScale;
        Color ShieldColor = Color.DeepSkyBlue;
    }
}
