/*
 * Registers a motorised wheel item whose Width reports 128 and whose wheels are all cart wheels.
 * The constructor sets the base entity's _spring1 motor to speed 10 with up to 200 torque and
 * enables it, so the wheel is driven as soon as the entity is created.
 */
using ChaoticWorkshop.SDK;
using ChaoticWorkshop.SDK.Entities;
using Microsoft.Xna.Framework;
using VerticesEngine;

namespace ChaoticWorkshop.BaseGame
{
    [vxSandboxEntityMeta("", 560, 964, 128, 60)]
    [vxRegisterAsSandboxEntity("Motorised Wheel", ContentPackType.BaseGame, ItemTypeGroup.Miscelanous, 483, 144, 128, 36, EntityType.Item)]
    public class Vehicle_Wheel : VehicleBaseEntity
    {

        public override int Width
        {
            get
            {
                return 128;
            }
        }

        //constructor


        public Vehicle_Wheel(ChaoticBaseLevelScene level, Vector2 position)
            : base(level, position)
        {
            _spring1.MotorSpeed = 10.0f;
            _spring1.MaxMotorTorque = 200;
            _spring1.MotorEnabled = true;
        }

        public override Vector2 WheelOffset { get { return new Vector2(1.5f, 1); } }

        /// <summary>
        /// Ignores the wheel argument, so every wheel position gets a Vehicle_Cart_Wheel bound to
        /// this vehicle.
        /// </summary>
        protected override VehicleBaseWheel OnWheelCreation(ChaoticBaseLevelScene level, Vector2 position, WheelPosition wheel)
        {
            return new Vehicle_Cart_Wheel(level, position, this);
        }

    }
}
