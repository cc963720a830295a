/*
 * Resizable water area. During simulation, it adds a buoyancy controller covering its bounds to
 * the physics world and removes it on stop. Density and Viscosity in the inspector read and write
 * that controller. The values are carried into a fresh controller sized to the current bounds at
 * each start. Amp, Distortion and Phase only drive the pulsing alpha of the distortion overlay.
 * Drawing is a translucent blue fill with black-and-orange walls on the left, right and bottom.
 */
using ChaoticWorkshop.SDK;
using ChaoticWorkshop.SDK.Entities;
using FarseerPhysics;
using FarseerPhysics.Collision;
using FarseerPhysics.Controllers;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Dynamics.Contacts;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using VerticesEngine;
using VerticesEngine.Graphics;

namespace ChaoticWorkshop.BaseGame
{
    [vxRegisterAsSandboxEntity("Water Volume", ContentPackType.BaseGame, ItemTypeGroup.BallsAndBoxes, 1352, 960, 64, 64, EntityType.PlayerGame)]
    public class WaterVolume : ReSizableEntity
    {
        /// <summary>
        /// Overlay texture drawn over the bounds by DrawDistoriton.
        /// </summary>
        public static Texture2D distortion;

        /// <summary>
        /// Holds the current controller. It is replaced at each simulation start, and is only in
        /// the physics world between start and stop.
        /// </summary>
        vxBuoyancyController buoyancy;

        public WaterVolume(ChaoticBaseLevelScene level, Vector2 position) : base(level, position)
        {
            _amp = 0.25f;
            _distortion = 0.25f;
            _phase = 1.2f;
            SetMaterialType(ItemMaterialType.Fluid);
            PhysicCollider.OnCollision += OnEntityCollision;

            // Temporary controller with a fixed box (center (0, 10), 20 by 10), density 1.5 and
            // Viscosity 1.5. It is never added to the world; it only stores Density and Viscosity
            // until the first start.
            AABB Volume = new AABB(new Vector2(0, 10), 20, 10);
            buoyancy = new vxBuoyancyController(Volume, 1.5f, 1.5f, 1, PhysicsSimulation.Gravity);
        }

        [vxShowInInspector("Fuild", null, false)]
        public float Density
        {
            // Reads and writes the live controller, so inspector edits are read back in
            // OnSimulationStart and passed on when the controller is rebuilt.
            get { return buoyancy.Density; }
            set { buoyancy.Density = value; }
        }

        [vxShowInInspector("Fuild", null, false)]
        public float Viscosity
        {
            // Viscosity maps to the controller's linear drag coefficient.
            get { return buoyancy.LinearDragCoefficient; }
            set { buoyancy.LinearDragCoefficient = value; }
        }

        float _amp, _distortion, _phase;

        [vxShowInInspector("Fuild", null, false)]
        public float Amp { get => _amp; set => _amp = value; }

        [vxShowInInspector("Fuild", null, false)]
        public float Distortion { get => _distortion; set => _distortion = value; }

        [vxShowInInspector("Fuild", null, false)]
        public float Phase { get => _phase; set => _phase = value; }

        public override void OnResize()
        {
            // Unhooks before base.OnResize and hooks again after. If base keeps the same body the
            // handler still ends up attached once; if base makes a new body, the new one gets it.
            PhysicCollider.OnCollision -= OnEntityCollision;
            base.OnResize();
            PhysicCollider.OnCollision += OnEntityCollision;
        }

        protected override void OnSimulationStart()
        {
            base.OnSimulationStart();
            // AABB takes a center plus width and height. Location (100, 200) with a 64 by 64 size
            // gives center (132, 232) in display units, converted to sim units with the sizes.
            AABB Volume = new AABB(ConvertUnits.ToSimUnits(RecBounds.Location.ToVector2() + new Vector2(Width, Height) / 2),
                ConvertUnits.ToSimUnits(RecBounds.Width),
                ConvertUnits.ToSimUnits(RecBounds.Height));
            buoyancy = new vxBuoyancyController(Volume, Density, Viscosity, 1, PhysicsSimulation.Gravity);
            // Adds the fresh controller, so bodies inside the bounds feel buoyancy only while the
            // simulation runs.
            PhysicsSimulation.AddController(buoyancy);
        }
        protected override void OnSimulationStop()
        {
            base.OnSimulationStop();
            // Removes the controller from this run, leaving the object in place for the next start
            // to replace.
            PhysicsSimulation.RemoveController(buoyancy);
        }
        public override bool OnEntityCollision(Fixture fixtureA, Fixture fixtureB, Contact contact)
        {
            // Only forwards to the base handler; it exists as the method hooked and unhooked in
            // the constructor and OnResize.
            return base.OnEntityCollision(fixtureA, fixtureB, contact);
        }

        public override void DrawDiagramVersion()
        {
            // Diagram view draws the sprite-sheet frame in white scaled by DiaAlpha.
            vxGraphics.SpriteBatch.Draw(MainSpriteSheet, Position, MainSourceRectangle, Color.White * DiaAlpha, Rotation, TextureSpriteOrigin, Scale, SpriteEffect, LayerDepth);
        }

        public override void PostDraw(string renderpass)
        {
            // Translucent blue fill over the whole bounds, drawn before the walls and before
            // base.PostDraw.
            SpriteBatch.Draw(vxInternalAssets.Textures.Blank, RecBounds, Color.DeepSkyBlue * 0.5f);

            int BorderWidth = 8;
            Rectangle Left = new Rectangle(RecBounds.Left - BorderWidth, RecBounds.Y, BorderWidth, RecBounds.Height);
            Rectangle Right = new Rectangle(RecBounds.Right, RecBounds.Y, BorderWidth, RecBounds.Height);
            // The bottom wall is widened by BorderWidth on both sides so it meets the outer edges
            // of the side walls at the corners.
            Rectangle Bottom = new Rectangle(RecBounds.Left - BorderWidth, RecBounds.Bottom, RecBounds.Width + BorderWidth * 2, BorderWidth);

            SpriteBatch.Draw(vxInternalAssets.Textures.Blank, Left, Color.Black);
            // Each wall is drawn black, then its GetBorder(-1) rectangle in dark orange on top.
            SpriteBatch.Draw(vxInternalAssets.Textures.Blank, Left.GetBorder(-1), Color.DarkOrange);
            SpriteBatch.Draw(vxInternalAssets.Textures.Blank, Right, Color.Black);
            SpriteBatch.Draw(vxInternalAssets.Textures.Blank, Right.GetBorder(-1), Color.DarkOrange);
            SpriteBatch.Draw(vxInternalAssets.Textures.Blank, Bottom, Color.Black);
            SpriteBatch.Draw(vxInternalAssets.Textures.Blank, Bottom.GetBorder(-1), Color.DarkOrange);

            base.PostDraw(renderpass);
        }

        public override void DrawDistoriton()
        {
            // XNA float color channels clamp to 0 to 1, so 255f gives full channels. Alpha is
            // _distortion times (0.5 + Amp × sin(time × Phase)). With the defaults 0.25, 0.25 and
            // 1.2 it swings between 0.0625 and 0.1875.
            vxGraphics.SpriteBatch.Draw(distortion, RecBounds, new Color(255f, 255f, 255f, _distortion * (0.5f + Amp * (float)Math.Sin(vxTime.TotalElapsedTime * _phase))));
        }
    }
}
