/*
 * An expanding pink pulse. As soon as it is built, it creates a circular sensor body and reports
 * itself to the level. Chase entities listen to the level's EMP event. On its first update it
 * plays two sounds. Each update it grows its scale toward 80 and lowers its requested alpha, and
 * it marks itself for disposal once the alpha is below zero.
 */
using System;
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
    /// <summary>
    /// Carries the EMP that raised the event. The field is private, so handlers cannot read it.
    /// </summary>
    public class EMPBlaseEventArgs : EventArgs
    {
        EMP emp;
        public EMPBlaseEventArgs(EMP emp)
        {
            this.emp = emp;
        }
    }

    public class EMP : BaseEntity
    {
        public EMP(Vector2 Position) : base(EntitiesKeys.Ping, Position)
        {
            Scale = 0;
            // The radius-3 sensor body has UserData pointing at this entity. Chase entities check
            // for that and skip EMP contacts.
            PhysicCollider = BodyFactory.CreateCircle(Scene.PhysicsSimulation, 3, 1, ConvertUnits.ToSimUnits(Position));
            PhysicCollider.BodyType = BodyType.Dynamic;
            PhysicCollider.IsSensor = true;
            PhysicCollider.UserData = this;
 
            Level.OnEMPBlase(this);
        }

        public override void OnFirstUpdate()
        {
            base.OnFirstUpdate();
          
            vxAudioManager.PlaySound(this, SoundEffectKey.ShipShields, 1, 0, true);
            // The second sound's pitch is -0.25 plus a small random offset, so repeated EMPs do
            // not sound identical.
            vxAudioManager.PlaySound(this, SoundEffectKey.Hyperdrive, 1, -0.25f + (float)vxRandom.GetRandomValue() * 0.1f, true);
        }

        int i;
        public override void Update()
        {
            base.Update();

            // Requested alpha drops by 0.0075 per update, and disposal waits until the actual
            // Alpha has fallen below zero.
            Alpha_Req -= 0.0075f;

            if (Alpha < 0)
            {
                MarkForDisposal();
            }

            DisplayColor = Color.DeepPink * 0.26f;
            Scale = vxMathHelper.Smooth(Scale, 80, 5);
            

        }

    }
}
