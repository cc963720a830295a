/*
 * Defines a remote-controlled car: a vehicle whose wheels are all RC wheels and which owns a
 * separate remote entity. Saves store the remote's position and rotation with the car, as JSON in
 * UserDefinedData01. The car's collider is a dynamic body only while the simulation runs.
 */
using ChaoticWorkshop.SDK.Serialization;
using Microsoft.Xna.Framework;
using Newtonsoft.Json;
using VerticesEngine;
using VerticesEngine.Utilities;
using ChaoticWorkshop.SDK;
using ChaoticWorkshop.SDK.Entities;
using FarseerPhysics.Dynamics;

namespace ChaoticWorkshop.BaseGame
{
    [vxRegisterAsSandboxEntity("RC Car", ContentPackType.BaseGame, ItemTypeGroup.Miscelanous, 1090, 209, 94, 52)]
    [vxSandboxEntityMeta("", 1184, 209, 94, 52)]
    public class Vehicle_RC : VehicleBaseEntity
    {
        /// <summary>
        /// Created in the constructor and owned by the car, which disposes it.
        /// </summary>
        Vehicle_RC_Remote remote;
        public override Vector2 WheelOffset
        {
            get
            {
                return new Vector2(0.85f, 0.65f);
            }
        }

        /// <summary>
        /// The WheelPosition argument is not read, so every wheel is an RC wheel.
        /// </summary>
        protected override VehicleBaseWheel OnWheelCreation(ChaoticBaseLevelScene level,Vector2 position, WheelPosition wheel)
        {
            return new Vehicle_RC_Wheel(level,position, this);
        }

        public Vehicle_RC(ChaoticBaseLevelScene level, Vector2 position) : base(level, position)
        {
            remote = new Vehicle_RC_Remote(level, this);
        }

        public override void PreSave()
        {
            // The remote's state is written before base.PreSave runs.
            UserDefinedData01 = JsonConvert.SerializeObject(new EntityInfo(remote));

            base.PreSave();
        }

        public override void InitisaiseItem(ItemStructRev2 itemStruct)
        {
            base.InitisaiseItem(itemStruct);

            var remoteInfo = EntityInfo.ToEntity(itemStruct.UserDefinedData01);

            remote.Position = remoteInfo.Position;
            remote.Rotation = remoteInfo.Rotation;
        }

        public override void Dispose()
        {
            base.Dispose();
            // Skipped when the remote is already being disposed.
            if (!remote.IsDisposing)
                remote.Dispose();
        }


        protected override void OnSimulationStart()
        {
            PhysicCollider.BodyType = BodyType.Dynamic;
            PhysicCollider.FixedRotation = false;
            PhysicCollider.IsSensor = false;

            base.OnSimulationStart();
        }

        protected override void OnSimulationStop()
        {
            // Outside the simulation the body is static, cannot rotate and is a sensor, so it gets
            // no collision response.
            PhysicCollider.BodyType = BodyType.Static;
            PhysicCollider.FixedRotation = true;
            PhysicCollider.IsSensor = true;

            base.OnSimulationStop();
        }
    }
}
