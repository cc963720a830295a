/*
 * An electrical laser housing that, while switched on, casts a physics ray each Update from its
 * front edge along its rotation. The ray heats what it hits and continues through Seampunk_Lens
 * blocks. Update fills the Lines list and point through the recursive pair DrawRay and OnRayHit,
 * and Draw renders and clears the lines, then draws a spinning glow at point. A looping hum plays
 * from TurnOn to TurnOff, and stopping the simulation turns the laser off.
 */
using ChaoticWorkshop.SDK;
using ChaoticWorkshop.SDK.Entities;

using VerticesEngine;

using FarseerPhysics;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Factories;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;

using System;
using System.Collections.Generic;
using VerticesEngine.Audio;
using VerticesEngine.Graphics;

namespace ChaoticWorkshop.BaseGame
{
    
    public class SteamPunk_Sci_Laser : ChaoticBaseElectricalItem
    {
        
        /// <summary>
        /// The nearest hit of the latest ray cast, in simulation units; Draw places the glow here.
        /// </summary>
        Vector2 point = Vector2.Zero;
        SoundEffectInstance laserSound;
        /// <summary>
        /// Segments in display units, filled during Update and cleared after each Draw.
        /// </summary>
        List<lines>Lines = new List<lines>();
        /// <summary>
        /// Caps lens hits per Update, which bounds the recursion between DrawRay and OnRayHit.
        /// </summary>
        const int MaxRays = 15;
        int rayCount;
        public int housingWidth = 72;
        float rot;
        

        public SteamPunk_Sci_Laser(ChaoticBaseLevelScene level, Vector2 position) : base(level, position)
        {

            PhysicCollider = BodyFactory.CreateRectangle(PhysicsSimulation, ConvertUnits.ToSimUnits(housingWidth), ConvertUnits.ToSimUnits(32), 1f, ConvertUnits.ToSimUnits(Position), null);
            PhysicCollider.Restitution = 0.25f;

            laserSound = vxAudioManager.CreateInstance(BaseGameSoundEffects.LaserHum);
            laserSound.IsLooped = true;
            


        }


        
        public override void TurnOn()
        {

            try
            {
                // Scales the hum by the global effect volume and the scene's transition alpha. Any
                // exception from playback is caught, so base.TurnOn still runs.
                laserSound.Volume = vxAudioManager.SoundEffectVolume * CurrentLevel.TransitionAlpha;
              
                laserSound.Play();
            }
            catch { }

            
            base.TurnOn();

        }


        public override void TurnOff()
        {
           
            laserSound.Stop();
            

            base.TurnOff();

        }



        void DrawRay(Vector2 pos, Vector2 dir)
        {


            float closeness = float.MaxValue;
            Fixture closest = null;
            Vector2 closestPoint = Vector2.Zero;
            Vector2 closestNormal = Vector2.Zero;

            // Farseer calls back for each fixture the ray crosses. Returning the fraction clips
            // the ray at that point, so later callbacks report only closer hits, and the fr <
            // closeness test keeps the nearest one.
            CurrentLevel.PhysicsSimulation.RayCast((fxtr, hitPoint, hitNrml, fr) =>
            { 
                if (fr < closeness)
                {
                    this.point = hitPoint;

                    closeness = fr;

                    closest = fxtr;
                    closestPoint = hitPoint;
                    closestNormal = hitNrml;
                }

                   

                return fr;

            },
                        pos,dir);

            if (closest != null)
            {
                Body h = closest.Body;

                // Only bodies carrying an entity in UserData are reported; other hits add no
                // segment.
                if (h.UserData != null)
                {

                    vxConsole.WriteToScreen(this, "HIT: " + ((ChaoticBaseSandboxEntity)h.UserData).Name);

                    OnRayHit(ChaoticBaseSandboxEntity.GetItem(h), closestPoint, closestNormal);

                    // An orange segment from the ray start to the hit, converted back to pixels.
                    Lines.Add(new lines(ConvertUnits.ToDisplayUnits(pos),ConvertUnits.ToDisplayUnits(closestPoint)));

                }
            }

        }

        void OnRayHit(ChaoticBaseSandboxEntity nearestItem,Vector2 hitPoint,Vector2 hitNormal)
        {

            if(nearestItem != null)
            {
                // Terrain is neither heated nor passed through.
                if (nearestItem.EntityType != EntityType.Terrain)
                {

                    if (SimulationStatus == SimulationStatus.Running)
                    {
                        // Heat is added only while the simulation is running: +1 per hit, every
                        // Update.
                        nearestItem.Temperature += 1;
                    }

                    if (nearestItem.GetType()==typeof(Seampunk_Lens))
                    {
                        rayCount++;

                        var itemC = nearestItem.PhysicCollider.Position;

                        var dir = point - itemC;

                       var n = -dir.Y/4;

                       

                        Vector2 refr = Vector2.Rotate(Vector2.UnitX, n);


                        // A short blue marker running 4 simulation units from the hit point
                        // against the surface normal, into the lens.
                        Lines.Add(new lines(ConvertUnits.ToDisplayUnits(hitPoint), ConvertUnits.ToDisplayUnits(hitPoint - 4 * hitNormal), Color.DeepSkyBlue));

                        if (rayCount < MaxRays)
                        {
                            // The new ray starts one unit inside the lens and runs along the
                            // inverted normal for 1000 units. With MaxRays at 15, the 15th lens
                            // hit raises rayCount to 15 and no further ray is cast.
                            DrawRay(hitPoint - hitNormal, hitPoint - 1000 * hitNormal);
                        }

                    }

                }
            }

        }

        public override void Update()
        {
            base.Update();


            if (IsOn)
            {

                // Resetting the count each Update makes the lens cap apply per frame.
                rayCount = 0;


                

                // The ray origin is the body centre plus half the housing width along the rotated
                // direction, 36 pixels for the default 72.
                Vector2 targetFinalPosition =  PhysicCollider.Position +
                        ConvertUnits.ToSimUnits( (this.GetRotatedVector((float)Rotation)*housingWidth)/2);


                
                var ori = (float)Rotation;
                // The end point lies 1000 pixels past the origin: a one-pixel unit vector
                // converted to simulation units and scaled by 1000.
                Vector2 finalPos = targetFinalPosition + ConvertUnits
                    .ToSimUnits(
                    new Vector2((float)Math.Cos(ori), (float)Math.Sin(ori))) * 1000f;


                // Cleared before casting, since DrawRay sets point only when something is hit.
                point = Vector2.Zero;

              


                DrawRay(targetFinalPosition, finalPos);
                

                vxConsole.WriteLine("Ray Count: " + rayCount.ToString());

            }
            

        }

        protected override void OnSimulationStop()
        {

            TurnOff();
            base.OnSimulationStop();
        }

        public override void Draw(vxCamera camera, string renderpass)
        {

            
            if (IsOn)
            {

                // Lines use the first camera's projection and view, with that camera cast to a 2D
                // camera.
                var cam2D = CurrentLevel.Cameras[0].CastAs<vxCamera2D>();



                vxGraphics.LineBatch.Begin(cam2D.Projection, cam2D.View);

                foreach(lines line in Lines)
                {
                    vxGraphics.LineBatch.DrawLine(line.pnt1, line.pnt2, line.color);
                }
                // Clearing here means each Update's segments are drawn once.
                Lines.Clear();
                vxGraphics.LineBatch.End();


                // Turns the glow by one radian per Draw.
                rot++;

                var particle = vxEntityRegister.EntitySpriteSheetRegister[ItemTypes.Particle_Glow.ToString()];

                // The glow sprite is centred on its own midpoint at point, converted to pixels.
                SpriteBatch.Draw(vxGraphics.MainSpriteSheet,
                ConvertUnits.ToDisplayUnits(point),
                particle.Source,
                Color.White,
                rot,
                particle.Size.ToVector2() / 2f,
                1f,
                SpriteEffects.None,
                0);


            }

            base.Draw(camera,renderpass);


        }


        /// <summary>
        /// A line segment with endpoints in display units; the two-argument constructor uses dark
        /// orange.
        /// </summary>
        private class lines
        {
            public Vector2 pnt1, pnt2;
            public Color color;

            public lines(Vector2 pnt1, Vector2 pnt2) :this(pnt1,pnt2,Color.DarkOrange)
            {

            }

            public lines(Vector2 pnt1, Vector2 pnt2,Color color)
            {

                this.pnt1 = pnt1;
                this.pnt2 = pnt2;
                this.color = color;


            }


        }
        
    }
}
