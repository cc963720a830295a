/*
 * Sets up a static fan item whose Farseer SimpleWindForce pushes nearby bodies sideways, but only
 * while the item is switched on. The constructor builds the collider, a disabled wind controller
 * registered with the physics world, a looping hum and a blow animation. TurnOn and TurnOff switch
 * all three together. Update moves the wind origin onto the collider every frame, and
 * OnDirectionFlip picks the push direction. OnSimulationStop switches the fan off and drops
 * restitution until OnSimulationStart restores it.
 */
using ChaoticWorkshop.SDK;
using ChaoticWorkshop.SDK.Entities;
using ChaoticWorkshop.SDK.Particles;
using Microsoft.Xna.Framework;
using VerticesEngine;
using FarseerPhysics;
using VerticesEngine.Particles;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Factories;
using VerticesEngine.Graphics.Animation;
using Microsoft.Xna.Framework.Audio;
using VerticesEngine.Audio;
using FarseerPhysics.Controllers;

namespace ChaoticWorkshop.BaseGame
{
    [vxRegisterAsSandboxEntity("Fan", ContentPackType.BaseGame, ItemTypeGroup.Electrical, 160, 192, 64, 64, EntityType.Item)]
    public class Blower_Fan : ChaoticBaseElectricalItem
    {
        /// <summary>
        /// Added to the world once in the constructor and then only toggled through Enabled, so
        /// switching the fan never adds or removes controllers.
        /// </summary>
        SimpleWindForce WindForce;
        public vxAnimationSprite2D BlowerAnimation;
        SoundEffectInstance soundInstance;

        #region Constructor

        public Blower_Fan(ChaoticBaseLevelScene level, Vector2 position)
            : base(level, position)
        {
            PhysicCollider = BodyFactory.CreateRectangle(PhysicsSimulation, ConvertUnits.ToSimUnits(48), ConvertUnits.ToSimUnits(64), 1, ConvertUnits.ToSimUnits(Position));
            

            //Jank solution for adding the entity a force controller;

            WindForce = new SimpleWindForce();
            WindForce.Direction = new Vector2(1, 0);
            WindForce.Variation = 1f;
            WindForce.Strength = 25;
            WindForce.Position = ConvertUnits.ToSimUnits(position);
            // With linear decay the push is full up to 64 pixels from the fan and falls to nothing
            // at 128, so a body 96 pixels away gets about half of Strength.
            WindForce.DecayStart = ConvertUnits.ToSimUnits(64);
            WindForce.DecayEnd = ConvertUnits.ToSimUnits(128);
            WindForce.DecayMode = AbstractForceController.DecayModes.Linear;
            WindForce.ForceType = AbstractForceController.ForceTypes.Area;  
            // Starts disabled so the fan blows nothing until TurnOn.
            WindForce.Enabled = false;
            PhysicsSimulation.AddController(WindForce);

            PhysicCollider.BodyType = BodyType.Static;
            PhysicCollider.Restitution = 0.25f;
            PhysicCollider.FixedRotation = true;


            soundInstance = vxAudioManager.CreateInstance(BaseGameSoundEffects.FanHum);
            soundInstance.IsLooped = true;


            BlowerAnimation = new vxAnimationSprite2D(new Rectangle(1308, 0, 92, 448), 7, 7, 1, new Vector2(0, 0), 0.0751f, true, true);

            IsElectricItem = true;
        }
        #endregion

        protected override void OnSimulationStart()
        {
            PhysicCollider.Restitution = 0.25f;
            base.OnSimulationStart();
        }


        public override void TurnOn()
        {
            base.TurnOn();

            PlayAnimation(BlowerAnimation);
            WindForce.Enabled = true;
            // Any failure while setting the volume or starting the hum is swallowed, so the wind
            // and animation stay on even without sound.
            try
            {
                // Volume is the global effect volume scaled by the level's TransitionAlpha; for
                // example 0.8 at an alpha of 0.5 gives 0.4.
                soundInstance.Volume = (vxAudioManager.SoundEffectVolume * CurrentLevel.TransitionAlpha) / 1;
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

            // Resetting to +X first means repeated flips never compound; only ItemDirection.East
            // reverses the push to -X.
            WindForce.Direction = new Vector2(1, 0);
            if (ItemDirection == ItemDirection.East)
            {
                WindForce.Direction = new Vector2(-1, 0);
            }
        }

        protected override void OnSimulationStop()
        {
            // Restitution stays zero while stopped and is set back to 0.25 in OnSimulationStart;
            // TurnOff runs after the base stop so wind, hum and animation end with the simulation.
            PhysicCollider.Restitution = 0;
            base.OnSimulationStop();
            TurnOff();
        }

        public override void Update()
        {
            // Keeps the wind origin on the collider, so the decay distances are measured from
            // wherever the fan currently sits.
            WindForce.Position = PhysicCollider.Position;
            base.Update();
        }
    }
}
