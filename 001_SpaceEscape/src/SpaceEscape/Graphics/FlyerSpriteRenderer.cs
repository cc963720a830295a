/*
 * Draws a chase entity's sprite only while that entity is enabled, and keeps a trail flag that
 * follows this renderer's own enable and disable events. Initialise stores the base paired entity
 * cast to ChaseEntityBaseClass, so Draw relies on Initialise having run first.
 */
using SpaceEscape.Entities;
using SpaceEscape.Particles;
using VerticesEngine;
using VerticesEngine.Diagnostics;
using VerticesEngine.Graphics;
using VerticesEngine.Particles;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace SpaceEscape.Graphics
{
    public class FlyerSpriteRenderer : EntitySpriteRenderer
    {
        /// <summary>
        /// Typed copy that hides the base PairedEntity; the cast in Initialise throws if the paired
        /// entity is not a ChaseEntityBaseClass.
        /// </summary>
        ChaseEntityBaseClass PairedEntity;

        bool _isTrailEnabled = true;
        public bool IsTrailEnabled { get { return _isTrailEnabled; } set
            {
                _isTrailEnabled = value;
            }
        }
        protected override void Initialise()
        {
            base.Initialise();

            PairedEntity = (ChaseEntityBaseClass)base.PairedEntity;

        }
        protected override void OnEnabled()
        {
            base.OnEnabled();

            _isTrailEnabled = true;

        }
        protected override void OnDisabled()
        {
            base.OnDisabled();
            _isTrailEnabled = false;

        }

        public override void Draw(vxCamera camera, string renderpass)
        {
            if (!PairedEntity.IsEnabled)
                return;
            base.Draw(camera, renderpass);
        }
    }
}
