/*
 * A pickup that carries the seeker-missile pickup sprite in its sensor body.
 */
using FarseerPhysics.Dynamics;
using Microsoft.Xna.Framework;
using SpaceEscape;

namespace SpaceEscape.Entities
{
    public class WaspsPowerUp : BasePowerUp
    {
        public WaspsPowerUp(Vector2 Position) : base(EntitiesKeys.SeekerMissilePickup, Position)
        {
            PhysicCollider.UserData = this;
        }
    }
}
