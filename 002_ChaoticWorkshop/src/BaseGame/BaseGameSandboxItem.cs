/*
 * Common base for base-game sandbox items: it passes the level, position and dynamic flag to
 * ChaoticBaseSandboxEntity, and each subclass builds its own physics collider.
 */
using ChaoticWorkshop.SDK;
using ChaoticWorkshop.SDK.Entities;
using VerticesEngine;
using VerticesEngine.Input;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;
using FarseerPhysics;
using VerticesEngine.Graphics;

namespace ChaoticWorkshop.BaseGame
{
    public class BaseGameSandboxItem : ChaoticBaseSandboxEntity
    {

        public BaseGameSandboxItem(vxGameplayScene2D level, ItemTypes itemType, Vector2 position, bool IsDynamic = false) : base(level, position, IsDynamic)
        {

        }

    }
}
