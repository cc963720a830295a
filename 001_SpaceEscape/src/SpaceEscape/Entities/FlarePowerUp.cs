/*
 * A pickup that carries the flares-pickup sprite in its sensor body.
 */
using FarseerPhysics.Dynamics;
using Microsoft.Xna.Framework;
using SpaceEscape;

namespace SpaceEscape.Entities
{
    public class FlarePowerUp : BasePowerUp
    {
        public FlarePowerUp(Vector2 Position) : base(EntitiesKeys.FlaresPickup, Position)
        {
            PhysicCollider.UserData = this;
        }
    }
}
