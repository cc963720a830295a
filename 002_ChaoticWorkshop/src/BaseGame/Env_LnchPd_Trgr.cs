/*
 * A launch pad built from a 64x32 body and a separate circular sensor, the detector, which sits 64
 * pixels off one face. While the simulation runs, a detector contact with a non-static body queues
 * that body and plays the pad animation and sounds. The next Update applies one force to each
 * queued body along the pad's rotated direction, then empties the queue. Update also moves the
 * detector back beside the pad. Stopping the simulation drops any queued bodies and stops the
 * animation.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Factories;
using FarseerPhysics.Common;
using FarseerPhysics;
using VerticesEngine;
using ChaoticWorkshop.SDK.Entities;
using VerticesEngine.Graphics;
using ChaoticWorkshop.SDK.Audio;
using ChaoticWorkshop.SDK;
using ChaoticWorkshop.SDK.UI;
using Microsoft.Xna.Framework.Audio;
using VerticesEngine.Audio;
using VerticesEngine.Graphics.Animation;
using ChaoticWorkshop.BaseGame;

namespace ChaoticWorkshop.BaseGame
{
	[vxRegisterAsSandboxEntity("Launch Pad Trigger",ContentPackType.BaseGame,
	  ItemTypeGroup.Mechanisms,613,144,64,36,
	  EntityType.Object)]
	public class Env_LnchPd_Trgr : BaseGameSandboxItem
	{
		vxAnimationSprite2D mainAnimation;

		/// <summary>
		/// The detector.
		/// </summary>
		Env_LnchPd_Detector Detector;

		/// <summary>
		/// The entities.
		/// </summary>
		List<vxEntity2D> entities = new List<vxEntity2D>();

		/// <param name="level">Level.</param>
		/// <param name="position">Position.</param>
		public Env_LnchPd_Trgr(ChaoticBaseLevelScene level, Vector2 position)
			: base(level,ItemTypes.Env_LnchPd_Trgr,position, false)
		{
			// Create the physics body.
			PhysicCollider = BodyFactory.CreateRectangle(PhysicsSimulation,
				ConvertUnits.ToSimUnits(64),
				ConvertUnits.ToSimUnits(32),
				1.0f,
				ConvertUnits.ToSimUnits(Position));

			PhysicCollider.Restitution = 0.0f;
	
			// The detector starts at the pad's own position. Update moves it to its offset on each
			// frame.
			Detector = new Env_LnchPd_Detector(CurrentLevel,Position);

			// Built once here. PlayAnimation replays it on each queued contact.
			mainAnimation = new vxAnimationSprite2D(new Rectangle(686,1060,320,96),5,1,5,Vector2.Zero,0.051f,false,true);

			// Hits are read from the detector's sensor, not from the pad's own body.
			Detector.PhysicCollider.OnCollision += CharacterOnCollision;
			Detector.PhysicCollider.OnSeparation += HandleOnSeparation;
		}

		/// <summary>
		/// Only non-static bodies are queued, and only while the simulation runs. The
		/// UserData cast assumes the body belongs to a sandbox entity.
		/// </summary>
		private bool CharacterOnCollision(Fixture fixtureA, Fixture fixtureB, FarseerPhysics.Dynamics.Contacts.Contact contact)
		{
			if (IsFixtureValid(fixtureB))
			{
				if (CurrentLevel.SimulationStatus == SimulationStatus.Running)
				{
					if (fixtureB.Body.BodyType != BodyType.Static)
					{
						// A body reported twice before the next Update is queued twice and
						// receives two pushes.
						entities.Add((ChaoticBaseSandboxEntity)fixtureB.Body.UserData);
	
						PlayAnimation(mainAnimation);
						PlaySound(false);
					}
				}
			}
			return true;
		}

		public override void PlaySound(bool PlayStartSound)
		{
			// Plays the toast pop first, then one of the three spring sounds.
			base.PlaySound(PlayStartSound);
			
			// Play toast sound.
			vxAudioManager.PlaySound(this, BaseGameSoundEffects.ToastPop, 1.0f);

			// Cycle through the spring sounds.
			BounceCount++;
			
			// Counts 1, 2 and 3 pick Boing1, Boing2 and Boing3, and count 4 wraps back to Boing1.
			switch (BounceCount % 3)
			{
				case 1:
					vxAudioManager.PlaySound(this, BaseGameSoundEffects.SpringBoing1, 1.0f);
					break;
				case 2:
					vxAudioManager.PlaySound(this, BaseGameSoundEffects.SpringBoing2, 1.0f);
					break;
				default:
					vxAudioManager.PlaySound(this, BaseGameSoundEffects.SpringBoing3, 1.0f);
					break;
			}
			
		}

		private void HandleOnSeparation(Fixture fixtureA, Fixture fixtureB)
		{
		}

		public override void Update()
		{
			// Call base
			base.Update();

			// Launch the entities.
			for (int i = 0; i < entities.Count; i++)
			{
				if (entities[i] != null)
				entities[i].PhysicCollider.ApplyForce((GetRotatedVector(Rotation + (float)Math.PI/2) 
					* -20000f));
			}

			if (entities.Count > 0)
			{
				// Clearing after the loop means each queued contact gives exactly one push.
				entities.Clear();
			}

			// Keeps the detector 64 pixels along the same rotated vector, so it follows the pad
			// when the pad moves or turns.
			Detector.PhysicCollider.Position = PhysicCollider.Position +
				GetRotatedVector(Rotation+(float)Math.PI/2) * 
				ConvertUnits.ToSimUnits(-64);
		}

		protected override void OnSimulationStop()
		{
			// Emptying the queue first means no push left over from this run is applied in the
			// next run.
			entities.Clear();
			base.OnSimulationStop();
			StopAnimation();
		}

	}
}
