/*
 * Defines two sandbox science items and a small texture-plus-origin struct. The rocket item
 * searches for a body just below itself along -Up. It does this when the simulation starts and on
 * every update while it is selected. If it finds one, it welds itself to that body for the run.
 * While running, it pushes its own body along -Up on each update. The antigravity field keeps a
 * large sensor circle on top of its collider while running. Non-static sandbox items that enter
 * the circle stop feeling gravity, and they get it back when they leave. Both items draw extra
 * sprites: a debug line for the rocket, and pulsing glow and rotating distortion layers for the
 * field.
 */
using VerticesEngine;
using VerticesEngine.Diagnostics;
using VerticesEngine.Graphics;
using VerticesEngine.Graphics.Animation;
using VerticesEngine.Utilities;
using ChaoticWorkshop.SDK;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using FarseerPhysics;
using System;
using FarseerPhysics.Collision;
using FarseerPhysics.Dynamics.Joints;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Factories;
using VerticesEngine.Input;
using ChaoticWorkshop.SDK.Entities;

namespace ChaoticWorkshop.BaseGame
{
	[vxRegisterAsSandboxEntity("MiniRocket", ContentPackType.BaseGame, ItemTypeGroup.Science, 1015, 2, 26, 15, EntityType.Item)]
	public class Sci_MiniRockets : BaseGameSandboxItem
	{
        // script params
        #region LIVE PARAMS

        float _rocketSpeed = 500;
        float _startupDelay = 10;

        /// <summary>
        /// The force applied on each running update is -Up multiplied by this value, so the default
        /// of 500 pushes with 500 times the length of Up, opposite to the item's up direction.
        /// </summary>
        [vxShowInInspector("Rocket Power")]
        public float RocketStrength { get { return _rocketSpeed; } set { _rocketSpeed = value; } }

        [vxShowInInspector("Start Delay")]
        public float StartUpDelay { get { return _startupDelay; } set { _startupDelay = value; } }

        #endregion

        public Sci_MiniRockets(ChaoticBaseLevelScene level, Vector2 position) : base(level, ItemTypes.Sci_MiniRockets, position,true)
        {
            //setup physics
            PhysicCollider = BodyFactory.CreateRectangle(PhysicsSimulation, ConvertUnits.ToSimUnits(26), ConvertUnits.ToSimUnits(18), 10f, ConvertUnits.ToSimUnits(Position));
            // Setting Mass after the body is created replaces the mass that came from the density
            // of 10 and the rectangle's area.
            PhysicCollider.Mass = 100f;
            PhysicCollider.Restitution = 0.25f;

            spriteAnimation = new vxAnimationSprite2D(new Rectangle(1012, 134, 300, 62), 5, 1, 5, new Vector2(0, 0), 0.025f, true, true);
        }

        
        
        VerticesEngine.Graphics.Animation.vxAnimationSprite2D spriteAnimation;

        float timer;

        /// <summary>
        /// Holds the body found by the most recent ray cast, or null. The weld joint exists only
        /// between simulation start and stop.
        /// </summary>
        Body stuckBody;
        WeldJoint WeldJoint;
        #region SIMULATION
        /// <summary>
        /// The ray is cast again here because OnSimulationStop clears stuckBody. The joint uses
        /// local anchors: the collider's own origin, and the offset from the stuck body's position
        /// to the collider's. The weld breaks once its load passes 200 * 100 = 20000.
        /// </summary>
        protected override void OnSimulationStart()
        {
            base.OnSimulationStart();
            CastRay();
            if (stuckBody != null)
                WeldJoint = JointFactory.CreateWeldJoint(PhysicsSimulation, PhysicCollider, stuckBody, Vector2.Zero, PhysicCollider.Position - stuckBody.Position, false);

            if (WeldJoint != null)
                WeldJoint.Breakpoint = 200 * 100f;

            PlayAnimation(spriteAnimation);
        }

        /// <summary>
        /// Removes the joint and clears both references so that the next start builds a new weld
        /// from a fresh ray cast.
        /// </summary>
        protected override void OnSimulationStop()
        {
            base.OnSimulationStop();
            if (WeldJoint != null)
                PhysicsSimulation.RemoveJoint(WeldJoint);

            WeldJoint = null;
            stuckBody = null;
            StopAnimation();
        }
        #endregion

        /// <summary>
        /// stuckBody is cleared first, so it stays null if the ray hits nothing. The ray runs from
        /// the collider's centre for one unit of Up in the opposite direction.
        /// </summary>
        void CastRay()
        {
            stuckBody = null;
            Vector2 rayStart = PhysicCollider.Position;
            Vector2 rayEnd = rayStart - Up*1f;

            PhysicsSimulation.RayCast(rayCastResult, rayStart, rayEnd);
        }

        /// <summary>
        /// Returning fraction clips the ray at this hit, so any later callbacks report only nearer
        /// fixtures. The last reported fixture decides the result, and it sets null if that fixture
        /// fails IsFixtureValid.
        /// </summary>
        private float rayCastResult(Fixture fixture, Vector2 point, Vector2 normal, float fraction)
        {
            if (IsFixtureValid(fixture))
            {
                stuckBody = fixture.Body;
            }
            else
            {
                stuckBody = null;
            }

            return fraction;
        }
        public override void Update()
        {

            vxConsole.WriteToScreen(this, SelectionState);
            // Only a selected rocket recasts, so the green or red debug line follows the item
            // while it is being placed.
            if (SelectionState == vxSelectionState.Selected)
            {
                CastRay();
            }

            vxDebug.DrawLine(Position, Position - Up*32f, stuckBody != null ? Color.LimeGreen : Color.Red);
            vxConsole.WriteToScreen("body: ", stuckBody);
            base.Update();

            //continue the ride when simulation is running
            if (SimulationStatus == SimulationStatus.Running)
            {

                timer += vxTime.ElapsedTime;



                // The force is the same on every update and is not scaled by the elapsed time.
                PhysicCollider.ApplyForce(-Up * _rocketSpeed);
            }
        }
	}

    [vxRegisterAsSandboxEntity("Antigrav Field",ContentPackType.BaseGame, ItemTypeGroup.Science, 1029, 1042, 48, 48, EntityType.Item)]
    public class Sci_AntiGravField : BaseGameSandboxItem
    {
        /// <summary>
        /// A separate sensor body with a radius of 192 display units. Update moves it to follow the
        /// collider.
        /// </summary>
        Body detector;
        public Sci_AntiGravField(ChaoticBaseLevelScene level, Vector2 position) : base(level, ItemTypes.Sci_TrctrBm, position,false)
        {
            PhysicCollider = BodyFactory.CreateRectangle(PhysicsSimulation, ConvertUnits.ToSimUnits(64), ConvertUnits.ToSimUnits(32), 1f, ConvertUnits.ToSimUnits(Position));
            detector = BodyFactory.CreateCircle(PhysicsSimulation, ConvertUnits.ToSimUnits(192), 1f, ConvertUnits.ToSimUnits(Position));
            detector.IsSensor = true;
            PhysicCollider.Restitution = 0f;
            // The visible texture is an outline built from the shape of the collider's first
            // fixture, and its origin is centred.
            Texture = vxAssetCreator2D.TextureFromShape(PhysicCollider.FixtureList[0].Shape, vxAssetCreator2D.MaterialType.Outline, Color.Purple, 1f);
            Origin = new Vector2(Texture.Bounds.Width / 2, Texture.Bounds.Height / 2);
            detector.OnCollision += CharacterOnCollision;
            detector.OnSeparation += HandleOnSeparation;
        }

        /// <summary>
        /// Affects only non-static bodies that map to a sandbox item, and only while the level is
        /// running. Returning true lets the contact go on.
        /// </summary>
        private bool CharacterOnCollision(Fixture fixtureA, Fixture fixtureB, FarseerPhysics.Dynamics.Contacts.Contact contact)
        {
            if ( IsFixtureValid(fixtureB))
            {
                if (CurrentLevel.SimulationStatus == SimulationStatus.Running && fixtureB.Body.BodyType != BodyType.Static)
                {
                    var item = ChaoticBaseSandboxEntity.GetItem(fixtureB.Body);
                    if (item != null)
                        item.IgnoreGravity = true;
                }
            }
            return true;
        }

        /// <summary>
        /// Undoes CharacterOnCollision by restoring the item's gravity when it leaves the sensor
        /// while the level is running.
        /// </summary>
        private void HandleOnSeparation(Fixture fixtureA, Fixture fixtureB)
        {
            if (IsFixtureValid(fixtureB))
            {
                if (CurrentLevel.SimulationStatus == SimulationStatus.Running && fixtureB.Body.BodyType != BodyType.Static)
                {
                    var item = ChaoticBaseSandboxEntity.GetItem(fixtureB.Body);
                    if (item != null)
                        item.ResetGravity();
                }
            }
        }
        public override void Update()
        {
            base.Update();
            if (SimulationStatus == SimulationStatus.Running)
            {
                detector.Position = PhysicCollider.Position;
                detector.Rotation = PhysicCollider.Rotation;
                
            }
            else
            {
                // Outside a running simulation the sensor is not placed on the collider. It is
                // offset by the sandbox paper size, converted to simulation units.
                detector.Position = PhysicCollider.Position + ConvertUnits.ToSimUnits(CurrentLevel.SandBoxFile.PaperSize.ToVector2());
                detector.Rotation = PhysicCollider.Rotation;
            }
        }

        protected override void OnSimulationStop()
        {
            base.OnSimulationStop();
            StopAnimation();
        }

        /// <summary>
        /// The detector is its own body in the simulation, so it is removed here before the base
        /// cleanup runs.
        /// </summary>
        public override void Dispose()
        {
            PhysicsSimulation.RemoveBody(detector);
            base.Dispose();
        }

        protected Rectangle glow = new Rectangle(668, 1436, 64, 64);

        public override void PreDraw(string renderpass)
        {
            base.PreDraw(renderpass);
            if (renderpass == "OpaquePass")
            {
                // pulse
                Color drawColor = SimulationStatus == SimulationStatus.Running ? Color.DeepPink : Color.White;
                // factor ranges from -0.5 to 1.5. The outer glow is therefore drawn at 5 to 9
                // times Scale and the inner one at 0.875 to 1.375 times Scale. The origin of 32,32
                // centres the 64x64 glow rectangle.
                float factor = 0.5f + (float)Math.Sin(vxTime.TotalElapsedTime);
                
                vxGraphics.SpriteBatch.Draw(MainSpriteSheet, Position, glow, drawColor*Alpha, Rotation, Vector2.One * 32, Scale*(6+2 * factor), SpriteEffect, LayerDepth);
                vxGraphics.SpriteBatch.Draw(MainSpriteSheet, Position, glow, drawColor*Alpha, Rotation, Vector2.One * 32, Scale*(1+ factor/4), SpriteEffect, LayerDepth);
            }
        }

        float rot;
        public static Texture2D distortion;
        public static Texture2D distortion_tri;
        public override void DrawDistoriton()
        {
            // rot advances 3 degrees on each draw. x ranges from -0.5 to 1.5 and feeds y and the
            // tint of the last layer.
            rot += MathHelper.ToRadians(3f);
            float x = 0.5f + (float)Math.Sin(rot);
            float y = 0.5f + (float)Math.Cos(rot*2 + x);
            //warp
            if (distortion != null)
                vxGraphics.SpriteBatch.Draw(distortion, Position, null, new Color(1, 1, 1, 0.0251f), Rotation, (distortion.Bounds.Size.ToVector2() / 2), Scale, SpriteEffect, LayerDepth);
            vxGraphics.SpriteBatch.Draw(distortion_tri, Position, null, new Color(1, 1, 1, 0.0510f), Rotation + rot / 10, (distortion.Bounds.Size.ToVector2() / 2), Scale, SpriteEffect, LayerDepth);
            vxGraphics.SpriteBatch.Draw(distortion_tri, Position, null, new Color(1, 1, 1, 0.0510f), Rotation - rot / 15, (distortion.Bounds.Size.ToVector2() / 2), Scale*1.25f, SpriteEffect, LayerDepth);
            vxGraphics.SpriteBatch.Draw(distortion_tri, Position, null, new Color(x, y, 1, 0.0510f), Rotation - rot / 15, (distortion.Bounds.Size.ToVector2() / 2), Scale * 0.5f, SpriteEffect, LayerDepth);
        }
    }

    /// <summary>
    /// Pairs a texture with its draw origin. The one-argument constructor centres the origin, so a
    /// 64x32 texture gets (32, 16).
    /// </summary>
    public struct Sprite
    {
        public Vector2 Origin;
        public Texture2D Texture;

        public Sprite(Texture2D texture, Vector2 origin)
        {
            Texture = texture;
            Origin = origin;
        }

        public Sprite(Texture2D sprite)
        {
            Texture = sprite;
            Origin = new Vector2(sprite.Width / 2f, sprite.Height / 2f);
        }
    }
}
