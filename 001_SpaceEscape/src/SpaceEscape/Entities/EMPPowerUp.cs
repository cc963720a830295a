/*
 * A pickup using the EMP sprite; chase entities ignore its contacts.
 */
using FarseerPhysics.Dynamics;
using Microsoft.Xna.Framework;
using SpaceEscape;

namespace SpaceEscape.Entities
{
    public class EMPPowerUp : BasePowerUp
    {
        public EMPPowerUp(Vector2 Position) : base(EntitiesKeys.EMPPickup, Position)
        {
            PhysicCollider.UserData = this;
        }
    }
}
