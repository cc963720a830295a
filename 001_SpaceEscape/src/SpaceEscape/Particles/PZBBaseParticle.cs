/*
 * Base 2D particle that takes its sprite bounds from an EntitiesKeys entry and attaches to the
 * engine's current scene, which must be a vxGameplayScene2D. Clouds builds on it and alternates
 * between two sprites.
 */
using VerticesEngine;
using VerticesEngine.Graphics;
using VerticesEngine.Particles;

namespace SpaceEscape.Particles
{
    public class PZBBaseParticle : vxParticle2D
    {
        LevelScreenBaseClass _level;
        protected LevelScreenBaseClass Level
        {
            get
            {
                if (_level == null)
                {
                    // The level is resolved from the current scene on first use and then cached,
                    // so it keeps pointing at that scene.
                    _level = (LevelScreenBaseClass)vxEngine.Instance.CurrentScene;
                }
                return _level;
            }
        }

        public PZBBaseParticle(EntitiesKeys entityKeys, int index) : base((vxGameplayScene2D)vxEngine.Instance.CurrentScene, SpriteSheets.GetSpriteInfo(entityKeys).Bounds, index)
        {
        }
    }
    [vxRegisterAsParticleSystem("Cloud Particle", 50)]
    public class Clouds : PZBBaseParticle
    {
        static int cnt;
        /// <summary>
        /// The static counter is shared by all instances, so successive clouds alternate between
        /// key 0 and key 1.
        /// </summary>
        public Clouds(vxGameplayScene2D scene2D, Microsoft.Xna.Framework.Vector2 position, int index) : base((EntitiesKeys)((cnt++ % 2 == 0) ? 0 : 1), index)
        {
            this.Alpha_Req = 0.5f;
            this.Scale = 4;
        }
    }
}
