/*
 * Defines a sandbox ball that keeps the base item's body and changes only its physics: low bounce,
 * a mass of 1000, and collisions routed to the inherited OnEntityCollision handler.
 */
using Microsoft.Xna.Framework;
using ChaoticWorkshop.SDK;
using ChaoticWorkshop.SDK.Entities;
using FarseerPhysics.Factories;
using FarseerPhysics.Dynamics;

namespace ChaoticWorkshop.BaseGame
{
    public class Ball_Sumo : BaseGameSandboxItem
    {
        public Ball_Sumo(ChaoticBaseLevelScene level, Vector2 position) :
            base(level, ItemTypes.Ball_Sumo, position, true)
        {
            PhysicCollider.Restitution = 0.25f;

            // With a mass of 1000, lighter bodies move it much less than it moves them.
            PhysicCollider.Mass = 1000;

            PhysicCollider.OnCollision += OnEntityCollision;
        }
    }
}
