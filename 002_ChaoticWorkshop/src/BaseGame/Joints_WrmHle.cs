/*
 * Defines a wormhole joint that links a black hole to a white hole, which the player picks in two
 * selection steps. JointCriteriaCallback filters what can be selected. CreateJoint records the
 * pair, points the black hole at its exit and ties the two bodies with a rope joint. Dispose
 * removes the rope and unlinks the exit. While the joint is valid, DrawDistoriton paints a pulsing
 * distortion strip from the first body toward the second, plus the wormhole icon.
 */
using ChaoticWorkshop.SDK;
using ChaoticWorkshop.SDK.Entities;
using FarseerPhysics;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Dynamics.Joints;
using FarseerPhysics.Factories;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using VerticesEngine;
using VerticesEngine.Graphics;
using VerticesEngine.Utilities;

namespace ChaoticWorkshop.BaseGame
{
    [vxRegisterAsSandboxEntity("Wormhole", ContentPackType.BaseGame, ItemTypeGroup.Joints, 672, 624, 48, 48, EntityType.Projectile)]
    public class Joints_WrmHle : ChaoticBaseJoint
    {
        /// <summary>
        /// Rope that keeps the two holes no farther apart than their linked distance. It is null
        /// until CreateJoint gets past the casts.
        /// </summary>
        RopeJoint _rj;
        Sci_BlckHl Entrance;
        Sci_WhtHl Exit;

        public Joints_WrmHle(ChaoticBaseLevelScene level, Vector2 position) : base(level, position)
        {
            PhysicCollider = BodyFactory.CreateCircle(PhysicsSimulation, 1, 1, ConvertUnits.ToSimUnits(Position));
            IsSensor = true;
            PhysicCollider.BodyType = BodyType.Static;
            PhysicCollider.Restitution = 0.25f;
            PhysicCollider.FixedRotation = true;
            FirstMessage = "First, Select a black hole\nSingularity!";
            SecondMessage = "Now select the White Hole\nyou want to connect to!";
            JointColor = Color.Magenta;
        }

        public override void CreateJoint()
        {
            // Any failure here, such as a selected body whose UserData is not the expected hole
            // type, is logged to the console and skips the rest of the setup, including
            // base.CreateJoint.
            try
            {
                if (((ChaoticBaseSandboxEntity)body1.UserData).ItemType == ItemTypes.Sci_BlckHl.ToString())
                {
                    ((ChaoticBaseSandboxEntity)body1.UserData).AddChildComponent((ChaoticBaseSandboxEntity)body2.UserData);
                }
                else if (((ChaoticBaseSandboxEntity)body2.UserData).ItemType == ItemTypes.Sci_WhtHl.ToString())
                {
                    ((ChaoticBaseSandboxEntity)body2.UserData).AddChildComponent((ChaoticBaseSandboxEntity)body1.UserData);
                }
                Entrance = (Sci_BlckHl)body1.UserData;
                Exit = (Sci_WhtHl)body2.UserData;
                Entrance.WormholeExit = Exit;

                var simulation = CurrentLevel.PhysicsSimulation;
                Vector2 vec = Vector2.Subtract(body1.Position, body2.Position); //Bodies are inversed order
                // The length is truncated to whole simulation units, so a separation of 3.7 gives
                // the rope a maximum of 3.01.
                int distance = (int)vec.Length(); //horizontal displace (max-min)

                vec.Normalize(); //Works out left or right
                vec = -vec;

                _rj = new RopeJoint(body1, body2, Vector2.Zero, Vector2.Zero, false); //anchor at center points
                _rj.MaxLength = (distance + .01f);
                base.CreateJoint();
            }
            catch (Exception ex)
            {
                vxConsole.WriteException(this, ex);
            }
        }

        public override bool JointCriteriaCallback(ChaoticBaseSandboxEntity entity, int PhysicsBodyIndex)
        {
            // Only the exact black hole or white hole types pass, because GetType is compared
            // directly and derived types do not match.
            if (entity.GetType() == typeof(Sci_BlckHl) || entity.GetType() == typeof(Sci_WhtHl))
            {
                return true;
            }
            return false;
        }

        public override void Dispose()
        {
            // The null check covers a wormhole whose joint was never created. Clearing
            // WormholeExit unlinks the black hole from the exit being removed.
            if (_rj != null)
            {
                CurrentLevel.PhysicsSimulation.RemoveJoint(_rj);
            }
            if (Entrance != null)
            {
                Entrance.WormholeExit = null;
            }
            base.Dispose();
        }

        public override void DrawDistoriton()
        {
            base.DrawDistoriton();
            float length = Direction.Length();

            if (!IsJointValid)
            {
                return;
            }
            Vector2 pos = ConvertUnits.ToDisplayUnits(body1.Position);
            Vector2 pos2 = ConvertUnits.ToDisplayUnits(body2.Position);

            // The strip starts at the first body, is as long as Direction and 128 high, and is
            // rotated about the middle of its left edge.
            int height = 128;
            Rectangle dr = new Rectangle((int)pos.X, (int)pos.Y, (int)length, height);
            // Asin of the unit Y component only covers right-facing directions, so left-facing
            // ones are mirrored. For example, Direction (-1, 0) gives asin 0, which becomes Pi and
            // points the strip left.
            float rot = (float)Math.Asin(Direction.Y / Direction.Length());

            if (Direction.X < 0)
            {
                rot = MathHelper.Pi - rot;
            }

            // Alpha pulses between 0.125 and 0.375 as the sine of five times the elapsed time
            // swings between -1 and 1.
            vxGraphics.SpriteBatch.Draw(Sci_BlckHl.BridgeDistortionMap, dr, null, new Color(1f, 1f, 1f, .25f + .125f * (float)Math.Sin(vxTime.TotalElapsedTime * 5f)) , rot, new Vector2(0, height / 2), SpriteEffects.None, 0);
            MainDestinationRectangle.Location = Position.ToPoint();
            // DiaAlpha is smoothed toward DiaAlphaReq each frame before the icon is drawn with it.
            DiaAlpha = vxMathHelper.Smooth(DiaAlpha, DiaAlphaReq, 4);
            vxGraphics.SpriteBatch.Draw(MainSpriteSheet, MainDestinationRectangle, new Rectangle(671, 576, 48, 48), Color.White * DiaAlpha, PhysicCollider.Rotation, TextureSpriteOrigin, SpriteEffect, LayerDepth);
        }
    }
}
