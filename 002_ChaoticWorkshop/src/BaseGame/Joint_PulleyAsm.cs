/*
 * Two-wheel pulley tool that the player places with a press and a release, and that links two
 * hanging connection blocks with a physics pulley joint while the simulation runs. A press creates
 * the first wheel and drags it with the cursor. A release creates the second wheel plus one
 * connection below each wheel and finishes the joint. The four parts are saved by name in the user
 * data slots and found again by name after a file loads. Each simulation start builds a new pulley
 * joint and each stop removes it, while DrawJoint renders the ropes as shadowed sprite lines.
 */
using ChaoticWorkshop.SDK;
using ChaoticWorkshop.SDK.Entities;
using ChaoticWorkshop.SDK.Serialization;
using FarseerPhysics;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Dynamics.Joints;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using VerticesEngine;
using VerticesEngine.Graphics;
using VerticesEngine.Input;
using VerticesEngine.Utilities;

namespace ChaoticWorkshop.BaseGame
{
    /// <summary>
    /// This class has all of the functionality to create pulley joints 
    /// </summary>
    [vxRegisterAsSandboxEntity("Pulley Assembly", ContentPackType.BaseGame, ItemTypeGroup.Joints, 576, 576, 48, 48, EntityType.Platform)]
    public class Joint_PulleyAsm : ChaoticBaseJoint
    {
        Mech_Pulley pulley1;
        Mech_Pulley pulley2;
        Mech_Pulley_Connection conn1;
        Mech_Pulley_Connection conn2;
        /// <summary>
        /// Guards Dispose so that repeated calls do not dispose the parts again.
        /// </summary>
        bool hasDisposed;
        /// <summary>
        /// Reads and writes the inherited Joint, cast to a pulley joint.
        /// </summary>
        private PulleyJoint pulleyJoint { get => (PulleyJoint)Joint; set => Joint = value; }
        public Joint_PulleyAsm(ChaoticBaseLevelScene level, Vector2 position) : base(level, position)
        {
        }

        public override void PreSave()
        {
            base.PreSave();

            // Names are saved only for a finished assembly; slot 03 is left blank and the
            // connections go in 04 and 05, matching the lookup in PostFileLoad.
            if (IsJointValid)
            {
                UserDefinedData01 = pulley1.Name;
                UserDefinedData02 = pulley2.Name;
                UserDefinedData03 = "";
                UserDefinedData04 = conn1.Name;
                UserDefinedData05 = conn2.Name;
            }
        }
        public override void InitisaiseItem(ItemStructRev2 itemStruct)
        {
            base.InitisaiseItem(itemStruct);

            UserDefinedData01 = itemStruct.UserDefinedData01;
            UserDefinedData02 = itemStruct.UserDefinedData02;
            UserDefinedData03 = itemStruct.UserDefinedData03;
            UserDefinedData04 = itemStruct.UserDefinedData04;
            UserDefinedData05 = itemStruct.UserDefinedData05;
        }

        public override void PostFileLoad()
        {
            // Each item is compared against all four saved names, and a match is cast to the
            // expected part type; if names repeat, the last match wins.
            foreach (ChaoticBaseSandboxEntity bse in CurrentLevel.SandboxItems)
            {
                if (bse.Name == UserDefinedData01)
                {
                    pulley1 = (Mech_Pulley)bse;
                }
                if (bse.Name == UserDefinedData02)
                {
                    pulley2 = (Mech_Pulley)bse;
                }
                if (bse.Name == UserDefinedData04)
                {
                    conn1 = (Mech_Pulley_Connection)bse;
                }
                if (bse.Name == UserDefinedData05)
                {
                    conn2 = (Mech_Pulley_Connection)bse;
                }
            }

            // Both wheels must have been found by now, because their bodies are read straight away
            // before the joint is created.
            body1 = pulley1.PhysicCollider;
            body2 = pulley2.PhysicCollider;
            CreateJoint();
        }

        public override void HandleInputJointCreation()
        {
            // Once the joint is valid, input no longer moves the parts.
            if (IsJointValid) return;

            //User messages:
            if (body1 == null && body2 == null)
            {
                // The hint shows only before any wheel is placed, and switches to the error text
                // after a failed attempt.
                if (!JointCreationFailed) CurrentLevel.MessageToUserText = FirstMessage;
                else CurrentLevel.MessageToUserText = ErrorMessage;
            }

            if (vxInput.IsNewMainInputDown())
            {
                if (pulley1 == null)
                {
                    // New wheels are created at the paper size corner and moved to the cursor
                    // straight after.
                    pulley1 = new Mech_Pulley(CurrentLevel, CurrentLevel.SandBoxFile.PaperSize.ToVector2());
                }
                //For pulley1, update position to bring it with cursor
                pulley1.Position = mouseScreenPosToWorldPos();
                body1 = pulley1.PhysicCollider;
            }

            if (vxInput.IsNewMainInputUp())
            {
                // A release with no earlier press does nothing.
                if (body1 == null) return;

                if (pulley2 == null)
                {
                    // Both connections are created together with the second wheel, so conn1 and
                    // conn2 exist whenever pulley2 does.
                    pulley2 = new Mech_Pulley(CurrentLevel, CurrentLevel.SandBoxFile.PaperSize.ToVector2());
                    conn1 = new Mech_Pulley_Connection(CurrentLevel, pulley1.Position + new Vector2(-100, 128));
                    conn2 = new Mech_Pulley_Connection(CurrentLevel, pulley2.Position + new Vector2(100, 128));
                }
                pulley2.Position = mouseScreenPosToWorldPos();
                body2 = pulley2.PhysicCollider;

                // Connections hang 128 pixels below their wheels, replacing the creation offsets;
                // a wheel at (300, 200) puts its block at (300, 328).
                conn1.Position = pulley1.Position + new Vector2(0, 128);
                conn2.Position = pulley2.Position + new Vector2(0, 128);
                CreateJoint();
            }
        }

        public override void CreateJoint()
        {
            base.CreateJoint();
            CurrentLevel.MessageToUserText = "";
        }
        public override void Dispose()
        {
            if (hasDisposed) return;
            hasDisposed = true;

            base.Dispose();

            if (pulley1 != null) pulley1.Dispose();
            if (pulley2 != null)
            {
                // The connections are disposed inside this branch because they are only ever
                // created together with pulley2.
                pulley2.Dispose();
                conn1.Dispose();
                conn2.Dispose();
            }
        }

        protected override void OnSimulationStart()
        {
            base.OnSimulationStart();
            // An assembly whose wheels were never placed has just been disposed by the base.
            if (!IsJointValid)
                return;

            // Ground anchors sit 24 pixels outside each wheel centre, which is the wheel radius,
            // so the ropes leave the outer edges; ratio 1 moves both sides equally.
            pulleyJoint = new PulleyJoint(conn1.PhysicCollider, conn2.PhysicCollider, ConvertUnits.ToSimUnits(conn1.Position), ConvertUnits.ToSimUnits(conn2.Position),
                ConvertUnits.ToSimUnits(pulley1.Position - new Vector2(24, 0)), ConvertUnits.ToSimUnits(pulley2.Position + new Vector2(24, 0)), 1, true);
            CurrentLevel.PhysicsSimulation.AddJoint(pulleyJoint);
            pulleyJoint.Enabled = true;
        }

        protected override void OnSimulationStop()
        {
            base.OnSimulationStop();

            // Removing the joint at each stop pairs with the fresh one built at every start.
            if (pulleyJoint != null)
                CurrentLevel.PhysicsSimulation.RemoveJoint(pulleyJoint);
        }

        public override void DrawJoint()
        {
            if (body1 != null)
            {
                //Drawing
                Vector2 circle1Pos = ConvertUnits.ToDisplayUnits(body1.Position);
                // During placement the second end follows the cursor, giving a live preview of the
                // rope.
                Vector2 circle2Pos = IsJointValid ? ConvertUnits.ToDisplayUnits(body2.Position) : mouseScreenPosToWorldPos();

                DrawRope(circle1Pos, circle2Pos);
                if (IsJointValid)
                {
                    DrawRope(pulley1.Position, conn1.Position);
                    DrawRope(pulley2.Position, conn2.Position);
                }
            }
        }

        void DrawRope(Vector2 pos1, Vector2 pos2)
        {
            Direction = pos2 - pos1;
            var length = Direction.Length();
            LineThickness = 4;
            JointColor = Color.SandyBrown;
            Rectangle rect = new Rectangle((int)pos1.X, (int)pos1.Y, (int)length, LineThickness);

            // The rope tints toward red as Force approaches Strength.
            Color color = Color.Lerp(JointColor, Color.Red, Force / Strength);
            // Asin covers only -90 to 90 degrees, so leftward directions are mirrored; direction
            // (-1, 0) gives asin 0, which becomes Pi.
            float rotation = (float)System.Math.Asin(Direction.Y / Direction.Length());
            if (Direction.X < 0)
                rotation = MathHelper.Pi - rotation;

            // A shadow copy is drawn 5 pixels down and right in half-strength black, then the rope
            // is drawn over it at the original spot.
            rect.Location += new Point(5);
            vxGraphics.SpriteBatch.Draw(
                 MainSpriteSheet,
                 rect,
                 LineTextureLoc,
                Color.Black * 0.5f * Alpha,
                rotation,
                new Vector2(0, LineTextureLoc.Height / 2),
                SpriteEffects.None,
                0.0f);

            rect.Location -= new Point(5);
            vxGraphics.SpriteBatch.Draw(
                 MainSpriteSheet,
                 rect,
                 LineTextureLoc,
                 color * Alpha,
                 rotation,
                 new Vector2(0, LineTextureLoc.Height / 2),
                 SpriteEffects.None,
                 0.0f);
        }
    }
}
