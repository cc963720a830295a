/*
 * Implements a black hole: a heavy, gravity-ignoring sensor circle held by a GravityController
 * whose strength is 0 outside a run and 0.5 during one. When a non-static body touches it during a
 * run, the body is moved to WormholeExit if one is linked, with one of three swoosh sounds played
 * in turn. Otherwise the body is moved to a point derived from the paper size, and its mass raises
 * ReqScale. Update derives Scale from ReqScale, stopping resets both to 1, and Dispose removes the
 * controller from the physics world.
 */
using Microsoft.Xna.Framework;
using ChaoticWorkshop.SDK;
using ChaoticWorkshop.SDK.Entities;
using FarseerPhysics.Factories;
using FarseerPhysics.Controllers;
using FarseerPhysics.Dynamics;
using Microsoft.Xna.Framework.Graphics;
using VerticesEngine.Graphics;
using VerticesEngine;
using VerticesEngine.Diagnostics;
using System;
using VerticesEngine.Audio;
using ChaoticWorkshop.SDK.Audio;

namespace ChaoticWorkshop.BaseGame
{
    [vxRegisterAsSandboxEntity("Blackhole", ContentPackType.BaseGame, ItemTypeGroup.Science, 336, 832, 64, 64)]
    public class Sci_BlckHl : BaseGameSandboxItem
    {
        public static Texture2D DistortionMap;
        public static Texture2D BridgeDistortionMap;
        /// <summary>
        /// When this is null, bodies that touch the hole are swallowed instead of teleported.
        /// </summary>
        public Sci_WhtHl WormholeExit;

        public Sci_BlckHl(ChaoticBaseLevelScene level, Vector2 position) :
            base(level, ItemTypes.Sci_BlckHl, position)
        {
            ReqScale = 1f;
            // The very high density of 10000 makes the tiny circle heavy.
            PhysicCollider = BodyFactory.CreateCircle(PhysicsSimulation,
                FarseerPhysics.ConvertUnits.ToSimUnits(0.5f), 10000f,
                FarseerPhysics.ConvertUnits.ToSimUnits(Position));

            PhysicCollider.Restitution = 0.25f;

            IsSensor = true;

            PhysicCollider.IgnoreGravity = true;

            // Strength starts at 0 so the hole pulls nothing while the level is edited. The reach
            // is 150 pixels converted to simulation units.
            GravityController = new GravityController(1f,
                FarseerPhysics.ConvertUnits.ToSimUnits(150), 0)
            {
                Strength = 0
            };
            GravityController.AddBody(PhysicCollider);

            // The controller must be registered with the world to act. Dispose removes it again,
            // so both calls stay paired.
            PhysicsSimulation.AddController(GravityController);

            PhysicCollider.OnCollision += OnEntityCollision;
        }

        private GravityController GravityController;
        protected override void OnSimulationStart()
        {
            // The pull is switched on only for the run and set back to 0 in OnSimulationStop.
            GravityController.Strength = 0.5f;
            base.OnSimulationStart();
            PhysicCollider.FixedRotation = false;
        }

        protected override void OnSimulationStop()
        {
            GravityController.Strength = 0;
            // Growth from swallowed bodies is undone so each run starts at the original size.
            Scale = 1;
            ReqScale = 1;
            base.OnSimulationStop();
        }

        public override void Dispose()
        {
            base.Dispose();
            PhysicsSimulation.RemoveController(GravityController);
        }

        public static Texture2D distortion;
        private float rot = 0;
        private float ReqScale;
        public override void Update()
        {
            base.Update();

            // Scale is recomputed each update through vxMathHelper.Smooth from the requested and
            // current values, so growth set in the collision handler shows up here.
            Scale = vxMathHelper.Smooth(ReqScale, Scale, 8);
        }

        public override bool OnEntityCollision(Fixture fixtureA, Fixture fixtureB, FarseerPhysics.Dynamics.Contacts.Contact contact)
        {
            if (CurrentLevel.SimulationStatus == SimulationStatus.Running)
            {
                // Static bodies such as fixed scenery are never moved by the hole.
                if (fixtureB.Body.BodyType != BodyType.Static)
                {
                    if (WormholeExit != null)
                    {
                        // The body keeps its velocity and only its position jumps to the exit.
                        fixtureB.Body.Position = WormholeExit.PhysicCollider.Position;

                        BounceCount++;
                        //Sound effect
                        switch (BounceCount % 3)
                        {
                            case 1:
                                vxAudioManager.PlaySound(this, BaseGameSoundEffects.BlackWholeSwoosh1);
                                break;
                            case 2:
                                vxAudioManager.PlaySound(this, BaseGameSoundEffects.BlackWholeSwoosh2);
                                break;
                            default:
                                vxAudioManager.PlaySound(this, BaseGameSoundEffects.BlackWholeSwoosh3);
                                break;
                        }
                    }
                    else
                    {
                        // Without an exit, the body is moved to the point whose coordinates both
                        // equal the paper-size vector.
                        fixtureB.Body.Position = Vector2.One * CurrentLevel.SandBoxFile.PaperSize.ToVector2();

                        // Each swallowed body grows the target size by mass / 100. A body of mass
                        // 50 raises ReqScale from 1 to 1.5.
                        ReqScale += fixtureB.Body.Mass / 100;
                    }
                }
            }

            return true;
        }

        public override void DrawDistoriton()
        {
            // rot advances 4.5 degrees per draw. The first sprite turns at half that rate and the
            // second turns the other way at full rate.
            rot += MathHelper.ToRadians(4.5f);

            vxGraphics.SpriteBatch.Draw(distortion, Position, null, new Color(255, 255, 255, 75), rot * 0.5f, distortion.Bounds.Size.ToVector2() / 2, Scale, SpriteEffect, LayerDepth);
            // The second layer pulses: its scale swings between about Scale - 0.10 and Scale +
            // 0.40 as sin(rot / 4) varies.
            vxGraphics.SpriteBatch.Draw(distortion, Position, null, new Color(255, 255, 255, 75), -rot, distortion.Bounds.Size.ToVector2() / 2, Scale + 0.15f + (float)Math.Sin(rot * 0.25f) * 0.251f, SpriteEffect, LayerDepth);
        }
    }
}
