/*
 * Defines a 96 cm wooden plank with a 16 by 96 collider. It reacts to overheating and breaking
 * through event handlers that the constructor subscribes to MaxTemperatureReached and ItemBroken,
 * not through overrides. The handlers run whenever the base raises those events.
 */
using ChaoticWorkshop.SDK;
using ChaoticWorkshop.SDK.Particles;
using System;
using FarseerPhysics;
using FarseerPhysics.Factories;
using Microsoft.Xna.Framework;
using VerticesEngine;
using VerticesEngine.Audio;
using ChaoticWorkshop.SDK.Entities;

namespace ChaoticWorkshop.BaseGame
{
	[vxRegisterAsSandboxEntity("96cm Plank", ContentPackType.BaseGame, ItemTypeGroup.Construction, 271, 224, 16, 96, EntityType.Solid)]
	public class Cnstrctn_Plank_Wood96 : BaseGameSandboxItem
	{
		public Cnstrctn_Plank_Wood96(ChaoticBaseLevelScene level, Vector2 position) : base(level, ItemTypes.Cnstrctn_Plank_Wood96, position, true)
		{
			PhysicCollider = BodyFactory.CreateRectangle(PhysicsSimulation, ConvertUnits.ToSimUnits(16), ConvertUnits.ToSimUnits(96), 1, ConvertUnits.ToSimUnits(Position));						
			PhysicCollider.Restitution = 0.25f;
			MaxTemperatureReached += Crate_Wooden_MaxTemperatureReached;
			ItemBroken += Crate_Wooden_ItemBroken;
			SetMaterialType(SDK.Entities.ItemMaterialType.Wood);
		}

		private void Crate_Wooden_MaxTemperatureReached(object sender, EventArgs e)
		{
			// Setting twice the maximum temperature keeps the plank alight while the fire
			// animation plays.
			Temperature = MaxTemperature * 2f;
			PlayAnimation(SDK.ChaoticCore.Animations.FireAnimation);
		}

		private void Crate_Wooden_ItemBroken(object sender, EventArgs e)
		{
			// Break sequence: the plank stops colliding and drawing, and platform pieces 1 to 3
			// spawn at its position. Impact sounds play at volumes 2 and 0.25, and then the
			// level's items are woken.
			IsSensor = true;
			DoDraw = false;
			new Cnstrctn_Wdnpltfrm_Pc(CurrentLevel, Position, 1);
			new Cnstrctn_Wdnpltfrm_Pc(CurrentLevel, Position, 2);
			new Cnstrctn_Wdnpltfrm_Pc(CurrentLevel, Position, 3);
			vxAudioManager.PlaySound(this, BaseGameSoundEffects.BoulderHit1, 2, 0, true);
			vxAudioManager.PlaySound(this, BaseGameSoundEffects.BowlingBallHit1, 0.25f, 0, true);
			WakeUpAllItems();
		}


	}
}
