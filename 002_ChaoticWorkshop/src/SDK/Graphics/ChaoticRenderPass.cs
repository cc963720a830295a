/*
 * Base for this game's render passes. It reads the engine's current scene as a
 * ChaoticBaseLevelScene when constructed, so that scene must already be current or the cast
 * throws.
 */
using ChaoticWorkshop.SDK.Levels;
using Microsoft.Xna.Framework.Graphics;
using VerticesEngine;
using VerticesEngine.Graphics;

namespace ChaoticWorkshop.SDK.Graphics
{
    public class ChaoticRenderPass : vxRenderPass
    {
        public ChaoticBaseLevelScene CurrentLevel
        {
            get;
            private set;
        }

        public ChaoticRenderPass(vxRenderer Renderer, string Name, Effect Effect)
            : base(Renderer, Name, Effect)
        {
            CurrentLevel = (ChaoticBaseLevelScene)vxEngine.Instance.CurrentScene;
        }

        public override void Prepare()
        {
        }

        public override void Apply()
        {
        }
    }
}
