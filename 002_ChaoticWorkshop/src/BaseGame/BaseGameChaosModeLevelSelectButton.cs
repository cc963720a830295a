/*
 * Builds a level-select button whose lock state and score of 0 to 3 come from the Chaos stats
 * stored in the player profile under its level number.
 */
using Microsoft.Xna.Framework;
using ChaoticWorkshop.SDK.UI;
using VerticesEngine.UI;
using VerticesEngine.UI.Events;
using VerticesEngine.Screens.Async;
using VerticesEngine;
using Microsoft.Xna.Framework.Graphics;
using VerticesEngine.Graphics;
using ChaoticWorkshop.SDK;

namespace ChaoticWorkshop.BaseGame
{
    public class BaseGameChaosModeLevelSelectButton : LevelSelectButton
    {
        public BaseGameChaosModeLevelSelectButton(vxEngine Engine, int LevelNumber, Vector2 position, int width, int height)
            : base(Engine, LevelNumber, position, width, height)
        {
            Locked = ChaoticProfile.PlayerProfile.ChaoticStats[LevelNumber].Locked;
            Score = MathHelper.Clamp(ChaoticProfile.PlayerProfile.ChaoticStats[LevelNumber].LevelScore, 0, 3);
        }
    }
}
