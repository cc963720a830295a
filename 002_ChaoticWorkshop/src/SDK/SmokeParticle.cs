/*
 * A smoke puff that is reset from its emitter each time it spawns and then fades out over about
 * 100 updates. OnParticleSpawned places it 50 units out along the emitter's rotated side direction
 * and restores alpha, scale and drift. Each Update then lowers the requested alpha, grows and
 * spins the puff, moves it down by one unit, and blends its colour toward white. The puff dies
 * once the requested alpha drops below zero.
 */
using FarseerPhysics;
using FarseerPhysics.Collision.Shapes;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Factories;
using FarseerPhysics.Dynamics.Joints;
using Microsoft.Xna.Framework;
using VerticesEngine;
using VerticesEngine.Diagnostics;
using VerticesEngine.Graphics;
using VerticesEngine.Input;
using VerticesEngine.Particles;
using VerticesEngine.UI.Controls;
using VerticesEngine.UI.Dialogs;
using VerticesEngine.ContentManagement;
using ChaoticWorkshop.SDK.UI;
using ChaoticWorkshop.SDK.Events;
using ChaoticWorkshop.SDK.Particles;

namespace ChaoticWorkshop.SDK
{
    [vxRegisterAsSandboxParticleAttribute("Smoke Particle", ParticleTypes.Smoke, 100)]
    public class SmokeParticle : ChaoticParticleBaseClass
    {
        int offset;

        Vector2 OriginalPosition;
        Vector2 driftDown;
        Vector2 offsetVec;

        float count = 0f;

        Color initColor;

        public SmokeParticle(vxGameplayScene2D level, Vector2 position, int index) : base(level, new Rectangle(304, 960, 64, 64), index)
        {
            OriginalPosition = position;
            // Even indexes spin one way and odd indexes the other, because offset multiplies the
            // rotation step in Update.
            offset = index % 2 == 0 ? 1 : -1;
            Rotation = Position.Length() * index;
            ParticleLayer = vxEnumParticleLayer.Foreground_Front;
        }

        public override vxIParticle OnParticleSpawned(vxGameObject emitter)
        {
            DisplayColor = initColor;
            OriginalPosition = emitter.Position;
            Rotation = emitter.Rotation;
            // offsetVec points opposite the emitter's rotation plus a quarter turn, so subtracting
            // it below moves the puff onward along that direction.
            offsetVec = GetRotatedVector(Rotation + MathHelper.PiOver2) * -50;
            Position = OriginalPosition - offsetVec;
            driftDown = Vector2.Zero;

            Alpha_Req = 1;
            count = 0;
            Scale = 1;

            return base.OnParticleSpawned(emitter);
        }


        public override void Update()
        {
            base.Update();

            count += 0.1f;
            Alpha_Req -= 0.01f;

            // The spin is multiplied by Alpha, so it slows as the puff fades.
            Rotation += offset * 0.167f * Alpha;
            Scale += 0.025f;

            driftDown += Vector2.UnitY * 1;

            Position = OriginalPosition - offsetVec + driftDown;
            // count rises 0.1 per update, so count * 0.5 reaches 1 after 20 updates, and from then
            // on the colour stays white.
            DisplayColor = Color.Lerp(initColor, Color.White, MathHelper.Clamp((count * 0.5f), 0, 1));

            if (Alpha_Req < 0)
                IsAlive = false;
        }
    }
}
