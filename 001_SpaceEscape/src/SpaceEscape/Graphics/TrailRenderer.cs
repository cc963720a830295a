/*
 * Builds and draws a ribbon-shaped trail mesh behind a TrailBase entity. Clear seeds the mesh with
 * four vertices. Each AddStep appends a pair of vertices and two triangles joining them to the
 * previous pair. Both steps rebuild the GPU buffers from the lists through Init. Draw renders the
 * mesh with a BasicEffect using the camera's matrices.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Collections.Generic;
using VerticesEngine;
using VerticesEngine.Graphics;
using SpaceEscape.Entities;

namespace SpaceEscape.Graphics
{
    public class TrailRenderer : vxSpriteRenderer
    {
        TrailBase PairedEntity;

        public List<VertexPositionColor> Vertices = new List<VertexPositionColor>();
        public List<short> Indices = new List<short>();
        /// <summary>
        /// Tracks the vertex count. It is 4 after Clear and grows by 2 per step, and Draw uses it
        /// to work out the triangle count.
        /// </summary>
        short indcnt = 4;

        public DynamicVertexBuffer VertexBuffer;
        public DynamicIndexBuffer IndexBuffer;
        public BasicEffect Effect;

        public int PrimitiveCount;
        public int StartIndex;
        public int VertexOffset;

        public float thickness = 3;
        public int stride = 5;
        public float DecrementRateFactor;
        public float Transparancy;
        public Color color = Color.WhiteSmoke;
        int i = 0;

        protected override void Initialise()
        {
            base.Initialise();
            PairedEntity = (TrailBase)base.PairedEntity;
            Effect = new BasicEffect(vxGraphics.GraphicsDevice);
        }

        public void Init()
        {
            // New buffers sized to the whole list are created on every call, so the cost grows
            // with the trail's length.
            VertexBuffer = new DynamicVertexBuffer(vxGraphics.GraphicsDevice, typeof(VertexPositionColor), Vertices.ToArray().Length, BufferUsage.None);
            VertexBuffer.SetData(Vertices.ToArray());

            IndexBuffer = new DynamicIndexBuffer(vxGraphics.GraphicsDevice, IndexElementSize.SixteenBits, Indices.ToArray().Length, BufferUsage.None);
            IndexBuffer.SetData(Indices.ToArray());
        }

        public void Clear()
        {
            Vertices.Clear();
            Indices.Clear();
            indcnt = 4;

            // The seed quad sits at the entity position. Its pairs are offset by ±thickness on X,
            // with the second pair also shifted by stride on Z.
            Vertices.Add(new VertexPositionColor(new Vector3(PairedEntity.Position, 0) + new Vector3(this.thickness, 0, 0), color * Transparancy));
            Vertices.Add(new VertexPositionColor(new Vector3(PairedEntity.Position, 0) + new Vector3(-this.thickness, 0, 0), color * Transparancy));
            Vertices.Add(new VertexPositionColor(new Vector3(PairedEntity.Position, 0) + new Vector3(this.thickness, 0, this.stride), color * Transparancy));
            Vertices.Add(new VertexPositionColor(new Vector3(PairedEntity.Position, 0) + new Vector3(-this.thickness, 0, this.stride), color * Transparancy));


            // Two triangles, (0,1,2) and (1,2,3), cover the seed quad.
            Indices.Add(0);
            Indices.Add(1);
            Indices.Add(2);
            Indices.Add(1);
            Indices.Add(2);
            Indices.Add(3);

            // Clear needs PairedEntity, so it must run after Initialise. AddStep's indices assume
            // these seed vertices exist.
            Init();
        }

        public void AddStep(Vector2 Position, float Rotation)
        {
            indcnt += 2;

            // Opacity rises by 0.1 per step and caps at 1. New segments fade in over about ten
            // steps after a Clear.
            Transparancy = Math.Min(1, Transparancy + 0.1f);

            // The new pair is offset ±thickness along the rotation's direction vector, centred on
            // Position.
            Vector2 Vector = vxMathHelper.GetRotatedVector(Rotation);
            Vertices.Add(new VertexPositionColor(new Vector3(Position, 0) + new Vector3(Vector * this.thickness, 0), color * Transparancy));
            Vertices.Add(new VertexPositionColor(new Vector3(Position, 0) - new Vector3(Vector * this.thickness, 0), color * Transparancy));

            // Joins the previous pair to the new one. On the first step indcnt becomes 6, giving
            // triangles (2,3,4) and (3,4,5).
            Indices.Add((short)(indcnt - 4));
            Indices.Add((short)(indcnt - 3));
            Indices.Add((short)(indcnt - 2));
            Indices.Add((short)(indcnt - 3));
            Indices.Add((short)(indcnt - 2));
            Indices.Add((short)(indcnt - 1));
            Init();
        }

        public override void Draw(vxCamera Camera, string renderpass)
        {
            if (!PairedEntity.IsEnabled)
                return;

            base.Draw(Camera, renderpass);
            // Nothing draws until Clear or AddStep has built the buffers.
            if (VertexBuffer != null)
            {
                vxGraphics.GraphicsDevice.Indices = IndexBuffer;
                vxGraphics.GraphicsDevice.SetVertexBuffer(VertexBuffer);

                Effect.View = Camera.View;
                Effect.Projection = Camera.Projection;
                Effect.World = Matrix.Identity;
                Effect.VertexColorEnabled = true;

                Effect.Alpha = PairedEntity.Alpha;
                // Culling is turned off so both windings of the ribbon's triangles are visible.
                vxGraphics.GraphicsDevice.RasterizerState = RasterizerState.CullNone;

                foreach (var pass in Effect.CurrentTechnique.Passes)
                {
                    pass.Apply();
                    // The triangle count is indcnt - 2. With 4 + 2n vertices that gives 2 + 2n
                    // triangles, matching the 6 + 6n indices.
                    vxGraphics.GraphicsDevice.DrawIndexedPrimitives(PrimitiveType.TriangleList, VertexOffset, StartIndex, indcnt - 2);
                }
            }
        }
    }
}
