/*
 * A scorch mark laid over game objects at the emitter's position and rotation, drawn white at
 * double scale and full alpha. It has no Update override, so fading and lifetime follow the base
 * class.
 */
using Microsoft.Xna.Framework;
using VerticesEngine;
using VerticesEngine.Particles;

namespace ChaoticWorkshop.SDK
{

    /// <summary>
    /// The particle for the scorch when something catches on fire.
    /// </summary>
    [vxRegisterAsSandboxParticle("Scorch Particle", ParticleTypes.Scorch, 100)]
    public class ScorchParticle : ChaoticParticleBaseClass
    {
        public ScorchParticle(vxGameplayScene2D level, Vector2 position, int index)
            : base(level, new Rectangle(192, 944, 80, 80), index, true)
        {
            // This rotation comes from the length of the base Position, and spawning overwrites it
            // with the emitter's rotation.
            Rotation = Position.Length();
            ParticleLayer = vxEnumParticleLayer.OnGameObjects;

        }

        public override vxIParticle OnParticleSpawned(vxGameObject emitter)
        {
            DisplayColor = Color.White;
            Rotation = ((vxEntity2D)emitter).Rotation;
            Position = ((vxEntity2D)emitter).Position;
            Alpha_Req = 1;
            Scale = 2;
            return base.OnParticleSpawned(emitter);
        }

    }
}
