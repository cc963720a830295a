/*
 * A pickup that carries the boost-pickup sprite in its sensor body.
 */
using FarseerPhysics.Dynamics;
using Microsoft.Xna.Framework;
using SpaceEscape;

namespace SpaceEscape.Entities
{
    public class SpeedBoostPowerUp : BasePowerUp
    {
        public SpeedBoostPowerUp(Vector2 Position) : base(EntitiesKeys.BoostPickup, Position)
        {
            PhysicCollider.UserData = this;
        }
    }
}
