/*
 * Defines a wooden crate that shows a random capital letter in a random colour, with a border in
 * the same colour. The constructor builds a 60-pixel square body that cannot rotate. It attaches
 * two collision handlers plus handlers for overheating and breaking, then picks the letter and
 * colour. Both collision handlers add to BounceCount, and PlaySound adds to it again, so one
 * contact moves the counter on more than once before the next sound is chosen. When the crate
 * breaks, it hides itself and creates two broken-crate pieces. When drawing, the letter is drawn
 * over the crate sprite, followed by the tinted border.
 */
using ChaoticWorkshop.SDK;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Factories;
using Microsoft.Xna.Framework;
using ChaoticWorkshop.SDK.Entities;
using System;
using VerticesEngine;
using VerticesEngine.Utilities;
using ChaoticWorkshop.SDK.Audio;
using VerticesEngine.Audio;
using FarseerPhysics.Dynamics.Contacts;
using FarseerPhysics;
using Microsoft.Xna.Framework.Graphics;
using VerticesEngine.UI.Themes;
using VerticesEngine.Graphics;

namespace ChaoticWorkshop.BaseGame
{
    [vxSandboxEntityMeta("Colour Block", 1285, 319, 64, 64)]
    [vxRegisterAsSandboxEntity("Letter Block Crate", ContentPackType.BaseGame, ItemTypeGroup.BallsAndBoxes, 1221, 319, 64, 64)]
    public class Crate_Letter : BaseGameSandboxItem
    {
        private string letter;
        private Color letterColour;

        /// <summary>
        /// txtPos is set to zero in the constructor.
        /// </summary>
        private Vector2 txtPos;

        /// <summary>
        /// This is the sprite sheet area for the border. It is 64 pixels below the registered icon
        /// area at (1285, 319) and is tinted with letterColour when drawn.
        /// </summary>
        private Rectangle colourBorderSource;

        /// <summary>
        /// The caller must pass a number from 0 to 25. For example, 2 with caps gives 65 + 2 = 67,
        /// which is 'C'. Numbers outside that range give characters that are not letters.
        /// </summary>
        private string Number2String(int number, bool isCaps)
        {
            // The number 0 maps to 'A' (or 'a'), and 25 maps to 'Z'.
            char c = (char)((isCaps ? 65 : 97) + number);
            return c.ToString();
        }

        public Crate_Letter(ChaoticBaseLevelScene level, Vector2 position)
            : base(level, ItemTypes.Crate_Wooden, position, true)
        {
            letter = "A";
            letterColour = Color.Red;
            txtPos = Vector2.Zero;

            SetMaterialType(ItemMaterialType.Wood);
            

            // The square is 64 - 4 = 60 pixels wide and has density 1. It is centred on the
            // crate's position in simulation units.
            PhysicCollider = BodyFactory.CreateRectangle(PhysicsSimulation, ConvertUnits.ToSimUnits(64 - 4), ConvertUnits.ToSimUnits(64 - 4), 1f, ConvertUnits.ToSimUnits(Position));
            PhysicCollider.BodyType = BodyType.Dynamic;
            PhysicCollider.Restitution = 0.25f;
            // Because rotation is fixed, the body does not spin on impact.
            PhysicCollider.FixedRotation = true;
            // This random colour replaces the red set earlier and is used for both the letter and
            // the border.
            letterColour = vxRandom.GetRandomColour();


            // Two handlers are attached to OnCollision. Each contact therefore runs the projectile
            // check and the sound logic in both Body_OnCollision and OnEntityCollision.
            MaxTemperatureReached += Crate_Wooden_MaxTemperatureReached;
            ItemBroken += Crate_Wooden_ItemBroken;
            PhysicCollider.OnCollision += Body_OnCollision;
            PhysicCollider.OnCollision += OnEntityCollision;

            // The random value is passed to the mapping that treats 0 as 'A'.
            letter = Number2String((int)vxRandom.GetRandomValue(0, 26), true);
            // The border source is set last and is read only in PostDraw.
            colourBorderSource = new Rectangle(1285, 383, 64, 64);
        }

        /// <summary>
        /// When the crate reaches its maximum temperature, the temperature jumps to twice the
        /// maximum and the fire animation starts.
        /// </summary>
        void Crate_Wooden_MaxTemperatureReached(object sender, EventArgs e)
        {
            Temperature = MaxTemperature * 2f;
            PlayAnimation(ChaoticWorkshop.SDK.ChaoticCore.Animations.FireAnimation);
        }

        /// <summary>
        /// Making the crate a sensor and hiding it takes the whole crate out of collisions and out
        /// of view. The two pieces then take its place.
        /// </summary>
        void Crate_Wooden_ItemBroken(object sender, EventArgs e)
        {
            IsSensor = true;
            DoDraw = false;

            new Crate_Wooden_Broken(CurrentLevel, Position);

            // The second piece is moved by (-2, -16) and turned half a circle so the two pieces
            // face each other.
            Crate_Wooden_Broken db = new Crate_Wooden_Broken(CurrentLevel, Position - new Vector2(2, 16));
            db.Rotation += MathHelper.Pi;

            // Waking every item lets anything that was resting on the crate fall once it is gone.
            WakeUpAllItems();
        }


        public override bool OnEntityCollision(Fixture fixtureA, Fixture fixtureB, Contact contact)
        {
            BounceCount++;
            
            // A sound plays only when the crate is accelerating and sndfxwait is above 150. It
            // uses one of three wooden-hit sounds picked by BounceCount % 3.
            if (Acceleration.Length() > 0 && sndfxwait > 150)
            {
                switch (BounceCount % 3)
                {
                    case 1:
                        vxAudioManager.PlaySound(this, BaseGameSoundEffects.WoodenCrateHit1, Acceleration.Length() / 10f);
                        break;
                    case 2:
                        vxAudioManager.PlaySound(this, BaseGameSoundEffects.WoodenCrateHit2, Acceleration.Length() / 10f);
                        break;
                    default:
                        vxAudioManager.PlaySound(this, BaseGameSoundEffects.WoodenCrateHit3, Acceleration.Length() / 10f);
                        break;
                }
            }
            return true;
        }

        public override void PlaySound(bool PlayStartSound)
        {
            if (PlayStartSound)
            {
                base.PlaySound(PlayStartSound);
            }
            BounceCount++;
            // When called for a collision, the volume is the acceleration divided by 10, capped at
            // 1, then multiplied by the level's TransitionAlpha and divided by 5. For example, an
            // acceleration of 20 gives min(2, 1) = 1, and with an alpha of 1 the volume is 0.2.
            // The start sound uses 1 in place of the capped acceleration.
            float Volume = (PlayStartSound ? 1f : MathHelper.Min(Acceleration.Length() / 10, 1)) * CurrentLevel.TransitionAlpha / 5;
            // Adding the entity count makes the choice depend on how many items the level has.
            // Remainders 1 and 2 play hits 1 and 2, while 0 and 3 both play hit 3.
            switch ((BounceCount + CurrentLevel.Entities.Count) % 4)
            {
                case 1:
                    vxAudioManager.PlaySound(this, BaseGameSoundEffects.TennisBallHit1, Volume);
                    break;
                case 2:
                    vxAudioManager.PlaySound(this, BaseGameSoundEffects.TennisBallHit2, Volume);
                    break;
                default:
                    vxAudioManager.PlaySound(this, BaseGameSoundEffects.TennisBallHit3, Volume);
                    break;
            }
        }

        public virtual bool Body_OnCollision(Fixture fixtureA, Fixture fixtureB, Contact contact)
        {
            BounceCount++;

            if (Acceleration.Length() > 0) PlaySound(false);

            // If the other body is the item type named Prjtl_Flr, the crate is set to twice its
            // maximum temperature and that item is disposed. The check compares type names as
            // strings.
            if (IsFixtureValid(fixtureB))
            {
                if (((ChaoticBaseSandboxEntity)fixtureB.Body.UserData).ItemType == ItemTypes.Prjtl_Flr.ToString())
                {
                    Temperature = MaxTemperature * 2f;
                    ((ChaoticBaseSandboxEntity)fixtureB.Body.UserData).Dispose();
                }
            }
            return true;
        }


        public override void PostDraw(string renderpass)
        {
            base.PostDraw(renderpass);
            
            // Half of the measured text size is used as the origin, so the letter is centred on
            // the crate and turns with it.
            Vector2 centering = vxGUITheme.Fonts.Font.MeasureString(letter);
            // The shadow is drawn first, 2 pixels down and right in half-transparent black, so the
            // coloured letter drawn next appears on top of it.
            SpriteBatch.DrawString(vxGUITheme.Fonts.Font, letter, this.Position + Vector2.One * 2, Color.Black * 0.5f, this.Rotation, centering/2, 1, SpriteEffects.None, 0f);
            SpriteBatch.DrawString(vxGUITheme.Fonts.Font, letter, this.Position, letterColour, this.Rotation, centering/2, 1, SpriteEffects.None, 0f);
            // The border is faded by Alpha and by (1 - DiaAlpha), so it disappears as the diagram
            // view fades in.
            vxGraphics.SpriteBatch.Draw(this.MainSpriteSheet, this.Position, colourBorderSource, letterColour * this.Alpha * (1 - this.DiaAlpha), this.Rotation, this.TextureSpriteOrigin, this.Scale, this.SpriteEffect, this.LayerDepth);
        }
        public override void DrawDiagramVersion()
        {
            base.DrawDiagramVersion();
            // The centring is worked out from the size of the local string "A", but the text drawn
            // below is the field this.letter, in white.
            string letter = "A";
            Vector2 centering = vxGUITheme.Fonts.Font.MeasureString(letter);
            SpriteBatch.DrawString(vxGUITheme.Fonts.Font, this.letter, this.Position + Vector2.One * 2, Color.Black * 0.5f, this.Rotation, centering / 2, 1, SpriteEffects.None, 0f);
            SpriteBatch.DrawString(vxGUITheme.Fonts.Font, this.letter, this.Position, Color.White, this.Rotation, centering / 2, 1, SpriteEffects.None, 0f);
        }
    }

    
}
