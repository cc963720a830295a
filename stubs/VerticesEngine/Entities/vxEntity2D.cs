// Stand-in for the VerticesEngine game engine: a 2D entity, a sprite with an optional physics body.
using System;
using FarseerPhysics;
using FarseerPhysics.Dynamics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using VerticesEngine.Graphics;

namespace VerticesEngine
{
    /// <summary>
    /// A 2D entity in a scene. Its position and rotation follow its physics body when it has one
    /// (the body lives in simulation units, the entity in display units).
    /// </summary>
    public partial class vxEntity2D : vxEntity
    {
        public vxGameplayScene2D Scene { get; }
        public vxGameplayScene2D CurrentScene => Scene;
        public Rectangle Bounds { get; set; }
        public World PhysicsSimulation => Scene?.PhysicsSimulation;

        protected Body physicCollider;
        public Body PhysicCollider
        {
            get => physicCollider;
            set
            {
                if (physicCollider == value)
                    return;
                physicCollider = value;
                if (value != null)
                {
                    // The body knows the entity it belongs to, so contacts can find it.
                    if (value.UserData == null)
                        value.UserData = this;
                    // A body made without a place (at the origin) takes the entity's.
                    if (value.Position == Vector2.Zero)
                        value.Position = ConvertUnits.ToSimUnits(_position);
                    value.Enabled = IsEnabled;
                    value.Rotation = rotation;
                }
            }
        }

        public Texture2D Texture { get; set; }
        public Rectangle SpriteSourceRectangle { get; set; }
        public float Scale { get; set; } = 1;
        public Color DisplayColor { get; set; } = Color.White;
        public float Alpha { get; set; } = 1;
        public float Alpha_Req { get; set; } = 1;
        public float AlphaChnageSteps { get; set; } = 8;
        public SpriteEffects SpriteEffect { get; set; } = SpriteEffects.None;
        public float LayerDepth { get; set; } = 1;

        /// <summary>True for entities that an object pool or particle system reuses.</summary>
        internal bool IsPooled { get; set; }

        Vector2? origin;
        /// <summary>The sprite's centre unless set.</summary>
        public Vector2 Origin
        {
            get => origin ?? (Texture != null && SpriteSourceRectangle.IsEmpty ? Texture.Bounds.Size.ToVector2() / 2 : SpriteSourceRectangle.Size.ToVector2() / 2);
            set => origin = value;
        }

        /// <summary>The position as of the last update (or the last set).</summary>
        protected Vector2 _position;
        public override Vector2 Position
        {
            get => PhysicCollider != null ? ConvertUnits.ToDisplayUnits(PhysicCollider.Position) : _position;
            set
            {
                var old = Position;
                _position = value;
                if (PhysicCollider != null)
                    PhysicCollider.Position = ConvertUnits.ToSimUnits(value);
                if (old != value)
                    OnPositionUpdate(old, value);
            }
        }

        float rotation;
        public override float Rotation
        {
            get => PhysicCollider != null ? PhysicCollider.Rotation : rotation;
            set
            {
                rotation = value;
                if (PhysicCollider != null)
                    PhysicCollider.Rotation = value;
            }
        }

        protected vxEntityRenderer EntityRenderer { get; private set; }

        public vxEntity2D(vxGameplayScene2D scene, Vector2 position) : this(scene, null, Rectangle.Empty, position) { }

        public vxEntity2D(vxGameplayScene2D scene, Texture2D texture) : this(scene, texture, Vector2.Zero) { }

        public vxEntity2D(vxGameplayScene2D scene, Texture2D texture, Vector2 position)
            : this(scene, texture, texture?.Bounds ?? Rectangle.Empty, position) { }

        public vxEntity2D(vxGameplayScene2D scene, Rectangle spriteSheetRegion, Vector2 position)
            : this(scene, null, spriteSheetRegion, position) { }

        vxEntity2D(vxGameplayScene2D scene, Texture2D texture, Rectangle region, Vector2 position)
        {
            Scene = scene;
            Texture = texture;
            SpriteSourceRectangle = region;
            _position = position;
            EntityRenderer = CreateRenderer();
            // Pooled particles live in the particle system, not in the entity list.
            if (!(this is Particles.vxParticle2D))
                scene?.AddEntity(this);
        }

        /// <summary>Called once from the constructor; the default draws the entity's sprite.</summary>
        protected virtual vxEntityRenderer CreateRenderer() => AddComponent<vxSpriteRenderer>();

        public virtual void Draw(vxCamera camera, string renderpass)
        {
            foreach (var component in Components)
                if (component is vxEntityRenderer renderer && renderer.IsEnabled)
                    renderer.Draw(camera, renderpass);
            DrawAnimation();
        }

        public override void Update()
        {
            _position = Position;
            UpdateAnimation();
        }

        public override void OnEnabled()
        {
            if (PhysicCollider != null) PhysicCollider.Enabled = true;
        }

        public override void OnDisabled()
        {
            if (PhysicCollider != null) PhysicCollider.Enabled = false;
        }

        protected override void OnDisposed()
        {
            if (PhysicCollider != null)
                PhysicsSimulation?.RemoveBody(PhysicCollider);
            Scene?.RemoveEntity(this);
        }
    }
}
