/*
 * Defines a dynamite stick and its wick, which are two entities. The wick is a static sensor that
 * the stick creates and that snaps to the stick's top on every update. Heat lights the wick, and a
 * lit wick counts down from 5. When the count falls below 0 it explodes the stick and marks itself
 * finished. A stick that reaches its own maximum temperature explodes at once, unless it is
 * already broken. Stopping the simulation resets the wick to unlit with a fresh countdown.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using VerticesEngine;
using VerticesEngine.Graphics;
using FarseerPhysics;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Factories;
using ChaoticWorkshop.SDK;
using System;
using ChaoticWorkshop.SDK.Entities;
using VerticesEngine.Audio;

namespace ChaoticWorkshop.BaseGame {
    [vxRegisterAsSandboxEntity("Dynamite", ContentPackType.BaseGame, ItemTypeGroup.Explosives, 735, 0, 16, 66, EntityType.Item)]
    public class Exp_Dynamite : ChaoticBaseExplosiveItem {
        private Dynamite_Wick wick;

        public Exp_Dynamite(ChaoticBaseLevelScene level, Vector2 position) : base(level, position, true) {
            // The stick's collider is 16 by 64 pixels.
            PhysicCollider = BodyFactory.CreateRectangle(PhysicsSimulation, ConvertUnits.ToSimUnits(16), ConvertUnits.ToSimUnits(64), 1, ConvertUnits.ToSimUnits(Position));
            PhysicCollider.Restitution = 0.25f;

            PhysicCollider.OnCollision += OnEntityCollision;

            EffectiveRadius = 5;

            // The wick starts at the stick's position but is moved into place on every update.
            wick = new Dynamite_Wick(this, level, PhysicsSimulation, Position);
        }

        protected override void OnMaxTemperatureReached() {
            base.OnMaxTemperatureReached();
            if (ItemPhysicalState != ItemPhysicalState.Broken) {
                Explode(this);
            }
        }
        protected override void OnItemExplode(ChaoticBaseSandboxEntity sender) {
            // The wick is hidden on any explosion, whether a fuse or heat set it off.
            wick.IsVisible = false;
            base.OnItemExplode(sender);
        }

    }
    public class Dynamite_Wick : BaseGameSandboxItem {

        private Exp_Dynamite dynamite;

        /// <summary>
        /// The state goes from NotLit to Lit to Finished, and only OnSimulationStop resets it.
        /// </summary>
        private WickStatus WickStatus;

        public Dynamite_Wick(Exp_Dynamite dynamite, ChaoticBaseLevelScene level, World world, Vector2 position) : base(level, ItemTypes.Exp_Dynamite_Wick, position, false) {
            this.dynamite = dynamite;
            WickStatus = WickStatus.NotLit;
            PhysicCollider = BodyFactory.CreateRectangle(world, ConvertUnits.ToSimUnits(16), ConvertUnits.ToSimUnits(20), 1, ConvertUnits.ToSimUnits(Position));
            // As a static sensor the wick neither collides nor falls. Update sets its position
            // directly.
            IsSensor = true;
            PhysicCollider.BodyType = BodyType.Static;
            PhysicCollider.Restitution = 0.25f;
            PhysicCollider.FixedRotation = true;
        }

        protected override void OnMaxTemperatureReached() {
            base.OnMaxTemperatureReached();
            // The wick lights only from NotLit, so reheating a lit or finished wick does not
            // restart the countdown.
            if (WickStatus == WickStatus.NotLit) {
                WickStatus = WickStatus.Lit;

            }
        }

        protected override void OnSimulationStop() {
            // The countdown is reset so the next run starts with a full fuse.
            CountDown = 5;
            WickStatus = WickStatus.NotLit;
            base.OnSimulationStop();
        }

        float CountDown = 5;

        public override void Update() {
            try {
                base.Update();

                Rotation = dynamite.Rotation;

                // The wick sits 36 pixels along the stick's rotated axis. At rotation 0 the vector
                // is (0, 1) * -36, which is (0, -36), above the stick's centre.
                PhysicCollider.Position = dynamite.PhysicCollider.Position + ConvertUnits.ToSimUnits(new Vector2((float)(-1 * Math.Sin(dynamite.Rotation)), (float)(Math.Cos(dynamite.Rotation))) * -36);

                if (WickStatus == WickStatus.Lit) {
                    // The elapsed time is subtracted on every update while the wick is lit. From
                    // 5, the dynamite fires on the first update after the count drops below 0.
                    CountDown -= vxTime.ElapsedTime;
                    vxConsole.WriteToScreen(this, "Care Bare Count Down: " + CountDown.ToString());
                    if (CountDown < 0) {
                        dynamite.Explode(dynamite);
                        // Setting Finished stops the countdown from running again, and the blank
                        // texture hides the spent wick.
                        WickStatus = WickStatus.Finished;
                        Texture = vxInternalAssets.Textures.Blank;
                    }
                }
            } catch (Exception e) {
                // Exceptions during the update are logged and not rethrown.
                vxConsole.WriteException(this, e);
            }

        }
        float rot;

        public override void Draw(vxCamera camera, string renderpass) {
            if (WickStatus == WickStatus.Lit) {
                // The glow creeps down the wick as it burns. The offset is -36 at a count of 5,
                // -32 at 2.5, and -28 at 0.
                var P = dynamite.PhysicCollider.Position + ConvertUnits.ToSimUnits(new Vector2((float)(-1 * Math.Sin(dynamite.Rotation)), (float)(Math.Cos(dynamite.Rotation))) * (-36 + (8 * (1 - (CountDown / 5)))));
                // SpriteBatch rotation is in radians, so the glow spins by 1 radian on each draw.
                rot ++;
                VerticesEngine.Graphics.vxGraphics.SpriteBatch.Draw(vxGraphics.MainSpriteSheet, ConvertUnits.ToDisplayUnits(P), vxEntityRegister.EntitySpriteSheetRegister[ItemTypes.Particle_Glow.ToString()].Source, Color.White, rot, vxEntityRegister.EntitySpriteSheetRegister[ItemTypes.Particle_Glow.ToString()].Size.ToVector2() / 2f, 1f, SpriteEffects.None, 0);
                // A lit wick draws only the glow and skips the base sprite.
                return;
            }
            base.Draw(camera, renderpass);
        }
    }
}
