/*
 * A pickup using the shield sprite; chase entities ignore its contacts.
 */
using FarseerPhysics.Dynamics;
using Microsoft.Xna.Framework;
using SpaceEscape;

namespace SpaceEscape.Entities
{
    public class ShieldPowerUp : BasePowerUp
    {
        public ShieldPowerUp(Vector2 Position) : base(EntitiesKeys.PickupShield, Position)
        {
            PhysicCollider.UserData = this;
        }
    }
}
