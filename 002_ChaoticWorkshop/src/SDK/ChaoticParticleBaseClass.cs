/*
 * Base for pooled or standalone 2D particles in a chaotic level scene. Each instance adds itself
 * to the current level's AddedParticles when built and removes itself on Dispose. Particles built
 * outside the pool are also added to the scene's entity list, and StopSimulation disposes them.
 * Pooled particles are only marked not alive.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using VerticesEngine;
using VerticesEngine.Graphics;
using VerticesEngine.Particles;
using VerticesEngine.UI.Controls;
using ChaoticWorkshop.SDK.Audio;
using System;
using FarseerPhysics;
using FarseerPhysics.Dynamics;
using System.Collections.Generic;
using System.Linq;

namespace ChaoticWorkshop.SDK
{
    public class ChaoticParticleBaseClass : vxParticle2D
    {
        bool _isSensor = false;


        protected override bool HasId()
        {
            return false;
        }

        /// <summary>
        /// Casts the engine's current scene, not the level passed to the constructor, and throws if
        /// that scene is not a ChaoticBaseLevelScene.
        /// </summary>
        public ChaoticBaseLevelScene CurrentLevel { get { return (ChaoticBaseLevelScene)vxEngine.Instance.CurrentScene; } }
        public bool IsSensor
        {
            get
            {
                return _isSensor;
            }
            set
            {
                _isSensor = value;
                // With no collider yet, only the stored flag changes.
                if (PhysicCollider != null)
                    PhysicCollider.IsSensor = value;

            }
        }
        bool IsInPool = true;
        public ChaoticParticleBaseClass(vxGameplayScene2D level, Rectangle source, int index, bool isInPool = true) : base(level, source, index)
        {
            CurrentLevel.AddedParticles.Add(this);
            IsInPool = isInPool;
            if (!isInPool)
                Scene.Entities.Add(this);
        }
        public virtual void StartSimulation()
        {

        }
        public virtual void StopSimulation()
        {
            IsAlive = false;
            if (!IsInPool)
                MarkForDisposal();
        }
        public override void Dispose()
        {
            CurrentLevel.AddedParticles.Remove(this);
            if (Scene.Entities.Contains(this))
                Scene.Entities.Remove(this);
            base.Dispose();
        }
    }
}
