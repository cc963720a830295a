/*
 * Sandbox latch that, when a simulation starts, welds itself to whatever it finds directly above
 * and below. CastRay fires two short rays along the item's Up axis, and its callbacks store the
 * bodies they hit in stuckBodyUp and stuckBodyDown. OnSimulationStart turns those bodies into
 * breakable weld joints, and OnSimulationStop removes the joints and clears the bodies. While the
 * simulation is not running, Update recasts every frame, so the debug lines and the two indicator
 * sprites drawn in PostDraw show which sides would latch.
 */
using ChaoticWorkshop.SDK;
using ChaoticWorkshop.SDK.Entities;
using FarseerPhysics;
using FarseerPhysics.Collision;
using FarseerPhysics.Common;
using FarseerPhysics.Common.ConvexHull;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Dynamics.Joints;
using FarseerPhysics.Factories;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using VerticesEngine;
using VerticesEngine.Diagnostics;
using VerticesEngine.Graphics;
using VerticesEngine.Graphics.Animation;
using VerticesEngine.Input;

namespace ChaoticWorkshop.BaseGame
{
    public class Mech_Latch : BaseGameSandboxItem
    {
        vxAnimationSprite2D spriteAnimation;

        /// <summary>
        /// Bodies found by the last CastRay above and below the latch; null means nothing valid was
        /// hit on that side.
        /// </summary>
        Body stuckBodyUp;
        Body stuckBodyDown;
        /// <summary>
        /// Welds created at simulation start, one per found body; each stays null when its side
        /// found nothing.
        /// </summary>
        WeldJoint WeldJointUp;
        WeldJoint WeldJointDown;
        Vector2 pointUp1;
        Vector2 pointDown1;
        Vector2 pointUp2;
        Vector2 pointDown2;
        /// <summary>
        /// Length of each ray in simulation units; the rays start rayDist/40 = 0.0125 from the
        /// centre.
        /// </summary>
        float rayDist = 0.5f;


        public Mech_Latch(ChaoticBaseLevelScene level, Vector2 position) : base(level, ItemTypes.Mech_Latch, position, true)
        {
            // A 48 by 16 display-unit box with density 10, converted to simulation units.
            PhysicCollider = BodyFactory.CreateRectangle(PhysicsSimulation, ConvertUnits.ToSimUnits(48), ConvertUnits.ToSimUnits(16), 10f, ConvertUnits.ToSimUnits(Position));
            // Setting Mass after creation replaces the mass derived from density and area.
            PhysicCollider.Mass = 100f;
            PhysicCollider.Restitution = 0.25f;

            spriteAnimation = new vxAnimationSprite2D(new Rectangle(1012, 134, 300, 62), 5, 1, 5, Vector2.Zero, 0.025f, true);

            Texture = vxAssetCreator2D.TextureFromShape(PhysicCollider.FixtureList[0].Shape, vxAssetCreator2D.MaterialType.Debug, Color.SandyBrown);

            Origin = new Vector2(Texture.Width / 2f, Texture.Height / 2f);
        }

        protected override void OnSimulationStart()
        {
            base.OnSimulationStart();
            // Rays are recast here so the welds use whatever lies against the latch at the moment
            // the run begins.
            CastRay();
            if (stuckBodyUp != null)
            {
                // The local anchor on the other body is the latch centre in that body's own frame,
                // so the weld holds the two at their current separation whatever its rotation.
                WeldJointUp = JointFactory.CreateWeldJoint(PhysicsSimulation, PhysicCollider, stuckBodyUp, Vector2.Zero, stuckBodyUp.GetLocalPoint(PhysicCollider.Position));
            }

            if (stuckBodyDown != null)
            {
                WeldJointDown = JointFactory.CreateWeldJoint(PhysicsSimulation, PhysicCollider, stuckBodyDown, Vector2.Zero, stuckBodyDown.GetLocalPoint(PhysicCollider.Position));
            }

            if (WeldJointUp != null)
            {
                // Farseer breaks a joint once its reaction force exceeds Breakpoint, so a hard
                // enough pull tears the latch loose.
                WeldJointUp.Breakpoint = 5000f;
                // CollideConnected keeps contacts active between the latch and the body it is
                // welded to.
                WeldJointUp.CollideConnected = true;
                
            }

            if (WeldJointDown != null)
            {
                WeldJointDown.Breakpoint = 5000f;
                WeldJointDown.CollideConnected = true;

            }
        }

        protected override void OnSimulationStop()
        {
            if (WeldJointUp != null)
            {
                PhysicsSimulation.RemoveJoint(WeldJointUp);
            }

            if (WeldJointDown != null)
            {
                PhysicsSimulation.RemoveJoint(WeldJointDown);
            }

            // Clearing the references lets the next OnSimulationStart weld afresh and makes the
            // indicators read as unlatched.
            WeldJointUp = null;
            WeldJointDown = null;

            stuckBodyUp = null;
            stuckBodyDown = null;
            StopAnimation();
            base.OnSimulationStop();

            base.OnSimulationStop();
        }

        void CastRay()
        {
            // Reset first so that a side whose ray hits nothing reads as unlatched.
            stuckBodyUp = null;
            stuckBodyDown = null;

            // Start points sit just off centre, one toward -Up and one toward +Up.
            pointUp1 = PhysicCollider.Position - (Up * rayDist/40);
            pointDown1 = PhysicCollider.Position + (Up * rayDist / 40);

            // Ray ends lie rayDist along -Up and +Up from pointUp1.
            pointUp2 = pointUp1 - (Up * rayDist);
            pointDown2 = pointUp1 + (Up * rayDist);

            // RayCast calls the callback for each fixture crossed; because the callbacks return
            // the hit fraction, the ray is clipped at that hit, so later calls only report nearer
            // fixtures and the last assignment belongs to the nearest one.
            PhysicsSimulation.RayCast(RaycastResultUp, pointUp1, pointUp2);
            PhysicsSimulation.RayCast(RaycastResultDown, pointDown1, pointDown2);
        }

        /// <summary>
        /// Returning fraction clips the ray at this hit, so a nearer fixture that fails
        /// IsFixtureValid leaves stuckBodyUp null even when a valid body lies further out.
        /// </summary>
        float RaycastResultUp(Fixture fixture, Vector2 point, Vector2 normal, float fraction)
        {


            if (IsFixtureValid(fixture))
            {
                stuckBodyUp = fixture.Body;
                return fraction;
            }
            else
            {
                stuckBodyUp = null;
                return fraction;

            }
        }


        /// <summary>
        /// Same clipping behaviour as RaycastResultUp, for the lower side.
        /// </summary>
        float RaycastResultDown(Fixture fixture, Vector2 point, Vector2 normal, float fraction)
        {

            if (IsFixtureValid(fixture))
            {
                stuckBodyDown = fixture.Body;
                return fraction;
            }
            else
            {
                stuckBodyDown = null;
                return fraction;

            }
        }
        public override void Update()
        {
            base.Update();
            

            // Only recasts while editing; during a run the bodies chosen at start stay fixed until
            // stop.
            if (SimulationStatus != SimulationStatus.Running)
            {
                CastRay();
            }
            // Reassigns the collider's UserData to this item every frame.
            PhysicCollider.UserData = this;

            // Debug lines are green on a side with a found body and red otherwise.
            vxDebug.DrawLine(Position, Position - (Up * 32 * rayDist),stuckBodyUp != null? Color.LimeGreen : Color.Red);
            vxDebug.DrawLine(Position, Position + (Up * 32 * rayDist), stuckBodyDown != null ? Color.LimeGreen : Color.Red);
        }

        public override void PostDraw(string renderpass)
        {
            base.PostDraw(renderpass);


            // Indicator for the upper side uses one source rectangle when latched and another when
            // not, and fades as DiaAlpha rises.
            vxGraphics.SpriteBatch.Draw(MainSpriteSheet, Position, stuckBodyUp != null? new Rectangle(1160, 944, 56, 14) : new Rectangle(1160, 971, 56, 14), Color.White * Alpha * (1f - DiaAlpha), PhysicCollider.Rotation, TextureSpriteOrigin, Scale, SpriteEffect, LayerDepth);
            // The lower indicator is the same sprite turned by Pi, so it faces the opposite way.
            vxGraphics.SpriteBatch.Draw(MainSpriteSheet, Position, stuckBodyDown != null? new Rectangle(1160, 944, 56, 14) : new Rectangle(1160, 971, 56, 14), Color.White * Alpha * (1f - DiaAlpha), PhysicCollider.Rotation + MathHelper.Pi, TextureSpriteOrigin, Scale, SpriteEffect, LayerDepth);

        }
    }
}
