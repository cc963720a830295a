/*
 * A physics-driven piece of debris whose look and initial motion are picked by index. The
 * constructor builds a 64 by 20 dynamic body, and the switch then chooses the sprite region and
 * the starting push. The particle is marked for disposal as soon as its simulation stops.
 */
using FarseerPhysics;
using FarseerPhysics.Collision.Shapes;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Factories;
using Microsoft.Xna.Framework;
using VerticesEngine;
using VerticesEngine.Diagnostics;
using VerticesEngine.Graphics;
using VerticesEngine.Input;
using VerticesEngine.Particles;
using VerticesEngine.UI.Controls;
using VerticesEngine.UI.Dialogs;
using VerticesEngine.ContentManagement;
using ChaoticWorkshop.SDK;


namespace ChaoticWorkshop.SDK.Particles
{
    public class Cnstrctn_Wdnpltfrm_Pc : ChaoticParticleBaseClass
    {
        /// <summary>
        /// The base gets an empty source rectangle because the switch below always assigns
        /// SpriteSourceRectangle.
        /// </summary>
        public Cnstrctn_Wdnpltfrm_Pc(vxGameplayScene2D level, Vector2 position, int index) : base(level, new Rectangle(0, 0, 0, 0), 0, true)
        {
            // A 64 by 20 body with density 1, placed at position converted to simulation units.
            PhysicCollider = BodyFactory.CreateRectangle(PhysicsSimulation, ConvertUnits.ToSimUnits(64), ConvertUnits.ToSimUnits(20), 1, ConvertUnits.ToSimUnits(position));
            PhysicCollider.BodyType = BodyType.Dynamic;
            PhysicCollider.Restitution = 0.25f;
            PhysicCollider.FixedRotation = false;
            IsSensor = true;
            
            // Only 1 and 2 have their own cases, so 0, 3, negative or any other index all take the
            // default region and push.
            switch (index)
            {
                case 1:
                    SpriteSourceRectangle = new Rectangle(384, 218, 13, 32);
                    // Farseer adds these forces and torques to the body, and it moves under them
                    // on the next world step.
                    PhysicCollider.ApplyForce(new Vector2(0,-500));
                    PhysicCollider.ApplyTorque(-100);
                    break;
                case 2:
                    SpriteSourceRectangle = new Rectangle(342, 219, 39, 18);
                    PhysicCollider.ApplyTorque(-50);
                    break;
                default:
                    SpriteSourceRectangle = new Rectangle(398, 218, 18, 26);
                    PhysicCollider.ApplyForce(new Vector2(0,-250));
                    PhysicCollider.ApplyTorque(100);
                    break;
            }

        }

        public override void StopSimulation()
        {
            // Disposal is requested before the base stop runs, so a stopped piece is never kept
            // for reuse.
            MarkForDisposal();

            base.StopSimulation();
        }
    }
}
