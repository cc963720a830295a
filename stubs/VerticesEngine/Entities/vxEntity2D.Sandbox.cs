// Stand-in for the VerticesEngine game engine: the sandbox side of a 2D entity (collisions, animations, selection, drawing hooks).
using System;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Dynamics.Contacts;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using VerticesEngine.Graphics;
using VerticesEngine.Graphics.Animation;

namespace VerticesEngine
{
    public partial class vxEntity2D
    {
        vxSelectionState selectionState = vxSelectionState.None;

        /// <summary>The entity's selection: OnSelected is called as it becomes Selected, OnUnSelected as it stops being Selected.</summary>
        public vxSelectionState SelectionState
        {
            get => selectionState;
            set
            {
                var previous = selectionState;
                selectionState = value;
                if (value == vxSelectionState.Selected && previous != vxSelectionState.Selected)
                    OnSelected();
                else if (previous == vxSelectionState.Selected && value != vxSelectionState.Selected)
                    OnUnSelected();
            }
        }

        /// <summary>The sheet the entity's sprite is cut from.</summary>
        public Texture2D MainSpriteSheet { get; set; } = vxGraphics.MainSpriteSheet;
        public bool UsesSpriteSheet { get; set; }
        public bool IsVisible { get; set; } = true;
        /// <summary>Whether the entity is written into a saved file.</summary>
        public bool IsSaveable { get; set; } = true;
        public string UserDefinedData01 { get; set; } = "";
        public string UserDefinedData02 { get; set; } = "";
        public string UserDefinedData03 { get; set; } = "";
        public string UserDefinedData04 { get; set; } = "";
        public string UserDefinedData05 { get; set; } = "";

        /// <summary>The body's velocity (simulation units).</summary>
        public Vector2 Velocity => PhysicCollider?.LinearVelocity ?? Vector2.Zero;

        /// <summary>The velocity at the previous update.</summary>
        public Vector2 PreviousVelocity { get; internal set; }

        public Texture2D GetSpriteSheet() => MainSpriteSheet ?? vxGraphics.MainSpriteSheet;

        public bool IgnoreGravity
        {
            get => PhysicCollider?.IgnoreGravity ?? false;
            set { if (PhysicCollider != null) PhysicCollider.IgnoreGravity = value; }
        }

        public Vector2 GetRotatedVector(float angle) => vxMathHelper.GetRotatedVector(angle);

        /// <summary>A dynamic or static body shaped as the box of the texture's opaque pixels.</summary>
        public Body GetBodyFromTexture(Texture2D texture, World world, BodyType bodyType = BodyType.Static)
        {
            var pixels = new Color[texture.Width * texture.Height];
            texture.GetData(pixels);
            int minX = texture.Width, minY = texture.Height, maxX = -1, maxY = -1;
            for (int y = 0; y < texture.Height; y++)
                for (int x = 0; x < texture.Width; x++)
                    if (pixels[y * texture.Width + x].A > 0)
                    {
                        minX = Math.Min(minX, x); maxX = Math.Max(maxX, x);
                        minY = Math.Min(minY, y); maxY = Math.Max(maxY, y);
                    }
            if (maxX < 0)
            {
                minX = minY = 0;
                maxX = texture.Width - 1;
                maxY = texture.Height - 1;
            }
            var body = FarseerPhysics.Factories.BodyFactory.CreateRectangle(world, FarseerPhysics.ConvertUnits.ToSimUnits(maxX - minX + 1),
                FarseerPhysics.ConvertUnits.ToSimUnits(maxY - minY + 1), 1, FarseerPhysics.ConvertUnits.ToSimUnits(Position));
            body.BodyType = bodyType;
            return body;
        }

        /// <summary>A collision handler the items hook to their bodies; true keeps the contact.</summary>
        public virtual bool OnEntityCollision(Fixture fixtureA, Fixture fixtureB, Contact contact) => true;

        public virtual void OnEntitySeparation(Fixture fixtureA, Fixture fixtureB) { }

        /// <summary>Called when the position is set, with the old and the new position.</summary>
        protected virtual void OnPositionUpdate(Vector2 oldPos, Vector2 newPos) { }

        public virtual void PreSave() { }
        public virtual void ResetGravity() { }
        public virtual void OnSelected() { }
        public virtual void OnUnSelected() { }
        public virtual string GetTitle() => Name;
        public virtual Texture2D GetIcon(int width, int height) => Texture ?? vxGraphics.MainSpriteSheet;

        /// <summary>Draws before every entity's main draw, and after it.</summary>
        public virtual void PreDraw(string renderpass) { }
        public virtual void PostDraw(string renderpass) { }

        /// <summary>Draws the entity into the distortion map (nothing by default).</summary>
        public virtual void DrawDistoriton() { }

        #region Animation

        vxAnimationSprite2D animation;
        float animationTime;

        public float AnimationScale { get; set; } = 1;
        /// <summary>The centre of the animation's frames, when set.</summary>
        public Vector2? AnimationOrigin { get; set; }
        public bool IsAnimationPlaying => animation != null;

        /// <summary>Raised when an animation that plays once reaches its last frame.</summary>
        public event EventHandler<EventArgs> OnAnimationEnd;

        public void PlayAnimation(vxAnimationSprite2D spriteAnimation)
        {
            if (animation == spriteAnimation)
                return;
            animation = spriteAnimation;
            animationTime = 0;
        }

        public void StopAnimation() => animation = null;

        void UpdateAnimation()
        {
            if (animation == null)
                return;
            animationTime += vxTime.DeltaTime;
            if (animation.IsPlayedOnce && animationTime >= animation.FrameTime * animation.FrameCount)
            {
                animation = null;
                OnAnimationEnd?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>Draws the playing animation's current frame at the entity.</summary>
        public virtual void DrawAnimation()
        {
            if (animation == null)
                return;
            int frame = animation.FrameTime > 0 ? (int)(animationTime / animation.FrameTime) : 0;
            var source = animation.GetFrame(frame);
            var offset = Vector2.Transform(animation.Offset, Matrix.CreateRotationZ(Rotation));
            SpriteBatch.Draw(vxGraphics.MainSpriteSheet, Position + offset, source, Color.White * Alpha, Rotation,
                AnimationOrigin ?? source.Size.ToVector2() / 2, Scale * AnimationScale, animation.IsFlipped ? SpriteEffects.FlipHorizontally : SpriteEffects.None, LayerDepth);
        }

        #endregion
    }
}
