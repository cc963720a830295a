/*
 * Two simple parts used by the pulley assembly: a round wheel and a square hook block that hangs
 * below it. Each one only builds its physics body and sets how much it bounces; the block also
 * gets a draw scale, a rope anchor offset and heavy spin damping.
 */
using ChaoticWorkshop.SDK;
using ChaoticWorkshop.SDK.Entities;
using FarseerPhysics;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Dynamics.Joints;
using FarseerPhysics.Factories;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using VerticesEngine;
using VerticesEngine.Graphics;
using VerticesEngine.Input;
using VerticesEngine.Utilities;

namespace ChaoticWorkshop.BaseGame
{
    /// <summary>
    /// The pulley
    /// </summary>
    [vxRegisterAsSandboxEntity("Pulley Wheel", ContentPackType.BaseGame, SDK.ItemTypeGroup.Joints, 1332, 1356, 96, 64, true)]
    public class Mech_Pulley : BaseGameSandboxItem
    {
        public Mech_Pulley(vxGameplayScene2D level, Vector2 position)
            : base(level, ItemTypes.Mech_Pulley, position, false)
        {
            // Radius of 24 pixels, which the assembly also uses as the offset for its rope
            // anchors.
            PhysicCollider = BodyFactory.CreateCircle(PhysicsSimulation, ConvertUnits.ToSimUnits(24), 1, ConvertUnits.ToSimUnits(Position));
            PhysicCollider.Restitution = 0.25f;
        }
    }
    /// <summary>
    /// The pulley hook connection
    /// </summary>
    [vxRegisterAsSandboxEntity("Pulley Hook Connection", ContentPackType.BaseGame, SDK.ItemTypeGroup.Joints, 1428, 1212, 72, 144, true)]
    public class Mech_Pulley_Connection : BaseGameSandboxItem
    {
        /// <summary>
        /// Ropes attach 48 pixels along the local Y axis rather than at the block centre.
        /// </summary>
        public override Vector2 RopeAnchorPoint => Vector2.UnitY * 48;
        public Mech_Pulley_Connection(vxGameplayScene2D level, Vector2 position)
            : base(level, ItemTypes.Mech_Pulley_Connection, position, true)
        {
            PhysicCollider = BodyFactory.CreateRectangle(PhysicsSimulation, ConvertUnits.ToSimUnits(48), ConvertUnits.ToSimUnits(48), 1, ConvertUnits.ToSimUnits(Position));
            PhysicCollider.Restitution = 0.25f;
            Scale = 0.75f;
            // Heavy angular damping stops the hanging block from spinning freely.
            PhysicCollider.AngularDamping = 50;
        }
    }
}
