/*
 * Supplies the cart wheel used by the motorised wheel; it passes its arguments and 24 to the base
 * wheel.
 */
using ChaoticWorkshop.SDK;
using Microsoft.Xna.Framework;
using VerticesEngine;

namespace ChaoticWorkshop.BaseGame
{
    public class Vehicle_Cart_Wheel : VehicleBaseWheel
    {
        public Vehicle_Cart_Wheel(ChaoticBaseLevelScene level, Vector2 position, VehicleBaseEntity vehicle)
            : base(level, position, vehicle, 24)
        {
        }
    }
}
