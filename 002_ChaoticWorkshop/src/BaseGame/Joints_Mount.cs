/*
 * A bridge beam that breaks only when its reaction force exceeds 4. The base beam's default
 * threshold is 0.5, so a mount takes eight times the load.
 */
using ChaoticWorkshop.SDK;
using Microsoft.Xna.Framework;
using Vector2 = Microsoft.Xna.Framework.Vector2;
using VerticesEngine;
using VerticesEngine.Graphics;

namespace ChaoticWorkshop.BaseGame
{
    [vxRegisterAsSandboxEntity("Truss", ContentPackType.BaseGame, ItemTypeGroup.Joints, 624, 576, 48, 48, EntityType.StaticObject)]
    public class Joints_Mount : Joints_BaseBridgeBeam
    {
        public Joints_Mount(ChaoticBaseLevelScene level, Vector2 position) : base(level, position)
        {
            Strength = 4f;
        }
    }
}
