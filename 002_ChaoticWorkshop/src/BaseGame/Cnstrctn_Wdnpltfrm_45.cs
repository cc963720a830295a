/*
 * Builds a slanted wooden platform as a polygon body that cannot rotate and that can burn and
 * break into pieces. Flipping direction rebuilds the body with mirrored vertices at the same
 * position. Reaching maximum temperature sets the platform alight, and breaking hides it and
 * scatters three pieces. While the simulation runs, Update spawns one extra piece the first time
 * AdditionalTextureAlpha passes each of 0.5, 0.75 and 0.85, and stopping the simulation rearms
 * those three drops.
 */
using System;
using ChaoticWorkshop.SDK;
using ChaoticWorkshop.SDK.Entities;
using FarseerPhysics;
using FarseerPhysics.Common;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Factories;
using VerticesEngine;

namespace ChaoticWorkshop.BaseGame
{
    [vxRegisterAsSandboxEntityAttribute("Slanted Wooden Platform", ContentPackType.BaseGame, ItemTypeGroup.Construction, 161, 324, 64, 64)]
    public class Cnstrctn_Wdnpltfrm_45 : BaseGameSandboxItem
    {
        /// <summary>
        /// Each flag lets its threshold in Update spawn a piece only once per run; OnSimulationStop
        /// sets all three back to true.
        /// </summary>
        bool FirstDrop = true;
        bool SecondDrop = true;
        bool ThirdDrop = true;

        public Cnstrctn_Wdnpltfrm_45(ChaoticBaseLevelScene level, Microsoft.Xna.Framework.Vector2 position) : base(level, ItemTypes.Cnstrctn_Wdnpltfrm_45, position, false)
        {
            SetMaterialType(ItemMaterialType.Wood);

            // The four pixel points (-32,0), (-32,32), (32,0) and (32,-32) set the left edge lower
            // than the right around the body origin, and each point is converted to simulation
            // units.
            Vertices vertices = new Vertices(4);
            vertices.Add(FarseerPhysics.ConvertUnits.ToSimUnits(new Microsoft.Xna.Framework.Vector2(-32, 0)));
            vertices.Add(FarseerPhysics.ConvertUnits.ToSimUnits(new Microsoft.Xna.Framework.Vector2(-32, 32)));
            vertices.Add(FarseerPhysics.ConvertUnits.ToSimUnits(new Microsoft.Xna.Framework.Vector2(32, 0)));
            vertices.Add(FarseerPhysics.ConvertUnits.ToSimUnits(new Microsoft.Xna.Framework.Vector2(32, -32)));

            PhysicCollider = BodyFactory.CreatePolygon(
                        PhysicsSimulation,
                        vertices,
                        1f,
                        null);
            PhysicCollider.Position = ConvertUnits.ToSimUnits(position);
            // Keeps the slope at the angle it was built with.
            PhysicCollider.FixedRotation = true;
            MaxTemperatureReached += Crate_Wooden_MaxTemperatureReached;
            ItemBroken += Crate_Wooden_ItemBroken;
        }

        public override void OnDirectionFlip()
        {
            base.OnDirectionFlip();
            var f = this.PhysicCollider.Position;
            // r stays -1 unless the direction is Left. With -1 the vertices below match the
            // constructor's. With 1 every x is negated, so (32,-32) becomes (-32,-32) and the
            // slope is mirrored.
            float r = -1.0f;
            if (ItemDirection == ItemDirection.Left) r = 1.0f;

            // The old body leaves the world before its replacement is created, so the item has a
            // single collider. Its position was saved first so the new body can be placed where
            // the old one was.
            PhysicsSimulation.RemoveBody(this.PhysicCollider);

            Vertices vertices2 = new Vertices(4);
            vertices2.Add(FarseerPhysics.ConvertUnits.ToSimUnits(new Microsoft.Xna.Framework.Vector2(r * 32, 0)));
            vertices2.Add(FarseerPhysics.ConvertUnits.ToSimUnits(new Microsoft.Xna.Framework.Vector2(r * 32, 32)));
            vertices2.Add(FarseerPhysics.ConvertUnits.ToSimUnits(new Microsoft.Xna.Framework.Vector2(r * -32, 0)));
            vertices2.Add(FarseerPhysics.ConvertUnits.ToSimUnits(new Microsoft.Xna.Framework.Vector2(r * -32, -32)));

            this.PhysicCollider = BodyFactory.CreatePolygon(
                        PhysicsSimulation,
                        vertices2,
                        1f,
                        null);
            this.PhysicCollider.Position = f;
            this.PhysicCollider.FixedRotation = true;
            // The new body gets this item as UserData so that handlers reading Body.UserData, like
            // those of the spring and launch pad, find the platform again.
            this.PhysicCollider.UserData = this;
        }
        private void Crate_Wooden_MaxTemperatureReached(object sender, EventArgs e)
        {
            // Temperature is set to twice MaxTemperature while the fire animation plays.
            Temperature = MaxTemperature * 2;
            PlayAnimation(ChaoticCore.Animations.FireAnimation);

        }

        private void Crate_Wooden_ItemBroken(object sender, EventArgs e)
        {
            // A broken platform stops blocking other bodies and is no longer drawn. Its body turns
            // dynamic, piece variants 1, 2 and 3 spawn at its position, and all items are woken.
            IsSensor = true;
            DoDraw = false;

            PhysicCollider.BodyType = BodyType.Dynamic;
            new SDK.Particles.Cnstrctn_Wdnpltfrm_Pc(CurrentLevel, this.Position, 1);
            new SDK.Particles.Cnstrctn_Wdnpltfrm_Pc(CurrentLevel, this.Position, 2);
            new SDK.Particles.Cnstrctn_Wdnpltfrm_Pc(CurrentLevel, this.Position, 3);
            WakeUpAllItems();
        }

        public override void Update()
        {
            base.Update();

            // If AdditionalTextureAlpha jumps from 0.4 to 0.9 in one update, all three checks pass
            // in that same call, and pieces 2, 3 and 1 spawn together.
            if(AdditionalTextureAlpha > 0.5f && FirstDrop)
            {
                FirstDrop = false;
                new SDK.Particles.Cnstrctn_Wdnpltfrm_Pc(CurrentLevel, this.Position, 2);
            }

            if (AdditionalTextureAlpha > 0.75f && SecondDrop)
            {
                SecondDrop = false;
                new SDK.Particles.Cnstrctn_Wdnpltfrm_Pc(CurrentLevel, this.Position, 3);
            }

            if (AdditionalTextureAlpha > 0.85f && ThirdDrop)
            {
                ThirdDrop = false;
                new SDK.Particles.Cnstrctn_Wdnpltfrm_Pc(CurrentLevel, this.Position, 1);
            }
        }

        protected override void OnSimulationStop()
        {
            base.OnSimulationStop();
            FirstDrop = true;
            SecondDrop = true;
            ThirdDrop = true;
        }
    }
}
