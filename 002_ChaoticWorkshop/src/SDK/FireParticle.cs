/*
 * A fire particle that copies its emitter's position and rotation on spawn and plays the shared
 * fire animation at full alpha and scale 1. It dies only when that animation raises its end event.
 * Unlike the other particles here, it carries no sandbox registration attribute.
 */
using Microsoft.Xna.Framework;
using System;
using VerticesEngine;
using VerticesEngine.Graphics;
using VerticesEngine.Particles;

namespace ChaoticWorkshop.SDK
{
    public class FireParticle : ChaoticParticleBaseClass
    {
        public FireParticle(vxGameplayScene2D level, Vector2 position, int index)
            : base(level, Rectangle.Empty, index, true)
        {
            Rotation = Position.Length() * index;
            ParticleLayer = vxEnumParticleLayer.BelowGameObjects;
            OnAnimationEnd += OnParticleAnimationEnd;
        }

        private void OnParticleAnimationEnd(object sender, EventArgs e)
        {
            IsAlive = false;
        }

        public override vxIParticle OnParticleSpawned(vxGameObject emitter)
        {
            Position = ((vxEntity2D)emitter).Position;
            Rotation = ((vxEntity2D)emitter).Rotation;
            Alpha_Req = 1;
            Scale = 1;
            PlayAnimation(ChaoticCore.Animations.FireAnimation);
            return base.OnParticleSpawned(emitter);
        }
    }
}
