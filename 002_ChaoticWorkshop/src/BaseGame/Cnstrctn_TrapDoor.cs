/*
 * Builds a powered trap door: a static frame body with two door leaves hung from its ends by
 * revolute joints, and angle joints that hold the leaves at the frame's angle only while the item
 * is on. While off, the leaves are sensors and their angle joints are disabled, so they hang free
 * and let things fall through. TurnOn enables the angle joints and makes the leaves solid.
 * Simulation start re-enables the angle joints only if the item is already on, and simulation stop
 * always disables them. The door leaf class keeps its body dynamic in every state and changes only
 * whether it may rotate and whether it is a sensor.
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
using FarseerPhysics.Dynamics.Joints;
using ChaoticWorkshop.SDK.Entities;
using FarseerPhysics;


namespace ChaoticWorkshop.BaseGame
{
    [vxSandboxEntityMeta(SandboxName = "Trap Door", TabPreview_X = 826, TabPreview_Y = 528, TabPreview_Width = 204, TabPreview_Height = 32)]
    [vxRegisterAsSandboxEntity(
        SandboxName = "Trap Door",
        ContentPack = ContentPackType.BaseGame,
        GroupName = ItemTypeGroup.Construction,
        Rect_X = 832,
        Rect_Y = 434,
        Rect_Width = 192,
        Rect_Height = 46
    )]
    public class Cnstrctn_TrapDoor : ChaoticBaseElectricalItem
    {
        /// <summary>
        /// The two leaves are separate sandbox items owned by this one; they are created in the
        /// constructor and disposed in Dispose.
        /// </summary>
        Cnstrctn_TrapDoor_Door DoorLeft;
        Cnstrctn_TrapDoor_Door DoorRight;

        //Joints
        RevoluteJoint Rjoint_left;
        RevoluteJoint Rjoint_right;

        AngleJoint AJoint_left;
        AngleJoint AJoint_right;

        /// <summary>
        /// Frame width in pixels; the hinge anchors and leaf sizes are derived from it, and the
        /// leaf class keeps its own copy of the same value.
        /// </summary>
        int TotalWidth = 192;

        public Cnstrctn_TrapDoor(ChaoticBaseLevelScene level, Vector2 position) :
            base(level, position)
        {
            // The frame is 192 by 32 pixels, static and unable to rotate, so the hinge points stay
            // fixed while the leaves move.
            PhysicCollider = BodyFactory.CreateRectangle(PhysicsSimulation, ConvertUnits.ToSimUnits(TotalWidth), ConvertUnits.ToSimUnits(32), 1, ConvertUnits.ToSimUnits(Position));
            SetInitialSensorState(true);
            PhysicCollider.BodyType = BodyType.Static;
            PhysicCollider.Restitution = 0.25f;
            PhysicCollider.FixedRotation = true;

            DoorLeft = new Cnstrctn_TrapDoor_Door(CurrentLevel, position);
            DoorRight = new Cnstrctn_TrapDoor_Door(CurrentLevel, position);
            DoorRight.OnDirectionFlip();

            DoorLeft.IsSensor = true;
            DoorRight.IsSensor = true;
            IsElectricItem = true;

            // Frame anchors sit 2 pixels inside each end (-192/2 + 2 = -94 and 192/2 - 2 = 94).
            // Leaf anchors lie a quarter width (48 pixels) from each leaf's centre and 11 pixels
            // off its axis.
            Rjoint_left = new RevoluteJoint(PhysicCollider, DoorLeft.PhysicCollider, ConvertUnits.ToSimUnits(new Vector2((-1*TotalWidth) / 2 + 2, 0)), ConvertUnits.ToSimUnits(new Vector2((-1*TotalWidth) / 4, 11)));
            Rjoint_right = new RevoluteJoint(PhysicCollider, DoorRight.PhysicCollider, ConvertUnits.ToSimUnits(new Vector2(TotalWidth / 2 - 2, 0)), ConvertUnits.ToSimUnits(new Vector2(TotalWidth / 4, 11)));


            PhysicsSimulation.AddJoint(Rjoint_left);
            PhysicsSimulation.AddJoint(Rjoint_right);


            // These joints hold each leaf at the frame's angle, and a softness of 0.25 lets them
            // give a little. They start disabled, so a newly placed trap door has its leaves free.
            AJoint_left = new AngleJoint(PhysicCollider, DoorLeft.PhysicCollider);
            AJoint_right = new AngleJoint(PhysicCollider, DoorRight.PhysicCollider);

            PhysicsSimulation.AddJoint(AJoint_left);
            PhysicsSimulation.AddJoint(AJoint_right);

            AJoint_left.Softness = 0.25f;
            AJoint_right.Softness = 0.25f;
            AJoint_left.Enabled = false;
            AJoint_right.Enabled = false;
        }

        /// <summary>
        /// The leaves are disposed here along with the frame.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();

            DoorLeft.Dispose();
            DoorRight.Dispose();
        }

        public override void Update()
        {
            base.Update();
            // Both doors are kept awake each frame, so a sleeping door cannot miss its
            // joint being switched on.
            DoorLeft.PhysicCollider.Awake = true;
            DoorRight.PhysicCollider.Awake = true;
        }

        /// <summary>
        /// The angle joints pull the leaves back to their angle relative to the frame, and the
        /// leaves stop being sensors so items can rest on them.
        /// </summary>
        public override void TurnOn()
        {
            base.TurnOn();
            AJoint_left.Enabled = true;
            AJoint_right.Enabled = true;
            DoorLeft.IsSensor = false;
            DoorRight.IsSensor = false;
        }

        /// <summary>
        /// This reverses TurnOn: the leaves lose their angle constraint and become sensors again,
        /// so anything resting on them falls through.
        /// </summary>
        public override void TurnOff()
        {
            base.TurnOff();

            AJoint_left.Enabled = false;
            AJoint_right.Enabled = false;

            DoorLeft.IsSensor = true;
            DoorRight.IsSensor = true;

        }

        /// <summary>
        /// A door left on in the editor starts the run with its leaves held; one left off starts
        /// with them free.
        /// </summary>
        protected override void OnSimulationStart()
        {
            if (IsOn)
            {
                AJoint_left.Enabled = true;
                AJoint_right.Enabled = true;
            }
            base.OnSimulationStart();

        }

        /// <summary>
        /// The joints are disabled on every stop, whatever the on state, so the leaves are
        /// unconstrained while editing.
        /// </summary>
        protected override void OnSimulationStop()
        {

            AJoint_left.Enabled = false;
            AJoint_right.Enabled = false;

            base.OnSimulationStop();
        }
    }

    /// <summary>
    /// One leaf is a dynamic body of 90 by 6 pixels (192 / 2 - 6 = 90).
    /// </summary>
    public class Cnstrctn_TrapDoor_Door : BaseGameSandboxItem
    {
        int TotalWidth = 192;

        public Cnstrctn_TrapDoor_Door(ChaoticBaseLevelScene level, Vector2 position) :
            base(level, ItemTypes.Cnstrctn_TrapDoor_Door, position)
        {
            PhysicCollider = BodyFactory.CreateRectangle(PhysicsSimulation, ConvertUnits.ToSimUnits(TotalWidth / 2 - 6), ConvertUnits.ToSimUnits(6), 1, ConvertUnits.ToSimUnits(Position));
            PhysicCollider.BodyType = BodyType.Dynamic;
            PhysicCollider.Restitution = 0.25f;
            PhysicCollider.FixedRotation = true;
            HasLockTexture = false;
        }

        /// <summary>
        /// Sets the editor state: dynamic, rotation locked, a sensor, and not selectable, so the
        /// player handles the trap door as a whole.
        /// </summary>
        public override void OnFirstUpdate()
        {
            base.OnFirstUpdate();
            PhysicCollider.BodyType = BodyType.Dynamic;
            PhysicCollider.FixedRotation = true;
            IsSensor = true;
            SelectionState = vxSelectionState.NotSelectable;
        }

        /// <summary>
        /// Rotation is unlocked for the run so the leaf can swing about its hinge; the leaf is also
        /// reset to a sensor.
        /// </summary>
        protected override void OnSimulationStart()
        {
            base.OnSimulationStart();
            PhysicCollider.BodyType = BodyType.Dynamic;
            PhysicCollider.FixedRotation = false;
            IsSensor = true;
        }

        /// <summary>
        /// Returns the leaf to the editor state: still dynamic, rotation locked, a sensor.
        /// </summary>
        protected override void OnSimulationStop()
        {
            base.OnSimulationStop();
            PhysicCollider.BodyType = BodyType.Dynamic;
            PhysicCollider.FixedRotation = true;
            IsSensor = true;

        }
    }
}
