/*
 * Floating score label, pooled up to 25 instances. It spawns at an emitter's position and adds its
 * ScoreValue to the level score on its first live update. It also plays a coin sound, eases its
 * colour toward a brightened sky-palette trail colour, and fades until IsAlive is cleared.
 */
using Microsoft.Xna.Framework;
using SpaceEscape.Entities;

using VerticesEngine;
using SpaceEscape.Graphics;
using SpaceEscape.Particles;
using VerticesEngine.Particles;
using VerticesEngine.Audio;

namespace SpaceEscape
{
    #region Game Effect #3

    [vxRegisterAsParticleSystem("Score Particle", 25 /*Max count of the object pool instance*/)]
    public class ScoreParticle : PZBBaseParticle
    {
        //Scoring
        private Vector2 OriginalPosition;
        private ShipBase TargetShip
        { get { return Level.LocalPlayerShip; } }
        private int _score = 0;

        private int updateCount = 0;
        public int ScoreValue
        {
            get { return _score; }
            set
            {
                _score = value;
                // Setting the value also builds the label, so 15 gives "+15". ShipBase sets it
                // right after spawning, before the first update adds it to the score.
                ScoreText = "+" + _score.ToString();
            }
        }

        public Vector2 MainPos;
        private ScoreParticleRenderer particleRenderer;
        private Color TargetColour = Color.DarkOrange;
        public string ScoreText = "";
        public Color colour = Color.White;
        public ScoreParticle(vxGameplayScene2D scene2D, Vector2 position, int index) : base(EntitiesKeys.Blank, index)
        {

        }

        public override vxIParticle OnParticleSpawned(vxGameObject emitter)
        {
            //Starts of the Effect

            updateCount = 0;


            #region Inherent Instance Values + Calculations


            // The emitter must be a vxEntity2D; its position becomes both the starting and the
            // reference point.
            OriginalPosition = ((vxEntity2D)emitter).Position;

            Position = ((vxEntity2D)emitter).Position;

            // The target colour is the palette's trail colour brightened by a factor of 1.5.
            TargetColour = Level.ColorPairs[Level.skyindex].Trail*1.5f;


            #endregion


            MainPos = OriginalPosition;

            return base.OnParticleSpawned(emitter);
        }

        protected override vxIParticle OnParticleDespawned()
        {

            //End of the Effect life cycle




            return base.OnParticleDespawned();
        }
        public override void OnFirstUpdate()
        {
            base.OnFirstUpdate();

            // Generate random factor for sound pitch
            float Vol = (int)vxRandom.GetRandomValue(0, 100);
            // Pitch ranges from 0 to 0.1: a roll of 0–100 divided by 1000.
            float rndPitch = Vol / 1000;

            // Play coin sound effect with random pitch
            vxAudioManager.PlaySound(this, SoundEffectKey.Coin, 0.5f, rndPitch, true);

        }




        public override void Update()
        {
            base.Update();

            if (IsAlive)
            {
                // Update particle position and state
                base.Update();

                // updateCount is reset at spawn, so each reuse from the pool adds its value
                // exactly once.
                if (updateCount == 0)
                {
                    // Increment player's score
                    Level.ScoreHandler.Score += ScoreValue;
                }

                updateCount += 1;

                // After 10 updates Alpha_Req drops by 0.01 per update. From full opacity the fade
                // takes about 100 more updates before IsAlive is cleared.
                if (updateCount > 10)
                {
                    // Fade out particle after 10 updates
                    Alpha_Req -= 0.01f;
                }


                // Update particle color
                colour = vxMathHelper.Smooth(colour, TargetColour, 5);


                if (Alpha < 0)
                {
                    // Deactivate particle when fully faded out

                    IsAlive = false;
                }
            }


        }

        protected override vxEntityRenderer CreateRenderer()
        {
            if (particleRenderer == null)
            {
                particleRenderer = AddComponent<Graphics.ScoreParticleRenderer>();
            }
            return particleRenderer;
        }
    }


    #endregion
}
