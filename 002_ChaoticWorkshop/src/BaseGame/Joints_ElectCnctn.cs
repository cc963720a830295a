/*
 * An electrical connection between two items. CreateJoint adds each item to the other's
 * ConnectedElectricalItems, adds this joint to both lists, turns both items off, and adds a rope
 * joint between their bodies. Dispose removes the rope and only these entries from both items.
 * PreDraw colours the line blue when IsOn and dark grey otherwise.
 */
using FarseerPhysics.Dynamics.Joints;
using Microsoft.Xna.Framework;
using ChaoticWorkshop.SDK;
using VerticesEngine;
using VerticesEngine.ContentManagement;
using VerticesEngine.Graphics;
using ChaoticWorkshop.SDK.Entities;

namespace ChaoticWorkshop.BaseGame
{
	[vxRegisterAsSandboxEntity("Electric Conn.", ContentPackType.BaseGame, ItemTypeGroup.Joints, 528, 624, 48, 48, EntityType.ItemJoint)]
	public class Joints_ElectCnctn : ChaoticBaseJoint
	{
		/// <summary>
		/// Reads and writes the base Joint field as a RopeJoint.
		/// </summary>
		private RopeJoint RopeJoint
		{
			get
			{
				return ((RopeJoint)Joint);
			}

			set
			{
				Joint = value;
			}
		}

		public Joints_ElectCnctn(ChaoticBaseLevelScene level, Vector2 position) : base(level,position)
		{
			FirstMessage = "First, Select a power source!";
			UseLineBatch = false;
			LineThickness = 6;
            LineTextureLoc = new Rectangle(595,531,10,10);
		}
		
		public override void CreateJoint()
		{
			Item1.ConnectedElectricalItems.Add(Item2);
			Item2.ConnectedElectricalItems.Add(Item1);
			Item1.TurnOff();
			Item2.TurnOff();
			Item1.ConnectedElectricalItems.Add(this);
			Item2.ConnectedElectricalItems.Add(this);

			var world = CurrentLevel.PhysicsSimulation;

			// The distance is in simulation units.
			Vector2 pos = Vector2.Subtract(body1.Position, body2.Position);
			float distance = pos.Length();
			pos.Normalize();
			pos = -pos;

			RopeJoint = new RopeJoint(body1, body2, Vector2.Zero, Vector2.Zero, false);
			// A rope only limits the maximum distance; if the bodies are 3 simulation units apart,
			// they may separate up to 6.01 units but can move freely closer.
			RopeJoint.MaxLength = (distance * 2)+0.01f;
			
			world.AddJoint(RopeJoint);

			base.CreateJoint();
		}

		public override void Dispose()
		{
			// When no rope exists, ClearJoint runs instead of the removal below, which needs the
			// rope.
			if (RopeJoint == null)
			{
				ClearJoint();
			}

			if (RopeJoint != null)
			{
				CurrentLevel.PhysicsSimulation.RemoveJoint(RopeJoint);

				// This removes only the electrical links made by this joint.
				if (Item1 != null)
				{
					// Each Remove takes out one matching entry, undoing the matching Add in
					// CreateJoint.
					Item1.ConnectedElectricalItems.Remove(Item2);
					Item1.ConnectedElectricalItems.Remove(this);
				}

				if (Item2 != null)
				{
					Item2.ConnectedElectricalItems.Remove(Item1);
					Item2.ConnectedElectricalItems.Remove(this);
				}
			}

			base.Dispose();
		}

		public override void PreDraw(string renderpass)
		{
			if (IsOn)
			{
				// JointColor is set before base.PreDraw so that this frame's line uses it.
				JointColor = Color.DeepSkyBlue * 0.75f;
			}
			else
			{
				JointColor = Color.DarkSlateGray;
			}
			
			base.PreDraw(renderpass);


		}
	}
}
