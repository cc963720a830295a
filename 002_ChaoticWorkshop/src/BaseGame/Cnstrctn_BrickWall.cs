/*
 * Makes a breakable brick wall from a 64 by 32 pixel body. The wall listens to every solved
 * contact in the physics world and breaks once any single contact pushes on it harder than
 * Strength. Each wall adds its own handler to the shared contact manager, so the handler first
 * checks that the contact touches one of this wall's fixtures.
 */
using ChaoticWorkshop.SDK;
using ChaoticWorkshop.SDK.Entities;
using FarseerPhysics;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Dynamics.Contacts;
using FarseerPhysics.Factories;
using Microsoft.Xna.Framework;
using VerticesEngine;

namespace ChaoticWorkshop.BaseGame
{
    [vxRegisterAsSandboxEntityAttribute("Brickwall", ContentPackType.BaseGame, ItemTypeGroup.Construction, 352, 144, 56, 36)]
    public class Cnstrctn_BrickWall : BaseGameSandboxItem
    {
        public bool Broken;
        /// <summary>
        /// Limit for the normal impulse at a single contact point; an impulse equal to or below it
        /// leaves the wall standing.
        /// </summary>
        public float Strength = 500;
        public Cnstrctn_BrickWall(ChaoticBaseLevelScene level, Vector2 position) : base(level, ItemTypes.Cnstrctn_BrickWall, position, false)
        {
            PhysicCollider = BodyFactory.CreateRectangle(
                        PhysicsSimulation,
                        ConvertUnits.ToSimUnits(64),
                        ConvertUnits.ToSimUnits(32),
                        1f,
                        ConvertUnits.ToSimUnits(Position),
                        null);
            PhysicsSimulation.ContactManager.PostSolve += PostSolve;
            PhysicCollider.Restitution = 0f;
            IsBreakable = true;
        }
        void PostSolve(Contact contact, ContactVelocityConstraint impulse)
        {
            // Once Broken is true, every later contact is ignored.
            if (Broken) return;
            //find the max amount of impulse applied
            if (PhysicCollider.FixtureList.Contains(contact.FixtureA) || PhysicCollider.FixtureList.Contains(contact.FixtureB))
            {
                // The largest point is used, not the sum. Impulses of 320 and 610 at two points
                // give 610, which exceeds 500 and breaks the wall. A manifold with no points keeps
                // the value at 0 and never breaks it.
                float maxImpulse = 0.0f;
                int count = contact.Manifold.PointCount;
                for (int i = 0; i < count; ++i)
                {

                    maxImpulse = System.Math.Max(maxImpulse, impulse.points[i].normalImpulse);

                }
                if (maxImpulse > Strength)
                {
                    BreakItem();
                }
            }
        }
    }
}
