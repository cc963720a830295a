/*
 * Defines a grenade that explodes after a set number of updates while the simulation is running.
 * The count goes back to zero at each simulation start. The time limit is shown in the inspector,
 * and the constructor sets it to 300, which replaces the field's starting value of 500.
 */
using ChaoticWorkshop.SDK;
using ChaoticWorkshop.SDK.Entities;
using Microsoft.Xna.Framework;
using VerticesEngine;
using VerticesEngine.Input;
using FarseerPhysics.Factories;
using Microsoft.Xna.Framework.Graphics;
using VerticesEngine.Graphics;
using FarseerPhysics;

namespace ChaoticWorkshop.BaseGame
{
    //Eletronics & Explosives
    [vxRegisterAsSandboxEntity("Grenade", ContentPackType.BaseGame, ItemTypeGroup.Explosives, 1053, 0, 32, 32)]
    public class Exp_Grenade : ChaoticBaseExplosiveItem
    {
        int count;

       
        [vxShowInInspector(vxInspectorCategory.None)]
        public float Timer { get { return _timer; } set { _timer = value; }}
        private float _timer = 500;

        public Exp_Grenade(ChaoticBaseLevelScene level, Vector2 position)
            : base(level, position, true)
        {
            // Physics stuff
            PhysicCollider = BodyFactory.CreateCircle(PhysicsSimulation, 0.375f, 1f, ConvertUnits.ToSimUnits(Position));
            PhysicCollider.Restitution = 0.25f;

            ExplosiveRadius = 150;
           
            IsExplosive = true;
            _timer = 300;
        }

        protected override void OnSimulationStart()
        {
            base.OnSimulationStart();
            // Resetting the count means a restarted simulation waits the full time again.
            count = 0;
        }


        public override void Update()
        {
            if (CurrentLevel.SimulationStatus == SimulationStatus.Running)
            {


                count++;
                // With a timer of 300, the grenade explodes on the 301st running update.
                if (count > _timer)
                {
                    Explode(this);
                }
            }
            // Shadows are drawn only once the grenade is broken.
            DoShadows = ItemPhysicalState == ItemPhysicalState.Broken;
            base.Update();
        }
    }
}
