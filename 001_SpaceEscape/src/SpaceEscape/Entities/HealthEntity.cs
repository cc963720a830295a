/*
 * A short pink flash with a static circular sensor. On its first update it plays a coin sound with
 * a slightly random pitch. It then eases its scale toward 15 and fades 0.025 per update, and
 * disposes itself once its alpha is below zero.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using VerticesEngine;
using VerticesEngine.Audio;
using VerticesEngine.Graphics;
using VerticesEngine.Input;
using VerticesEngine.Utilities;
using FarseerPhysics;
using FarseerPhysics.Factories;
using FarseerPhysics.Dynamics;

namespace SpaceEscape.Entities
{
    public class HealthEntity : BaseEntity
    {
        public HealthEntity(Vector2 Position) : base(EntitiesKeys.HealthPickup, Position)
        {
            Scale = 0;
            PhysicCollider = BodyFactory.CreateCircle(Scene.PhysicsSimulation, 3, 1, ConvertUnits.ToSimUnits(Position));
            // A static body does not move under the simulation. It is a sensor, so it only reports
            // overlaps.
            PhysicCollider.BodyType = BodyType.Static;
            PhysicCollider.IsSensor = true;
            PhysicCollider.UserData = this;
        }

        public override void OnFirstUpdate()
        {
            base.OnFirstUpdate();

            vxAudioManager.PlaySound(this, SoundEffectKey.Coin, 1, 0.25f + (float)vxRandom.GetRandomValue() * 0.05f, true);
        }

        int i;
        public override void Update()
        {
            base.Update();

            Alpha_Req -= 0.025f;

            if (Alpha < 0)
            {
                MarkForDisposal();
            }

            DisplayColor = Color.DeepPink * 0.26f;
            // Scale starts at 0 in the constructor and eases up toward 15 at rate 3, while the
            // alpha falls.
            Scale = vxMathHelper.Smooth(Scale, 15, 3);



        }

    }
}
