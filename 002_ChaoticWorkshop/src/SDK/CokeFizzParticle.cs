/*
 * A fizz particle that starts 50 units off its emitter, then sinks, grows, spins and fades on each
 * update until it dies. OnParticleSpawned resets all per-life state from the emitter, so every
 * spawn starts the same no matter what an earlier life left behind. Update rebuilds the position
 * from that stored start plus a drift that keeps adding up.
 */
using Microsoft.Xna.Framework;
using VerticesEngine;
using VerticesEngine.Particles;

namespace ChaoticWorkshop.SDK
{

    /// <summary>
    /// The coke fizz particle, it fizzes.
    /// </summary>
    [vxRegisterAsSandboxParticle("Coke Fiz Particle", "CokeFizzParticle", 100)]
    public class CokeFizzParticle : ChaoticParticleBaseClass
    {
        int offset;
        Vector2 OriginalPosition;
        Vector2 driftDown;
        Vector2 offsetVec;
        float count;
        Color initColor;
        public CokeFizzParticle(vxGameplayScene2D level, Vector2 position, int index)
            : base(level, new Rectangle(304, 960, 64, 64), index, true)
        {
            // Even indices spin one way and odd ones the other: index 4 gives +1 and index 5 gives
            // -1.
            offset = index % 2 == 0 ? 1 : -1;
            Rotation = Position.Length() * index;
            ParticleLayer = vxEnumParticleLayer.BelowGameObjects;
            OriginalPosition = Position;
        }

        public override vxIParticle OnParticleSpawned(vxGameObject emitter)
        {
            DisplayColor = initColor;
            OriginalPosition = ((vxEntity2D)emitter).Position;
            Rotation = ((vxEntity2D)emitter).Rotation;
            // The offset follows the emitter's rotation plus a quarter turn, scaled by 50, and the
            // particle starts that far on the opposite side of the emitter.
            offsetVec = GetRotatedVector(Rotation + (float)(System.Math.PI / 2)) * 50;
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
            // Alpha_Req starts at 1 and loses 0.01 per update, so after about 101 updates it drops
            // below zero and the check below kills the particle.
            Alpha_Req -= 0.01f;
            Rotation += offset * 0.167f * Alpha;
            Scale += 0.025f;
            driftDown += Vector2.UnitY * 1f;
            // Position is rebuilt from the fixed start each time, so after n updates it sits n
            // units along +Y from where it spawned.
            Position = OriginalPosition - offsetVec + driftDown;
            // count grows by 0.1 per update, so the blend factor count*0.5 reaches 1 after 20
            // updates and the colour then holds at the brightened SandyBrown.
            DisplayColor = Color.Lerp(initColor, Color.SandyBrown * 1.25f, MathHelper.Clamp((count) * 0.5f, 0, 1));
            if (Alpha_Req < 0)
                IsAlive = false;
        }
    }

}
