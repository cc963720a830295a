// Stand-in for the VerticesEngine game engine: a batch of coloured lines.
using System.Collections.Generic;
using FarseerPhysics.Collision.Shapes;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace VerticesEngine.Graphics
{
    /// <summary>Collects lines between Begin and End and draws them with the given projection and view.</summary>
    public class vxLineBatch
    {
        readonly BasicEffect effect;
        readonly List<VertexPositionColor> vertices = new List<VertexPositionColor>();

        public vxLineBatch(GraphicsDevice device)
        {
            effect = new BasicEffect(device) { VertexColorEnabled = true };
        }

        public void Begin(Matrix projection, Matrix view)
        {
            effect.Projection = projection;
            effect.View = view;
            effect.World = Matrix.Identity;
            vertices.Clear();
        }

        public void DrawLine(Vector2 start, Vector2 end, Color colour)
        {
            vertices.Add(new VertexPositionColor(new Vector3(start, 0), colour));
            vertices.Add(new VertexPositionColor(new Vector3(end, 0), colour));
        }

        public void DrawRectangle(Rectangle rectangle, Color colour)
        {
            var corners = new[] { new Vector2(rectangle.Left, rectangle.Top), new Vector2(rectangle.Right, rectangle.Top),
                new Vector2(rectangle.Right, rectangle.Bottom), new Vector2(rectangle.Left, rectangle.Bottom) };
            for (int i = 0; i < 4; i++)
                DrawLine(corners[i], corners[(i + 1) % 4], colour);
        }

        /// <summary>The outline of a shape in its body's units (circles as 24 segments).</summary>
        public void DrawLineShape(Shape shape, Color colour)
        {
            switch (shape)
            {
                case ChainShape chain:
                    for (int i = 0; i < chain.Vertices.Count; i++)
                        DrawLine(chain.Vertices[i], chain.Vertices[(i + 1) % chain.Vertices.Count], colour);
                    break;
                case PolygonShape polygon:
                    for (int i = 0; i < polygon.Vertices.Count; i++)
                        DrawLine(polygon.Vertices[i], polygon.Vertices[(i + 1) % polygon.Vertices.Count], colour);
                    break;
                case EdgeShape edge:
                    DrawLine(edge.Vertex1, edge.Vertex2, colour);
                    break;
                case CircleShape circle:
                    for (int i = 0; i < 24; i++)
                        DrawLine(circle.Radius * new Vector2((float)System.Math.Cos(i * MathHelper.TwoPi / 24), (float)System.Math.Sin(i * MathHelper.TwoPi / 24)),
                            circle.Radius * new Vector2((float)System.Math.Cos((i + 1) * MathHelper.TwoPi / 24), (float)System.Math.Sin((i + 1) * MathHelper.TwoPi / 24)), colour);
                    break;
            }
        }

        public void End()
        {
            if (vertices.Count == 0)
                return;
            foreach (var pass in effect.CurrentTechnique.Passes)
            {
                pass.Apply();
                effect.GraphicsDevice.DrawUserPrimitives(PrimitiveType.LineList, vertices.ToArray(), 0, vertices.Count / 2);
            }
            vertices.Clear();
        }
    }
}
