using ChaoticWorkshop.SDK;
using ChaoticWorkshop.SDK.Entities;
using FarseerPhysics;
using FarseerPhysics.Collision.Shapes;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Factories;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Newtonsoft.Json;
#if ANDROID
using Plugin.CurrentActivity;
#endif
using VerticesEngine;
using VerticesEngine.Graphics;

namespace ChaoticWorkshop.BaseGame
{
    public class Vehicle_RC_Wheel : VehicleBaseWheel
    {
        /// <summary>
        /// Radius 12 becomes a 0.375 sim-unit circle in the base constructor.
        /// </summary>
        public Vehicle_RC_Wheel(ChaoticBaseLevelScene level, Vector2 position, VehicleBaseEntity vehicle) : base(level, position, vehicle, 12)
        {
        }
    }
}
