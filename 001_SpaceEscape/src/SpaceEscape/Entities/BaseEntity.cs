/*
 * Base class for the game's 2D entities. Each instance is attached to the current scene, sized
 * from a sprite-sheet bounds entry, and disabled once it has faded out or moved far away. When off
 * screen it can be drawn as a half-scale icon clamped to the camera's safe area. The level is
 * looked up from the engine's current scene on first use and cached, and subclasses get their
 * sprite renderer through CreateRenderer.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SpaceEscape.Graphics;
using VerticesEngine;
using VerticesEngine.Audio;
using VerticesEngine.Graphics;

namespace SpaceEscape.Entities
{
    public abstract class BaseEntity : vxEntity2D
    {
        public const int OFF_SCREEN_DIST_CUTOFF = 5000;

        private LevelScreenBaseClass _level; //Local level object
        public LevelScreenBaseClass Level
        {
            get
            {
                // The scene is cached on first access, so a later scene change is not picked up by
                // this entity.
                if (_level == null)
                {
                    _level = (LevelScreenBaseClass)vxEngine.Instance.CurrentScene;
                }
                return _level;
            }
        }
        public ShipBase LocalPlayerShip
        { get { return Level.LocalPlayerShip; } }

        public bool IsDrawableOffScreen = true;
        public float OffScreenDistance;

        protected EntitySpriteRenderer spriteRenderer;

        public BaseEntity(EntitiesKeys entityKeys, Vector2 Position) : base((vxGameplayScene2D)vxEngine.Instance.CurrentScene, SpriteSheets.GetSpriteInfo(entityKeys).Bounds, Position)
        {
        }
        protected override bool HasId()
        {
            return false;
        }
        public override void Update()
        {
            base.Update();
            CheckDispose();
        }

        /// <summary>
        /// Method that checks if disposal condition has been met
        /// </summary>
        public virtual void CheckDispose()
        {
            // Alpha below zero means a fade-out has finished. Either condition only disables the
            // entity here.
            if (Alpha < 0 || OffScreenDistance > 10000)
            {
                IsEnabled = false;
            }
        }
        protected override vxEntityRenderer CreateRenderer()
        {
            // The component is created once and reused, so repeated calls return the same
            // renderer.
            if (spriteRenderer == null)
            {
                spriteRenderer = AddComponent<Graphics.EntitySpriteRenderer>();
            }
            return spriteRenderer;
        }
        public virtual void DrawOffScreen(vxCamera2D camera)
        {
            Vector2 ShipToEnititiy = (Position - LocalPlayerShip.Position);
            ShipToEnititiy.Normalize();
            Vector2 DrawPos = GetOffScreenIconPosition(camera);
            vxGraphics.SpriteBatch.Draw(SpriteSheets.EntitiesSpriteSheet, DrawPos, SpriteSourceRectangle, DisplayColor * Alpha, Rotation, Origin, 0.5f, this.SpriteEffect, LayerDepth);
        }

        public Vector2 GetOffScreenIconPosition(vxCamera2D Camera)
        {
            // Each axis is clamped to the safe-area viewport. For example, an entity at (5000,
            // 300) with a viewport spanning 0–1280 by 0–720 gets its icon at (1280, 300), on the
            // right edge.
            return new Vector2(
                MathHelper.Clamp(this.Position.X, Camera.SafeAreaViewport.Left, Camera.SafeAreaViewport.Right),
                MathHelper.Clamp(this.Position.Y, Camera.SafeAreaViewport.Top, Camera.SafeAreaViewport.Bottom));
        }
    }
}
