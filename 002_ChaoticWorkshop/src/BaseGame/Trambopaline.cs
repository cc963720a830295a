/*
 * Builds a trampoline from two bodies. One is a dynamic base that cannot rotate and has zero
 * restitution. The other is a static top part, slightly smaller and placed 1 pixel higher, with
 * restitution 2. A revolute joint from the physics JointFactory links them. Both textures are
 * generated from each body's first fixture shape.
 */
using VerticesEngine.Graphics;
using Microsoft.Xna.Framework;
using VerticesEngine;
using ChaoticWorkshop.SDK;
using FarseerPhysics;
using FarseerPhysics.Factories;
using FarseerPhysics.Dynamics.Joints;
using FarseerPhysics.Dynamics;

namespace ChaoticWorkshop.BaseGame {
    public class Trambopaline : BaseGameSandboxItem {
        public Trambopaline(ChaoticBaseLevelScene level, Vector2 position) : base(level, ItemTypes.Item_None, position, false) {
            // Width must be set before the collider is built from Width and Height.
            Width = 64;

            PhysicCollider = BodyFactory.CreateRectangle(PhysicsSimulation, ConvertUnits.ToSimUnits(Width), ConvertUnits.ToSimUnits(Height), 1, ConvertUnits.ToSimUnits(Position));

            PhysicCollider.BodyType = BodyType.Dynamic;

            // With zero restitution the base itself does not bounce.
            PhysicCollider.Restitution = 0f;

            PhysicCollider.FixedRotation = true;

            Texture = vxAssetCreator2D.TextureFromShape(PhysicCollider.FixtureList[0].Shape, vxAssetCreator2D.MaterialType.Rubber, Color.SandyBrown);

            var aux = new Vector2(0, -1);
            // The offset (0, -1) puts the top part 1 pixel above the base's position.
            var floater = new Trambopaline_BounceyPart(level, position + aux);

            // The joint is not stored. Because the factory receives the world, the joint lives in
            // the simulation.
            var First = JointFactory.CreateRevoluteJoint(PhysicsSimulation,
                floater.PhysicCollider,
                PhysicCollider,
                ConvertUnits.ToSimUnits(aux));
        }
    }

    public class Trambopaline_BounceyPart : BaseGameSandboxItem {
        public Trambopaline_BounceyPart (ChaoticBaseLevelScene level, Vector2 position) : base(level, ItemTypes.Item_None, position, false) {
            Width = 64;

            // The top part is 8 pixels narrower and 2 pixels shorter than the base.
            PhysicCollider = BodyFactory.CreateRectangle(PhysicsSimulation, ConvertUnits.ToSimUnits(Width - 8), ConvertUnits.ToSimUnits(Height -2), 1, ConvertUnits.ToSimUnits(position));

            PhysicCollider.BodyType = BodyType.Static;

            // The physics engine uses the larger of two restitutions, so anything that hits this
            // part leaves faster than it arrived.
            PhysicCollider.Restitution = 2f;

            PhysicCollider.FixedRotation = true;

            Texture = vxAssetCreator2D.TextureFromShape(PhysicCollider.FixtureList[0].Shape, vxAssetCreator2D.MaterialType.Steel, Color.Red);

        }
    }
}
