/*
 * A particle registered under the entity-created type that moves to its emitter's position and
 * plays the shared destroy animation. It sets no alpha, scale or end handler of its own, so
 * lifetime and drawing stay with the base class, and DrawAnimation only defers to the base.
 */
using Microsoft.Xna.Framework;
using VerticesEngine;
using VerticesEngine.Particles;

namespace ChaoticWorkshop.SDK
{

    /// <summary>
    /// The particle that is used when an item has been broken or destroyed.
    /// </summary>
    [vxRegisterAsSandboxParticle("Create Item Particle", ParticleTypes.EntityCreated, 10)]
    public class ItemBreak : ChaoticParticleBaseClass
    {
        public ItemBreak(vxGameplayScene2D level, Vector2 Position, int index) : base(level, Rectangle.Empty, index, true)
        {

        }

        public override vxIParticle OnParticleSpawned(vxGameObject emitter)
        {
            Position = ((vxEntity2D)emitter).Position; 
            PlayAnimation(ChaoticCore.Animations.DestroyAnimation);
            return base.OnParticleSpawned(emitter);
        }

        public override void DrawAnimation()
        {
            base.DrawAnimation();
        }
    }
}
