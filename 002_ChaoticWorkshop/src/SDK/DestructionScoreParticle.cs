/*
 * Floating "+score" text spawned from a destroyed entity. When scoring is enabled, spawning adds
 * the entity's ScoreValue to the level's destruction criteria and keeps that value and the
 * entity's colour for drawing. Spawning also sets a target point 100 units above the emitter. Each
 * update eases the particle toward that point and toward a random tilt while it grows and fades.
 * Draw renders the number twice, a dark shadow first and then the coloured text, and only while
 * scoring is enabled.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using VerticesEngine;
using VerticesEngine.Graphics;
using VerticesEngine.Particles;
using VerticesEngine.UI.Themes;

namespace ChaoticWorkshop.SDK
{

    /// <summary>
    /// The particle that is spawned when an entity is destroyed and scoring is enabled.
    /// </summary>
    [vxRegisterAsSandboxParticle("Score Particle", ParticleTypes.Score, 100)]
    public class DestructionScoreParticle : ChaoticParticleBaseClass
    {
        int offset;
        Vector2 OriginalPosition;
        Vector2 Dir;
        Vector2 driftDown;
        Vector2 offsetVec;
        float count;
        float reqRotation;
        Color scoreColor;
        int ScoreValue;

        public DestructionScoreParticle(vxGameplayScene2D level, Vector2 position, int index)
            : base(level, new Rectangle(304, 960, 64, 64), index, true)
        {
            offset = index % 2 == 0 ? 1 : -1;

            Rotation = Position.Length() * index;
            ParticleLayer = vxEnumParticleLayer.BelowGameObjects;

            OriginalPosition = Position;
            Dir = Vector2.Zero;
        }

        public override vxIParticle OnParticleSpawned(vxGameObject emitter)
        {
            // This is the target point, 100 units above the emitter. The particle starts on the
            // emitter and Update eases it up to this point.
            OriginalPosition = ((vxEntity2D)emitter).Position - Vector2.UnitY * 100;
            Rotation = ((vxEntity2D)emitter).Rotation;
            offsetVec = GetRotatedVector(Rotation + (float)(System.Math.PI / 2)) * -50;
            Position = ((vxEntity2D)emitter).Position;
            driftDown = Vector2.Zero;
            Alpha_Req = 1;
            count = 0;
            Scale = 1;
            // The product is taken modulo 3 and then halved, so the tilt stays under 1.5 radians
            // in size. For example, a random value of 0.75 with Index 4 gives 0.25·π/2 ≈ 0.393,
            // times 4 ≈ 1.571, which the remainder by 3 leaves at 1.571, halved to ≈ 0.785 rad.
            reqRotation = (-0.5f + vxRandom.GetRandomValue()) * (float)System.Math.PI / 2 * Index % 3 / 2;
            // If casting the emitter to ChaoticBaseSandboxEntity or updating the score throws, the
            // message goes to the console and the particle still spawns. Any fields not yet
            // assigned keep their earlier values.
            try
            {
                if (CurrentLevel.IsScoringEnabled)
                {
                    ScoreValue = ((SDK.Entities.ChaoticBaseSandboxEntity)emitter).ScoreValue;
                    scoreColor = ((SDK.Entities.ChaoticBaseSandboxEntity)emitter).ScoreColour;
                    CurrentLevel.DestructionCriteria.IncrementScore(ScoreValue);
                }
            }
            catch (System.Exception e)
            {
                System.Console.WriteLine(e.Message);
            }

            return base.OnParticleSpawned(emitter);
        }


        public override void Update()
        {
            base.Update();
            count += 0.1f;
            Alpha_Req -= 0.01f;
            // Smooth pulls the rotation toward the random tilt picked at spawn instead of turning
            // it at a fixed rate.
            Rotation = vxMathHelper.Smooth(Rotation, reqRotation, 7);

            Scale += 0.025f;
            driftDown -= Vector2.UnitY * 2;
            Position = vxMathHelper.Smooth(Position, OriginalPosition, 8f);
            // As with fading, the particle dies once Alpha_Req falls below zero, about 101 updates
            // after spawning.
            if (Alpha_Req < 0)
                IsAlive = false;
        }

        public override void Draw(vxCamera camera, string renderpass)
        {
            if (CurrentLevel.IsScoringEnabled)
            {
                string scored = string.Format("+{0}!", ScoreValue);
                // The shadow copy is shifted 2 pixels on each axis and drawn in black at 75% times
                // Alpha_Req. Both strings use origin (32,16), so they rotate about the same point.
                SpriteBatch.DrawString(vxGUITheme.Fonts.FontTitle, scored, Position + Vector2.One * 2, Color.Black * 0.75f * Alpha_Req, Rotation, new Vector2(32, 16), 1f, SpriteEffects.None, 1f);
                // The text starts white and blends toward scoreColor*Alpha_Req as count/2 goes
                // from 0 to 1, which takes 20 updates.
                SpriteBatch.DrawString(vxGUITheme.Fonts.FontTitle, scored, Position, Color.Lerp(Color.White, scoreColor * Alpha_Req, System.Math.Min(count / 2, 1)), Rotation, new Vector2(32, 16), 1f, SpriteEffects.None, 1f);
            }
        }
    }

}
