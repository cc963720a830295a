/*
 * Defines a 64 cm wooden plank with a 16 by 64 collider, registered with a 16 by 66 sandbox
 * footprint. At maximum temperature it catches fire, and when broken it becomes an invisible
 * sensor, spawns three platform pieces, plays two impact sounds and wakes the level's items.
 */
using ChaoticWorkshop.SDK;
using ChaoticWorkshop.SDK.Entities;
using ChaoticWorkshop.SDK.Particles;
using FarseerPhysics;
using FarseerPhysics.Factories;
using Microsoft.Xna.Framework;
using VerticesEngine;
using VerticesEngine.Audio;

namespace ChaoticWorkshop.BaseGame
{
	[vxRegisterAsSandboxEntity("64cm Plank", ContentPackType.BaseGame, ItemTypeGroup.Construction, 465, 252, 16, 66, EntityType.Solid)]
	public class Cnstrctn_Plank_Wood64 : BaseGameSandboxItem
	{
		public Cnstrctn_Plank_Wood64(ChaoticBaseLevelScene level, Vector2 position) : base(level, ItemTypes.Cnstrctn_Plank_Wood64, position, true)
		{
			PhysicCollider = BodyFactory.CreateRectangle(PhysicsSimulation, ConvertUnits.ToSimUnits(16), ConvertUnits.ToSimUnits(64), 1, ConvertUnits.ToSimUnits(Position));
            PhysicCollider.Restitution = 0.25f;
            SetMaterialType(SDK.Entities.ItemMaterialType.Wood);
        }

        protected override void OnMaxTemperatureReached()
        {
            // Here the base handler runs first, and only then is the temperature pushed to twice
            // the maximum and the fire animation played.
            base.OnMaxTemperatureReached();
            Temperature = MaxTemperature * 2f;
            PlayAnimation(SDK.ChaoticCore.Animations.FireAnimation);
        }

        protected override void OnItemBroken()
        {
            base.OnItemBroken();
            // The base break handling runs first, then the plank is hidden rather than removed, so
            // the three pieces spawned at its position replace it.
            IsSensor = true;
            DoDraw = false;
            new Cnstrctn_Wdnpltfrm_Pc(CurrentLevel, Position, 1);
            new Cnstrctn_Wdnpltfrm_Pc(CurrentLevel, Position, 2);
            new Cnstrctn_Wdnpltfrm_Pc(CurrentLevel, Position, 3);
            // The boulder hit plays at volume 2 and the bowling ball hit at 0.25, layered into one
            // break sound.
            vxAudioManager.PlaySound(this, BaseGameSoundEffects.BoulderHit1, 2, 0, true);
            vxAudioManager.PlaySound(this, BaseGameSoundEffects.BowlingBallHit1, 0.25f, 0, true);
            WakeUpAllItems();
        }
    }
}
