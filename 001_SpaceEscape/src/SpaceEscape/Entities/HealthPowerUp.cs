/*
 * A pickup that carries the health-pickup sprite in its sensor body.
 */
using FarseerPhysics.Dynamics;
using Microsoft.Xna.Framework;
using SpaceEscape;


namespace SpaceEscape.Entities
{
    public class HealthPowerUp : BasePowerUp
    {
        public HealthPowerUp(Vector2 Position) : base(EntitiesKeys.HealthPickup, Position)
        {
            PhysicCollider.UserData = this;
        }
    }
}
