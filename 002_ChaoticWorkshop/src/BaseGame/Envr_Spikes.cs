/*
 * Creates the spikes item as a 128 by 32 pixel rectangle body with a small bounce. No damage or
 * contact handling is defined here.
 */
using ChaoticWorkshop.SDK;
using ChaoticWorkshop.SDK.Entities;
using FarseerPhysics;
using FarseerPhysics.Factories;
using VerticesEngine;

namespace ChaoticWorkshop.BaseGame
{
    [vxRegisterAsSandboxEntityAttribute("Spikes", ContentPackType.BaseGame, ItemTypeGroup.Miscelanous, 288, 403, 128, 34)]
    public class Envr_Spikes : BaseGameSandboxItem
    {
        public Envr_Spikes(ChaoticBaseLevelScene level, Microsoft.Xna.Framework.Vector2 position) : base(level, ItemTypes.Envr_Spikes, position, false)
        {
            PhysicCollider = BodyFactory.CreateRectangle(
                        PhysicsSimulation,
                        ConvertUnits.ToSimUnits(128),
                        ConvertUnits.ToSimUnits(32),
                        1f,
                        ConvertUnits.ToSimUnits(Position),
                        null);
            // Setting Mass directly replaces the mass derived from density 1, so other bodies move
            // the spikes far less on impact.
            PhysicCollider.Mass = 10000f;
            PhysicCollider.Restitution = 0.25f;
        }
    }
}
