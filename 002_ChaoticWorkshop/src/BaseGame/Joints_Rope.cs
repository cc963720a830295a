/*
 * Defines a sandbox entity that wraps a physics RopeJoint, which is stored in the base Joint
 * property. CreateJoint connects the two items' rope anchor points and adds the joint to the
 * level's physics world. On the first simulation start the maximum length is taken from the
 * current distance between the anchors. Every start copies that length into BrokenDistance, and
 * PreSave writes it to UserDefinedData03. Dispose removes the joint from the world.
 */
using ChaoticWorkshop.SDK;
using ChaoticWorkshop.SDK.Entities;
using FarseerPhysics;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Dynamics.Joints;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using VerticesEngine;
using VerticesEngine.Graphics;

namespace ChaoticWorkshop.BaseGame {
    /// <summary>
    /// Rope Joint
    /// </summary>
    [vxRegisterAsSandboxEntity("Rope Joint", ContentPackType.BaseGame, SDK.ItemTypeGroup.Joints, 480, 624, 48, 48, EntityType.Joint)]
    public class Joints_Rope : ChaoticBaseJoint {
        /// <summary>
        /// the rope joint object
        /// </summary>
        public RopeJoint RopeJoint {
            get {
                // This is an explicit cast, so a null Joint gives null.
                return (RopeJoint)Joint;
            }
            set {
                Joint = value;
            }
        }

        public Joints_Rope(ChaoticBaseLevelScene level, Vector2 position) : base(level, position) {
            Init();
        }

        bool FirstSet = true;

        public Joints_Rope(ChaoticBaseLevelScene level, Vector2 position, Body body1, Body body2, float Extention, bool DoJointHookup = true) : base(level, position, body1, body2, DoJointHookup) {
            // The rope joint must already exist after the base constructor. Extention is added to
            // its current maximum length.
            RopeJoint.MaxLength += Extention;
            Init();
            HasDiagram = false;
        }

        public void Init() {
            JointColor = Color.RosyBrown;
            UseLineBatch = false;

            LineThickness = 5;
        }

        protected override void OnSimulationStart() {
            base.OnSimulationStart();
            // A rope with no joint removes itself on start.
            if (RopeJoint == null) {
                ClearJoint();
                Dispose();
            } else {
                // Only on the first start is the length taken from the current anchor distance;
                // later starts keep the stored or saved length.
                if (FirstSet && IsJointValid) {
                    RopeJoint.MaxLength = Vector2.Subtract(RopeJoint.WorldAnchorA, RopeJoint.WorldAnchorB).Length();
                }
                BrokenDistance = RopeJoint.MaxLength;
            }
            FirstSet = false;
        }



        /// <summary>
        /// Creates a rope joint between the two bodies
        /// </summary>
        public override void CreateJoint() {
            World PhysSim = CurrentLevel.PhysicsSimulation;
            if (IsJointValid) {
                // The anchor points are converted from display units to simulation units.
                RopeJoint = new RopeJoint(body1, body2, ConvertUnits.ToSimUnits(Item1.RopeAnchorPoint), ConvertUnits.ToSimUnits(Item2.RopeAnchorPoint));
                PhysSim.AddJoint(RopeJoint);
            }
            // The base CreateJoint runs whether or not a joint was built here.
            base.CreateJoint();
        }

        public override void Dispose() {
            if (RopeJoint != null) {
                PhysicsSimulation.RemoveJoint(RopeJoint);
            }
            base.Dispose();
        }

        public override void PreSave() {
            base.PreSave();
            if (RopeJoint != null) {
                // The length is stored as text for saving.
                UserDefinedData03 = RopeJoint.MaxLength.ToString();
            }
        }
    }
}
