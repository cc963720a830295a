/*
 * A bridge beam that, while the simulation runs, adds a solid rotated box body between its two
 * pins. The box is hinged to each pin with a revolute joint, so other objects can rest on the
 * bridge. The box and hinges are built in Update when the base class requests addEntity at start,
 * and removed when it requests removeEntity at stop.
 */
using VerticesEngine;
using VerticesEngine.Graphics;
using Microsoft.Xna.Framework;
using FarseerPhysics.Dynamics.Joints;
using FarseerPhysics;
using FarseerPhysics.Factories;
using System;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Common;
using ChaoticWorkshop.SDK;

namespace ChaoticWorkshop.BaseGame
{
    [vxRegisterAsSandboxEntity("Truss", ContentPackType.BaseGame, ItemTypeGroup.Joints, 624, 624, 48, 48, EntityType.StaticObject)]
    public class Joints_Bridge_Section : Joints_BaseBridgeBeam
    {
        /// <summary>
        /// Solid deck body that exists only during a run.
        /// </summary>
        Body bridgeLayer;

        /// <summary>
        /// Hinges between the deck and body1 and body2; OnJointFailure disables them so a broken
        /// beam stops carrying the deck.
        /// </summary>
        Joint wj1;
        Joint wj2;

        /// <summary>
        /// Tracks whether the deck is in the world, so removal happens once even if removeEntity is
        /// requested again.
        /// </summary>
        bool m_isInSim;

        public Joints_Bridge_Section(ChaoticBaseLevelScene level, Vector2 position) : 
            base(level, position)
        {
            LineThickness = 10;
            JointColor = Color.Transparent;
            beamColour = Color.Orange;
            LineTextureLoc = new Rectangle(595, 531, 10, 10);
            CurrentLevel.MessageToUserText = FirstMessage;
        }

        
        protected override void OnJointFailure()
        {
            if(wj1 != null)
                wj1.Enabled = false;

            if(wj2 != null)
                wj2.Enabled = false;
        }

        public override void Update()
        {
            base.Update();

            if (IsJointValid)
            {
                base.PhysicCollider.Position = (body1.Position + body2.Position) / 2f;

                if (updateCommand == UpdateCommand.addEntity)
                {
                    Direction = body1.Position - body2.Position;

                    // Direction always points from the left end to the right end, so its X
                    // component is never negative.
                    if (body1.Position.X > body2.Position.X)
                    {
                        Direction = body2.Position - body1.Position;
                    }

                    Direction.Normalize();

                    m_isInSim = true;

                    // The box is shortened by 8 display units converted to simulation units. A
                    // joint of length L gives half-width (L − that amount)/2 and half-height
                    // ToSimUnits(10)/2.
                    float joint_length = this.DistanceJoint.Length - ConvertUnits.ToSimUnits(8);
                    float beamThickness = ConvertUnits.ToSimUnits(LineThickness);
                    float width = joint_length / 2f;
                    float height = beamThickness / 2f; //half of the texture height
                    Vertices box = PolygonTools.CreateRectangle(width, height);

                    Transform xf;
                    xf = new Transform();
                    xf.p = Vector2.Zero;
                    // Rotates the box corners about the origin by minus the arcsine of the unit Y
                    // component. For example, Direction (0.8, 0.6) gives a rotation of about −0.64
                    // radians.
                    xf.q.Set(-(float)Math.Asin(Direction.Y / Direction.Length()));
                    for (int i = 0; i < 4; ++i)
                    {
                        box[i] = MathUtils.Mul(ref xf, box[i]);
                    }

                    bridgeLayer = BodyFactory.CreatePolygon(PhysicsSimulation, box, 1, PhysicCollider.Position);
                    // Decks are all in category 30 and collide with everything except category 30,
                    // so neighbouring decks never collide with each other.
                    bridgeLayer.CollisionCategories = (Category)Category.Cat30;
                    bridgeLayer.CollidesWith = Category.All & ~Category.Cat30;
                    for (int i = 0; i < bridgeLayer.FixtureList.Count; i++)
                    {
                        bridgeLayer.FixtureList[i].IgnoreCCDWith = (Category)Category.Cat30;
                    }

                    bridgeLayer.IsStatic = false;
                    bridgeLayer.FixedRotation = false;

                    // Each hinge sits at the pin's centre, expressed relative to the deck's
                    // position.
                    wj1 = JointFactory.CreateRevoluteJoint(PhysicsSimulation, bridgeLayer, body1, body1.Position - bridgeLayer.Position, Vector2.Zero);
                    wj2 = JointFactory.CreateRevoluteJoint(PhysicsSimulation, bridgeLayer, body2, body2.Position - bridgeLayer.Position, Vector2.Zero);

                    updateCommand = UpdateCommand.Nothing;
                }

                if (updateCommand == UpdateCommand.removeEntity)
                {
                    if (m_isInSim)
                    {
                        m_isInSim = false;

                        if (bridgeLayer != null)
                            PhysicsSimulation.RemoveBody(bridgeLayer);
                        if (wj1 != null)
                            PhysicsSimulation.RemoveJoint(wj1);
                        if (wj2 != null)
                            PhysicsSimulation.RemoveJoint(wj2);

                        //run 1 physics frame so objects fall properly
                        PhysicsSimulation.Step((1.0f / 60.0f));
                    }
                    
                    updateCommand = UpdateCommand.Nothing;
                }
            }
        }
    }
}
