/*
 * Defines a 128 cm wooden plank with a 16 by 128 rectangle collider. When it reaches its maximum
 * temperature it keeps burning, and when it breaks it hides itself and scatters three wooden
 * platform pieces with impact sounds.
 */
using ChaoticWorkshop.SDK;
using ChaoticWorkshop.SDK.Particles;
using FarseerPhysics;
using FarseerPhysics.Factories;
using Microsoft.Xna.Framework;
using VerticesEngine;
using VerticesEngine.Audio;
using ChaoticWorkshop.SDK.Entities;

namespace ChaoticWorkshop.BaseGame
{
	[vxRegisterAsSandboxEntity("128cm Plank", ContentPackType.BaseGame, ItemTypeGroup.Construction, 254, 192, 16, 128, EntityType.Solid)]
	public class Cnstrctn_Plank_Wood128 : BaseGameSandboxItem
	{
		public Cnstrctn_Plank_Wood128(ChaoticBaseLevelScene level, Vector2 position) : base(level, ItemTypes.Cnstrctn_Plank_Wood128, position, true)
		{
			PhysicCollider = BodyFactory.CreateRectangle(PhysicsSimulation, ConvertUnits.ToSimUnits(16), ConvertUnits.ToSimUnits(128), 1, ConvertUnits.ToSimUnits(Position));
			PhysicCollider.Restitution = 0.25f;
			SetMaterialType(SDK.Entities.ItemMaterialType.Wood);
		}

		protected override void OnMaxTemperatureReached()
		{
			// Doubling the temperature past the maximum keeps the plank burning, and the fire
			// animation starts before the base handler runs.
			Temperature = MaxTemperature * 2f;
			PlayAnimation(SDK.ChaoticCore.Animations.FireAnimation);
			base.OnMaxTemperatureReached();
		}

		protected override void OnItemBroken()
		{
			base.OnItemBroken();
			// The broken plank stays in the scene but stops colliding and drawing, while pieces 1
			// to 3 spawn at its position to take its place.
			IsSensor = true;
			DoDraw = false;
			new Cnstrctn_Wdnpltfrm_Pc(CurrentLevel, Position, 1);
			new Cnstrctn_Wdnpltfrm_Pc(CurrentLevel, Position, 2);
			new Cnstrctn_Wdnpltfrm_Pc(CurrentLevel, Position, 3);
			vxAudioManager.PlaySound(this, BaseGameSoundEffects.BoulderHit1, 1, 0, true);
			vxAudioManager.PlaySound(this, BaseGameSoundEffects.BowlingBallHit1, 0.25f, 0, true);
			WakeUpAllItems();
		}		
	}
}
