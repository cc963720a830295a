/*
 * Creates the thin 48x8-pixel button body for the RC remote, shifted by -8 pixels in Y from the
 * given position.
 */
using ChaoticWorkshop.SDK;
using FarseerPhysics;
using FarseerPhysics.Collision;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Factories;
using Microsoft.Xna.Framework;
using Newtonsoft.Json;
using VerticesEngine;
using VerticesEngine.Graphics;

namespace ChaoticWorkshop.BaseGame
{
    public class Vehicle_RC_Remote_Button : BaseGameSandboxItem
    {
        public Vehicle_RC_Remote_Button(ChaoticBaseLevelScene level, Vector2 position) :
            base(level, ItemTypes.Vehicle_RC_Remote, position - Vector2.UnitY * 8, true)
        {
            PhysicCollider = BodyFactory.CreateRectangle(
                PhysicsSimulation,
                ConvertUnits.ToSimUnits(48),
                ConvertUnits.ToSimUnits(8),
                10f,
                ConvertUnits.ToSimUnits(Position),
                null);
            // A mass of 100000, fixed rotation and no gravity keep items that land on the button
            // from pushing it around. The remote sets its position on each Update.
            PhysicCollider.Mass = 100000f;
            PhysicCollider.Restitution = 0.25f;
            PhysicCollider.OnCollision += OnEntityCollision;
            PhysicCollider.FixedRotation = true;
            PhysicCollider.IgnoreGravity = true;

            HasLockTexture = false;
        }
    }
}
