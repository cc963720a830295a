/*
 * An explosion particle that snaps to its emitter's position and rotation on spawn, plays the
 * shared explosion animation, and marks itself dead when that animation ends instead of fading on
 * a timer. The end handler is attached once in the constructor, and every later spawn relies on
 * that same subscription.
 */
using Microsoft.Xna.Framework;
using System;
using VerticesEngine;
using VerticesEngine.Graphics;
using VerticesEngine.Particles;

namespace ChaoticWorkshop.SDK
{

    /// <summary>
    /// The particle that plays whenever an entity is exploded.
    /// </summary>
    [vxRegisterAsSandboxParticle("Explosion Particle", ParticleTypes.Explosion, 10)]
    public class ExplosionParticle : ChaoticParticleBaseClass
    {
        public ExplosionParticle(vxGameplayScene2D level, Vector2 position, int index)
            : base(level, Rectangle.Empty, index, true)
        {
            Rotation = Position.Length() * index;
            ParticleLayer = vxEnumParticleLayer.BelowGameObjects;
            // Lifetime is tied to the animation: IsAlive is cleared only from this handler.
            OnAnimationEnd += ExplosionParticle_OnAnimationEnd;
        }

        private void ExplosionParticle_OnAnimationEnd(object sender, EventArgs e)
        {
            IsAlive = false;
        }

        public override vxIParticle OnParticleSpawned(vxGameObject emitter)
        {
            Position = ((vxEntity2D)emitter).Position;
            Rotation = ((vxEntity2D)emitter).Rotation;
            Alpha_Req = 1;
            Scale = 1;
            PlayAnimation(ChaoticCore.Animations.ExplosionAnimation);
            return base.OnParticleSpawned(emitter);
        }
    }
}
