/*
 * Runs a leaf blower item on the same pattern as the fan: a static collider, a wind controller
 * that is registered once but disabled, a looping hum and an animation, all switched together by
 * TurnOn and TurnOff. Compared with the fan it has a wider 72 by 64 collider, much stronger and
 * longer-reaching wind, a faster animation and a quieter hum. Update keeps the wind origin on the
 * collider, and stopping the simulation turns the blower off and zeroes restitution until the next
 * start.
 */
using ChaoticWorkshop.SDK;
using ChaoticWorkshop.SDK.Entities;
using FarseerPhysics;
using FarseerPhysics.Controllers;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Factories;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using VerticesEngine;
using VerticesEngine.Audio;
using VerticesEngine.Graphics.Animation;

namespace ChaoticWorkshop.BaseGame
{
    /// <summary>
    /// The blower.
    /// </summary>
    [vxRegisterAsSandboxEntity("Leaf Blower", ContentPackType.BaseGame, ItemTypeGroup.Electrical, 0, 256, 96, 96, EntityType.Item)]
    public class Blower_Leaf : ChaoticBaseElectricalItem
    {
        /// <summary>
        /// Only ever toggled through Enabled after the constructor adds it to the physics world.
        /// </summary>
        SimpleWindForce WindForce;
        public vxAnimationSprite2D BlowerAnimation;
        SoundEffectInstance soundInstance;
        #region Constructor

        public Blower_Leaf(ChaoticBaseLevelScene level, Vector2 position)
            : base(level, position)
        {

            PhysicCollider = BodyFactory.CreateRectangle(PhysicsSimulation, ConvertUnits.ToSimUnits(72), ConvertUnits.ToSimUnits(64), 1, ConvertUnits.ToSimUnits(Position));

            //Jank solution for adding the entity a force controller;
            WindForce = new SimpleWindForce();
            WindForce.Direction = new Vector2(1,0);
            WindForce.Variation = 1;
            // Strength 1000 with linear decay from 200 to 256 pixels gives a full push within 200
            // pixels, about half at 228, and none beyond 256.
            WindForce.Strength = 1000;
            WindForce.Position = ConvertUnits.ToSimUnits(position);
            WindForce.DecayStart = ConvertUnits.ToSimUnits(200);
            WindForce.DecayEnd = ConvertUnits.ToSimUnits(256);
            WindForce.DecayMode = AbstractForceController.DecayModes.Linear;
            WindForce.ForceType = AbstractForceController.ForceTypes.Area;  
            // Disabled until TurnOn so placing the blower in the editor pushes nothing.
            WindForce.Enabled = false;
            PhysicsSimulation.AddController(WindForce);

            PhysicCollider.BodyType = BodyType.Static;
            PhysicCollider.Restitution = 0.25f;
            PhysicCollider.FixedRotation = true;

            BlowerAnimation = new vxAnimationSprite2D(new Rectangle(1308, 0, 92, 448), 7, 7, 1, new Vector2(0, 0), 0.03755f, true, true);
             soundInstance = vxAudioManager.CreateInstance(BaseGameSoundEffects.BlowerHum);
            soundInstance.IsLooped = true;

            IsElectricItem = true;
        }
        #endregion

        protected override void OnSimulationStart()
        {
            PhysicCollider.Restitution = 0.25f;
            base.OnSimulationStart();
        }

        protected override void OnSimulationStop()
        {
            // Zero restitution while stopped, 0.25 again in OnSimulationStart; TurnOff runs after
            // the base stop so nothing keeps blowing once the simulation ends.
            PhysicCollider.Restitution = 0;
            base.OnSimulationStop();
            TurnOff();
        }

        public override void TurnOn()
        {
            base.TurnOn();

            PlayAnimation(BlowerAnimation);
            WindForce.Enabled = true;
            // A failure while setting volume or playing the hum is swallowed, so the wind still
            // blows without sound.
            try
            {
                // Dividing by 3 keeps the hum quiet, so a 0.9 effect volume at full transition
                // alpha plays at 0.3.
                soundInstance.Volume = (vxAudioManager.SoundEffectVolume * CurrentLevel.TransitionAlpha) / 3;
                soundInstance.Play();
            }
            catch
            {
                //Abort
            }

        }

        public override void TurnOff()
        {
            base.TurnOff();
            StopAnimation();
            WindForce.Enabled = false;
            soundInstance.Stop();
        }

        public override void OnDirectionFlip()
        {
            base.OnDirectionFlip();

            // Resets to +X before checking, so only ItemDirection.East blows toward -X no matter
            // how often the item is flipped.
            WindForce.Direction = new Vector2(1, 0);
            if (ItemDirection == ItemDirection.East)
            {
                WindForce.Direction = new Vector2(-1, 0);
            }
        }

        public override void Update()
        {
            // Following the collider keeps the 200 to 256 pixel decay band centred on the blower.
            WindForce.Position = PhysicCollider.Position;
            base.Update();
        }
    }
}
