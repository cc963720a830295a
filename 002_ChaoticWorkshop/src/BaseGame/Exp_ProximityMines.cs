/*
 * Circular explosive that detonates as soon as any non-sensor fixture touches it, and draws a
 * pulsing red glow over itself until it breaks. Update advances count, which drives the glow's
 * sine-based alpha. While the simulation runs, count wraps back to 0 once it exceeds 200. Shadows
 * are drawn only after the mine is broken.
 */
using System;
using VerticesEngine;
using ChaoticWorkshop.SDK.Entities;
using FarseerPhysics.Common;
using FarseerPhysics.Common.ConvexHull;
using FarseerPhysics.Common.Decomposition;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using VerticesEngine.Graphics;
using FarseerPhysics.Factories;
using ChaoticWorkshop.SDK;
using VerticesEngine.Audio;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Dynamics.Contacts;

namespace ChaoticWorkshop.BaseGame

{
    /// <summary>
    /// A proximity mine.
    /// </summary>
    [vxRegisterAsSandboxEntity("Proximity Mine", ContentPackType.BaseGame, ItemTypeGroup.Explosives, 785, 305, 48, 48)]
    public class Exp_ProximityMines : ChaoticBaseExplosiveItem
    {
        /// <summary>
        /// Sprite-sheet source rectangle for the 64×64 glow image.
        /// </summary>
        protected Rectangle glow;

        /// <summary>
        /// Frame counter used as an angle in degrees for the glow pulse.
        /// </summary>
        int count;
        public Exp_ProximityMines(ChaoticBaseLevelScene level, Vector2 position) : base(level, position, false)
        {
            glow = new Rectangle(668, 1436, 64, 64);

            // Radius 0.5 and density 1, created without a position. The next line moves it to the
            // item's pixel position in simulation units.
            PhysicCollider = BodyFactory.CreateCircle(PhysicsSimulation, .5f, 1f);
            PhysicCollider.Position = FarseerPhysics.ConvertUnits.ToSimUnits(position);
            PhysicCollider.Restitution = 0.25f;
            PhysicCollider.OnCollision += OnEntityCollision;

            ExplosiveRadius = 150;

            IsExplosive = true;
        }

        public override bool OnEntityCollision(Fixture fixtureA, Fixture fixtureB, Contact contact)
        {
            // Contacts with sensor fixtures are ignored. Any solid contact detonates the mine.
            if (!fixtureB.IsSensor)
            {
                Explode(this);
            }

            return true;
        }

        public override void Update()
        {
            count++;

            // Outside a running simulation the counter keeps rising without wrapping.
            if (CurrentLevel.SimulationStatus == SimulationStatus.Running && count > 200)
            {
                count = 0;
            }

            // Shadows are on only for a broken mine and off while it is intact.
            DoShadows = ItemPhysicalState == ItemPhysicalState.Broken;
            
            base.Update();
        }

        public override void PreDraw(string renderpass)
        {
            base.PreDraw(renderpass);

            if (ItemPhysicalState != ItemPhysicalState.Broken)
            {
                // Glow alpha is Alpha × sin(count in degrees) × 0.65. Count 30 gives 0.5 × 0.65 =
                // 0.325, and count 90 gives the peak of 0.65. Origin 32,32 centres the 64×64 glow,
                // and Scale × 2 doubles its size.
                vxGraphics.SpriteBatch.Draw(MainSpriteSheet, Position, glow, Color.Red * Alpha * (float)Math.Sin((double)MathHelper.ToRadians(count)) * .65f,
                    Rotation, Vector2.One * 32, Scale * 2, SpriteEffect, LayerDepth);
            }
        }
    }
}
