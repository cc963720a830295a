/*
 * Drives a small dynamic toast body that the toaster spawns. For its first three updates it is
 * pushed along negative Y with rotation locked. From then on its rotation is unlocked so it can
 * tumble freely.
 */
using ChaoticWorkshop.SDK;
using ChaoticWorkshop.SDK.Entities;
using ChaoticWorkshop.SDK.Particles;
using FarseerPhysics;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Factories;
using Microsoft.Xna.Framework;
using VerticesEngine;
using VerticesEngine.Audio;
using VerticesEngine.Particles;

namespace ChaoticWorkshop.BaseGame
{
    public class Misc_Toast : BaseGameSandboxItem
    {
        /// <summary>
        /// Counts the launch pushes; it stops at limit and stays there.
        /// </summary>
        int applyforce = 0;
        int limit = 3;

        public Misc_Toast(ChaoticBaseLevelScene level, Vector2 position)
            : base(level, ItemTypes.Misc_Toast, position, true)
        {
            PhysicCollider = BodyFactory.CreateRectangle(PhysicsSimulation, ConvertUnits.ToSimUnits(8), ConvertUnits.ToSimUnits(32), 1, ConvertUnits.ToSimUnits(Position));
            PhysicCollider.BodyType = BodyType.Dynamic;
            PhysicCollider.Restitution = 0;
            PhysicCollider.FixedRotation = true;
            PhysicCollider.UserData = this;
            SelectionState = vxSelectionState.Unselected;
            DiaAlphaReq = 0;
            IsElectricItem = true;
        }

        public override void OnFirstUpdate()
        {
            base.OnFirstUpdate();
            // Reapplies the constructor's body settings at the first update.
            PhysicCollider.BodyType = BodyType.Dynamic;
            PhysicCollider.Restitution = 0;
            PhysicCollider.FixedRotation = true;
        }

        public override void Update()
        {
            base.Update();

            if (applyforce < limit)
            {
                applyforce++;
                // Three pushes of 100 along negative Y, one per update.
                PhysicCollider.ApplyForce(Vector2.UnitY * -100);
            }
            else if (applyforce == limit)
            { PhysicCollider.FixedRotation = false; }
        }
    }
}
