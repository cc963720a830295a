/*
 * Registers a bamboo pole as a sandbox construction item whose body is one upright rectangle with
 * a slight bounce.
 */
using Microsoft.Xna.Framework;
using VerticesEngine;

using VerticesEngine.Graphics;
using VerticesEngine.Audio;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Common;
using VerticesEngine.Utilities;
using FarseerPhysics.Factories;
using FarseerPhysics.Common.Decomposition;
using ChaoticWorkshop.SDK;
using ChaoticWorkshop.SDK.UI;
using FarseerPhysics;
 
namespace ChaoticWorkshop.BaseGame
{
    [vxRegisterAsSandboxEntity(
    SandboxName = "Bamboo",
    ContentPack = ContentPackType.BaseGame,
    GroupName = ItemTypeGroup.Construction,
    Rect_X = 237,
    Rect_Y = 192,
    Rect_Width = 16,
    Rect_Height = 128
)]
    public class Cnstrctn_Bamboo : BaseGameSandboxItem
    {
        public Cnstrctn_Bamboo(ChaoticBaseLevelScene level, Vector2 position) :
            base(level, ItemTypes.Cnstrctn_Bamboo, position)
        {
            // Width, height and position are given in pixels and converted to simulation units;
            // density is 1, so the body's mass follows from its 16 by 128 pixel area.
            PhysicCollider = BodyFactory.CreateRectangle(PhysicsSimulation, ConvertUnits.ToSimUnits(16), ConvertUnits.ToSimUnits(128), 1, ConvertUnits.ToSimUnits(Position));
            PhysicCollider.Restitution = 0.25f;
        }
    }
}
