/*
 * Explosion effect driven by a frame counter. Each Blast call moves the effect to a point,
 * restarts the counter and plays a sound whose volume falls off with distance from the player's
 * ship. Update then fires its child particles on a short frame schedule. A static count of
 * constructed instances shifts that schedule, so different instances do not burst on the same
 * frames.
 */
namespace SpaceEscape.Entities
{
    using System;
    using Microsoft.Xna.Framework;
    using VerticesEngine;
    using VerticesEngine.Audio;
    using VerticesEngine.Graphics;

    public class ExplosionInstance : vxEntity2D
    {
        /// <summary>
        /// Main Variables
        /// </summary>
        private static int rndmcnt;
        private int cnt;
        private ExplosionBaseParticle Exp1;
        private ExplosionBaseParticle Exp2;
        private ExplosionBaseParticle Exp3;
        private ExplosionBaseParticle Exp4;
        private ExplosionBaseParticle Exp5;
        private ExplosionFireBaseParticle ExpF1;
        private ExplosionFireBaseParticle ExpF2;
        private Random rand;
        private float ExplosionSize = 3;
        private int i = 0;
        private bool IsActivted;

        /// <summary>
        /// Easy Access
        /// </summary>

        public ShipBase TargetShip
        { get { return Level.LocalPlayerShip; } }

        public LevelScreenBaseClass Level
        { get { return ((LevelScreenBaseClass)vxEngine.Instance.CurrentScene); } }

        private Random sndRandomizer;

        public ExplosionInstance() : base((vxGameplayScene2D)vxEngine.Instance.CurrentScene, Rectangle.Empty, Vector2.Zero)
        {
            //Constructor that should only be called once when the scene loads, this is the effect's base parent.
            rndmcnt++;
            cnt = 0;

            //Constructor for main object
            rand = new Random();


            //Create a explosion pool object
            Exp1 = new ExplosionBaseParticle();
            Exp2 = new ExplosionBaseParticle();
            Exp3 = new ExplosionBaseParticle();
            Exp4 = new ExplosionBaseParticle();
            Exp5 = new ExplosionBaseParticle();
            ExpF1 = new ExplosionFireBaseParticle();
            ExpF2 = new ExplosionFireBaseParticle();
            sndRandomizer = new Random();
        }

        public void Blast(Vector2 Position)
        {
            //Starts of the Effect
            i = 0;
            IsActivted = true;
            base.Position = Position;

            //Play Sound
            int rnd = sndRandomizer.Next(0, 100);
            // The 0–99 roll spreads pitch over -0.5 to 0.49. Volume falls linearly with distance
            // from the player's ship: 500 units away gives 0.75, and anything past 2000 is silent.
            float rndPitch = -.5f + (rnd / 100f);
            float dist = 1 - (TargetShip.Position - Position).Length() / 2000f;
            if (dist < 0)
            {
                // The visual effect was already armed above, so a distant blast still shows, only
                // without sound.
                return; //Outside hearing bubble
            }
            // Rolls divisible by 3, about a third of them, pick sound key 0; the rest pick key 1.
            vxAudioManager.PlaySound(this, (SoundEffectKey)(rnd % 3 == 0 ? 0 : 1), (dist), (rndPitch), true);
        }

        public void Blast(Vector2 Position, object effectKey)
        {
            //Starts of the Effect
            i = 0;
            IsActivted = true;
            base.Position = Position;

            //Play Sound
            int rnd = sndRandomizer.Next(0, 100);
            float rndPitch = -.5f + (rnd / 100f);
            float dist = 1 - (TargetShip.Position - Position).Length() / 2000f;
            if (dist < 0)
            {
                return; //Outside hearing bubble
            }
            // Works like the other overload but plays a sound key chosen by the caller.
            vxAudioManager.PlaySound(this, effectKey, (dist), (rndPitch), true);
        }

        public override void Update()
        {
            base.Update();

            //Effect Instance

            //Counter
            i++;
            //Run the effect if true.
            if (IsActivted)
            {
                // Blast sets i to 0, so after the increment above the first burst lands on the
                // second Update after a blast.
                if (i == 2)
                {
                    Exp1.Activate(Position);
                }
                // Bursts land on a frame from 3 to 5, optionally on frame 7, then on a frame from
                // 8 to 11. The static instance count picks which frames. For example, with a count
                // of 6 the frames are 3, 7 and 10.
                if (i == 3 + (rndmcnt % 3))
                {
                    Exp2.Activate(Position + (vxMathHelper.GetRotatedVector(Rotation - i) * 10 * i));
                    ExpF1.Activate(Position + (vxMathHelper.GetRotatedVector(i) * 20));
                }
                if (i == 7 && rndmcnt % 3 == 0)
                {
                    Exp2.Activate(Position + (vxMathHelper.GetRotatedVector(Rotation + i) * 12));
                    ExpF1.Activate(Position + (vxMathHelper.GetRotatedVector(i) * 20));
                }
                if (i == 8 + (rndmcnt % 4))
                {
                    Exp2.Activate(Position + (vxMathHelper.GetRotatedVector(Rotation + i) * 15 * i));
                    ExpF1.Activate(Position + (vxMathHelper.GetRotatedVector(i) * 20));
                }
            }
        }
    }
}
