/*
 * Defines a breakable wooden platform base and two registered sizes, 64 and 192 pixels wide, that
 * differ only in width and item type. The base builds a 32-pixel-high wood collider and listens
 * for its own overheating and breaking events: overheating keeps it burning, and breaking hides it
 * and scatters three pieces. As AdditionalTextureAlpha climbs, Update drops one extra piece at
 * each of three thresholds, once per simulation run. OnSimulationStop re-arms those drops.
 */
using ChaoticWorkshop.SDK;
using static ChaoticWorkshop.SDK.ChaoticCore;
using ChaoticWorkshop.SDK.Entities;
using ChaoticWorkshop.SDK.Particles;
using FarseerPhysics;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Factories;
using Microsoft.Xna.Framework;
using System;
using VerticesEngine;
using VerticesEngine.Graphics.Animation;

namespace ChaoticWorkshop.BaseGame
{
    public class Cnstrctn_Wdnpltfrm_0_Base : BaseGameSandboxItem
    {
        #region Constructor

        /// <summary>
        /// One flag per alpha threshold, cleared when its piece drops and set again only in
        /// OnSimulationStop, so each threshold drops at most one piece per run.
        /// </summary>
        bool FirstDrop = true;
        bool SecondDrop = true;
        bool ThirdDrop = true;

        public Cnstrctn_Wdnpltfrm_0_Base(ChaoticBaseLevelScene level, ItemTypes itemType, Vector2 position, int Width = 64)
            : base(level, itemType, position, false)
        {
            SetMaterialType(ItemMaterialType.Wood);

            PhysicCollider = BodyFactory.CreateRectangle(PhysicsSimulation, ConvertUnits.ToSimUnits(Width), ConvertUnits.ToSimUnits(32), 1, ConvertUnits.ToSimUnits(Position));
            PhysicCollider.Restitution = 0;

            MaxTemperatureReached += Crate_Wooden_MaxTemperatureReached;
            ItemBroken += Crate_Wooden_ItemBroken;
        }

        private void Crate_Wooden_MaxTemperatureReached(object sender, EventArgs e)
        {
            // Setting temperature to twice the maximum, rather than leaving it at the limit, is
            // paired with the fire animation.
            Temperature = MaxTemperature * 2;
            PlayAnimation(Animations.FireAnimation);
        }

        private void Crate_Wooden_ItemBroken(object sender, EventArgs e)
        {
            // The broken platform stays in the world as a hidden sensor with a dynamic body, and
            // the three pieces created next appear at its position.
            IsSensor = true;
            DoDraw = false;
            PhysicCollider.BodyType = BodyType.Dynamic;

            // Breaking ignores the drop flags, so these three pieces come on top of any already
            // dropped by Update.
            new Cnstrctn_Wdnpltfrm_Pc(CurrentLevel, Position, 1);
            new Cnstrctn_Wdnpltfrm_Pc(CurrentLevel, Position, 2);
            new Cnstrctn_Wdnpltfrm_Pc(CurrentLevel, Position, 3);

            WakeUpAllItems();
        }


        public override void Update()
        {
            base.Update();

            // The checks are independent, so a jump in alpha from 0.4 to 0.9 within one update
            // drops all three pieces at once, in variants 2, 3 then 1.
            if (AdditionalTextureAlpha > 0.5f && FirstDrop)
            {
                FirstDrop = false;
                new Cnstrctn_Wdnpltfrm_Pc(CurrentLevel, Position, 2);
            }
            if (AdditionalTextureAlpha > 0.75f && SecondDrop)
            {
                SecondDrop = false;
                new Cnstrctn_Wdnpltfrm_Pc(CurrentLevel, Position, 3);
            }
            if (AdditionalTextureAlpha > 0.85f && ThirdDrop)
            {
                ThirdDrop = false;
                new Cnstrctn_Wdnpltfrm_Pc(CurrentLevel, Position, 1);
            }
        }

        protected override void OnSimulationStop()
        {
            base.OnSimulationStop();
            // Re-arming here lets the next simulation run drop its pieces again.
            FirstDrop = true;
            SecondDrop = true;
            ThirdDrop = true;
        }
        #endregion
    }

    [vxRegisterAsSandboxEntity("Wooden Platform", ContentPackType.BaseGame, ItemTypeGroup.Construction, 417, 144, 64, 36, EntityType.Item)]
    public class Cnstrctn_Wdnpltfrm_0 : Cnstrctn_Wdnpltfrm_0_Base
    {
        public Cnstrctn_Wdnpltfrm_0(ChaoticBaseLevelScene level, Vector2 position)
            : base(level, ItemTypes.Cnstrctn_Wdnpltfrm_0, position, 64)
        { }
    }

    [vxRegisterAsSandboxEntity("Long Wooden Platform", ContentPackType.BaseGame, ItemTypeGroup.Construction, 483, 251, 192, 36, EntityType.Item)]
    public class Cnstrctn_Wdnpltfrm_0_192 : Cnstrctn_Wdnpltfrm_0_Base
    {
        public Cnstrctn_Wdnpltfrm_0_192(ChaoticBaseLevelScene level, Vector2 position)
            : base(level, ItemTypes.Cnstrctn_Wdnpltfrm_0_192, position, 192)
        { }

    }

}
