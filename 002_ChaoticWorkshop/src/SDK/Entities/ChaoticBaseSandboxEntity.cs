using System;
using System.Collections.Generic;
using ChaoticWorkshop.SDK.Audio;
using ChaoticWorkshop.SDK.Commands;
using ChaoticWorkshop.SDK.Serialization;
using ChaoticWorkshop.SDK.UI;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Dynamics.Joints;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using VerticesEngine;
using VerticesEngine.Audio;
using VerticesEngine.Graphics;
using VerticesEngine.Graphics.Animation;
using static VerticesEngine.Graphics.vxAssetCreator2D;
using VerticesEngine.Input;
using VerticesEngine.UI;
using VerticesEngine.UI.Controls;

namespace ChaoticWorkshop.SDK.Entities
{
    /// <summary>
    /// Every item in The Chaotic Sandbox was of the type ChaoticBaseSandboxEntity.  This part of the file covers all the item Propertes
    /// </summary>
    public class ChaoticBaseSandboxEntity : vxEntity2D
    {
        /// <summary>
        /// Easy Name to reference items
        /// </summary>
        public string Name
        {
            get { return _name; }
        }

        private string _name = "";

        #region Properties

        /// <summary>
        /// A reference to the current level the item is in.
        /// </summary>
        protected ChaoticBaseLevelScene CurrentLevel
        {
            get { return (ChaoticBaseLevelScene)Scene; }
        }

        /// <summary>
        /// The Type of item (however It's now ItemMaterialType )
        /// </summary>
        private string _itemType;

        /// <summary>
        /// These are all the Items in the Sandbox.  If ypu are using the default ItemMaterialType,  the type of 
        /// Item dictate the items behaviour, texture and properties. Via the ItemRegister mechanism
        /// </summary>
        public string ItemType
        {
            get { return _itemType; }
            set
            {
                _itemType = value;
                OnSetItemType(_itemType);
            }
        }

        /// <summary>
        /// Set the type of an item without any on set event resultant behaviour.
        /// use with caution,  designed to be used in overide class.
        /// </summary>
        /// <param name="types"></param>
        protected void SetItemTypeSilently(string types)
        {
            _itemType = types;
        }

        /// <summary>
        /// The SPecific reactions of a part won;t be defined by it's material type,  but by it's item type,
        /// (see ItemMaterialType) .
        /// </summary>
        /// <param name="type"></param>
        private void OnSetItemType(string type)
        {
            _itemType = type;
            string key = type;

            // Only item types found in the sprite sheet register get sprite sheet rectangles.
            // Other types keep whatever drawing setup they had before.
            if (vxEntityRegister.EntitySpriteSheetRegister.ContainsKey(key.ToString()))
            {
                UsesSpriteSheet = true;
                MainSpriteSheet = GetSpriteSheet();

                MainSpriteSheet = vxEntityRegister.EntitySpriteSheetRegister[key.ToString()].SpriteSheet;
                TextureSize = vxEntityRegister.EntitySpriteSheetRegister[key.ToString()].Size;
                MainDestinationRectangle = new Rectangle(0, 0, TextureSize.X, TextureSize.Y);

                MainSourceRectangle = new Rectangle(vxEntityRegister.EntitySpriteSheetRegister[key.ToString()].Location, TextureSize);

                // Layout in the sprite sheet is fixed. The 'on' frame sits one texture width to
                // the right of the main frame, and the diagram frame sits one texture height below
                // it.
                OnSourceRectangle = new Rectangle(vxEntityRegister.EntitySpriteSheetRegister[key.ToString()].Location +
                                                  new Point(TextureSize.X, 0), TextureSize);

                DiaDestinationRectangle = new Rectangle(0, 0, TextureSize.X, TextureSize.Y);

                DiaSourceRectangle = new Rectangle(vxEntityRegister.EntitySpriteSheetRegister[key.ToString()].Location +
                                                   new Point(0, TextureSize.Y), TextureSize);

                // The origin is the centre of the texture. Integer division drops half a pixel on
                // odd sizes, for example 41 gives 20.
                TextureSpriteOrigin = new Vector2(TextureSize.X/2, TextureSize.Y/2);

                LockDestinationRectangle = new Rectangle(MainDestinationRectangle.X, MainDestinationRectangle.Y, 48, 48);
            }
        }

        /// <summary>
        /// These are all the Items in the Sandbox.  
        /// </summary>
        private ItemMaterialType _itemMaterialType;

        /// <summary>
        /// The item material type.  This defines what the basic behaviour of an item agains't other items in the 
        /// sandbox can be.
        /// </summary>
        [vxShowInInspector("Material Type", vxInspectorCategory.Physics)]
        public ItemMaterialType ItemMaterial
        {
            get { return _itemMaterialType; }
        }

        /// <summary>
        /// Set the material type for this item.  Prodominantly used in ChaoticSelectionScene when dynamically creating
        /// new items using an overide class specific to the set material.
        /// </summary>
        /// <param name="materialType"></param>
        protected void SetMaterialType(ItemMaterialType materialType)
        {
            _itemMaterialType = materialType;

            // Setting the material to Wood also makes the item breakable. Choosing another
            // material later does not clear this.
            if (_itemMaterialType == ItemMaterialType.Wood)
            {
                IsBreakable = true;
            }
        }

        public virtual EntityType EntityType
        {
            get { return EntityType.Item; }
        }

        /// <summary>
        /// The physical state of the item (normal, on fire, broken).
        /// </summary>
        public ItemPhysicalState ItemPhysicalState;

        /// <summary>
        /// The direction the item faces.
        /// </summary>
        public ItemDirection ItemDirection;

        /// <summary>
        /// The rotation of the item when the user started rotating it.
        /// </summary>
        private float OriginalRotation;

        /// <summary>
        /// Dictates whether the user is scalling,  rotating or just making physics stable based on which selection
        /// is chosen in the sandbox play mode interface
        /// </summary>
        public ItemSelectionState ItemEditingState
        {
            get
            {
                return CurrentLevel.SelectionMode == SelectionMode.Pan
                    ? ItemSelectionState.Translate
                    : ItemSelectionState.Rotate;
            }
        }

        private bool _isLocked;

        /// <summary>
        /// These are all the Items in the Sandbox.  LOCK,  1 and 2 defines whether an item can be moved or rotated in 
        /// lock 1 or 2. 
        /// </summary>
        public bool IsLocked
        {
            get { return _isLocked; }
            set { _isLocked = value; }
        }

        private vxSandboxEntityRegistrationInfo GetEntityInfo()
        {
            if (vxEntityRegister.EntityDefinitions.ContainsKey(GetItemTypeKey()))
            {
                return vxEntityRegister.EntityDefinitions[GetItemTypeKey()];
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Fuctional title of an item,  eg 'Beam' , displayed in the inspector window
        /// </summary>
        [vxShowInInspector("Name")]
        public string EntityName
        {
            get
            {
                vxSandboxEntityRegistrationInfo Info = GetEntityInfo();
                if (Info != null)
                {
                    return Info.Name;
                }
                return " ";
            }
        }

        /// <summary>
        /// Functional Category of an item , eg 'Basic' , displayeds in the inspector,  allows users organisational control
        /// </summary>
        [vxShowInInspector("Category")]
        public string EntityCategory
        {
            get
            {
                vxSandboxEntityRegistrationInfo Info = GetEntityInfo();
                if (Info != null)
                {
                    return Info.SubCategory;
                }
                return " ";
            }
        }

        /// <summary>
        /// These are all the Items in the Sandbox. SolutionItem dictates if an item is a part of a puzzle 
        /// solution group or part of the initial puzzle state.
        /// </summary>
        private bool _isSolutionItem;

        /// <summary>
        /// Dictates whether an item is part of the 'solution' of a puzzle - ie,  the user will be asked to try and 
        /// sandbox an initial puzzle a 'puzzled' to the posistions of solution items
        /// </summary>
        [vxShowInInspector("Is a Soln Item", "SolutionProperties", "Is this item part of the Solution or the Initial Puzzle?")]
        public bool IsSolutionItem
        {
            get { return _isSolutionItem; }
            set
            {
                _isSolutionItem = value;
                // Only a true value is passed on to connected joints. Setting it to false leaves
                // the joints as they were.
                if (_isSolutionItem)
                {
                    foreach (var joint in ConnectedJoints)
                    {
                        joint.IsSolutionItem = _isSolutionItem;
                    }
                }
            }
        }

        /// <summary>
        /// Raised when the item reaches its maximum temperature.
        /// </summary>
        public event EventHandler<EventArgs> MaxTemperatureReached;

        /// <summary>
        /// Raised when the item reaches its minimum temperature.
        /// </summary>
        public event EventHandler<EventArgs> MinTemperatureReached;

        /// <summary>
        /// Raised when the item is broken.
        /// </summary>
        public event EventHandler<EventArgs> ItemBroken;

        /// <summary>
        /// Raised when the item explodes.
        /// </summary>
        public event EventHandler<EventArgs> ItemExploded;


        #region Sandbox Pointers


        public List<ChaoticBaseSandboxEntity> ChildrenEntities = new List<ChaoticBaseSandboxEntity>();

        protected Vector2 PreviousPosition = Vector2.Zero;

        /// <summary>
        /// Size of item, used by ECT etc
        /// </summary>
        public int Width = 40;

        /// <summary>
        /// Size of item, used by ECT etc
        /// </summary>
        public int Height = 32;

        /// <summary>
        /// Position of the item when it was placed in the editor
        /// </summary>
        private Vector2 editorStartPosition = Vector2.Zero;

        private float editorStartRotation = 0;

        /// <summary>
        /// Pointers to the JOints the item is connected to.
        /// </summary>
        private List<ChaoticBaseJoint> ConnectedJoints = new List<ChaoticBaseJoint>();

        /// <summary>
        /// Dictates if an item is 'flipped',  complex factors can make this a false based on whether it's flipped AND rotated
        /// </summary>
        public float FlipFactor = 1;

        /// <summary>
        /// The position the item was loaded at.
        /// </summary>
        private Vector2 StartPos;

        /// <summary>
        /// Set to true while the item is being disposed.
        /// </summary>
        public bool IsDisposing;

        /// <summary>
        /// The position of the item when the main input went down.
        /// </summary>
        private Vector2 PositionOnFirstSelect;

        /// <summary>
        /// Whether the item collides with others.
        /// </summary>
        public bool IsCollidable = true;

        #endregion

        #region texture and animation

        /// <summary>
        /// The animation played when an item is created.
        /// </summary>
        public static vxAnimationSprite2D ItemCreationAnimation;

        /// <summary>
        /// Whether the creation animation is played for this item.
        /// </summary>
        public bool DoCreationAnimation;

        /// <summary>
        /// The diagram texture used when the item doesn't use a sprite sheet.
        /// </summary>
        public Texture2D DiagramTexture;

        /// <summary>
        /// On mouse over,  the highlight shape's on/off is dictated by animation.
        /// </summary>
        private Rectangle ModifyTextureBounds = new Rectangle(0, 0, 142, 142);

        private Vector2 ModifyTextureOrigin;

        public Rectangle OnSourceRectangle;

        public Point TextureSize;

        public Vector2 TextureSpriteOrigin;

        public Rectangle MainDestinationRectangle;

        public Rectangle MainSourceRectangle;

        public Rectangle DiaDestinationRectangle;

        public Rectangle DiaSourceRectangle;

        private Rectangle LockDestinationRectangle;

        /// <summary>
        /// Whether the item has a separate texture for its 'on' state.
        /// </summary>
        protected bool HasOnTexture;

        /// <summary>
        /// User can control,  for example particles that represent the item
        /// </summary>
        protected bool DoShadows = true;

        /// <summary>
        /// User can control,  for example to turn off an item after it's been exploded.
        /// </summary>
        protected bool DoDraw = true;

        /// <summary>
        /// Items in the sandbox slightly different in might appearance when simulaing by default.
        /// </summary>
        public float DiaAlpha = 1f;

        /// <summary>
        /// The alpha of the side of an item
        /// </summary>
        public float DiaAlphaReq = 1f;

        /// <summary>
        /// Control the mouse over highlight
        /// </summary>
        public float AdditionalTextureAlpha = 1;

        /// <summary>
        /// Control the mouse over highlight
        /// </summary>
        private Rectangle LockSourceRectangle = new Rectangle(224, 560, 49, 49);

        protected bool HasLockTexture = true;

        /// <summary>
        /// Control the mouse over highlight, Refers to part of spreadsheet
        /// </summary>
        private Rectangle ModifyTextureSource = new Rectangle(288 , 1, 142, 142);

        /// <summary>
        /// Control the mouse over highlight, Refers to part of spreadsheet
        /// </summary>
        private Point SelLockedPosition = new Point(288*2, 1);

        /// <summary>
        /// Control the mouse over highlight, Refers to part of spreadsheet
        /// </summary>
        private Point SelPanPosition = new Point(288, 1);

        /// <summary>
        /// Control the mouse over highlight, Refers to part of spreadsheet
        /// </summary>
        private Point SelRotPosition = new Point(432, 1);

        /// <summary>
        /// The Texture Rendering part of the item
        /// </summary>
        private Rectangle ElectricIconTxtrSource = new Rectangle(1260, 0, 25, 25);

        /// <summary>
        /// include image is diagram or 'box' image
        /// </summary>
        protected bool HasDiagram = true;

        /// <summary>
        /// The texture position of the + when creating an item that's like a 'sub part" to another item, ie,
        /// An electric to apply the item being eletrified,   a fixed pulley to provide more anchor points for the rope
        /// </summary>
        private Rectangle solnImage = new Rectangle(1222, 0, 32, 32);

        /// <summary>
        /// POssibly unused/redundant
        /// </summary>
        protected Rectangle AdditionalTextureSource
        {
            get { return _alternativeTextureSourceRectangle; }
            set
            {
                _alternativeTextureSourceRectangle = value;
                HasAdditionalTexture = true;
            }
        }

        #endregion

        #region Motion - Simulated and User

        /// <summary>
        /// Uses to check for collisions across smaller calcuacations vs larger resolution
        /// </summary>
        protected int BounceCount;

        /// <summary>
        /// Acceleration of the item, calculated every update.
        /// </summary>
        private Vector2 _acceleration = Vector2.Zero;

        /// <summary>
        /// the posistion of the item in the sandbox when the user controls it with rotate in  not first lock - the physics is
        /// not stable.
        /// </summary>
        public Vector2 WheelPosition = Vector2.Zero;

        /// <summary>
        /// Anything not a part of the current level is transported here or tetematically when sent out of the level.
        /// </summary>
        public Vector2 OffScreenPosition = Vector2.UnitY*100;

        /// <summary>
        /// The position of an item when the user starts the simulation,  only some items bounce like the launcher and red line bouncer,  but the 
        /// SimulationStartPosition is chosen for setting all items to the default start position when the simulation 
        /// is pressed.
        /// </summary>
        private Vector2 SimulationStartPosition = Vector2.Zero;

        private float SimulationStartRotation;

        /// <summary>
        /// The editor position of a solution item before it's moved out of the way.
        /// </summary>
        private Vector2 SolnItemInitPosition;

        /// <summary>
        /// Comments removed as we should refractor 'IsDynamic' to be an item's Material Type.   Once that's done we can delete
        /// this.
        /// </summary>
        public bool IsDynamic { get; private set; }

        /// <summary>
        /// Calculated using previous position of an items.
        /// </summary>
        public Vector2 Acceleration
        {
            get { return _acceleration; }
        }

        /// <summary>
        /// TWO player and SP levels as well as working out when the sandbox should save,  but very importantly,
        /// In addition to level LOCKS, item simness etc, they control if an item reacts to 'physics' or not,
        /// and things like score.
        /// </summary>
        private SimulationStatus _simulationStatus = SimulationStatus.Stopped;

        /// <summary>
        /// TWO player and SP levels as well as working out when the sandbox should save,  but very importantly,
        /// In addition to level LOCKS, item simness etc, they control if an item reacts to 'physics' or not,
        /// and things like score.
        /// </summary>
        public SimulationStatus SimulationStatus
        {
            get { return _simulationStatus; }
            set
            {
                // Solution items are moved off the paper by one paper size when leaving Editing,
                // so they sit out of the way during a run, and one more of this item type becomes
                // available while they are gone. The editor position is stored first so it can be
                // put back.
                if (_simulationStatus == SimulationStatus.Editing && IsSolutionItem && !CurrentLevel.IsSolutionTestMode)
                {
                    SolnItemInitPosition = Position;
                    Position += CurrentLevel.SandBoxFile.PaperSize.ToVector2();
                    SimulationStartPosition = Position;
                    CurrentLevel.ItemRegister[ItemType].TotalAllowed++;
                }

                // The status is stored before the start or stop handlers run, so those handlers
                // and anything they call already see the new status. State, temperature and sensor
                // flag are reset on every change, including a change to the same status.
                _simulationStatus = value;
                ItemPhysicalState = ItemPhysicalState.Normal;
                Temperature = 0;
                ResetSensorState();

                if (_simulationStatus == SimulationStatus.Running)
                {
                    OnSimulationStart();
                }
                else if (_simulationStatus == SimulationStatus.Stopped)
                {
                    OnSimulationStop();
                }

                // This check runs after the new status is stored, so it only fires when the status
                // becomes Editing. It puts the solution item back at its saved editor position and
                // takes back the allowance given out on leaving Editing.
                if (_simulationStatus == SimulationStatus.Editing && IsSolutionItem && !CurrentLevel.IsSolutionTestMode)
                {
                    Position = SolnItemInitPosition;
                    SimulationStartPosition = Position;
                    CurrentLevel.ItemRegister[ItemType].TotalAllowed--;
                }
            }
        }
        #endregion

        #region score


        /// <summary>
        /// per item - stars counter etc
        /// </summary>
        public int ScoreValue = 50;

        /// <summary>
        /// Allows the UI to display a small glassic colour sharpe behind the 'score value'
        /// </summary>
        public Color ScoreColour = Color.White;
        #endregion

        #region Tempreature and Item State

        /// <summary>
        /// Every Item 'can'  be set on fire based on their properties.   The result of most item's on fore is combustion,
        /// where an item stop's reacting to physics, has a new graphics etc.   See also the Breakable property.
        /// </summary>
        public float Temperature = 0;

        /// <summary>
        /// Control how much heat is required to set it on fire,  chance of it being set on fire,
        /// </summary>
        public float MaxTemperature = 100;

        /// <summary>
        /// Temperature reduction,  avoids crazy flame skating accross fire sources.
        /// </summary>
        public float MinTemperature = -100;

        /// <summary>
        /// Some items block the normal scope of an explosion
        /// </summary>
        private bool _isBreakable = false;

        private bool _isExplosive;


        #endregion


        #region Electrical

        /// <summary>
        /// Used to guage whether this item can be part of an electrical circuit (has a bulb,  explosive etc but not of
        /// PowerSource Category
        /// </summary>
        protected bool IsElectricItem;

        /// <summary>
        /// Controls if the item is 'dangerous' to touch and wether an overlay is shown in the Sandbox Scene
        /// </summary>
        public bool IsOn;

        /// <summary>
        /// Used to control if an item initially enters an electrical circuit,  In the load function each time a line is select,  
        /// either Is on, or is electric item is true and the electric graph through the level is ran. Otherwise the IsOn 
        /// is set to false
        /// </summary>
        public bool IsElectricityOn;

        /// <summary>
        /// The Items in the sandbox exists over a real period of time - any tween basedd animations are ran independantly
        /// by sync set up per item.
        /// </summary>
        public bool DoElectricShockAnimation = false;

        /// <summary>
        /// Gets the list of items that are part of the current electrical circuit.
        /// </summary>
        public List<ChaoticBaseSandboxEntity> ConnectedElectricalItems = new List<ChaoticBaseSandboxEntity>();
        #endregion


        /// <summary>
        /// Controls whether an item php body is a sensor (ie,  only for collision area) or a real item
        /// </summary>
        private bool _isSensor;

        /// <summary>
        /// Controls whether an item php body is a sensor (ie,  only for collision area) or a real item
        /// </summary>
        private bool _initialSensorSetting;

        /// <summary>
        /// Controls whether an item php body is a sensor (ie,  only for collision area) or a real item
        /// </summary>
        public bool IsSensor
        {
            get { return _isSensor; }
            set
            {
                _isSensor = value;
                // The setter stores the value before touching the collider. A failure to set it on
                // the body is logged and does not undo the stored value.
                try
                {
                    if (PhysicCollider != null)
                    {
                        PhysicCollider.IsSensor = value;
                    }
                }
                catch
                {
                    vxConsole.WriteError("Could not set sensor bool for " + Id);
                }
            }
        }

        /// <summary>
        /// Reset the sensor to it's initial stated in header .sdk (default - false)
        /// </summary>
        /// <param name="initSensorState"></param>
        protected void SetInitialSensorState(bool initSensorState)
        {
            _initialSensorSetting = initSensorState;
            // Sets the stored default and applies it right away.
            ResetSensorState();
        }

        /// <summary>
        /// Reset the sensor to it's initial stated in header .sdk (default - false)
        /// </summary>
        protected void ResetSensorState()
        {
            IsSensor = _initialSensorSetting;
        }

        #region Sim Control

        public EntityPulleyWheel Wheel;

        /// <summary>
        /// Called when the simulation is play mode, some objects get 'special properties'
        /// </summary>
        protected virtual void OnSimulationStart()
        {
            _acceleration = Vector2.Zero;
            // The backing field is set directly, so the collider's sensor flag is not touched
            // here. The collider is synced by the IsSensor setter, which runs from the status
            // change before this method.
            _isSensor = _initialSensorSetting;

            if (PhysicCollider != null)
            {
                ResetCollisionCategories();

                DiaAlphaReq = 0;
                if (IsDynamic)
                {
                    PhysicCollider.BodyType = BodyType.Dynamic;

                    PhysicCollider.FixedRotation = false;
                }
                else
                {
                    PhysicCollider.BodyType = BodyType.Static;
                    PhysicCollider.FixedRotation = true;
                }

                // Disabling and then enabling the body again, after its body type has changed,
                // makes the physics world take up the new static or dynamic setting before the
                // body is woken and its motion cleared.
                PhysicCollider.Enabled = false;
                PhysicCollider.Enabled = true;
                PhysicCollider.Awake = true;
                PhysicCollider.AngularVelocity = 0;
                PhysicCollider.LinearVelocity = Vector2.Zero;
                PhysicCollider.ResetDynamics();

                SetSimulationStartPosition();
            }

            SelectionState = vxSelectionState.None;

            DoDraw = true;
        }

        /// <summary>
        /// Called when we return hit back to editing,  typically we must reset the position of the 
        /// item back to the user placement on the sandbox
        /// </summary>
        protected virtual void OnSimulationStop()
        {
            _isSensor = _initialSensorSetting;
            ItemPhysicalState = ItemPhysicalState.Normal;
            ResetGravity();

            if (PhysicCollider != null)
            {
                // The item goes back to the position and rotation saved when play started, before
                // collision and body settings are reset.
                GotoSimulationStartPosition();
                ResetCollisionCategories();
                PhysicCollider.FixedRotation = true;
                DiaAlphaReq = 1f;
                PhysicCollider.BodyType = BodyType.Static;
                PhysicCollider.Awake = false;
                PhysicCollider.FixedRotation = true;

                PhysicCollider.LinearVelocity = Vector2.Zero;
                PhysicCollider.ResetDynamics();

                PhysicCollider.Awake = false;

                // The same disable and enable pair as at start of play. It comes last here, after
                // the move back to the start position and the reset of dynamics, so the body
                // re-enters the world still and static.
                PhysicCollider.Enabled = false;
                PhysicCollider.Enabled = true;
            }

            DoDraw = true;
        }

        /// <summary>
        /// Control how most interact with each other in a level in the sandbox, see also collision meta data
        /// </summary>
        public virtual void ResetCollisionCategories()
        {
            PhysicCollider.CollidesWith = Category.All;
        }

        /// <summary>
        /// Resets the gravity of the item so it is affected by gravity again.
        /// </summary>
        public override void ResetGravity()
        {
            base.ResetGravity();

            if (PhysicCollider != null)
            {
                PhysicCollider.IgnoreGravity = false;
            }
        }

        #endregion

        #region Burning State

        /// <summary>
        /// Called when an item is over temperatured,  item might 'burn'
        /// </summary>
        protected virtual void OnMaxTemperatureReached()
        {
            if (ItemMaterial == ItemMaterialType.Wood)
            {
                // Only wood that is not already burning or broken catches fire. The fire sound
                // plays only on that change.
                if (ItemPhysicalState != ItemPhysicalState.Broken && ItemPhysicalState != ItemPhysicalState.OnFire)
                {
                    ItemPhysicalState = ItemPhysicalState.OnFire;
                    vxAudioManager.PlaySound(this, GeneralSoundEffects.FireStart, 1f, 0f, true);
                }
            }
            // The temperature is clamped to the limit for every material, not only wood.
            Temperature = Math.Min(MaxTemperature, Temperature);


            if (MaxTemperatureReached != null)
            {
                MaxTemperatureReached.Invoke(this, new ChaoticBaseSandboxEntityEventArgs(this));
            }
        }

        /// <summary>
        /// Called when an item is super cold,  but not suberconducting :P
        /// </summary>
        public virtual void OnMinTemperatureReached()
        {
            Temperature = Math.Max(MinTemperature, Temperature);

            if (MinTemperatureReached != null)
            {
                MinTemperatureReached.Invoke(this, new ChaoticBaseSandboxEntityEventArgs(this));
            }
        }

        /// <summary>
        /// Items might break - ie in cutscnene,  wood planks can be broken and displayed using glassics,  pre rendered destrucible objects
        /// more complex might be passed to a particle system
        /// </summary>
        [vxShowInInspector("Is Breakable", vxInspectorCategory.Physics, null, true)]
        public bool IsBreakable
        {
            get { return _isBreakable; }
            set { _isBreakable = value; }
        }

        /// <summary>
        /// Play the animations of item become 'broken'. (gravity, etc will again not effect the item)
        /// </summary>
        public void BreakItem()
        {
            // Breaking only happens while the level is playing, on a breakable item that is not
            // already broken. The subclass handler and the event run before the state becomes
            // Broken, so they still see the earlier state.
            if (CurrentLevel.SimulationStatus == SimulationStatus.Running
                && IsBreakable && ItemPhysicalState != ItemPhysicalState.Broken)
            {
                OnItemBroken();

                if (ItemBroken != null)
                {
                    ItemBroken.Invoke(this, new ChaoticBaseSandboxEntityEventArgs(this));
                }

                ItemPhysicalState = ItemPhysicalState.Broken;
                CurrentLevel.ParticleSystem.SpawnParticle(ParticleTypes.EntityCreated, this);
            }
        }

        /// <summary>
        /// Called when an item is broken,  result is an item should play an animation or animations,
        /// and their particles.   The item might remain in the sandbox in their 'broken' absolutely motionless mode.
        /// IsBreakable and WHen Max Temperature is set on the item via the Editor,   the item become's broken.
        /// </summary>
        protected virtual void OnItemBroken()
        {
        }

        #endregion

        #region explosive

        /// <summary>
        /// Explosions set off chain reactions,  some, like wood,  are explosive - ONLY wood can react to explosion.
        /// THEY EXPLODE WHEN AN EXPLOSION OR COMBUSTION OCCURS,  NOT WHEN TOUCHED,  
        /// </summary>
        [vxShowInInspector("Is Explosive", vxInspectorCategory.Physics, "Does this item react to explosives and fire", true)]
        public bool IsExplosive
        {
            get { return _isExplosive; }
            set { _isExplosive = value; }
        }

        /// <summary>
        /// Users have eplicitly explode items that are listed as explosive = true.
        /// </summary>
        /// <param name="sender"></param>
        public void Explode(ChaoticBaseSandboxEntity sender)
        {
            // Explosions follow the same rules as breaking: only while playing, only for explosive
            // items, and never for an item already broken. Afterwards the item counts as Broken,
            // so it cannot explode or break again.
            if (CurrentLevel.SimulationStatus == SimulationStatus.Running
                && IsExplosive && ItemPhysicalState != ItemPhysicalState.Broken)
            {
                OnItemExplode(sender);

                if (ItemExploded != null)
                {
                    ItemExploded.Invoke(this, new ChaoticBaseSandboxEntityEventArgs(this));
                }

                ItemPhysicalState = ItemPhysicalState.Broken;
                InitParticle(ParticleTypes.Scorch);
            }
        }

        public virtual void DelayExplode(ChaoticBaseSandboxEntity sender, int delay)
        {
        }

        /// <summary>
        /// Item physical state can be chagned to boken/fuleed/not but they still react the same to 
        /// physics (gravity, explosives,  on fire, collisions etc).  both an explosion and broken events
        /// amy represent differnet actually happeing events in a level.
        /// </summary>
        /// <param name="sender"></param>
        protected virtual void OnItemExplode(ChaoticBaseSandboxEntity sender)
        {
        }

        #endregion

        /// <summary>
        /// Copy of item is a '+' where after copy it's placed into the sandbox automatically to allow rapid duplication of items
        /// User just has to rotate and move the next copy - balls dispearing off into the distance don;t need to be selected
        /// and duplicated using a conventionall 'copy and paste'
        /// </summary>
        public Vector2 Up
        {
            get { return new Vector2(-(float) Math.Sin(PhysicCollider.Rotation), (float) Math.Cos(PhysicCollider.Rotation)); }
        }


        /// <summary>
        /// Many items provide more complex anchor points,  ie,  a box item might offer 4 anchor points for a Rope,  while a ball item only has
        /// centre of ball.
        /// </summary>
        public virtual Vector2 RopeAnchorPoint
        {
            get { return Vector2.Zero; }
        }

        public virtual void TurnOn()
        {
            IsOn = true;
            DoElectricShockAnimation = true;
        }

        public virtual void TurnOff()
        {
            IsOn = false;
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Initialises a new instance of the ChaoticBaseSandboxEntity
        /// </summary>
        /// <param name="level">The current level.</param>
        /// <param name="position">The position of the entity.</param>
        /// <param name="IsDynamic">If the entity is effected purely by Gravity.</param>
        public ChaoticBaseSandboxEntity(vxGameplayScene2D level, Vector2 position, bool IsDynamic = false)
            : base(level, null, position)
        {
            ItemType = GetItemTypeKey();

            // The default Direction is right.
            ItemDirection = ItemDirection.Right;
            SetMaterialType(ItemMaterialType.Inert);
            SpriteEffect = SpriteEffects.None;

            ItemPhysicalState = ItemPhysicalState.Normal;

            if (CurrentLevel.GamePlayType == vxStartGameMode.Blank)
            {
                _simulationStatus = SimulationStatus.Editing;
            }
            else
            {
                _simulationStatus = SimulationStatus.Stopped;
            }

            SetEditorStartPosition();
            SetSimulationStartPosition();

            this.IsDynamic = IsDynamic;

            CurrentLevel.SandboxItems.Add(this);
            CurrentLevel.TotalCount += 1;

            // Ids take the form of the lowercase full type name, a dot and a counter, starting at
            // 1. The loop moves on to the next number until the id is not in the level's register.
            // For example, if ".1" and ".2" are taken, the item gets ".3".
            int id = 1;
            bool doid = true;
            string idstr = GetType() + "." + id;
            idstr = idstr.ToLower();

            while (doid)
            {
                if (CurrentLevel.IDRegister.Contains(idstr))
                {
                    id += 1;
                }
                else
                {
                    doid = false;
                }

                // The string is rebuilt after every check, even the last one. When the id is free,
                // this rebuild uses the same counter, so the loop exits with the free id.
                idstr = GetType() + "." + id;
                idstr = idstr.ToLower();
            }

            Id = idstr;

            CurrentLevel.IDRegister.Add(Id);
            // The name uses the level's total count, which is only ever increased here. So names
            // can differ from the Id counter, which reuses numbers freed by disposed items.
            _name = GetType() + "." + CurrentLevel.TotalCount;

            ModifyTextureOrigin = new Vector2(ModifyTextureBounds.Width/2, ModifyTextureBounds.Height/2);

            BounceCount = (int) Position.Length();

            DoCreationAnimation = CurrentLevel.DoCreationAnimation;

            if (DoCreationAnimation)
            {
                InitParticle(ParticleTypes.EntityCreated);
            }

            // Placing an item while stopped takes one from the allowance for its type, never going
            // below zero. The key check skips types that are not in the level's register.
            if (CurrentLevel.AddItem && CurrentLevel.SimulationStatus == SimulationStatus.Stopped
                && CurrentLevel.ItemRegister.ContainsKey(ItemType))
            {
                CurrentLevel.ItemRegister[ItemType].TotalAllowed -= 1;
                CurrentLevel.ItemRegister[ItemType].TotalAllowed = MathHelper.Max(0,
                    CurrentLevel.ItemRegister[ItemType].TotalAllowed);
            }
        }

        protected void InitParticle(object key)
        {
            CurrentLevel.ParticleSystem.SpawnParticle(key, this);
        }

        /// <summary>
        /// Sets the first values of the entity with data from a ItemStruct.
        /// </summary>
        /// <param name="itemStruct">The ItemStruct to import.</param>
        public virtual void InitisaiseItem(ItemStructRev2 itemStruct)
        {
            _name = itemStruct.id;
            Position = itemStruct.Position;
            Rotation = itemStruct.Rotation;
            IsSolutionItem = itemStruct.IsSolnItem;
            StartPos = itemStruct.Position;

            if (itemStruct.ItemDirection == ItemDirection.Left)
            {
                OnDirectionFlip();
            }

            SetUserData();
        }

        /// <summary>
        /// Part of the Rev 1.1 design but currently left in.
        /// </summary>
        /// <param name="rev1Struct"></param>
        public void InitisaiseItem(ItemStruct rev1Struct)
        {
            InitisaiseItem(new ItemStructRev2(rev1Struct));
        }

        /// <summary>
        /// Disposes the entity.
        /// </summary>
        public override void Dispose()
        {
            IsDisposing = true;

            // A failure while disposing the physics body is written to the console and does not
            // stop the rest of the clean-up.
            try
            {
                if (PhysicCollider != null)
                {
                    PhysicCollider.Dispose();
                }
            }
            catch (Exception ex)
            {
                vxConsole.WriteException(this, ex);
            }

            // Removal from the level's item list and id register frees the Id number for the next
            // item of this type.
            if (CurrentLevel.SandboxItems.Contains(this))
            {
                CurrentLevel.SandboxItems.Remove(this);
            }

            CurrentLevel.IDRegister.Remove(Id);

            // Outside Editing, disposing an item gives one back to the allowance for its type. In
            // Editing nothing is given back.
            if (CurrentLevel.SimulationStatus != SimulationStatus.Editing
                && CurrentLevel.ItemRegister.ContainsKey(ItemType))
            {
                CurrentLevel.ItemRegister[ItemType].TotalAllowed += 1;
            }

            // Every joint hooked to this item as BodyA is disposed along with it.
            foreach (var joint in ConnectedJoints)
            {
                joint.Dispose();
            }

            base.Dispose();
        }

        /// <summary>
        /// Called when a joint is connected to this entity as a BodyA
        /// </summary>
        public virtual void OnJointHookedUp(ChaoticBaseJoint joint)
        {
            // This item is BodyA of the specified joint
            ConnectedJoints.Add(joint);
        }

        public virtual void OnJointDisposed(ChaoticBaseJoint joint)
        {
        }


        #region Start Position

        /// <summary>
        /// Sets the current position and rotation to global values.
        /// It would be set when the user sets the entity in the Editor the first time.
        /// </summary>
        public virtual void SetEditorStartPosition()
        {
            editorStartPosition = Position;
            editorStartRotation = Rotation;
        }

        /// <summary>
        /// Sets the entity with it's start position and rotation settings.
        /// </summary>
        public virtual void GotoEditorStartPosition()
        {
            Position = editorStartPosition;
            Rotation = editorStartRotation;
        }

        /// <summary>
        /// Sets the current position and rotation to global values.
        /// It would be set when the simulation is set to playing the first time.
        /// </summary>
        public virtual void SetSimulationStartPosition()
        {
            SimulationStartPosition = Position;
            SimulationStartRotation = Rotation;
        }

        /// <summary>
        /// Sets the entity with it's start position and rotation settings.
        /// </summary>
        public virtual void GotoSimulationStartPosition()
        {
            Position = SimulationStartPosition;
            Rotation = SimulationStartRotation;
        }

        #endregion

        /// <summary>
        /// Flips the direction of the item.
        /// </summary>
        public virtual void OnDirectionFlip()
        {
            if (ItemDirection == ItemDirection.Left)
            {
                ItemDirection = ItemDirection.Right;
                SpriteEffect = SpriteEffects.None;
                FlipFactor = 1;
            }
            else
            {
                ItemDirection = ItemDirection.Left;
                SpriteEffect = SpriteEffects.FlipHorizontally;
                FlipFactor = -1;
            }
        }

        /// <summary>
        /// selected the firstmouse cursor down item
        /// </summary>
        public void OnMainInputDown()
        {
            PositionOnFirstSelect = Position;
        }


        public void OnMainInputUp()
        {
            // A move is only recorded as an undoable command when the item travelled more than one
            // unit since input went down, so clicks and tiny jitters add no entries.
            if ((PositionOnFirstSelect - Position).Length() > 1)
            {
                CurrentLevel.CommandManager.Add(new cmdOnItemMove(CurrentLevel, Id, PositionOnFirstSelect, Position));
            }

            // The next press starts measuring from the current position.
            PositionOnFirstSelect = Position;
        }

        #endregion

        /// <summary>
        /// Gets the key for the Item as defined in the sdk file.
        /// </summary>
        /// <returns></returns>
        protected virtual string GetItemTypeKey()
        {
            return GetType().Name;
        }

        #region Event Code

        /// <summary>
        /// Called when this item is selected.
        /// </summary>
        public override void OnSelected()
        {
            Console.WriteLine("OnSelected");
            SetPropertiesData();
        }

        /// <summary>
        /// Called when the entity is unselected (If it was selected as a Sandbox Scene).
        /// </summary>
        public override void OnUnSelected()
        {
            base.OnUnSelected();
        }

        #endregion

        #region Custom Methods

        /// <summary>
        /// Sets the user data for a PhysicCollider.
        /// </summary>
        public virtual void SetUserData()
        {
            if (PhysicCollider != null)
            {
                PhysicCollider.UserData = this;
            }
        }

        /// <summary>
        /// Forces all the items to wake up.
        /// </summary>
        protected void WakeUpAllItems()
        {
            CurrentLevel.WakeUpAllItems = true;
        }

        /// <summary>
        /// Adds a Child sandbox entity.
        /// </summary>
        /// <param name="item"></param>
        public virtual void AddChildComponent(ChaoticBaseSandboxEntity item)
        {
            ChildrenEntities.Add(item);
        }

        #endregion

        #region Draw Code

        private Rectangle _alternativeTextureSourceRectangle;

        /// <summary>
        /// Set to true if the object needed a mask drawn.
        /// </summary>
        private bool HasAdditionalTexture;

        protected virtual void DrawSelectionHandles()
        {
            if (SelectionState == vxSelectionState.Selected)
            {
                if (IsLocked)
                {
                    ModifyTextureSource.Location = SelLockedPosition;
                }
                else
                {
                    ModifyTextureSource.Location = CurrentLevel.SelectionMode == SelectionMode.Pan
                        ? SelPanPosition
                        : SelRotPosition;
                }

                ModifyTextureBounds.Location = Position.ToPoint();

                vxGraphics.SpriteBatch.Draw(vxGraphics.MainSpriteSheet, ModifyTextureBounds, ModifyTextureSource,
                    Color.White, PhysicCollider.Rotation, ModifyTextureOrigin, SpriteEffect, LayerDepth);
            }
        }

        /// <summary>
        /// Called before the Draw event.
        /// </summary>
        /// <param name="renderpass"></param>
        public override void PreDraw(string renderpass)
        {
            base.PreDraw(renderpass);

            if (IsBackImageVisible)
            {
                // The back image is drawn once. The flag is cleared so it must be set again for
                // each frame that needs it.
                SpriteBatch.Draw(MainSpriteSheet, Position, new Rectangle(1060, 832, 64, 64), Color.White*Alpha,
                    Rotation, new Vector2(32, 32), Scale*2, SpriteEffect, LayerDepth);
                IsBackImageVisible = false;
            }

            DrawSelectionHandles();
        }

        /// <summary>
        /// When true, a back image is drawn behind the item on the next pre-draw.
        /// </summary>
        public bool IsBackImageVisible = false;

        private void DrawLock()
        {
            if (IsLocked && DoDraw && HasLockTexture)
            {
                vxGraphics.SpriteBatch.Draw(MainSpriteSheet, Position + Origin, LockSourceRectangle, Color.White*DiaAlpha,
                    0, Vector2.Zero, 0.65f, SpriteEffect, LayerDepth);
                
            }
        }

        public void DrawOverlayIcons()
        {

            if (_isSolutionItem)
            {
                // A solution item shows its marker and lock icon only in Editing outside solution
                // test mode, or in test mode while not playing.
                if ((_isSolutionItem && !CurrentLevel.IsSolutionTestMode && CurrentLevel.SimulationStatus == SimulationStatus.Editing) ||
                    (_isSolutionItem && CurrentLevel.IsSolutionTestMode && CurrentLevel.SimulationStatus != SimulationStatus.Running))
                {
                    vxGraphics.SpriteBatch.Draw(MainSpriteSheet, Position + Origin, solnImage, Color.White*DiaAlpha, 0,
                        Vector2.Zero, 1f, SpriteEffect, LayerDepth);

                    DrawLock();
                }
            }
            else
            {
               DrawLock();
            }

            if (IsElectricItem)
            {
                // The electric icon is placed at the top left of the main frame, offset by a
                // further 8 units on each side.
                Vector2 loc = Position + new Vector2(-MainSourceRectangle.Width-16, -MainSourceRectangle.Height-16) / 2;
                vxGraphics.SpriteBatch.Draw(MainSpriteSheet, loc, ElectricIconTxtrSource, Color.White * DiaAlpha, 0,
                    Vector2.Zero, 1f, SpriteEffect, LayerDepth);
            }
        }

        /// <summary>
        /// Called after the Draw event.
        /// </summary>
        /// <param name="renderpass"></param>
        public override void PostDraw(string renderpass)
        {
        }

        /// <summary>
        /// Main Draw method of the Item.
        /// </summary>
        /// <param name="camera"></param>
        /// <param name="renderpass"></param>
        public override void Draw(vxCamera camera, string renderpass)
        {
            if (DoDraw)
            {
                // The diagram alpha eases toward the requested value each frame. It is requested
                // to 0 at play start and 1 at stop, so the main sprite, drawn with 1 - DiaAlpha,
                // fades in as the diagram fades out.
                DiaAlpha = vxMathHelper.Smooth(DiaAlpha, DiaAlphaReq, 4);

                Color Displaycolour = DisplayColor;

                // Only a positive temperature tints the colour, shifting it toward red in step
                // with Temperature/MaxTemperature. At 50 out of 100, it is a half blend.
                if (Temperature > 0)
                {
                    Displaycolour = Color.Lerp(DisplayColor, Color.Red, Temperature/MaxTemperature);
                }

                if (UsesSpriteSheet)
                {
                    MainDestinationRectangle.Location = Position.ToPoint();
                    DiaDestinationRectangle.Location = MainDestinationRectangle.Location;

                    if (float.IsNaN(Position.X))
                    {
                        Console.WriteLine("OMG NAN");
                    }

                    vxGraphics.SpriteBatch.Draw(MainSpriteSheet, Position,
                        IsOn && HasOnTexture ? OnSourceRectangle : MainSourceRectangle, Displaycolour*Alpha*(1 - DiaAlpha),
                        Rotation, TextureSpriteOrigin, Scale, SpriteEffect, LayerDepth);

                    if (HasAdditionalTexture)
                    {
                        vxGraphics.SpriteBatch.Draw(MainSpriteSheet, MainDestinationRectangle, AdditionalTextureSource,
                            Displaycolour*AdditionalTextureAlpha, PhysicCollider.Rotation, TextureSpriteOrigin,
                            SpriteEffect,
                            LayerDepth);
                    }
                }
                else
                {
                    base.Draw(camera, renderpass);
                }

                DrawAnimation();
            }
        }

        public virtual void DrawDiagramVersion()
        {
            if (HasDiagram)
            {
                if (UsesSpriteSheet)
                {
                    vxGraphics.SpriteBatch.Draw(MainSpriteSheet, Position, DiaSourceRectangle,
                        (IsSolutionItem ? Color.DeepPink:Color.White)*DiaAlpha*(IsSolutionItem?0.5f:1f),
                        Rotation, TextureSpriteOrigin, Scale, SpriteEffect, LayerDepth);
                }
                else if (DiagramTexture != null)
                {
                    vxGraphics.SpriteBatch.Draw(DiagramTexture, Position, null, Color.White*Alpha, Rotation, Origin,
                        Scale, SpriteEffect, LayerDepth);
                }
            }

            DrawOverlayIcons();
        }

        /// <summary>
        /// Draws the souce rectangle of a spritesheet based on the item in the main Editor.
        /// </summary>
        /// <param name="Engine"></param>
        /// <param name="ItemType"></param>
        /// <param name="Bounds"></param>
        public static void DrawIcon(vxEngine Engine, string ItemType, Rectangle Bounds, bool Enabled = true,
            float highlight = 1f, bool HasBackground = true)
        {
            if (ItemType != CoreItemType.Item_None.ToString())
            {
                if (vxEntityRegister.EntityDefinitions.ContainsKey(ItemType)
                    && vxEntityRegister.EntitySpriteSheetRegister.ContainsKey(ItemType))
                {
                    var scene = (ChaoticBaseLevelScene) Engine.CurrentScene;

                    Point Size = vxEntityRegister.EntitySpriteSheetRegister[ItemType].Size;
                    Rectangle Location = vxEntityRegister.EntitySpriteSheetRegister[ItemType].IconSource;

                    Color col = Color.White;
                    if (ChaoticUI.Colors.SubCategoryColours.Contains(ItemType))
                    {
                        col = (Color) ChaoticUI.Colors.SubCategoryColours[ItemType];
                    }
                    col *= highlight;

                    if (HasBackground)
                    {
                        vxGraphics.SpriteBatch.Draw(vxGraphics.MainSpriteSheet, Bounds, Rectangle.Empty,
                            Enabled ? col : col*0.5f);
                    }
                    
                    // The icon is scaled by the width of the bounds over 160, then centred. For
                    // example, 80-wide bounds halve a 64x64 icon to 32x32.
                    float k = Bounds.Width / 160f;

                    Rectangle PositionRect = new Rectangle(Bounds.X + (Bounds.Width / 2) - Size.X / 2,
                        Bounds.Y + (Bounds.Height / 2) - Size.Y / 2, Size.X, Size.Y);

                    PositionRect = new Rectangle(
                       Bounds.X + (Bounds.Width / 2) - (int)(Size.X * k) / 2,
                        Bounds.Y + (Bounds.Height / 2) - (int)(Size.Y * k) / 2,
                        (int)(Size.X * k), (int)(Size.Y * k));


                    if (Enabled)
                    {
                        // When enabled, a half-black shadow copy is drawn 3 units down and right,
                        // then the position is moved back for the main draw.
                        PositionRect.Location += new Point(3);
                        vxGraphics.SpriteBatch.Draw(vxEntityRegister.EntitySpriteSheetRegister[ItemType].SpriteSheet,
                            PositionRect, Location, Color.Black * 0.5f, 0f, Vector2.Zero, SpriteEffects.None, 1);
                        PositionRect.Location -= new Point(3);
                    }

                    vxGraphics.SpriteBatch.Draw(vxEntityRegister.EntitySpriteSheetRegister[ItemType].SpriteSheet, PositionRect, Location,
                        Enabled ? Color.White*highlight : Color.Gray*0.5f, 0f, Vector2.Zero, SpriteEffects.None, 1);

                    if (ItemType == "Sci_ItemMultiplier_Entry" || ItemType == "Sci_ItemMultiplier_Exit")
                    {
                        vxGraphics.SpriteBatch.Draw(vxEntityRegister.EntitySpriteSheetRegister[ItemType].SpriteSheet, new Rectangle(1314, 192, 96, 96), Location,
                        Enabled ? (ItemType == "Sci_ItemMultiplier_Entry" ? Color.DeepSkyBlue : Color.DeepPink) * highlight : Color.Gray * 0.5f, 0f, Vector2.Zero, SpriteEffects.None, 1);
                    }
                 }
            }
        }
        #endregion

        #region OnStuff Method

        /// <summary>
        /// Called when an entity has finished it's first update call.
        /// </summary>
        public override void
            OnFirstUpdate()
            {
            if (PhysicCollider != null)
            {
                PhysicCollider.CollisionCategories = Category.Cat2;

                //Editor
                if (SimulationStatus != SimulationStatus.Running)
                {
                    PhysicCollider.BodyType = BodyType.Static;
                    PhysicCollider.FixedRotation = true;
                }
                else
                {
                    //Play
                    if (!IsDynamic) //Items that have Custom BodyType Behaviour
                    {
                        PhysicCollider.BodyType = BodyType.Static;
                        PhysicCollider.FixedRotation = true;
                    }
                    else //Items that have Default Behaviour.
                    {
                        PhysicCollider.BodyType = BodyType.Dynamic;
                        PhysicCollider.FixedRotation = false;
                    }
                }
            }

            if (DoCreationAnimation)
            {
                PlayAnimation(ItemCreationAnimation);
                SetUserData();

                try
                {
                    // Failures while playing the creation sound are ignored, so they cannot stop
                    // the first update.
                    PlaySound(true);
                }
                catch
                {
                }
            }

        }

        public virtual void PlaySound(bool PlayStartSound)
        {
            if (PlayStartSound)
            {
                vxAudioManager.PlaySound(this, GeneralSoundEffects.OnHitBasic, 1, 0, true);


                // The creation sound cycles with the number of entities in the level: remainder 1
                // plays the first sound, remainder 2 the second, and 0 the third.
                switch (CurrentLevel.Entities.Count % 3)
                {
                    case 1:
                        vxAudioManager.PlaySound(this, GeneralSoundEffects.OnCreation1, 1, 0, true);
                        break;
                    case 2:
                        vxAudioManager.PlaySound(this, GeneralSoundEffects.OnCreation2, 1, 0, true);
                        break;
                    default:
                        vxAudioManager.PlaySound(this, GeneralSoundEffects.OnCreation3, 1, 0, true);
                        break;
                }
            }

        }

        /// <summary>
        /// The number of update cycles since the item was created.
        /// </summary>
        protected int sndfxwait;

        /// <summary>
        /// Called every update cycle.
        /// </summary>
        public override void Update()
        {
            base.Update();


            // Calculate Acceleration
            _acceleration = (Velocity - PreviousVelocity)/vxTime.ElapsedTime;

            sndfxwait++;


            if (PhysicCollider != null && SelectionState == vxSelectionState.Selected)
            {
                // Constrain to nice values
                if (CurrentLevel.SimulationStatus != SimulationStatus.Running && CurrentLevel.SnapMode == SnapMode.On)
                {
                    PhysicCollider.Position =
                        vxMathHelper.RoundVector2(PhysicCollider.Position, 0.25f);
                }

                if (CurrentLevel.SelectionMode == SelectionMode.Rotate
                    && ItemEditingState == ItemSelectionState.Rotate && !IsLocked)
                {
                    if (vxInput.IsNewMouseButtonPress(MouseButtons.LeftButton) ||
                        vxInput.IsNewTouchPressed())
                    {
                        // The rotation at the start of the drag is kept, so one undo command can
                        // cover the whole drag.
                        OriginalRotation = Rotation;
                    }

                    if (vxInput.MouseState.LeftButton == ButtonState.Pressed || (vxInput.TouchCollection.Count > 0 &&
                        vxInput.TouchCollection[0].State == TouchLocationState.Moved))
                    {
                        // Vertical cursor movement turns the item. 100 units of movement give one
                        // radian.
                        float delta = vxInput.Cursor.Y - vxInput.PreviousCursor.Y;
                        float rotation = Rotation + (delta/100f);
                        // adj is how far the rotation lies from the nearest lower multiple of a
                        // quarter turn, as an absolute value. Sig holds the sign of the rotation,
                        // so the snap moves in the right direction for negative angles.
                        float adj = Math.Abs(rotation%MathHelper.PiOver2);

                        var Sig = 0f;
                        if (rotation != 0)
                        {Sig = rotation/Math.Abs(rotation); }


                        // Within 0.1 radians of a multiple of a quarter turn, the rotation snaps
                        // onto it. For example, 1.62 gives adj of about 0.049, so it snaps to
                        // about 1.571. 1.48 gives adj above pi/2 - 0.1, so it is raised to about
                        // 1.571.
                        if (adj < 0.1f)
                        {
                            rotation -= adj*Sig;
                        }
                        else if (adj > MathHelper.PiOver2 - 0.1f)
                        {
                            rotation += (MathHelper.PiOver2 - adj)*Sig;
                        }

                        Rotation = rotation;

                        vxConsole.WriteToScreen(this, Rotation%MathHelper.PiOver2);

                    }
                    else if (vxInput.IsNewMouseButtonRelease(MouseButtons.LeftButton) || vxInput.IsTouchReleased())
                    {
                        // A rotate command is only added when the release ends with a rotation
                        // different from the one at the start of the drag.
                        if ((OriginalRotation - Rotation) != 0)
                        {
                            CurrentLevel.CommandManager.Add(new cmdOnItemRotate(CurrentLevel, Id, OriginalRotation, Rotation));
                        }
                    }
                }
            }

            // Reaching either limit fires its handler on every update while the temperature stays
            // at or beyond that limit. Each handler clamps the temperature back to the limit.
            if (Temperature >= MaxTemperature)
            {
                OnMaxTemperatureReached();
            }

            else if (Temperature <= MinTemperature)
            {
                OnMinTemperatureReached();
            }

            // The temperature drifts back toward zero by 0.5 each update. From 100, it takes 200
            // updates to reach zero if no heat is added.
            if (Temperature > 0)
            {
                Temperature -= 0.5f;
            }
            else if (Temperature < 0)
            {
                Temperature += 0.5f;
            }

            if (ItemMaterial == ItemMaterialType.Wood)
            {
                // A burning wooden item raises its overlay alpha by 0.0025 per update. Starting
                // from 0, it passes 1 after about 400 updates and then breaks. Wood that is not
                // burning holds the overlay alpha at 0.
                if (ItemPhysicalState ==  ItemPhysicalState.OnFire)
                {
                    AdditionalTextureAlpha += 0.0025f;
                    if (AdditionalTextureAlpha > 1f)
                    {
                        BreakItem();
                        AdditionalTextureAlpha = 0;
                    }
                }
                else
                {
                    AdditionalTextureAlpha = 0;
                }
            }

            PreviousPosition = Position;
        }
        #endregion


        #region Physics Helper Methods

        /// <summary>
        /// Gets the Item (ChaoticBaseSandboxEntity) stored within the specified body.
        /// If there is no item in the body, it returns null.
        /// </summary>
        /// <param name="body"></param>
        /// <returns></returns>
        public static ChaoticBaseSandboxEntity GetItem(Body body)
        {
            if (body != null)
            {
                if (body.UserData != null)
                {
                    if (body.UserData is ChaoticBaseSandboxEntity)
                    {
                        return (ChaoticBaseSandboxEntity) body.UserData;
                    }
                }
            }
            return null;
        }

        protected bool IsFixtureValid(Fixture fixture)
        {
            return fixture.Body.UserData != null && fixture.Body.UserData is ChaoticBaseSandboxEntity;
        }

        protected bool IsNonSensorCollision(Fixture fixture)
        {
            var item = GetItem(fixture.Body);
            // True only when the body belongs to a sandbox item that is not a sensor.
            return item != null && item.IsSensor == false;
        }
        #endregion

        #region Sniper Panel Testing
        protected Texture2D GetTestTexture(MaterialType material, Color color)
        {
            UsesSpriteSheet = false;

            Texture2D icon = vxAssetCreator2D.TextureFromShape(PhysicCollider.FixtureList[0].Shape, material, color,
                1f);


            // The origin is set to the centre of the generated texture, and the item switches off
            // sprite sheet drawing.
            Origin = icon.Bounds.Size.ToVector2()*0.5f;

            return icon;
        }

        /// <summary>
        /// Gets the title of the item from the level's item register.
        /// </summary>
        /// <returns></returns>
        public override string GetTitle()
        {
            if (CurrentLevel.ItemRegister.ContainsKey(ItemType))
            {
                return CurrentLevel.ItemRegister[ItemType].Name;
            }
            return "";
        }

        /// <summary>
        /// Gets an icon of the current item.
        /// </summary>
        /// <param name="w"></param>
        /// <param name="h"></param>
        /// <returns></returns>
        public override Texture2D GetIcon(int w, int h)
        {
            RenderTarget2D icon = new RenderTarget2D(vxGraphics.GraphicsDevice, w, h);

            vxGraphics.GraphicsDevice.SetRenderTarget(icon);

            SpriteBatch.Begin("GetIcon()");

            DrawIcon(vxEngine.Instance, ItemType.ToString(), new Rectangle(0, 0, w, h));

            SpriteBatch.End();

            // The render target is unbound before it is returned, so it can be used as a texture.
            // The caller owns the returned target.
            vxGraphics.GraphicsDevice.SetRenderTarget(null);

            return icon;
        }

        #endregion

        #region Item Properties

        /// <summary>
        /// Loops through the values of the item and add them to the control.
        /// </summary>
        public virtual void SetPropertiesData()
        {
            vxPropertiesControl propertiesControl = CurrentLevel.PropertiesControl;

            if (propertiesControl != null)
            {
                // The control is cleared and refilled with this single item as the selection.
                propertiesControl.Clear();

                List<vxEntity> vxEntities = new List<vxEntity>
                {
                    this
                };

                propertiesControl.GetPropertiesFromSelectionSet(vxEntities);
                propertiesControl.ResetLayout();
            }
        }
        #endregion

        public static Rectangle ButtonBlank = new Rectangle(112, 832, 72, 72);
        public static Rectangle ButtonBlank_Hover = new Rectangle(112, 904, 72, 72);
    }
}
