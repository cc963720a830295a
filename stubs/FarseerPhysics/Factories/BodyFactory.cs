// Stand-in for the FarseerPhysics library (not served by any registry): only what the games call.
using FarseerPhysics.Collision.Shapes;
using FarseerPhysics.Common;
using FarseerPhysics.Dynamics;
using Microsoft.Xna.Framework;

namespace FarseerPhysics.Factories
{
    /// <summary>Makes static bodies with one fixture, added to the world.</summary>
    public static class BodyFactory
    {
        /// <summary>A box of the given full width and height centred on the body.</summary>
        public static Body CreateRectangle(World world, float width, float height, float density, Vector2 position = default(Vector2), object userData = null)
        {
            return CreatePolygon(world, PolygonTools.CreateRectangle(width / 2f, height / 2f), density, position, userData);
        }

        public static Body CreateCircle(World world, float radius, float density, Vector2 position = default(Vector2), object userData = null)
        {
            return Create(world, new CircleShape(radius, density), position, userData);
        }

        /// <summary>A polygon whose vertices are relative to the body, placed at the origin.</summary>
        public static Body CreatePolygon(World world, Vertices vertices, float density, object userData = null)
        {
            return CreatePolygon(world, vertices, density, Vector2.Zero, userData);
        }

        /// <summary>A polygon whose vertices are relative to the body, placed at <paramref name="position"/>.</summary>
        public static Body CreatePolygon(World world, Vertices vertices, float density, Vector2 position, object userData = null)
        {
            return Create(world, new PolygonShape(vertices, density), position, userData);
        }

        /// <summary>A line segment between two world points, on a body at the origin.</summary>
        public static Body CreateEdge(World world, Vector2 start, Vector2 end)
        {
            return Create(world, new EdgeShape(start, end), Vector2.Zero, null);
        }

        /// <summary>A closed chain through the vertices, on a body at the origin.</summary>
        public static Body CreateLoopShape(World world, Vertices vertices)
        {
            return Create(world, new ChainShape(vertices, true), Vector2.Zero, null);
        }

        /// <summary>A gear outline (see <see cref="PolygonTools.CreateGear"/>) on a body at the origin.</summary>
        public static Body CreateGear(World world, float radius, int numberOfTeeth, float tipPercentage, float toothHeight, float density, object userData = null)
        {
            Vertices gear = PolygonTools.CreateGear(radius, numberOfTeeth, tipPercentage, toothHeight);
            return CreatePolygon(world, gear, density, userData);
        }

        private static Body Create(World world, Shape shape, Vector2 position, object userData)
        {
            Body body = new Body(world);
            body.Position = position;
            body.UserData = userData;
            body.CreateFixture(shape);
            return body;
        }
    }
}
