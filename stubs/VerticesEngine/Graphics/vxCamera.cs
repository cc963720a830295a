// Stand-in for the VerticesEngine game engine: cameras.
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using VerticesEngine.Graphics;

namespace VerticesEngine
{
    /// <summary>A camera: its view and projection matrices and zoom.</summary>
    public abstract class vxCamera
    {
        public Viewport Viewport { get; set; }
        public float Zoom
        {
            get => zoom;
            set => zoom = MathHelper.Clamp(value, MinZoom, MaxZoom);
        }
        float zoom = 1;
        public float MinZoom { get; set; } = 0.01f;
        public float MaxZoom { get; set; } = 100;
        public Matrix View { get; protected set; } = Matrix.Identity;
        /// <summary>Screen-space orthographic projection (pixels, y down).</summary>
        public Matrix Projection => Matrix.CreateOrthographicOffCenter(0, Viewport.Width, Viewport.Height, 0, 0, 1);
        public Matrix ViewProjection => View * Projection;
        /// <summary>The view and projection for drawing in simulation units.</summary>
        public Matrix SimView => Matrix.CreateScale(FarseerPhysics.ConvertUnits.ToDisplayUnits(1f)) * View;
        public Matrix SimProjection => Projection;

        /// <summary>The camera's own render passes.</summary>
        public vxRenderer Renderer { get; }

        protected vxCamera(Viewport viewport)
        {
            Viewport = viewport;
            Renderer = new vxRenderer(this);
        }

        public virtual void Update() { }
    }

    /// <summary>A 2D camera centred on Position, scaled by Zoom.</summary>
    public class vxCamera2D : vxCamera
    {
        public Vector2 Position { get; set; }
        public float Rotation { get; set; }
        public float CameraTargetSpringStiffness { get; set; } = 100;

        /// <summary>The world rectangle the camera shows.</summary>
        public Rectangle SafeAreaViewport
        {
            get
            {
                var size = new Vector2(Viewport.Width, Viewport.Height) / Zoom;
                return new Rectangle((int)(Position.X - size.X / 2), (int)(Position.Y - size.Y / 2), (int)size.X, (int)size.Y);
            }
        }

        float shakeAmount;
        int shakeFrames;
        static readonly System.Random shakeRandom = new System.Random();

        public vxCamera2D(Viewport viewport) : base(viewport) { Update(); }

        /// <summary>Shakes the view by up to the amount (pixels) for the number of frames.</summary>
        public void ShakeChamera(float amount, int frames)
        {
            shakeAmount = amount;
            shakeFrames = frames;
        }

        public override void Update()
        {
            var shake = Vector2.Zero;
            if (shakeFrames > 0)
            {
                shakeFrames--;
                shake = new Vector2((float)shakeRandom.NextDouble() - 0.5f, (float)shakeRandom.NextDouble() - 0.5f) * 2 * shakeAmount / Zoom;
            }
            View = Matrix.CreateTranslation(-Position.X - shake.X, -Position.Y - shake.Y, 0) * Matrix.CreateRotationZ(Rotation) *
                   Matrix.CreateScale(Zoom, Zoom, 1) * Matrix.CreateTranslation(Viewport.Width / 2f, Viewport.Height / 2f, 0);
        }

        /// <summary>A screen point as a world point in simulation units (the physics world's).</summary>
        public Vector2 ConvertScreenToWorld(Vector2 screen) => Vector2.Transform(screen, Matrix.Invert(SimView));
        /// <summary>A world point in simulation units as a screen point.</summary>
        public Vector2 ConvertWorldToScreen(Vector2 world) => Vector2.Transform(world, SimView);
    }
}
