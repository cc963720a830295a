/*
 * Static, rotation-locked, high-friction sandbox item with a belt animation that plays only while
 * the simulation runs. The constructor builds the animation from the static AnimationSprite
 * rectangle, so that rectangle must be assigned before any instance is created. The simulation
 * start and stop overrides play and stop the animation after the base handling.
 */
using ChaoticWorkshop.SDK;
using ChaoticWorkshop.SDK.Entities;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Dynamics.Contacts;
using FarseerPhysics.Factories;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using VerticesEngine;
using VerticesEngine.Graphics;
using VerticesEngine.Graphics.Animation;

namespace ChaoticWorkshop.BaseGame
{
    /// <summary>
    /// A conveyor belt
    /// </summary>
    public class Prjtl_BRRBRB : BaseGameSandboxItem
    {
        vxAnimationSprite2D BeltAnimation;
        /// <summary>
        /// Shared source rectangle for the belt animation, read once per instance in the
        /// constructor.
        /// </summary>
        public static Rectangle AnimationSprite;
        public float TangentSpeed { get; set; }

        public Prjtl_BRRBRB(ChaoticBaseLevelScene level, Vector2 position) : base(level, ItemTypes.Prjtl_BRRBRB, position, false)
        {
            PhysicCollider.BodyType = BodyType.Static;
            PhysicCollider.Restitution = 0;
            PhysicCollider.FixedRotation = true;
            // Friction 1.5 with zero restitution holds resting items on the belt instead of
            // bouncing them off.
            PhysicCollider.Friction = 1.5f;


            TangentSpeed = -150f;

            // Rectangle is a struct, so the animation keeps the value AnimationSprite had at
            // construction. Changing it later doesn't affect existing instances.
            BeltAnimation = new vxAnimationSprite2D(AnimationSprite, 4, 4, 1, new Vector2(0,0), 0.03f, true, true);
        }

        protected override void OnSimulationStart()
        {
            base.OnSimulationStart();

            PlayAnimation(BeltAnimation);
        }

        protected override void OnSimulationStop()
        {
            base.OnSimulationStop();

            StopAnimation();
        }
    }
}
