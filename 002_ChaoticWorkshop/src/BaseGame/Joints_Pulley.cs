/*
 * Implements a pulley joint between two sandbox items that each carry a pulley wheel. CreateJoint
 * looks up both wheels, frees their rotation and ties them with an angle joint, which is enabled
 * only while the simulation runs. Update keeps the joint's own body midway between the two wheel
 * centres. DrawJoint uses those centres to draw the belt as two parallel lines and, outside a run,
 * a longer construction guide line. PreSave stores the names of both joined items.
 */
using System;
using ChaoticWorkshop.SDK.Entities;
using FarseerPhysics.Dynamics.Joints;
using Microsoft.Xna.Framework;
using VerticesEngine;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Factories;
using VerticesEngine.Utilities;
using VerticesEngine.Graphics;
using ChaoticWorkshop.SDK.UI;
using ChaoticWorkshop.SDK;
using FarseerPhysics;
 
namespace ChaoticWorkshop.BaseGame
{
    [vxRegisterAsSandboxEntity(
        SandboxName = "Pulley",
        ContentPack = ContentPackType.BaseGame,
        GroupName = ItemTypeGroup.Joints,
        Rect_X = 576,
        Rect_Y = 624,
        Rect_Width = 48,
        Rect_Height = 48,
        EntityType = EntityType.Joint
    )]

    public class Joints_Pulley : ChaoticBaseJoint
    {
        public Joints_Pulley(ChaoticBaseLevelScene level, Vector2 position) : base(level, position)
        {
            FirstMessage = "Select an item with a Gear!";
        }

        EntityPulleyWheel Wheel1;
        EntityPulleyWheel Wheel2;

        /// <summary>
        /// Wheel centres in simulation units, refreshed by Update while the joint is valid and read
        /// by DrawJoint.
        /// </summary>
        Vector2 WheelPos1;
        Vector2 WheelPos2;

        /// <summary>
        /// The angle joint keeps the two wheels at a fixed relative angle, so turning one turns the
        /// other. GetWheelEntity assumes each body's owner has a wheel.
        /// </summary>
        public override void CreateJoint()
        {
            Wheel1 = GetWheelEntity(body1);
            Wheel2 = GetWheelEntity(body2);

            Wheel1.PhysicCollider.FixedRotation = false;
            Wheel2.PhysicCollider.FixedRotation = false;

            AngleJoint = JointFactory.CreateAngleJoint(PhysicsSimulation, Wheel1.PhysicCollider, Wheel2.PhysicCollider);

            base.CreateJoint();
        }

        /// <summary>
        /// True only when the body exists, its user data is a sandbox entity, and that entity has a
        /// wheel.
        /// </summary>
        private bool HasWheelObject(Body l_body)
        {
            if (l_body != null && l_body.UserData is ChaoticBaseSandboxEntity)
            {

                if (((ChaoticBaseSandboxEntity)l_body.UserData).Wheel != null)
                {
                    return true;
                }

            }
            return false;
        }

        private EntityPulleyWheel GetWheelEntity(Body l_body)
        {
            return ((ChaoticBaseSandboxEntity)l_body.UserData).Wheel;
        }

        /// <summary>
        /// Decides which items the player may pick as pulley ends: only those with a body that has
        /// a wheel.
        /// </summary>
        public override bool JointCriteriaCallback(ChaoticBaseSandboxEntity entity, int PhysicsBodyIndex)
        {
            return entity.PhysicCollider != null && HasWheelObject(entity.PhysicCollider);
        }

        /// <summary>
        /// Exposes the base Joint as an AngleJoint; the cast assumes only an angle joint is stored
        /// there.
        /// </summary>
        AngleJoint AngleJoint
        {
            get { return (AngleJoint)Joint; }
            set { Joint = value; }
        }

        public override void Update()
        {
            base.Update();

            if (IsJointValid)
            {
                // The item position is converted from pixels, and the wheel offset is added in
                // simulation units.
                WheelPos1 = ConvertUnits.ToSimUnits(Item1.Position) + Item1.WheelPosition;
                WheelPos2 = ConvertUnits.ToSimUnits(Item2.Position) + Item2.WheelPosition;

                // For example, wheels at (1, 2) and (5, 2) put the joint body at (3, 2).
                PhysicCollider.Position = (WheelPos1 + WheelPos2) / 2;
            }

        }


        public override void Dispose()
        {
            if (AngleJoint != null)
                PhysicsSimulation.RemoveJoint(AngleJoint);

            base.Dispose();
        }

        /// <summary>
        /// Writes the names of both joined items into the two user data slots, but only when the
        /// joint is valid.
        /// </summary>
        public override void PreSave()
        {
            if (IsJointValid)
            {
                UserDefinedData01 = ((ChaoticBaseSandboxEntity)body1.UserData).Name;
                UserDefinedData02 = ((ChaoticBaseSandboxEntity)body2.UserData).Name;
            }

            base.PreSave();
        }

        protected override void OnSimulationStart()
        {
            base.OnSimulationStart();

            if (AngleJoint != null)
            {
                AngleJoint.Enabled = true;
            }

        }

        protected override void OnSimulationStop()
        {
            base.OnSimulationStop();

            if (AngleJoint != null)
            {
                AngleJoint.Enabled = false;
            }
        }

        public override void DrawJoint()
        {
            vxCamera2D camera = CurrentLevel.Cameras[0].CastAs<vxCamera2D>();

            if (IsJointValid)
            {
                vxGraphics.LineBatch.Begin(camera.SimProjection, camera.SimView);


                // Finds Direction's angle from the X axis. Asin of Y over length gives -π/2 to
                // π/2, and a negative X mirrors the result to π - H to cover the left half. For
                // example, (-1, 0) gives 0 and then π.
                float H = (float)Math.Asin(Direction.Y / Direction.Length());
                if (Direction.X < 0)
                {
                    H = MathHelper.Pi - H;
                }

                // w is half the gap between the belt lines, in pixels. rOffset is w perpendicular
                // to Direction: at H = 0 it is (0, w), and at H = π/2 it is (-w, 0).
                float w = Wheel1.Height / 2.8f;



                Vector2 rOffset = (Vector2.UnitY * w) * (float)Math.Cos(H) + (Vector2.UnitX * w) * (float)Math.Sin(-H);
                rOffset = ConvertUnits.ToSimUnits(rOffset);

                Vector2 pos1 = WheelPos1;
                Vector2 pos2 = WheelPos2;



                // While running, the belt is dark blue. Otherwise a faint guide line is drawn past
                // both wheels, extended by 1.5 simulation units at each end along Direction, and
                // the belt uses the construction colour.
                if (CurrentLevel.SimulationStatus == SimulationStatus.Running)
                {
                    JointColor = Color.DarkBlue;
                }

                else
                {
                    Vector2 constructionOffset = Direction;
                    constructionOffset.Normalize();
                    Vector2 offset = constructionOffset * 1.5f;

                    vxGraphics.LineBatch.DrawLine(pos1 - offset, pos2 + offset, ChaoticUI.Colors.MinorConstructionLine * 1.25f);

                    JointColor = ChaoticUI.Colors.MajorConstructionLine * 1.2f;

                }
                vxGraphics.LineBatch.DrawLine(pos1 + rOffset, pos2 + rOffset, JointColor);
                vxGraphics.LineBatch.DrawLine(pos1 - rOffset, pos2 - rOffset, JointColor);



                vxGraphics.LineBatch.End();


            }

            base.DrawJoint();
        }




    }
}
