using ChaoticWorkshop.BaseGame;
using ChaoticWorkshop.SDK;
using Microsoft.Xna.Framework;
using VerticesEngine;

namespace ChaoticWorkshop.TestMod
{
    /// <summary>The mod's content pack; its key is the ID in the modconfig.json beside the assembly.</summary>
    public class TestModPack : ChaoticModPack
    {
        public TestModPack() : base("Test Mod") { }
    }

    /// <summary>The mod's one item: a ball in the base game's Balls and Boxes group.</summary>
    [vxRegisterAsSandboxEntity("Mod Ball", ContentPackType.BaseGame, ItemTypeGroup.BallsAndBoxes, 0, 32, 32, 32, EntityType.Generic)]
    public class TestMod_Ball : Ball_Baseball
    {
        public TestMod_Ball(vxGameplayScene2D level, Vector2 position) : base(level, position) { }
    }
}
