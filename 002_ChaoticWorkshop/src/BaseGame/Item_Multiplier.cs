/*
 * Implements an item duplicator made of an entry sensor and a list of exit sensors. While running,
 * a non-static sandbox item that touches the entry is moved to the first exit. The item's type
 * name is then queued once for each other exit. Update spawns one queued item every third call,
 * marks it as running and keeps it in a list. Stopping the simulation disposes the spawned items
 * and resets the counters. After maxItems copies have been queued, the next collision makes the
 * entry explode. Exits flash a shrinking distortion sprite whenever the entry routes an item to
 * them.
 */
using ChaoticWorkshop.BaseGame;
using ChaoticWorkshop.SDK;
using ChaoticWorkshop.SDK.Entities;
using FarseerPhysics;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Dynamics.Joints;
using FarseerPhysics.Factories;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Collections.Generic;
using VerticesEngine;
using VerticesEngine.Diagnostics;
using VerticesEngine.Graphics;

namespace ChaoticWorkshop.BaseGame
{

    [vxRegisterAsSandboxEntity("Item Duplicator - Entry", ContentPackType.BaseGame, ItemTypeGroup.Science, 1314, 0, 96, 96, EntityType.Item)]
    public class Sci_ItemMultiplier_Entry : ChaoticBaseExplosiveItem
    {
        public Sci_ItemMultiplier_Entry(ChaoticBaseLevelScene level, Vector2 position) : base(level, position, false)
        {
            Exits = new List<Sci_ItemMultiplier_Exit>();


            ReqScale = 1f;

            spawnedEntities = new List<ChaoticBaseSandboxEntity>();
            itemsToAdd = new List<itemPosPair>();




            // This repeats the field initializer, so both set the cap to 100.
            maxItems = 100;
            // create physics
            PhysicCollider = BodyFactory.CreateCircle(PhysicsSimulation, ConvertUnits.ToSimUnits(24), 1f, ConvertUnits.ToSimUnits(Position));


            // soften
            PhysicCollider.Restitution = 0.25f;
            // As a sensor the entry reports collisions without physically blocking the items that
            // pass into it.
            IsSensor = true;
            PhysicCollider.IgnoreGravity = true;

            
            IsDrawnWhenBroken = true;

            PhysicCollider.OnCollision += OnEntityCollision;

			EffectiveRadius *= 2;
        }

        public List<Sci_ItemMultiplier_Exit> Exits;

        #region SIMULATION

        /// <summary>
        /// The target that Scale eases toward in Update. It is reset to 1 on stop.
        /// </summary>
        float ReqScale;

		protected override void OnSimulationStart()
        {
            base.OnSimulationStart();
            PhysicCollider.FixedRotation = false;
        }

        List<ChaoticBaseSandboxEntity> spawnedEntities;

        /// <summary>
        /// The counters are reset and spawned copies disposed, and the queue is cleared so that
        /// pending copies are not created after the run ends.
        /// </summary>
        protected override void OnSimulationStop()
        {
            Scale = 1f;
            ReqScale = 1f;
            itemsAdded = 0;
            base.OnSimulationStop();
            foreach(var v in spawnedEntities)
            {
                v.Dispose();
            }
            spawnedEntities.Clear();
            itemsToAdd.Clear();
        }
        int addLoop;
        List<itemPosPair> itemsToAdd;
        int maxItems = 100;
		public override void Update()
		{
            base.Update();

            Scale = vxMathHelper.Smooth(ReqScale, Scale, 8f);

            // Releases at most one queued item every third update. For example, 4 exits queue 3
            // copies, which take about 9 updates to appear.
            addLoop++;
            if(addLoop %3 == 0)
            {
                if (itemsToAdd.Count > 0)
                {
                    // Copies are looked up by their short type name. When the lookup fails, an
                    // error is logged and the entry is still removed so the queue keeps draining.
                    var item = (ChaoticBaseSandboxEntity)CurrentLevel.AddNewItem(itemsToAdd[0].key, itemsToAdd[0].pos);

                    if (item != null)
                    {
                        item.DoCreationAnimation = false;
                        item.SelectionState = vxSelectionState.None;
                        // A spawned copy starts already running and routes its explosions to the
                        // level like other items.
                        item.SimulationStatus = SimulationStatus.Running;
                        item.ItemExploded += CurrentLevel.OnItemExploded;
                        spawnedEntities.Add(item);
                    }
                    else
                    {
                        vxConsole.WriteError(string.Format("Key '{0}' not found!",itemsToAdd[0].key));
                    }
                    itemsToAdd.RemoveAt(0);
                }
            }
            
        }

        int itemsAdded;

		public override bool OnEntityCollision(Fixture fixtureA, Fixture fixtureB, FarseerPhysics.Dynamics.Contacts.Contact contact)
		{
            // Example: with 3 exits and itemsAdded at 0, the item goes to Exits[0], two copies are
            // queued and itemsAdded becomes 2. From 99, the loop adds just one more copy and
            // reaches 100. When itemsAdded equals maxItems, the next collision takes the else
            // branch, pushes the count to 101 and explodes. Later collisions match neither branch,
            // so the entry explodes only once.
            if (CurrentLevel.SimulationStatus == SimulationStatus.Running && fixtureB.Body.BodyType != BodyType.Static && Exits.Count > 0 && itemsAdded < maxItems)
            {
                // Bodies that do not belong to a sandbox item are ignored.
                var item = ChaoticBaseSandboxEntity.GetItem(fixtureB.Body);
                if (item == null)
                    return true;

                item.Position = Exits[0].Position;
                Exits[0].OnSpawnNewItem();
                item.Rotation = 0f;
                var type = item.GetType();
                // Starts the entry's own distortion flash.
                distortion = 1f;
                for(int i = 1; i < Exits.Count && itemsAdded < maxItems; i++)
                {
                    itemsToAdd.Add(new itemPosPair(type.Name, Exits[i].Position));
                    Exits[i].OnSpawnNewItem();
                    itemsAdded++;
                }
            }
            else if(itemsAdded == maxItems)
            {
                itemsAdded++;
                Explode(this);
            }
        
            return true;
        }



        /// <summary>
        /// A queued spawn request: the type name used as the key and the exit position where the
        /// copy appears.
        /// </summary>
        class itemPosPair
        {
            public string key;
            public Vector2 pos;
            public itemPosPair(string key, Vector2 pos)
            {
                this.key = key;
                this.pos = pos;
            }
        }
        #endregion

        #region DRAW

        /// <summary>
        /// Falls from 1 by 0.1 on each draw. Over about 10 draws the sprite's alpha rises from 0
        /// toward 0.25 while its scale shrinks from 0.2.
        /// </summary>
        float distortion;
        public override void DrawDistoriton()
        {
            base.DrawDistoriton();
            if(distortion > 0)
            {
                Texture2D sprite = Sci_AntiGravField.distortion;
                vxGraphics.SpriteBatch.Draw(sprite, Position, null, new Color(1f, 1f, 1f, 0.25f *(1f-distortion)), MathHelper.PiOver2, (sprite.Bounds.Size.ToVector2() / 2), distortion/5f, SpriteEffect, LayerDepth);
                distortion -= 0.1f;
            }
        }
        #endregion

        public override void PostDraw(string renderpass)
        {
            // The tint moves from white to red as copies accumulate, so 50 of 100 gives halfway. A
            // broken entry is grey and its glow is multiplied by a random factor capped at 1.
            DisplayColor = ItemPhysicalState == ItemPhysicalState.Broken ? Color.Gray : Color.Lerp(Color.White, Color.Red, (float)itemsAdded / (float)maxItems);
            base.Draw(CurrentLevel.ActiveCamera, renderpass);

            //glow
            vxGraphics.SpriteBatch.Draw(
                MainSpriteSheet,
                Position,
                new Rectangle(1314, 192, 96, 96),
                Color.Lerp(Color.DeepSkyBlue, ItemPhysicalState == ItemPhysicalState.Broken ? Color.DeepSkyBlue : Color.White, (float)itemsAdded / (float)maxItems) * Alpha * (1f - DiaAlpha) * (ItemPhysicalState == ItemPhysicalState.Broken ? (float)Math.Min(vxRandom.GetRandomValue(0, 2), 1f): 1),
                Rotation,
                TextureSpriteOrigin,
                Scale,
                SpriteEffect,
                LayerDepth);

        }
    }

    [vxRegisterAsSandboxEntity("Item Duplicator - Exit", ContentPackType.BaseGame, ItemTypeGroup.Science, 1314, 0, 96, 96, EntityType.Item)]
    public class Sci_ItemMultiplier_Exit : BaseGameSandboxItem
    {
        public Sci_ItemMultiplier_Exit(ChaoticBaseLevelScene level, Vector2 position) : base(level, ItemTypes.Sci_WhtHl, position, false)
        {
            // create physics
            PhysicCollider = BodyFactory.CreateCircle(PhysicsSimulation, ConvertUnits.ToSimUnits(24), 1f, ConvertUnits.ToSimUnits(Position));


            IsSensor = true;
        }
        #region SIMULATION
        /// <summary>
        /// IsSensor is set again after the base start so the exit stays a sensor during the run.
        /// </summary>
        protected override void OnSimulationStart()
        {
            PhysicCollider.FixedRotation = false;
            base.OnSimulationStart();
            IsSensor = true;
        }
        #endregion

        #region DRAW

        float distortion;
        public override void DrawDistoriton()
        {
            base.DrawDistoriton();
            if (distortion > 0)
            {
                Texture2D sprite = Sci_AntiGravField.distortion;
                vxGraphics.SpriteBatch.Draw(sprite, Position, null, new Color(1f, 1f, 1f, 0.25f * (1f - distortion)), MathHelper.PiOver2, (sprite.Bounds.Size.ToVector2() / 2), distortion / 5f, SpriteEffect, LayerDepth);
                distortion -= 0.1f;
            }
        }
        /// <summary>
        /// Called by the entry for each item routed to this exit, which restarts the 1-to-0
        /// distortion fade.
        /// </summary>
        public void OnSpawnNewItem()
        {
            distortion = 1f;
        }
        #endregion


        /// <summary>
        /// Draws the body, then a deep-pink glow at 1.125 times its brightness, faded by Alpha and
        /// DiaAlpha.
        /// </summary>
        public override void PostDraw(string renderpass)
        {
            //draw me normally
            base.Draw(CurrentLevel.ActiveCamera, renderpass);

            //glow
            vxGraphics.SpriteBatch.Draw(
                MainSpriteSheet,
                Position,
                new Rectangle(1314, 192, 96, 96),
                Color.DeepPink * Alpha * (1f - DiaAlpha) * 1.125f,
                Rotation,
                TextureSpriteOrigin,
                Scale,
                SpriteEffect,
                LayerDepth);
        }
    }
}
