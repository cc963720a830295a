/*
 * Defines a laser that shines a beam while it is switched on. Each update casts a ray from the
 * front of the housing along the laser's rotation. A lens continues the beam along its inverted
 * surface normal, and a mirror reflects it, through recursive CastRay calls limited to MaxRays.
 * The beam ends at any other item, and that item gains one degree of temperature per update while
 * the simulation runs. The beam segments collect in Lines, and Draw renders and clears them with a
 * glow at the final hit point. A looping hum plays from TurnOn until TurnOff.
 */
using FarseerPhysics;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Factories;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Collections.Generic;
using VerticesEngine;
using VerticesEngine.Audio;
using VerticesEngine.Graphics;

namespace ChaoticWorkshop.BaseGame {
    [vxRegisterAsSandboxEntity("Laser", ContentPackType.BaseGame, SDK.ItemTypeGroup.Science, 144, 528, 72, 32, EntityType.Item)]
    public class Sci_Laser : SDK.Entities.ChaoticBaseElectricalItem {
        /// <summary>
        /// The housing width sets both the collider width and the beam's start offset.
        /// </summary>
        public int housingWidth = 72;

        private SoundEffectInstance laserSound;

        /// <summary>
        /// This is cleared at the start of each cast and set only when the beam ends on an item
        /// that is neither a lens nor a mirror.
        /// </summary>
        private SDK.Entities.ChaoticBaseSandboxEntity lastHitItem;

        /// <summary>
        /// It is reset on each update and overwritten by every closer hit in every cast, so it
        /// holds the last hit point the beam found. The glow is drawn there.
        /// </summary>
        private Vector2 finalHitPoint = Vector2.Zero;

        /// <summary>
        /// Update fills this list and Draw empties it. Segments from every update since the last
        /// draw are drawn together.
        /// </summary>
        private List<lines> Lines = new List<lines>();
        private class lines {
            public Vector2 pnt1;
            public Vector2 pnt2;
            public Color color;

            public lines(Vector2 pnt1, Vector2 pnt2) : this(pnt1, pnt2, Color.OrangeRed) { }
            public lines(Vector2 pnt1, Vector2 pnt2, Color color) {
                this.pnt1 = pnt1;
                this.pnt2 = pnt2;
                this.color = color;
            }
        }

        /// <summary>
        /// The mirror branch uses this to extend the beam by one mirror per update. For example,
        /// with maxHits at 0 the beam stops at the first mirror and maxHits becomes 1. On the next
        /// update it passes that mirror and stops at the second.
        /// </summary>
        private int maxHits = 0;

        public Sci_Laser(SDK.ChaoticBaseLevelScene level, Vector2 position) : base(level, position) {
            PhysicCollider = BodyFactory.CreateRectangle(PhysicsSimulation, ConvertUnits.ToSimUnits(housingWidth), ConvertUnits.ToSimUnits(32), 1, ConvertUnits.ToSimUnits(Position));
            PhysicCollider.Restitution = 0.25f;

            laserSound = vxAudioManager.CreateInstance(BaseGameSoundEffects.LaserHum);
            // The sound is looped so it hums until TurnOff stops it.
            laserSound.IsLooped = true;

            IsElectricItem = true;
        }

        public override void TurnOn() {
            try {
                // The volume follows the level's transition alpha. Any playback exception is
                // swallowed so that base.TurnOn still runs.
                laserSound.Volume = vxAudioManager.SoundEffectVolume * CurrentLevel.TransitionAlpha;
                laserSound.Play();
            } catch { }
            base.TurnOn();
        }
        public override void TurnOff() {
            laserSound.Stop();
            base.TurnOff();
        }

        const int MaxRays = 15;
        int rayCount = 0;

        public override void Update() {
            base.Update();
            if (IsOn) {
                // The count is reset on each update, so MaxRays limits each beam and not the
                // total.
                rayCount = 0;

                // The beam starts half the housing width, 36 pixels, from the body centre along
                // GetRotatedVector(Rotation).
                Vector2 start = PhysicCollider.Position + ConvertUnits.ToSimUnits(GetRotatedVector(Rotation) * housingWidth / 2);

                // The end point lies 1000 pixels along the rotation direction, converted to
                // simulation units.
                Vector2 end = start + ConvertUnits.ToSimUnits(new Vector2((float)Math.Cos(Rotation), (float)Math.Sin(Rotation))) * 1000;

                finalHitPoint = Vector2.Zero;

                CastRay(start, end);

                if (lastHitItem != null && SimulationStatus == SDK.SimulationStatus.Running) {
                    lastHitItem.Temperature++;
                }
            }
        }

        protected override void OnSimulationStart() {
            base.OnSimulationStart();
            maxHits = 0;
        }

        /// <summary>
        /// The second argument is the ray's end point, not a direction.
        /// </summary>
        private void CastRay(Vector2 pos, Vector2 dir) {
            float closeness = float.MaxValue;
            Vector2 localHitPoint = Vector2.Zero;
            Vector2 localHitNormal = Vector2.Zero;
            Body nearestBody = null;
            lastHitItem = null;

            // Keeps only the nearest fixture: a hit is recorded only when its fraction is below the
            // best so far, and returning that fraction clips the ray there.
            CurrentLevel.PhysicsSimulation.RayCast((fxtr, hitPoint, hitNrml, fr) => {
                if (fr < closeness) {
                    localHitPoint = hitPoint;
                    finalHitPoint = hitPoint;
                    closeness = fr;

                    nearestBody = fxtr.Body;
                    localHitNormal = hitNrml;
                }
                return fr;
            }, pos, dir);

            // OnRayHit runs once per cast, for the nearest fixture only.
            if (nearestBody != null && nearestBody.UserData != null) {
                // GetItem can return null, and OnRayHit then returns without doing anything.
                OnRayHit(SDK.Entities.ChaoticBaseSandboxEntity.GetItem(nearestBody), pos, localHitPoint, localHitNormal);
            }

            // A segment is recorded only when something was hit, so a miss draws nothing.
            if (closeness != float.MaxValue) {
                Lines.Add(new lines(ConvertUnits.ToDisplayUnits(pos), ConvertUnits.ToDisplayUnits(localHitPoint)));
            }
        }

        /// <summary>
        /// Called when a ray has hit an item
        /// </summary>
        private void OnRayHit(SDK.Entities.ChaoticBaseSandboxEntity nearestItem, Vector2 initPos, Vector2 hitPoint, Vector2 hitNormal) {
            if (nearestItem == null)
                return;
            if (nearestItem.EntityType == EntityType.Joint)
                return;

            // This is an exact type comparison, so subclasses of the lens do not count.
            if (nearestItem.GetType() == typeof(BaseGame.Seampunk_Lens)) {
                rayCount++;

                Vector2 postLensPos = nearestItem.PhysicCollider.Position;

                Vector2 localE = finalHitPoint - postLensPos;

                Vector2 newEnd = Vector2.Rotate(Vector2.UnitX, -localE.Y / 4);

                // A short blue stub is drawn 4 units into the lens along the negative normal.
                Lines.Add(new lines(ConvertUnits.ToDisplayUnits(hitPoint), ConvertUnits.ToDisplayUnits(hitPoint - (4 * hitNormal)), Color.DeepSkyBlue));

                if (rayCount >= MaxRays)
                    return;

                // The beam leaves along the inverted surface normal whatever the incoming angle.
                // It starts one normal length inside the lens.
                CastRay(hitPoint - hitNormal, hitPoint - (1000 * hitNormal));

                return;
            } else if (nearestItem.GetType() == typeof(BaseGame.Misc_Mirror)) {
                // When rayCount equals maxHits, the beam stops at this mirror and the reach for
                // later updates grows by one.
                if (rayCount == maxHits) {
                    maxHits++;
                    return;
                }

                rayCount++;

                Vector2 mirrorPos = nearestItem.PhysicCollider.Position;

                Vector2 localE = finalHitPoint - mirrorPos;

                Vector2 diff = hitPoint - initPos;
                // The incoming direction is reflected about the normal and normalised. For
                // example, (1, 0) against the normal (-1, 0) becomes (-1, 0).
                Vector2 goalray = Vector2.Reflect(diff, hitNormal); goalray.Normalize();

                Lines.Add(new lines(ConvertUnits.ToDisplayUnits(hitPoint), ConvertUnits.ToDisplayUnits(hitPoint + (4 * goalray)), Color.DeepSkyBlue));

                if (rayCount >= MaxRays)
                    return;

                // The reflected ray starts exactly at the hit point.
                CastRay(hitPoint, hitPoint + (1000 * goalray));

                return;
            } else {
                // Any other item ends the beam and becomes the item that Update heats.
                lastHitItem = nearestItem;
            }
        }

        protected override void OnSimulationStop() {
            // Turning the laser off also stops the hum.
            TurnOff();
            base.OnSimulationStop();
        }

        public override void Draw(vxCamera camera, string renderpass) {
            if (IsOn) {
                // The beam is drawn with the projection and view of the level's first camera,
                // treated as a 2D camera.
                var cam = CurrentLevel.Cameras[0].CastAs<vxCamera2D>();
                vxGraphics.LineBatch.Begin(cam.Projection, cam.View);
                foreach (var l in Lines) {
                    vxGraphics.LineBatch.DrawLine(l.pnt1, l.pnt2, l.color);
                }
                vxConsole.WriteToScreen(this, Lines.Count);
                vxGraphics.LineBatch.End();
                // The list is cleared after drawing, so each draw shows only the segments gathered
                // since the previous one.
                Lines.Clear();

                rot ++;
                // The glow is drawn at finalHitPoint even when that is still Vector2.Zero.
                SpriteBatch.Draw(vxGraphics.MainSpriteSheet, ConvertUnits.ToDisplayUnits(finalHitPoint), vxEntityRegister.EntitySpriteSheetRegister[ItemTypes.Particle_Glow.ToString()].Source, Color.White, rot, vxEntityRegister.EntitySpriteSheetRegister[ItemTypes.Particle_Glow.ToString()].Size.ToVector2() /2f, 1f, SpriteEffects.None, 0);

            }

            base.Draw(camera, renderpass);
        }

        Rectangle beamRect = new Rectangle(1477, 923, 8, 15);
        float rot;
    }
}
