/*
 * Implements a powered spear gun that fires a spear two running updates after it is switched on;
 * the spear sticks to what it hits and is tied back to the gun. The gun owns the spear: it updates
 * the spear from its own Update, disposes it on simulation stop, and draws it in PreDraw with the
 * camera saved by the last Draw call. The spear is pushed forward for its first 30 updates. It
 * then welds to a sandbox item or freezes on a body that maps to no item.
 */
using ChaoticWorkshop.SDK;
using ChaoticWorkshop.SDK.Entities;
using FarseerPhysics.Dynamics.Joints;
using Microsoft.Xna.Framework;
using VerticesEngine;
using VerticesEngine.Graphics;
using VerticesEngine.UI;
using FarseerPhysics;
using VerticesEngine.Input;
using FarseerPhysics.Factories;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using VerticesEngine.Audio;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Dynamics.Contacts;

namespace ChaoticWorkshop.BaseGame
{
    [vxSandboxEntityMeta("", 1397, 1127, 92, 32)]
    [vxRegisterAsSandboxEntity("Speargun", ContentPackType.BaseGame, ItemTypeGroup.Projectile, textureX: 512, textureY: 768, width: 80, height: 32)]
    public class Prjtl_SpearGun : BaseGameSandboxItem
    {
        public static SoundEffect SndFx1;

        /// <summary>
        /// Counts updates while the simulation runs and the gun is on; reset at simulation start
        /// and stop.
        /// </summary>
        int Count;

        Prjtl_Spear Spear;
        vxCamera camera;

        public Prjtl_SpearGun(ChaoticBaseLevelScene level, Vector2 position) :
            base(level, ItemTypes.Prjtl_SpearGun, position)
        {
            PhysicCollider = FarseerPhysics.Factories.BodyFactory.CreateRectangle(PhysicsSimulation, ConvertUnits.ToSimUnits(72), ConvertUnits.ToSimUnits(16), 1f, ConvertUnits.ToSimUnits(Position));
            PhysicCollider.Restitution = 0;

            HasOnTexture = true;
            Texture = vxAssetCreator2D.TextureFromShape(PhysicCollider.FixtureList[0].Shape, vxAssetCreator2D.MaterialType.Flat, Color.Brown);
            IsElectricItem = true;
        }

        public override void Update()
        {
            base.Update();

            // The spear is updated before the spawn check, so a new spear gets its first update on
            // the gun's next Update.
            if (Spear != null)
                Spear.Update();

            if (SimulationStatus == SimulationStatus.Running)
            {
                if (IsOn)
                {
                    Count++;
                    // Count keeps rising past 2, so only one spear is made per run.
                    if (Count == 2)
                    {
                        // Spawned 10 units above and 5 units left of the gun's position, with the
                        // gun's rotation.
                        Spear = new Prjtl_Spear(this, CurrentLevel, Position - Vector2.UnitY * 10 - Vector2.UnitX * 5);
                        Spear.Rotation = Rotation;
                    }
                }
            }
        }

        protected override void OnSimulationStart()
        {
            Count = 0;

            base.OnSimulationStart();
        }

        protected override void OnSimulationStop()
        {
            Count = 0;
            // Disposing removes the spear's weld joint and rope; clearing the reference lets the
            // next run spawn a fresh spear.
            if (Spear != null)
            {
                Spear.Dispose();
                Spear = null;
            }
            base.OnSimulationStop();
        }

        public override void PreDraw(string renderpass)
        {
            base.PreDraw(renderpass);

            // The spear is drawn only once Draw has stored a camera.
            if (Spear != null && camera != null)
                Spear.Draw(camera, renderpass);
        }

        public override void Draw(vxCamera camera, string renderpass)
        {
            this.camera = camera;
            base.Draw(camera, renderpass);
        }
    }
    public class Prjtl_Spear : ChaoticParticleBaseClass
    {
        /// <summary>
        /// The gun whose body the rope attaches to and whose SpriteEffect and FlipFactor the spear
        /// copies.
        /// </summary>
        Prjtl_SpearGun SpearGun;

        bool IsStuck;
        WeldJoint WeldJoint;
        Joints_Rope _rope;
        int applyforce = 0;

        /// <summary>
        /// Number of updates that the forward push lasts.
        /// </summary>
        int limit = 30;

        public Prjtl_Spear(Prjtl_SpearGun SpearGun, ChaoticBaseLevelScene level, Vector2 position)
            : base(level, new Rectangle(592, 801, 72, 16), 0)
        {
            this.SpearGun = SpearGun;
            UsesSpriteSheet = true;
            PhysicCollider = FarseerPhysics.Factories.BodyFactory.CreateRectangle(PhysicsSimulation, ConvertUnits.ToSimUnits(64), ConvertUnits.ToSimUnits(4), 3f, ConvertUnits.ToSimUnits(position));
            PhysicCollider.BodyType = FarseerPhysics.Dynamics.BodyType.Dynamic;
            PhysicCollider.Restitution = 0;
            // Rotation stays fixed while the spear is pushed, then is released in Update.
            PhysicCollider.FixedRotation = true;
            PhysicCollider.OnCollision += new OnCollisionEventHandler(PhysicsBody_OnCollision);
            PhysicCollider.UserData = this;
            ParticleLayer = VerticesEngine.Particles.vxEnumParticleLayer.AboveScene;
            SpriteEffect = SpearGun.SpriteEffect;
        }

        bool PhysicsBody_OnCollision(Fixture fixtureA, Fixture fixtureB, Contact contact)
        {
            if (!IsStuck)
            {
                var item = ChaoticBaseSandboxEntity.GetItem(fixtureB.Body);
                if (item != null)
                {
                    // Sticks only to sandbox items other than the spear gun; hitting another
                    // entity type or the gun leaves it free to stick later.
                    if (item.EntityType == EntityType.SandboxItem && item.ItemType != typeof(Prjtl_SpearGun).Name)
                    {
                        IsStuck = true;
                        // The weld keeps the hit body and the spear at their offset at impact, and
                        // the rope then links the gun's body to the spear's.
                        WeldJoint = JointFactory.CreateWeldJoint(PhysicsSimulation, fixtureB.Body, fixtureA.Body, new Vector2(0, 0), fixtureB.Body.Position - fixtureA.Body.Position, false);
                        _rope = new Joints_Rope(CurrentLevel, Position, SpearGun.PhysicCollider, PhysicCollider, 3.5F, false);
                        PhysicCollider.IsSensor = false;
                        _rope.DiaAlphaReq = 0f;
                        _rope.DiaAlpha = 0f;

                        vxAudioManager.PlaySound(this, BaseGameSoundEffects.LaunchPad3, 1f, 0, true);
                    }
                }
                else
                {
                    // A body that maps to no item freezes the spear in place.
                    IsStuck = true;
                    PhysicCollider.IsStatic = true;
                    return true;
                }
            }
            return true;
        }

        public override void OnFirstUpdate()
        {
            base.OnFirstUpdate();
        }

        public override void Update()
        {
            base.Update();

            // Updates 1 through 30 push the spear along its rotation with 600 times the gun's flip
            // factor; once applyforce reaches 30, its rotation is freed on every later update.
            if (applyforce < limit)
            {
                applyforce++;
                PhysicCollider.ApplyForce(GetRotatedVector(Rotation) * 200 * 3 * SpearGun.FlipFactor);
            }
            else if (applyforce == limit)
            {
                PhysicCollider.FixedRotation = false;
            }
        }

        public override void Dispose()
        {
            // The weld joint and rope exist, and are removed, only if the spear stuck to an item.
            IsAlive = false;
            base.Dispose();

            if (WeldJoint != null)
            {
                base.PhysicsSimulation.RemoveJoint(WeldJoint);
            }

            if (_rope != null)
            {
                _rope.Dispose();
            }
        }
    }
}
