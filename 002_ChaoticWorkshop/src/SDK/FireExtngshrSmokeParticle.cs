/*
 * Extinguisher smoke that starts 50 units off its emitter, then falls, grows, spins and fades on
 * each update until it dies. OnParticleSpawned resets the per-life state from the emitter, and
 * Update rebuilds the position from that start plus a drift that keeps adding up.
 */
using Microsoft.Xna.Framework;
using VerticesEngine;
using VerticesEngine.Particles;

namespace ChaoticWorkshop.SDK
{
    /// <summary>
    /// The smoke particle that goes everywhere after the extinguisher has been used.
    /// </summary>
    [vxRegisterAsSandboxParticle("Fire Ext. Particle", ParticleTypes.ExtngshrSmoke, 100)]
    public class FireExtngshrSmokeParticle : ChaoticParticleBaseClass
    {
        int offset;
        Vector2 OriginalPosition;
        Vector2 Dir;
        Vector2 driftDown;
        Vector2 offsetVec;
        float count;
        public FireExtngshrSmokeParticle(vxGameplayScene2D level, Vector2 position, int index)
            : base(level, new Rectangle(304, 960, 64, 64), index, true)
        {
            // The parity of the index picks the spin direction: +1 for even indices and -1 for odd
            // ones.
            offset = index % 2 == 0 ? 1 : -1;
            Rotation = Position.Length() * index;
            ParticleLayer = vxEnumParticleLayer.BelowGameObjects;
            OriginalPosition = Position;
            Dir = Vector2.Zero;
        }

        public override vxIParticle OnParticleSpawned(vxGameObject emitter)
        {
            OriginalPosition = ((vxEntity2D)emitter).Position;
            Rotation = ((vxEntity2D)emitter).Rotation;
            // GetRotatedVector at the emitter's rotation plus a quarter turn, scaled by -50, gives
            // the start offset that is added to the emitter position.
            offsetVec = GetRotatedVector(Rotation + (float)(System.Math.PI / 2)) * -50;
            Position = OriginalPosition + offsetVec;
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
            Rotation += offset * 0.167f * Alpha;
            Scale += 0.025f;
            // The drift grows by 2 units per update, so after n updates the particle is 2n units
            // further along +Y than its start. Alpha_Req loses 0.01 per update and goes negative
            // after about 101 updates.
            driftDown += Vector2.UnitY * 2;

            Position = OriginalPosition + offsetVec + driftDown;
            if (Alpha_Req < 0)
                IsAlive = false;
        }
    }
}
