/*
 * Runs a physics puzzle level and its sandbox editor as one 2D gameplay scene. It loads a level
 * file into sandbox entities and lets the player place, drag, rotate, flip and delete items. It
 * also switches the physics simulation between Running, Stopped and Editing. LoadContent sets
 * things up in a fixed order: theme and detail window, top-bar buttons and toolbox sheet, the
 * entity registry, the file, the starting simulation state, and last the toolbox item list built
 * from the per-type allowances the load produced. Each frame, UpdateScene handles the cursor,
 * checks level criteria to raise the results dialog once until the state changes again, and moves
 * the buttons toward targets that the SimulationStatus setter and the test-mode methods change. In
 * a blank sandbox the same class is an editor with undoable commands, a test mode that snapshots
 * and later restores the starting items, and saving with a bumped revision.
 */
namespace ChaoticWorkshop.SDK
{
    using ChaoticWorkshop.SDK.Entities;
    using ChaoticWorkshop.SDK.UI;
    using ChaoticWorkshop.SDK.UI.Controls;
    using ChaoticWorkshop.SDK.UI.Dialogs;
    using FarseerPhysics.Dynamics;
    using FarseerPhysics.Dynamics.Joints;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;
    using Microsoft.Xna.Framework.Input;
    using Microsoft.Xna.Framework.Media;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using VerticesEngine;
    using VerticesEngine.Audio;
    using VerticesEngine.Commands;
    using VerticesEngine.Community;
    using VerticesEngine.Community.Dialogs;
    using VerticesEngine.Graphics;
    using VerticesEngine.Input;
    using VerticesEngine.Input.Events;
    using VerticesEngine.Monetization;
    using VerticesEngine.Monetization.Ads;
    using VerticesEngine.Monetization.Purchases;
    using VerticesEngine.Plugins;
    using VerticesEngine.Profile;
    using VerticesEngine.Screens.Async;
    using VerticesEngine.Serilization;
    using VerticesEngine.UI;
    using VerticesEngine.UI.Controls;
    using VerticesEngine.UI.Events;
    using VerticesEngine.UI.MessageBoxs;
    using VerticesEngine.UI.Themes;
    using VerticesEngine.Utilities;

    public partial class ChaoticBaseLevelScene : vxGameplayScene2D
    {
        /// <summary>
        /// Puzzle level index. LoadContent uses it to pick the music band and build the title, and
        /// OnSaveResults uses it to index the player's level stats, so the default 0 leaves the
        /// music as it is.
        /// </summary>
        public int LevelNumber = 0;

        /// <summary>
        /// When false, broken or exploded items spawn no score particles; the handlers are still
        /// attached and detached as usual.
        /// </summary>
        public bool IsScoringEnabled = true;
        protected bool _isWorkshop = false;
        public bool IsWorkshop { get { return _isWorkshop; } }
        protected string _author = "";
        public string Author { get { return _author; } }
        /// <summary>
        /// Reads and writes straight through to the loaded level file, so it shows whatever the
        /// loader deserialised. SandBoxFile must hold a Rev2 structure or its getter's cast throws.
        /// </summary>
        public string ChaoticGameModeType
        {
            get { return SandBoxFile.GameMode; }
            set { SandBoxFile.GameMode = value; }
        }
        /// <summary>
        /// Chaos criteria stored in the level file. OnFirstUpdate initialises it and adds it to
        /// LevelCriteriaList, where UpdateScene checks it each frame.
        /// </summary>
        public ChaosModeCriteria DestructionCriteria
        {
            get { return SandBoxFile.ChaosModeCriteria; }
            set { SandBoxFile.ChaosModeCriteria = value; }
        }

        /// <summary>
        /// Wraps the base class's start mode. Blank is treated as the sandbox editor and File as a
        /// puzzle level loaded from disk throughout this class.
        /// </summary>
        public vxStartGameMode GamePlayType { get { return SandboxStartGameType; } protected set { SandboxStartGameType = value; } }

        internal int TotalCount = 0;
        protected vxSandboxFileLoadResult LoadResult;
        public LevelSelectionMode LevelSelectionMode;
        public Body body_moved;
        /// <summary>
        /// Set while a static body is being dragged, so OnNewMainInputUp can make it static again
        /// after the mouse joint is removed.
        /// </summary>
        bool IsStatic;
        private ToolboxStatus _toolboxStatus;
        private SelectionMode _selectionMode;
        internal bool DoCreationAnimation;
        private SimulationStatus _simulationStatus = SimulationStatus.Stopped;
        /// <summary>
        /// Central state switch: every assignment, even of the current value, resets physics,
        /// pushes the state to all sandbox items, rewires scoring and criteria, and re-enables or
        /// disables controls.
        /// </summary>
        public SimulationStatus SimulationStatus
        {
            get { return this._simulationStatus; }
            set
            {
                _simulationStatus = value;
                // Each state change restores gravity to 20 units along +Y and re-arms
                // SuccessFirstLoop, so AddSuccessScreen can show the results dialog again in the
                // next run.
                this.PhysicsSimulation.Gravity = Vector2.UnitY * 20; SuccessFirstLoop = true;

                DetailWindow.Close();

                // Forces and the contact list are cleared, then one 0.0167 s step is run while the
                // world is disabled before it is switched back on.
                this.PhysicsSimulation.ClearForces();
                this.PhysicsSimulation.ContactList.Clear();
                this.PhysicsSimulation.Enabled = false;
                this.PhysicsSimulation.Step(0.0167f);
                this.PhysicsSimulation.Enabled = true;
                // Items get the new status before the branch below starts particles, wires
                // handlers or starts criteria.
                for (int i = 0; i < SandboxItems.Count; i++)
                    SandboxItems[i].SimulationStatus = this._simulationStatus;
                if (this._simulationStatus == SimulationStatus.Running)
                {
                    this._toggleSimBtn.MainSpriteSheetLocation = new Rectangle(216, 360, InitToolBarBtnSize, InitToolBarBtnSize);
                    this._toggleSimBtn.HoverSpriteSheetLocation = new Rectangle(216, 432, InitToolBarBtnSize, InitToolBarBtnSize);
                    RequstedToolBoxPosition = new Vector2(130, -100);
                    DiagramPostProcess.RequestedFade = 0;

                    for (int i = 0; i < AddedParticles.Count; i++)
                        AddedParticles[i].StartSimulation();

                    for (int i = 0; i < SandboxItems.Count; i++)
                    {
                        // Handlers are attached when Running and detached only when Stopped. Two
                        // Running assignments in a row attach them twice, and going from Running
                        // straight to Editing leaves them attached. EndTest and LoadContent
                        // therefore pass through Stopped before Editing.
                        this.SandboxItems[i].ItemBroken += OnItemBroken;
                        this.SandboxItems[i].ItemExploded += OnItemExploded;
                    }

                    // Criteria entities start tracking only once the items are live and
                    // subscribed.
                    foreach (ILevelCriteriaEntity entity in this.LevelCriteriaList)
                        entity.StartSimulationForItem();

                }
                else if (_simulationStatus == SimulationStatus.Editing)
                {
                    DiagramPostProcess.RequestedFade = 1;
                }
                else if(_simulationStatus == SimulationStatus.Stopped)
                {

                    // Criteria stop first, then the visuals and toolbox target revert, particles
                    // stop and the scoring handlers are removed from each item.
                    foreach (ILevelCriteriaEntity entity in this.LevelCriteriaList)
                        entity.StopSimulationForItem();

                    DiagramPostProcess.RequestedFade = 1;
                    this._toggleSimBtn.MainSpriteSheetLocation = new Rectangle(144, 360, InitToolBarBtnSize, InitToolBarBtnSize);
                    this._toggleSimBtn.HoverSpriteSheetLocation = new Rectangle(144, 432, InitToolBarBtnSize, InitToolBarBtnSize);
                    RequstedToolBoxPosition = new Vector2(130, 0);

                    for (int i = 0; i < AddedParticles.Count; i++)
                        AddedParticles[i].StopSimulation();



                    for (int i = 0; i < SandboxItems.Count; i++)
                    {
                        this.SandboxItems[i].ItemBroken -= OnItemBroken;
                        this.SandboxItems[i].ItemExploded -= OnItemExploded;

                    }
                }
                // Scene buttons work only while the simulation is not running. Editor toolbar
                // items are enabled only in Editing, so a Stopped blank sandbox keeps them
                // disabled.
                var isNotRunning = _simulationStatus != SimulationStatus.Running;
                this._toolBoxBtn.IsEnabled = isNotRunning;
                this._levelResetBtn.IsEnabled = isNotRunning;
                this._pauseBtn.IsEnabled = isNotRunning;
                this._trashBtn.IsEnabled = isNotRunning;
                this._togglePanRot.IsEnabled = isNotRunning;
                this._mirrorBtn.IsEnabled = isNotRunning;
                this._toggleSnap.IsEnabled = isNotRunning;
                this._zoomWindowBtn.IsEnabled = isNotRunning;
                this._showHintButton.IsEnabled = isNotRunning;
                if (EditorToolbar != null)
                    foreach (vxGUIControlBaseClass item in this.EditorToolbar.ToolbarItems)
                        item.IsEnabled = _simulationStatus == SimulationStatus.Editing;


            }
        }

        /// <summary>
        /// Attached to each item while Running. The sender is cast to vxEntity2D, so an event
        /// raised with any other sender throws.
        /// </summary>
        public void OnItemExploded(object sender, EventArgs e)
        {
            if (IsScoringEnabled)
            {
                this.ParticleSystem.SpawnParticle(ParticleTypes.Score, (vxEntity2D)sender);
            }
        }

        /// <summary>
        /// Handles ItemBroken exactly as OnItemExploded handles explosions.
        /// </summary>
        public void OnItemBroken(object sender, EventArgs e)
        {
            if (IsScoringEnabled)
            {
                this.ParticleSystem.SpawnParticle(ParticleTypes.Score, (vxEntity2D)sender);
            }
        }

        /// <summary>
        /// Read from the saved profile on every access, so changed bindings take effect on the next
        /// key check.
        /// </summary>
        private CrtnLevelHotKeys HotKeys
        { get { return ChaoticProfile.PlayerProfile.LevelHotKeys; } }

        private ChaoticWorkshop.SDK.Entities.LevelBorder _border;
        /// <summary>
        /// One-shot request: PreDraw wakes every item's body when this is set, then clears it.
        /// </summary>
        public bool WakeUpAllItems = false;
        public vxSlideTabPage PropertiesTabPage;
        public vxSlideTabControl PropertiesTabControl;

        /// <summary>
        /// Opening or closing the toolbox plays a sound, closes the detail window, shows or hides
        /// the sheet, and locks camera input and the scene and editor buttons while the sheet is
        /// open.
        /// </summary>
        public ToolboxStatus ToolboxStatus
        {
            get { return _toolboxStatus; }
            set
            {
                _toolboxStatus = value;
                // The seed is the current tick count truncated to int. rnd lies in (-0.25, 0.25];
                // for example, NextDouble 0.1 gives (0.5 - 0.1) * 0.5 = 0.2, which is passed with
                // the paper-fold sound.
                var rng = new Random((int)DateTime.Now.Ticks);
                var rnd = (0.5f - (float)rng.NextDouble()) * 0.5f;
                vxAudioManager.PlaySound(this, Audio.GeneralSoundEffects.PaperFold, 0.75f, rnd, true);
                DetailWindow.Close();
                bool isToolBoxSheetClosed = _toolboxStatus == SDK.ToolboxStatus.Closed;

                if (_toolboxStatus == SDK.ToolboxStatus.Closed)
                {
                    sheet.Close();
                }
                else
                {
                    sheet.Show();
                }
                // The toolbox button is not in SetSandboxButtonStatus, so it stays clickable and
                // can close the open sheet.
                AllowCameraInput = isToolBoxSheetClosed;
                SetSandboxButtonStatus(isToolBoxSheetClosed);

                // Editor controls exist only once EditorToolbar is set. Sharing also needs a
                // non-empty file name, and the add-item button is enabled whether the sheet is
                // open or closed.
                if (EditorToolbar != null)
                {
                    foreach (vxGUIControlBaseClass item in this.EditorToolbar.ToolbarItems)
                        item.IsEnabled = isToolBoxSheetClosed;
                    this.PropertiesTabPage.IsEnabled = isToolBoxSheetClosed;
                    this.ShareLevelButton.IsEnabled = isToolBoxSheetClosed && this.FileName != "";
                    this.AddItemToolbarItem.IsEnabled = true;
                }
            }
        }

        /// <summary>
        /// Unlike the SimulationStatus setter, this also toggles the simulation button and leaves
        /// the toolbox and hint buttons alone.
        /// </summary>
        private void SetSandboxButtonStatus(bool isToolBoxSheetClosed)
        {
            this._toggleSimBtn.IsEnabled = isToolBoxSheetClosed;
            this._levelResetBtn.IsEnabled = isToolBoxSheetClosed;
            this._pauseBtn.IsEnabled = isToolBoxSheetClosed;
            this._toggleSnap.IsEnabled = isToolBoxSheetClosed;
            this._mirrorBtn.IsEnabled = isToolBoxSheetClosed;
            this._togglePanRot.IsEnabled = isToolBoxSheetClosed;
            this._trashBtn.IsEnabled = isToolBoxSheetClosed;
            this._zoomWindowBtn.IsEnabled = isToolBoxSheetClosed;
        }

        /// <summary>
        /// Any status other than Closed counts as open, so toggling from it closes the toolbox.
        /// </summary>
        public void ToggleToolbox()
        {
            if (this.ToolboxStatus == ToolboxStatus.Closed) this.ToolboxStatus = ToolboxStatus.Open;
            else this.ToolboxStatus = ToolboxStatus.Closed;
        }
        private SnapMode _snapMode = SnapMode.Off;
        /// <summary>
        /// Keeps the editor toolbar item and the on-screen snap button showing the same state.
        /// _toggleSnap must already exist (SetUpGUIItems creates it), while the toolbar item may be
        /// null.
        /// </summary>
        public SnapMode SnapMode
        {
            get { return this._snapMode; }
            set
            {
                this._snapMode = value;
                if (this.ToggleSnapToolbarItem != null)
                {
                    this.ToggleSnapToolbarItem.ToggleState = this._snapMode == SnapMode.On;
                }
                this._toggleSnap.ToggleState = this._snapMode == SnapMode.On;
            }
        }
        /// <summary>
        /// Swaps the sprite-sheet regions of both pan/rotate controls to match the mode. Values
        /// other than Pan and Rotate are stored without changing any sprite.
        /// </summary>
        public SelectionMode SelectionMode
        {
            get { return this._selectionMode; }
            set
            {
                this._selectionMode = value;
                if (this._selectionMode == SelectionMode.Pan)
                {
                    if (TogglePanRotToolbarItem != null)
                    {
                        TogglePanRotToolbarItem.MainSpriteSheetLocation = new Rectangle(720, 216, InitToolBarBtnSize, InitToolBarBtnSize);
                        TogglePanRotToolbarItem.HoverSpriteSheetLocation = new Rectangle(720, 288, InitToolBarBtnSize, InitToolBarBtnSize);
                    }
                    this._togglePanRot.MainSpriteSheetLocation = new Rectangle(720, 216, InitToolBarBtnSize, InitToolBarBtnSize);
                    this._togglePanRot.HoverSpriteSheetLocation = new Rectangle(720, 288, InitToolBarBtnSize, InitToolBarBtnSize);
                }
                else if (this._selectionMode == SelectionMode.Rotate)
                {
                    if (TogglePanRotToolbarItem != null)
                    {
                        TogglePanRotToolbarItem.MainSpriteSheetLocation = new Rectangle(792, 216, InitToolBarBtnSize, InitToolBarBtnSize);
                        TogglePanRotToolbarItem.HoverSpriteSheetLocation = new Rectangle(792, 288, InitToolBarBtnSize, InitToolBarBtnSize);
                    }
                    this._togglePanRot.MainSpriteSheetLocation = new Rectangle(792, 216, InitToolBarBtnSize, InitToolBarBtnSize);
                    this._togglePanRot.HoverSpriteSheetLocation = new Rectangle(792, 288, InitToolBarBtnSize, InitToolBarBtnSize);
                }
            }
        }

        internal List<string> IDRegister = new List<string>();
        /// <summary>
        /// Allowance and stats per entity key. PopulateToolbox and OnRegisterNewEntity add the
        /// keys, the loaders set TotalAllowed, and the toolbox list and placement message read it.
        /// An unregistered key throws KeyNotFoundException.
        /// </summary>
        public Dictionary<object, ChaoticWorkshop.SDK.Serialization.LevelItemStats> ItemRegister = new Dictionary<object, ChaoticWorkshop.SDK.Serialization.LevelItemStats>();
        /// <summary>
        /// Live sandbox entities. The state setters push SimulationStatus to these, and the trash
        /// and test-mode code dispose from this list by index.
        /// </summary>
        public List<ChaoticWorkshop.SDK.Entities.ChaoticBaseSandboxEntity> SandboxItems = new List<ChaoticWorkshop.SDK.Entities.ChaoticBaseSandboxEntity>();
        public List<ILevelCriteriaEntity> LevelCriteriaList = new List<ILevelCriteriaEntity>();
        public List<ChaoticParticleBaseClass> AddedParticles = new List<ChaoticParticleBaseClass>();
        public UI.LevelTheme LevelTheme = new UI.LevelTheme();
        /// <summary>
        /// Offset added to most top-bar targets in UpdateScene. It starts at (-150,-150), becomes
        /// (30,30) for a File level or a test run, and (30,-150) after a test ends.
        /// </summary>
        private Vector2 RequstedSimTglBtnPosition = new Vector2(-150, -150);
        private Vector2 RequstedToolBoxPosition = new Vector2(130, 0);
        /// <summary>
        /// Guards AddSuccessScreen so the results are saved and shown once; every SimulationStatus
        /// assignment sets it back to true.
        /// </summary>
        bool SuccessFirstLoop = true;
        public ChaoticWorkshop.SDK.Entities.LevelBorder Border { get { return _border; } }
        public ItemCountButton ItemCountBtn { get { return _itemCountBtn; } }
        private Vector2 ToggleSimBackgroundPosition = new Vector2(0, -150);
        public string MessageToUserText = "";
        /// <summary>
        /// Snapshot of the items present when a test run starts. EndTest and TrashBtn_Clicked treat
        /// any item missing from it as added during the test.
        /// </summary>
        List<ChaoticWorkshop.SDK.Entities.ChaoticBaseSandboxEntity> LevelStartItems = new List<ChaoticWorkshop.SDK.Entities.ChaoticBaseSandboxEntity>();
        public int ToolBarBtnSize = 80;
        private Vector2 EditorButtonOffset = Vector2.Zero;
        public string ChangeLogText = "";
        /// <summary>
        /// Solution items held back when a File level loads. ShowHint draws from it, and
        /// LoadFileVersion2 counts them into the per-type allowances.
        /// </summary>
        private List<ChaoticWorkshop.SDK.Serialization.ItemStructRev2> SolnItemsList = new List<ChaoticWorkshop.SDK.Serialization.ItemStructRev2>();

        /// <summary>
        /// Count of hints shown so far; ShowHint gives no more once it reaches 3.
        /// </summary>
        public int MaxHintLevelReached = 0;

        private ChaoticBaseLevelScene.FileOrigin fileOrigin;
        public Texture2D LevelStartImage;

        private vxButtonImageControl _toggleSimBtn;
        private vxButtonImageControl _levelResetBtn;
        private vxButtonImageControl _pauseBtn;
        private vxButtonImageControl _toolBoxBtn;
        private vxButtonImageControl _togglePanRot;
        private vxButtonImageControl _toggleSnap;
        private vxButtonImageControl _mirrorBtn;
        private vxButtonImageControl _trashBtn;
        private vxButtonImageControl _zoomWindowBtn;
        private vxButtonImageControl _showHintButton;
        public vxLabel LevelTitleLabel;

        private vxToolbarButton MirrorItemToolbarItem;
        private vxToolbarButton ZoomWindowToolbarItem;
        private vxToolbarButton TrashItemToolbarItem;
        private vxToolbarButton AddItemToolbarItem;
        private vxToolbarButton TogglePropertiesToolbarItem;
        private vxToolbarButton TogglePanRotToolbarItem;
        private vxToolbarButton ToggleSnapToolbarItem;
        private vxToolbarButton ToggleTestModeToolbarItem;
        /// <summary>
        /// The backing field is static, so the choice carries over to later scenes. SetUpGUIItems
        /// and ResetLevelGUIItems re-apply it once the new button exists, and both DetailWindow and
        /// _zoomWindowBtn must exist before the setter runs.
        /// </summary>
        protected bool IsZoomWindowEnabled
        {
            get { return _isZoomWindowEnabled; }
            set
            {
                _isZoomWindowEnabled = value;
                this.DetailWindow.IsEnabled = _isZoomWindowEnabled;
                if(this.ZoomWindowToolbarItem!=null)
                    this.ZoomWindowToolbarItem.ToggleState = _isZoomWindowEnabled;
                this._zoomWindowBtn.ToggleState = _isZoomWindowEnabled;
            }
        }
        protected internal bool IsSolutionTestMode = false;
        private vxToolbarButton UndoToolbarItem;
        private vxToolbarButton RedoToolbarItem;
        public vxPropertiesControl PropertiesControl;
        private ItemSandboxSheet sheet = null;
        public ChaoticWorkshop.SDK.Entities.ChaoticBaseSandboxEntity SelectedItem;
        protected DetailWindow DetailWindow;
        private Texture2D PaperTexture;
        private float newItemAlpha;
        private float newItemAlphaReq;
        public Texture2D PreviewImage = null;
        public vxToolbar EditorToolbar;
        /// <summary>
        /// Side of one sprite-sheet cell in pixels, used for every button's source rectangles;
        /// ToolBarBtnSize is the separate on-screen layout size.
        /// </summary>
        const int InitToolBarBtnSize = 72;
        private vxButtonImageControl EndTestEditorButton;
        private vxButtonImageControl EndJointAdButton;

        private vxButtonImageControl ShareLevelButton;

        public const string FILE_EXT = "sbx";
        public const string DEFAULT_FILE_NAME = "sandbox";

        public Graphics.DiagramPostProcess DiagramPostProcess;
        private ItemCountButton _itemCountBtn;
        private int previousStarCount;
        public DateTime StartTime;
        private static bool _isZoomWindowEnabled = true;

        /// <summary>
        /// Static, so it counts scene loads across the whole process rather than per level;
        /// LoadContent compares it against 2 before showing an ad.
        /// </summary>
        private static int reviewShowCount = 0;

        /// <summary>
        /// Scene for a local file or a blank sandbox; LoadNextLevel and ReloadCurrentLevel branch
        /// on the origin recorded here.
        /// </summary>
        public ChaoticBaseLevelScene(vxStartGameMode startGameAsType, string FilePath = "") : base(startGameAsType, FilePath)
        {
            this.fileOrigin = ChaoticBaseLevelScene.FileOrigin.Local;
        }
        /// <summary>
        /// Opens the first .sbx file found in the workshop item's install folder. If the folder is
        /// missing or holds none, FilePath stays at the empty value given to the base, and
        /// _isWorkshop is set only when the folder exists.
        /// </summary>
        public ChaoticBaseLevelScene(vxIWorkshopItem workshopItem) : base(vxStartGameMode.File, "")
        {
            this.fileOrigin = FileOrigin.Workshop;
            this.workshopItem = workshopItem;

            if (System.IO.Directory.Exists(workshopItem.InstallPath))
            {
                var files = System.IO.Directory.GetFiles(workshopItem.InstallPath, "*.sbx");
                this._isWorkshop = true;
                if (files.Length > 0)
                    FilePath = files[0];
            }
        }

        private vxIWorkshopItem workshopItem;
        private ChaoticWorkshop.SDK.UI.Controls.ItemListSplitter splitter = null;
        /// <summary>
        /// Consecutive updates spent Running in a blank sandbox; UpdateScene takes the preview
        /// screenshot when it hits 60.
        /// </summary>
        private int updateCount;

        /// <summary>
        /// Replaces any existing border with one sized to the file's paper size. It is rerun after
        /// each file load so the border follows the loaded paper size.
        /// </summary>
        private void OnSetBorderSize()
        {
            if (_border != null)
                _border.Remove();
            _border = new ChaoticWorkshop.SDK.Entities.LevelBorder(
                this,
                this.SandBoxFile.PaperSize.X, this.SandBoxFile.PaperSize.Y, new Vector4(0, 0, 64, 0));
        }
        /// <summary>
        /// Adds the level's post-process passes to each camera. With base passes [P0, P1], the
        /// diagram goes to index 1, then shadow and background each go to index 0, giving
        /// [Background, Shadow, P0, Diagram, P1]. With several cameras, DiagramPostProcess ends up
        /// as the last camera's instance.
        /// </summary>
        public override void InitialiseCameras()
        {
            base.InitialiseCameras();


            foreach (vxCamera camera in Cameras)
            {// Load shader effects resources shared by each post processing pass.
                Effect effects = this.SceneContent.Load<Effect>("Shaders/EntityShadows");
                Effect entityDiagram = this.SceneContent.Load<Effect>("Shaders/EntityDiagram");

                this.DiagramPostProcess = new Graphics.DiagramPostProcess(camera.Renderer, entityDiagram);
                camera.Renderer.RenderingPasses.Insert(1, DiagramPostProcess);
                camera.Renderer.RenderingPasses.Insert(0, new Graphics.ShadowPostProcess(camera.Renderer, effects));

                // Add post processes to the camera's rendering pipelines.
                camera.Renderer.RenderingPasses.Insert(0, new Graphics.BackgroundPostProcess(camera.Renderer, effects));
            }
        }

        /// <summary>
        /// OnSetTheme writes to DiagramPostProcess, so this must run after InitialiseCameras. A
        /// theme paper key missing from the collection falls back to the crumpled paper texture.
        /// </summary>
        public void RefreshUI()
        {
            this.OnSetTheme();
            if (ChaoticUI.Textures.PaperCollection.ContainsKey(this.LevelTheme.PaperKey))
                PaperTexture = ChaoticUI.Textures.PaperCollection[LevelTheme.PaperKey];
            else
                PaperTexture = ChaoticUI.Textures.PaperCollection[ChaoticWorkshop.SDK.UI.BasePaperKey.Crumpled.ToString()];
            this.BackBufferClearColor = this.LevelTheme.BackgroundColor;
            OnSetBorderSize();
        }

        /// <summary>
        /// Starts from a fresh default theme and takes every theme whose key equals the file's
        /// theme name, so the last match wins; with no match the default stays.
        /// </summary>
        protected virtual void OnSetTheme()
        {
            this.LevelTheme = new UI.LevelTheme();
            foreach (KeyValuePair<string, UI.LevelTheme> theme in ChaoticUI.LevelThemes)
            {
                if (theme.Key == this.SandBoxFile.themeName)
                    this.LevelTheme = theme.Value;
            }
            this.DiagramPostProcess.Hue = this.LevelTheme.DiagramHue;
        }

        /// <summary>
        /// Builds the scene: theme, detail window, ads and music, GUI, registry, file load,
        /// starting simulation state, camera zoom, title, ad counters and finally the toolbox item
        /// list.
        /// </summary>
        public override void LoadContent()
        {
            base.LoadContent();

            RefreshUI();
            DetailWindow = new UI.DetailWindow(this);
            DetailWindow.IsEnabled = false;

            // The interstitial is preloaded only when the ad-free product isn't owned and this
            // isn't the start background.
            if (!vxInAppProductManager.Instance.GetProduct(InAppProductTypes.GoAddFree).IsPurchased && !IsStartBackground)
                vxAdManager.LoadInterstitialAd();
            Accelerometer.Initialize();

            if (LevelNumber != 0)
            {
                // Ten levels share one song. Level 1–10 gives floor(0..0.9) = 0, level 11 gives 1,
                // and level 25 gives floor(2.4) = 2; a negative level such as -5 gives floor(-0.6)
                // = -1, clamped to 0.
                float songIndex = (this.LevelNumber - 1) / 10f;
                songIndex = (float)Math.Floor(songIndex);
                songIndex = Math.Max(songIndex, 0);

                
                // The song and its label change only when the band differs, so moving within the
                // same ten levels doesn't restart the music.
                if (vxAudioManager.Music.CurrentSongIndex != (int)songIndex)
                {
                    vxAudioManager.Music.CurrentSongIndex = (int)songIndex;
                    var musicStringName = string.Format("Music: '{0}' by {1}", vxAudioManager.Music.Songs[vxAudioManager.Music.CurrentSongIndex].Title, vxAudioManager.Music.Songs[vxAudioManager.Music.CurrentSongIndex].Author);
                    this.UIManager.Add(new UI.Controls.MusicLabel(this.Engine, musicStringName));
                    MediaPlayer.Volume = vxAudioManager.MusicVolume;
                    MediaPlayer.Play(vxAudioManager.Music.Songs[vxAudioManager.Music.CurrentSongIndex].Song);
                    MediaPlayer.IsRepeating = true;
                }
                    
            }
            if (this.LevelStartImage == null)
                LevelStartImage = this.DefaultTexture;
            // Written to the field directly to skip the setter, which would play a sound and touch
            // the sheet and buttons before SetUpGUIItems creates them.
            _toolboxStatus = ToolboxStatus.Closed;
            this.LevelSelectionMode = SDK.LevelSelectionMode.MouseSelect;
            OnSetBorderSize();
            // SetUpGUIItems must come first: it creates the sheet that RegisterNewGroupType adds
            // to, and the registry must exist before LoadFile writes allowances into ItemRegister.
            this.SetUpGUIItems();

            this.PopulateToolbox();
            LoadResult = LoadFile(FilePath);
            // Author falls back to the default profile's display name, and if that is empty too,
            // to "Sandbox".
            if (this._author == "")
            {
                this._author = vxPlayerProfileManager.DefaultProfile.DisplayName;
            }
            if (this._author == "")
            {
                this._author = "Sandbox";
            }
            if (this.SandboxStartGameType == vxStartGameMode.Blank)
            {

                this.IsSolutionTestMode = true;
            }
            
            // Every load starts Running. A blank sandbox then goes Stopped and Editing, which
            // detaches the handlers attached by Running. A File level stops and moves the editor
            // offset and top bar into place. Other start modes stay Running.
            this.SimulationStatus =SimulationStatus.Running;
            if (this.GamePlayType == vxStartGameMode.Blank)
            {
               
                this.SimulationStatus = SimulationStatus.Stopped;
                this.SimulationStatus = SimulationStatus.Editing;
                this.IsSolutionTestMode = false;
            }
            else if(this.GamePlayType== vxStartGameMode.File)
            {
                this.SimulationStatus = SimulationStatus.Stopped;
                EditorButtonOffset = new Vector2(0, -ToolBarBtnSize);
                RequstedSimTglBtnPosition = new Vector2(30, 30);
            }
            vxInput.IsCursorVisible = true;
            // Zoom is scaled to a 1280-wide reference and then reduced by 0.075. With a 1920-wide
            // viewport and zoom 1, it becomes 1 * 1920 / 1280 - 0.075 = 1.425.
            this.ActiveCamera.Zoom = this.ActiveCamera.Zoom * vxGraphics.GraphicsDevice.Viewport.Width / 1280.0f - 0.075f;
            // Only non-workshop File levels get the "Level N - " prefix; workshop and blank
            // sandboxes show the bare file title.
            if (this.GamePlayType == vxStartGameMode.File && !IsWorkshop)
                LevelTitleLabel.Text = "Level " + LevelNumber.ToString()+ " - "+this.SandBoxFile.LevelTitle;
            else
                LevelTitleLabel.Text = SandBoxFile.LevelTitle;

            if (!IsStartBackground)
            {
                vxSettings.ReviewCounter++;
                vxSettings.Save();
            }

            // Example: on the third or later load in the process, with no ad-free purchase and a
            // saved review counter of 4, the interstitial is shown; with a counter of 5 it isn't.
            reviewShowCount++;
            if (reviewShowCount > 2 && !vxInAppProductManager.Instance.GetProduct(InAppProductTypes.GoAddFree).IsPurchased &&
                    vxSettings.ReviewCounter % 2 == 0)
            {
                vxConsole.WriteLine(" == >> SHOWING INTERSTITIAL AD");
                vxAdManager.ShowInterstitial();
            }


            StartTime = DateTime.Now;


            // Runs last so the item list reflects the allowances that the file load and
            // registration set.
            AddToolboxGUIItems();
        }

        /// <summary>
        /// Rebuilds the toolbox panel from the registered buttons in registration order. A splitter
        /// is added for each new group, and each finished splitter gets a blocker registered with
        /// the UI manager. Groups are compared by their ToString text.
        /// </summary>
        private void AddToolboxGUIItems()
        {

            // Starting at the default group means buttons at the front of the list whose group
            // text equals it get no splitter of their own.
            object LastGroup = ChaoticWorkshop.SDK.Entities.CoreItemTypeGroup.Default;
            sheet.ItemPanel.Clear();
            foreach (var item in this._sandBoxButtons)
            {
                if (LastGroup.ToString() != ItemGroupTypeRegister[item.ItemType].ToString())
                {
                    LastGroup = ItemGroupTypeRegister[item.ItemType];
                    
                    if (splitter != null)
                    {
                        this.UIManager.Add(new ItemListSplitterBlocker(this.Engine, splitter));
                    }
                    splitter = new ItemListSplitter(this.Engine, LastGroup);

                    // Sums the allowances of every registered type in the new group; if the sum is
                    // 0, the splitter is shown only in a blank sandbox.
                    int itemCount = 0;
                    foreach (KeyValuePair<object, ChaoticWorkshop.SDK.Serialization.LevelItemStats> entry in this.ItemRegister)
                    {
                        if (entry.Value.EntityGroup == LastGroup)
                        {
                            itemCount += ItemRegister[entry.Value.ItemType].TotalAllowed;
                        }
                    }
                    if (itemCount > 0 || GamePlayType == vxStartGameMode.Blank)
                    {
                        sheet.ItemPanel.AddItem(splitter);
                    }
                }
                // Blank sandboxes list every button, File levels list only types with a non-zero
                // allowance, and other modes list none.
                if (this.GamePlayType == vxStartGameMode.Blank || (this.GamePlayType == vxStartGameMode.File && this.ItemRegister[item.ItemType].TotalAllowed != 0))
                {
                    sheet.ItemPanel.AddItem(item);
                }
                
            }
            // The last group's splitter gets its blocker too.
            if (splitter != null)
                this.UIManager.Add(new ItemListSplitterBlocker(this.Engine, splitter));
        }

        /// <summary>
        /// Completes setup on the first frame: the theme is refreshed, the destruction criteria are
        /// registered, and any file load failure is reported.
        /// </summary>
        protected override void OnFirstUpdate()
        {
            base.OnFirstUpdate();
            // A throw anywhere in this block is logged and skips the remaining steps, so the
            // destruction criteria would not be added and UpdateScene would not check them.
            try
            {
                RefreshUI();
                this.DestructionCriteria.Init(this);
                this.LevelCriteriaList.Add(this.DestructionCriteria);
            }
            catch (Exception ex)
            {
                vxConsole.WriteException(this, ex);
            }
            // Only FileNotFound and MissingContent produce a dialog; the missing-content text
            // lists each missing plugin's type and name.
            if (LoadResult != null && !LoadResult.IsSuccessful)
                switch (LoadResult.FileLoadErrorType)
                {
                    case vxSandboxFileLoadError.FileNotFound:
                        vxMessageBox.Show("File Could Not Be Found...", "File Not Found", vxEnumButtonTypes.OK);
                        break;
                    case vxSandboxFileLoadError.MissingContent:
                        string Msg = "You're missing the following content for\n" +
                            "this level:\n";
                        foreach (vxPluginMetaInfo info in LoadResult.MissingPlugins)
                            Msg += "\n     " + info.PluginType.ToString() + " : " + info.name;

                        Msg += "\n\nHead on over to the Steam Workshop and\ndownload them there!";

                       vxSceneManager.AddScene(new vxMessageBox(Msg, "Content Missing"));
                        break;
                }



            if (this.FileName == "" && this.ShareLevelButton != null)
                this.ShareLevelButton.IsEnabled = false;
        }
        /// <summary>
        /// Per-frame logic: cursor handling, the blank-sandbox preview and tutorial, the camera's
        /// zoom floor, the success check, and button movement, in that order before the base
        /// update.
        /// </summary>
        public override void UpdateScene()
        {
            try
            {
                HandleCursor();
            }
            catch (Exception ex)
            {
                vxConsole.WriteException(this, ex);
            }

            // updateCount keeps rising past 60 while running and resets whenever the state isn't
            // Running, so one preview is taken per run on its 60th running update.
            if (this.GamePlayType == vxStartGameMode.Blank)
            {
                if (SimulationStatus == SimulationStatus.Running)
                {
                    updateCount++;
                    if (updateCount == 60)
                    {
                        Console.WriteLine("Getting Screenshot");
                        this.PreviewImage = vxScreen.TakeScreenshot().Resize(this.Engine, 853, 480);
                    }
                }
                else
                {
                    updateCount = 0;
                }

                // The flag is cleared and saved before the tutorial is shown, so it appears once
                // per profile.
                if (ChaoticProfile.PlayerProfile.ShowSandboxTutorial)
                {
                    ChaoticProfile.PlayerProfile.ShowSandboxTutorial = false;
                    vxSceneManager.AddScene(new SandboxTutorialScreen(0), 0);
                    ChaoticProfile.Save();
                }
            }


            // Keeps the paper filling the view. With a 1280x720 viewport and 1280x960 paper, the
            // ratios are 1.0 and 0.75, so MinZoom = min(0.75, 0.65) = 0.65.
            float paperHorSize = (float)vxGraphics.GraphicsDevice.Viewport.Width /
        (float)this.SandBoxFile.PaperSize.X;
            float paperVertSize = (float)vxGraphics.GraphicsDevice.Viewport.Height /
                (float)this.SandBoxFile.PaperSize.Y;
            this.ActiveCamera.MinZoom = Math.Min(paperHorSize - 0.25f, paperVertSize - 0.1f);

            // Success needs at least one criteria entity of type "LevelCriteriaEntity", and all
            // such entities met. Other types are checked but don't vote. After the first unmet one
            // the loop breaks, so later entities aren't checked that frame. An empty list gives no
            // success.
            bool isSuccess = false;

            foreach (ILevelCriteriaEntity item in this.LevelCriteriaList)
            {
                item.CheckCriteria();
                vxConsole.WriteToScreen(this,$"Level Criteria Entity: {item.EntityCriteriaMet}");
                if (item.ItemType == "LevelCriteriaEntity")
                {
                    if (item.EntityCriteriaMet) isSuccess = true;
                    else
                    {
                        isSuccess = false;
                        break;
                    }
                }
            }

            // Called on every successful frame; SuccessFirstLoop keeps the save and dialog to once
            // per run.
            if (isSuccess)AddSuccessScreen();

            // Each control moves toward its original position plus a fixed nudge plus
            // RequstedSimTglBtnPosition; the last argument varies per control, so controls arrive
            // at different rates.
            this._toggleSimBtn.Position = vxMathHelper.Smooth(this._toggleSimBtn.Position, this._toggleSimBtn.OriginalPosition + new Vector2(0, -30)+RequstedSimTglBtnPosition, 6);
            this.ToggleSimBackgroundPosition = vxMathHelper.Smooth(this.ToggleSimBackgroundPosition, new Vector2(-30)+RequstedSimTglBtnPosition, 8);
            this._trashBtn.Position = vxMathHelper.Smooth(this._trashBtn.Position, this._trashBtn.OriginalPosition + new Vector2(0, -50)+RequstedSimTglBtnPosition, 7);
            this._toolBoxBtn.Position = vxMathHelper.Smooth(this._toolBoxBtn.Position, this._toolBoxBtn.OriginalPosition + new Vector2(-50) + RequstedSimTglBtnPosition, 5);
            this._zoomWindowBtn.Position = vxMathHelper.Smooth(this._zoomWindowBtn.Position, this._zoomWindowBtn.OriginalPosition + new Vector2(-50) + RequstedSimTglBtnPosition, 9);
            this._togglePanRot.Position = vxMathHelper.Smooth(this._togglePanRot.Position, this._togglePanRot.OriginalPosition + new Vector2(-50) + RequstedSimTglBtnPosition, 5);
            this._toggleSnap.Position = vxMathHelper.Smooth(this._toggleSnap.Position, this._toggleSnap.OriginalPosition + new Vector2(-50)+RequstedSimTglBtnPosition, 8);
            this.LevelTitleLabel.Position = vxMathHelper.Smooth(this.LevelTitleLabel.Position, this.LevelTitleLabel.OriginalPosition + new Vector2(-50) + RequstedSimTglBtnPosition, 10);
            // Shrinks the title to fit before the zoom button. With the zoom button at x 900, the
            // label at 300, default width 800 and layout scale 1, the scale is min(600 / 800, 1) =
            // 0.75. It is capped at the layout scale.
            LevelTitleLabel.Scale = Math.Min((_zoomWindowBtn.Position.X - (int)LevelTitleLabel.Position.X)/ (LevelTitleLabel.DefaultWidth * vxLayout.Scale.X),1) * vxLayout.Scale.X;
            this._levelResetBtn.Position = vxMathHelper.Smooth(this._levelResetBtn.Position, this._levelResetBtn.OriginalPosition + new Vector2(-30) + RequstedSimTglBtnPosition, 10);
            this._pauseBtn.Position = vxMathHelper.Smooth(this._pauseBtn.Position, this._pauseBtn.OriginalPosition + new Vector2(-30)+RequstedSimTglBtnPosition, 8);
            this._mirrorBtn.Position = vxMathHelper.Smooth(this._mirrorBtn.Position, this._mirrorBtn.OriginalPosition + new Vector2(-30) + RequstedSimTglBtnPosition, 6);
            // The hint button drops by twice its height while editing and returns to its original
            // spot otherwise.
            this._showHintButton.Position = vxMathHelper.Smooth(this._showHintButton.Position, this._showHintButton.OriginalPosition +
                                ( (this.SimulationStatus== SimulationStatus.Editing ) ? new Vector2(0, _showHintButton.Height*2): Vector2.Zero), 8);
            if (this.GamePlayType == vxStartGameMode.Blank)
            {
                this.UndoToolbarItem.IsEnabled = CommandManager.CanUndo;
                this.RedoToolbarItem.IsEnabled = CommandManager.CanRedo;
                // The offset's components are swapped and subtracted. With EditorButtonOffset
                // (0,-80), the properties tab target shifts by (80,0) while the editor toolbar
                // target rises by 80.
                this.PropertiesTabControl.Position = vxMathHelper.Smooth(this.PropertiesTabControl.Position, this.PropertiesTabControl.OriginalPosition -
                    new Vector2(EditorButtonOffset.Y,EditorButtonOffset.X), 8);
                this.EditorToolbar.Position = vxMathHelper.Smooth(this.EditorToolbar.Position, this.EditorToolbar.OriginalPosition + EditorButtonOffset, 8);
                // The end-test button slides two widths left of its original spot while editing
                // and back during a test.
                this.EndTestEditorButton.Position = vxMathHelper.Smooth(this.EndTestEditorButton.Position, this.EndTestEditorButton.OriginalPosition +
                    ((this.SimulationStatus == SimulationStatus.Editing) ? new Vector2(-this.EndTestEditorButton.Width*2, 0) : Vector2.Zero), 8);
            }
            base.UpdateScene();
            

        }

        /// <summary>
        /// Cameras[0] is assumed to be a vxCamera2D; any other camera type makes this cast throw.
        /// </summary>
        public vxCamera2D ActiveCamera
        {
            get { return (vxCamera2D)this.Cameras[0]; }
        }

        /// <summary>
        /// Items are stopped before the list is cleared and the base unloads content.
        /// </summary>
        public override void UnloadContent()
        {
            for (int i = 0; i < SandboxItems.Count; i++)
            {
                this.SandboxItems[i].SimulationStatus = SimulationStatus.Stopped;
            }
            SandboxItems.Clear();
            base.UnloadContent();
        }
        /// <summary>
        /// Local levels hand off to CloseLevel; workshop levels with a known item open the workshop
        /// search dialog instead.
        /// </summary>
        public override void LoadNextLevel()
        {
            if (this.fileOrigin == ChaoticBaseLevelScene.FileOrigin.Local)
            {
                this.CloseLevel();
            }
            else if (this.fileOrigin == FileOrigin.Workshop)
            {

                if (this.workshopItem != null)
                {
                    vxSceneManager.AddScene(new vxWorkshopSearchResultDialog(0));

                }
            }
        }
        /// <summary>
        /// A workshop level is reloaded as a fresh scene through the loading screen. A blank
        /// sandbox ends and restarts its test run in place, and any other level goes through
        /// CloseLevel.
        /// </summary>
        public override void ReloadCurrentLevel()
        {
            if (this.fileOrigin == FileOrigin.Workshop)
            {
                if (this.workshopItem != null)
                {
                    vxLoadingScreen.Load(this.Engine, true, PlayerIndex.One, new ChaoticBaseLevelScene(this.workshopItem));
                    return;
                }
            }
            if (this.GamePlayType == vxStartGameMode.Blank)
            {
                this.EndTest();
                this.TestLevelEditorButton_Clicked(null, null);
            }
            else
            {
                this.CloseLevel();
            }

        }
        /// <summary>
        /// Base version only stops every item; subclasses can override to leave the level.
        /// </summary>
        public virtual void CloseLevel()
        {
            for (int i = 0; i < SandboxItems.Count; i++)
            {
                this.SandboxItems[i].SimulationStatus = SimulationStatus.Stopped;
            }
        }

        /// <summary>
        /// Ctrl shortcuts (new, open, save, undo, redo) work only while the sandbox state is
        /// Editing. The single-key hotkeys below work only while left Ctrl is up, and the else-if
        /// chain runs at most one per frame.
        /// </summary>
        public override void HandleInputBase()
        {
            base.HandleInputBase();
            if (this.SandboxCurrentState == vxEnumSandboxStatus.Editing)
            {
                if (vxInput.KeyboardState.IsKeyDown(Keys.LeftControl))
                {
                    if (vxInput.IsNewKeyPress(Keys.N))
                    {
                        Event_NewFileToolbarItem_Clicked(this, new vxGuiItemClickEventArgs(null));
                    }
                    if (vxInput.IsNewKeyPress(Keys.O))
                    {
                        this.Event_OpenFileToolbarItem_Clicked(this, new vxGuiItemClickEventArgs(null));
                    }
                    if (vxInput.IsNewKeyPress(Keys.S))
                    {
                        this.SaveFile(true);
                    }
                    if (vxInput.IsNewKeyPress(Keys.Z))
                    {
                        CommandManager.Undo();
                    }
                    if (vxInput.IsNewKeyPress(Keys.Y))
                    {
                        CommandManager.ReDo();
                    }
                }
            }
            if (!vxInput.KeyboardState.IsKeyDown(Keys.LeftControl))
            {
                if (vxInput.IsNewKeyPress(HotKeys.SetModeToTranslate))
                {
                    PlaySound(this, vxGUITheme.SoundEffects.MenuHover,0.3f,0);
                    this.SelectionMode = SelectionMode.Pan;
                }
                else if (vxInput.IsNewKeyPress(HotKeys.SetModeToRotate))
                {
                    PlaySound(this, vxGUITheme.SoundEffects.MenuHover, 0.3f, 0);
                    this.SelectionMode = SelectionMode.Rotate;
                }
                else if (vxInput.IsNewKeyPress(HotKeys.ToggleToolbox))
                {
                    // No sound here because the ToolboxStatus setter plays its own.
                    ToggleToolbox();
                }
                else if (vxInput.IsNewKeyPress(HotKeys.ToggleSnap))
                {
                    PlaySound(this, vxGUITheme.SoundEffects.MenuHover, 0.3f, 0);
                    ToggleSnapToolbarItem_Clicked(this, null);
                }
                else if (vxInput.IsNewKeyPress(HotKeys.ToggleFlip))
                {
                    PlaySound(this, vxGUITheme.SoundEffects.MenuHover, 0.3f, 0);
                    MirrorItemToolbarItem_Clicked(this, null);
                }
                else if (vxInput.IsNewKeyPress(HotKeys.ToggleZoom))
                {
                    PlaySound(this, vxGUITheme.SoundEffects.MenuHover, 0.3f, 0);
                    ToggleZoomWindowToolbarItem_Clicked(this, null);
                }
                else if (vxInput.IsNewKeyPress(Keys.Delete))
                {
                    PlaySound(this, vxGUITheme.SoundEffects.MenuHover, 0.3f, 0);
                    TrashBtn_Clicked(this, null);
                }
            }
        }

        /// <summary>
        /// Placement mode: when true, the next click inside the play area creates an item of
        /// NewItemKey instead of selecting.
        /// </summary>
        public bool AddItemOnNextClick = false;
        public string NewItemKey = "Item_None";
        protected vxEntity2D MostRecentItem = null;

        bool InitialSensorValue = false;
        private bool CanAddOnMobile;
        /// <summary>
        /// Turns clicks and drags into placement, selection or mouse-joint dragging, but only when
        /// the UI lacks focus and the simulation isn't running.
        /// </summary>
        private void HandleCursor()
        {
            var position = ActiveCamera.ConvertScreenToWorld(vxInput.Cursor);

            // Manual screen-to-world conversion for placement. With a 1280x720 viewport, cursor
            // (740,360), zoom 2 and camera (100,50): (100,0) / 2 = (50,0), plus the camera gives
            // (150,50).
            var adjustedCOrd = new Vector2(vxInput.Cursor.X - (vxGraphics.GraphicsDevice.Viewport.Width / 2),
                vxInput.Cursor.Y - (vxGraphics.GraphicsDevice.Viewport.Height / 2));
            adjustedCOrd /= this.ActiveCamera.Zoom;

            if (!this.UIManager.HasFocus && this.SimulationStatus != SimulationStatus.Running)
            {
                if (AddItemOnNextClick)
                {
                    if (vxInput.IsNewMainInputDown())
                    {
                        this.CanAddOnMobile = false;
                        adjustedCOrd += ActiveCamera.Position;

                        // A click outside the play area is logged and ignored; AddItemOnNextClick
                        // stays set, so the next click tries again.
                        if (this._border.PlayArea.Contains(adjustedCOrd))
                        {
                            this.OnItemUnSelected();

                            // Placement goes through the command manager so it can be undone, and
                            // entities are told an item was added.
                            CommandManager.Add(
                                new Commands.cmdOnNewItem(this, this.NewItemKey, adjustedCOrd));

                            AddItemOnNextClick = false;
                            foreach (var entity in this.Entities)
                            {
                                entity.OnNewItemAdded();
                            }
                        }
                        else
                        {
                            vxConsole.WriteLine("OUTSIDE OF BOUNDS");
                            return;
                        }
                    }
                }
                else
                {
                    // Left mouse button pressed down and clicked
                    if (vxInput.IsNewMainInputDown())
                    {
                        // A new press is ignored while a drag joint still exists; otherwise every
                        // item's visual selection is cleared before hit-testing.
                        if (_fixedMouseJoint == null)
                        {
                            foreach (var item in this.SandboxItems)
                            {
                                item.SelectionState = vxSelectionState.UnSelected;
                            }
                            Fixture f = this.PhysicsSimulation.TestPoint(position);
                            if (f != null)
                            {
                                ChaoticWorkshop.SDK.Entities.ChaoticBaseSandboxEntity item = ChaoticWorkshop.SDK.Entities.ChaoticBaseSandboxEntity.GetItem(f.Body);
                                if (item != null)
                                {
                                    this.SelectedItem = item;
                                    // Locked items can be selected but keep their collision
                                    // settings. Movable ones have their sensor flag saved, border
                                    // collision restored, and collisions limited to Cat1 for the
                                    // drag.
                                    if (this.SelectedItem.PhysicCollider != null && !this.SelectedItem.IsLocked)
                                    {
                                        InitialSensorValue = this.SelectedItem.IsSensor;
                                        this.SelectedItem.PhysicCollider.RestoreCollisionWith(_border.PhysicsBody);
                                        this.SelectedItem.PhysicCollider.CollidesWith = Category.Cat1;
                                    }
                                    this.OnItemSelected();
                                }
                                this.OnNewMainInputDown(position);
                            }
                            else
                            {
                                // Clicking empty space clears the selection.
                                if (this.SelectedItem != null)
                                {
                                    OnItemUnSelected();
                                }
                            }
                        }
                    }
                    // Left mouse button is up
                    else if (vxInput.IsNewMainInputUp())
                    {
                        this.OnNewMainInputUp();
                    }

                    // While a joint exists, its target follows the cursor every frame, and the
                    // physics step pulls the body toward it.
                    if (_fixedMouseJoint != null)
                    {
                        // Set the target position of the joint to the mouse position.
                        _fixedMouseJoint.WorldAnchorB = position;
                    }
                }
            }

        }

        /// <summary>
        /// SelectedItem must be set before calling. Mirror and trash toolbar items are enabled only
        /// if the editor toolbar items were created.
        /// </summary>
        public void OnItemSelected()
        {
            this.SelectedItem.SelectionState = vxSelectionState.Selected;
            Console.WriteLine(this.SelectedItem.Id + ".Selected()");
            if (this.MirrorItemToolbarItem != null)
            {
                MirrorItemToolbarItem.IsEnabled = true;
                TrashItemToolbarItem.IsEnabled = true;
            }
        }
        /// <summary>
        /// Safe to call with nothing selected; it clears the field and disables the mirror and
        /// trash toolbar items.
        /// </summary>
        public void OnItemUnSelected()
        {
            if (this.SelectedItem != null)
            {
                this.SelectedItem.SelectionState = vxSelectionState.UnSelected;
                Console.WriteLine(this.SelectedItem.Id + ".UnSelected()");
            }
            this.SelectedItem = null;
            if (this.MirrorItemToolbarItem != null)
            {
                MirrorItemToolbarItem.IsEnabled = false;
                TrashItemToolbarItem.IsEnabled = false;
            }
        }
        FixedMouseJoint _fixedMouseJoint = null;

        /// <summary>
        /// Starts a drag only for an unlocked selected item in Pan mode. A static body is made
        /// dynamic for the drag, and IsStatic records that it must be restored.
        /// </summary>
        public void OnNewMainInputDown(Vector2 position)
        {
            if (this.SelectedItem != null)
            {
                this.body_moved = this.SelectedItem.PhysicCollider;
                if (!this.SelectedItem.IsLocked && this.SelectionMode == SelectionMode.Pan)
                {
                    this.SelectedItem.OnMainInputDown();
                    if (this.SelectedItem.PhysicCollider.BodyType == BodyType.Static)
                    {
                        this.IsStatic = true;
                        this.SelectedItem.PhysicCollider.BodyType = BodyType.Dynamic;
                    }

                    this._fixedMouseJoint = new FarseerPhysics.Dynamics.Joints.FixedMouseJoint(this.body_moved, position);
                    // Force limit scales with mass so heavy and light items follow equally; a mass
                    // of 2 gives 2,000,000.
                    _fixedMouseJoint.MaxForce = 1000000.0f * this.body_moved.Mass;
                    PhysicsSimulation.AddJoint(_fixedMouseJoint);
                    this.body_moved.Awake = true;
                    
                }
            }
        }
        /// <summary>
        /// Ends a drag: restores the sensor flag saved at selection time and the static body type,
        /// then removes and clears the joint so a new press can start another drag.
        /// </summary>
        public void OnNewMainInputUp()
        {
            if (_fixedMouseJoint != null)
            {
                if (body_moved != null)
                {
                    this.SelectedItem.OnMainInputUp();
                    this.SelectedItem.IsSensor = InitialSensorValue;
                    if (this.IsStatic)
                    {
                        this.IsStatic = false;
                        this.body_moved.BodyType = BodyType.Static;
                    }
                    this.body_moved = null;
                }
                PhysicsSimulation.RemoveJoint(_fixedMouseJoint);
                _fixedMouseJoint = null;
            }
        }



        /// <summary>
        /// Draws the paper, grid lines, title block text and title box border beneath the scene,
        /// then performs any pending one-shot wake-up of item bodies.
        /// </summary>
        public override void PreDraw()
        {
            base.PreDraw();
            // Draw the background image.
            vxGraphics.SpriteBatch.Begin("SceneDraw.Paper", SpriteSortMode.Deferred, null, null, null, null,
                null, ActiveCamera.View);
            LevelTheme.DrawBackgroundPaper(ActiveCamera, _border.SceneRectangle);
            vxGraphics.SpriteBatch.End();

            LevelTheme.DrawBackgroundGridLines(ActiveCamera, _border.SceneRectangle);

            vxGraphics.SpriteBatch.Begin("SceneDraw.TitleBlock", SpriteSortMode.Deferred, null, null, null, null,
                null, ActiveCamera.View);

            _border.DrawTitleBlockText();
            SpriteBatch.End();

            vxGraphics.LineBatch.Begin(this.ActiveCamera.Projection, this.ActiveCamera.View);
            _border.DrawTitleBoxBorder();
            vxGraphics.LineBatch.End();
            for (int i = SandboxItems.Count - 1; i >= 0; i--)
            {
                if (WakeUpAllItems && SandboxItems[i].PhysicCollider != null)
                    SandboxItems[i].PhysicCollider.Awake = true;
            }
            WakeUpAllItems = false;
        }

        public override void DrawScene()
        {
            base.DrawScene();
            
            _border.Draw();
        }

        /// <summary>
        /// Fades in a banner at top left while placing an item or while MessageToUserText is set,
        /// and slides the cancel button in only while a message is set.
        /// </summary>
        public override void DrawGUIItems()
        {
            base.DrawGUIItems();
            if (AddItemOnNextClick || this.MessageToUserText != "")
            {
                newItemAlphaReq = 1;
            }
            else
            { 
                newItemAlphaReq = 0;
            }

            this.EndJointAdButton.Position = vxMathHelper.Smooth(this.EndJointAdButton.Position, this.EndJointAdButton.OriginalPosition +
                ((this.MessageToUserText=="") ? new Vector2(this.EndJointAdButton.Width * 2, 0) : Vector2.Zero), 8);

            newItemAlpha = vxMathHelper.Smooth(newItemAlpha, newItemAlphaReq, 8);


            int padding = 6;
            int size = vxLayout.GetScaledSize(96);
            // The banner's y moves with the fade. With ToolBarBtnSize 80 and padding 6, y = 40 + 6
            // + 40 * alpha, so 46 when hidden, 66 at half fade and 86 when fully shown.
            Vector2 endButtonPAdding = new Vector2(padding, ToolBarBtnSize / 2 + padding  + (ToolBarBtnSize / 2 * newItemAlpha));
            DetailWindow.Draw();


            if (AddItemOnNextClick || this.MessageToUserText != "")
            {
                string messageText = this.MessageToUserText;
                // Without a custom message, the text names the item being placed, so NewItemKey
                // must be a registered key here.
                if (this.MessageToUserText== "")
                    messageText = "Click to place a new \n'" + ItemRegister[NewItemKey].Name + "'!";

                var messageTextSize = vxGUITheme.Fonts.Font.MeasureString(messageText) * vxLayout.Scale;

                // Width covers the icon, its padding, the measured text and more padding. With
                // size 96, padding 6 and text 200 wide, that is 96 + 12 + 200 + 12 = 320.
                this.SpriteBatch.Draw(vxInternalAssets.Textures.Blank, new Rectangle((int)endButtonPAdding.X,
                    (int)endButtonPAdding.Y,
                    size + padding * 2 + (int)messageTextSize.X + (padding * 2),
                    size + padding * 2), Color.Black * 0.75f*newItemAlpha);

                SpriteBatch.DrawString(vxGUITheme.Fonts.Font, messageText, endButtonPAdding + new Vector2(size + padding * 2, padding*2),
          Color.White * newItemAlpha, vxLayout.Scale, Vector2.Zero);

                ChaoticWorkshop.SDK.Entities.ChaoticBaseSandboxEntity.DrawIcon(this.Engine, this.NewItemKey,
                    new Rectangle((int)endButtonPAdding.X + padding, (int)endButtonPAdding.Y + padding,
                     size, size), true, 1, true);
            }


        }


        /// <summary>
        /// Null-safe removal from the UI manager.
        /// </summary>
        private void UnloadGUIItem(vxGUIControlBaseClass item)
        {
            if (item != null)
                UIManager.Remove(item);
        }
        /// <summary>
        /// Empty hook; subclasses supply the share behaviour.
        /// </summary>
        protected virtual void OnShareButtonClicked(object sender, vxGuiItemClickEventArgs e)
        {

        }

        /// <summary>
        /// Undo and redo both refresh the two buttons' enabled state straight after the command
        /// manager changes.
        /// </summary>
        private void UndoToolbarItem_Clicked(object sender, vxGuiItemClickEventArgs e)
        {
            CommandManager.Undo();
            this.UndoToolbarItem.IsEnabled = CommandManager.CanUndo;
            this.RedoToolbarItem.IsEnabled = CommandManager.CanRedo;
        }

        private void RedoToolbarItem_Clicked(object sender, vxGuiItemClickEventArgs e)
        {
            CommandManager.ReDo();
            this.UndoToolbarItem.IsEnabled = CommandManager.CanUndo;
            this.RedoToolbarItem.IsEnabled = CommandManager.CanRedo;
        }

        /// <summary>
        /// The backing field is set directly around the add, so the setter's sound, sheet and
        /// button changes are skipped.
        /// </summary>
        private void AddLevelCriteriaEditorButton_Clicked(object sender, vxGuiItemClickEventArgs e)
        {
            this._toolboxStatus = ToolboxStatus.Open;
            this.AddNewItem("LevelCriteriaEntity");
            this._toolboxStatus = ToolboxStatus.Closed;
        }

        /// <summary>
        /// Follows the clicked item's toggle state; e and its GUIitem must not be null.
        /// </summary>
        private void TogglePropertiesToolbarItem_Clicked(object sender, vxGuiItemClickEventArgs e)
        {
            if (!e.GUIitem.ToggleState)
            {
                this.PropertiesTabPage.Close();
            }
            else
            {
                this.PropertiesTabPage.Open();
            }
        }

        private void LevelSettingsToolbarItem_Clicked(object sender, vxGuiItemClickEventArgs e)
        {
            this.IsGUIVisible = false;
            this.IsGUIVisible = true;
            vxSceneManager.AddScene(new ChaoticWorkshop.SDK.UI.Dialogs.LevelPropertiesEditorDialog(), 0);
        }

        /// <summary>
        /// Flips between Pan and Rotate; any other mode is left unchanged.
        /// </summary>
        private void TogglePanRotToolbarItem_Clicked(object sender, vxGuiItemClickEventArgs e)
        {
            if (this.SelectionMode == SelectionMode.Pan)
            {
                this.SelectionMode = SelectionMode.Rotate;
            }
            else if (this.SelectionMode == SelectionMode.Rotate)
            {
                this.SelectionMode = SelectionMode.Pan;
            }
        }
        private void ToggleSnapToolbarItem_Clicked(object sender, vxGuiItemClickEventArgs e)
        {
            if (this.SnapMode == SnapMode.Off)
            {
                this.SnapMode = SnapMode.On;
            }
            else
            {
                this.SnapMode = SnapMode.Off;
            }
        }

        private void ToggleZoomWindowToolbarItem_Clicked(object sender, vxGuiItemClickEventArgs e)
        {
            this.IsZoomWindowEnabled = !this.IsZoomWindowEnabled;
        }


        /// <summary>
        /// Starts a test run of the blank sandbox. The current items are snapshotted into
        /// LevelStartItems, their editor and simulation start positions are recorded, they are
        /// locked, the simulation stops, and the top bar moves into test layout.
        /// </summary>
        protected void TestLevelEditorButton_Clicked(object sender, vxGuiItemClickEventArgs e)
        {
            this.OnItemUnSelected();
            this.PropertiesTabControl.CloseAllTabs();
            LevelStartItems.Clear();
            foreach (ChaoticWorkshop.SDK.Entities.ChaoticBaseSandboxEntity item in SandboxItems)
            {
                LevelStartItems.Add(item);
                item.SetEditorStartPosition();
                item.SetSimulationStartPosition();
                item.IsLocked = true;
            }

            
            this.SimulationStatus = SimulationStatus.Stopped;


            EditorButtonOffset = new Vector2(0, -ToolBarBtnSize);
            RequstedSimTglBtnPosition = new Vector2(30, 30);
            vxConsole.WriteLine("/**************       Starting Level Test       ************/");
        }
        /// <summary>
        /// Ends a test run: items not in the snapshot are disposed, the state passes through
        /// Stopped (if Running) to Editing, the layout is restored, and each remaining item returns
        /// to its editor position, unlocked.
        /// </summary>
        private void EndTest()
        {
            for (int i = 0; i < SandboxItems.Count; i++)
            {
                // The index is stepped back after Dispose so the loop rechecks the same slot.
                if (!this.LevelStartItems.Contains(SandboxItems[i]))
                {
                    this.SandboxItems[i].Dispose();
                    i--;
                }
            }
            if (this.SimulationStatus == SimulationStatus.Running)
            {
                this.SimulationStatus = SimulationStatus.Stopped;
            }

            this.SimulationStatus = SimulationStatus.Editing;

            EditorButtonOffset = new Vector2(0, 0);
            RequstedSimTglBtnPosition = new Vector2(30, -150);
            foreach (ChaoticWorkshop.SDK.Entities.ChaoticBaseSandboxEntity item in SandboxItems)
            {
                item.GotoEditorStartPosition();
                item.IsLocked = false;
            }

            vxConsole.WriteLine("/**************       Ending Level Test       ************/");
        }
        private void EndTestEditorButton_Clicked(object sender, vxGuiItemClickEventArgs e)
        {
            // The screenshot is taken before the items are moved back, so LevelStartImage, later
            // used as the saved thumbnail, shows the tested layout.
            this.LevelStartImage = vxScreen.TakeScreenshot();
            this.EndTest();
        }
        /// <summary>
        /// Cancels placement or a message: clears the placement state, disposes the most recently
        /// added item if one is still held, and clears the selection; errors are logged rather than
        /// thrown.
        /// </summary>
        private void EndJointAdButton_Clicked(object sender, vxGuiItemClickEventArgs e)
        {
            try
            {
                this.AddItemOnNextClick = false;
                this.NewItemKey = "None";
                this.MessageToUserText = string.Empty;
                if(this.MostRecentItem != null)
                { 
                    this.MostRecentItem.Dispose();
                    MostRecentItem = null;
                }
                    OnItemUnSelected();
            }
            catch (Exception ex)
            {
                vxConsole.WriteException(this, ex);
            }

        }
        /// <summary>
        /// Flips every selected, unlocked item, so more than one item can flip at once.
        /// </summary>
        private void MirrorItemToolbarItem_Clicked(object sender, vxGuiItemClickEventArgs e)
        {
            for(int i=0;i< this.SandboxItems.Count; i++)
            {
                if (this.SandboxItems[i].SelectionState == vxSelectionState.Selected && !this.SandboxItems[i].IsLocked)
                {
                    this.SandboxItems[i].OnDirectionFlip();
                }
            }

        }
        /// <summary>
        /// The zoom detail window is closed before the pause scene opens over the level.
        /// </summary>
        public override void ShowPauseScreen()
        {
            this.DetailWindow.Close();
            vxSceneManager.AddScene(new PauseScreen(), this.ControllingPlayer);
        }

        /// <summary>
        /// Creates the scene's on-screen controls, each wired to its handler. ItemCountBtn must
        /// come first because the cancel and hint buttons are placed from its padding and bounds.
        /// </summary>
        private void SetUpGUIItems()
        {
            this._itemCountBtn=new ItemCountButton(this);
            this.UIManager.Add(_itemCountBtn);

            int size = vxLayout.GetScaledSize(128);
            int smallSize = vxLayout.GetScaledSize(96);
            Vector2 padding = vxLayout.GetScaledSize(16, 42);
            bool isShadowVisible = true;



            _toggleSimBtn = new vxButtonImageControl(Engine, vxLayout.GetScaledSize(-20, 5),
                        new Rectangle(144, 360, InitToolBarBtnSize, InitToolBarBtnSize), new Rectangle(144, 432, InitToolBarBtnSize, InitToolBarBtnSize), true)
            {
                Width = size,
                Height = size,
                IsShadowVisible = isShadowVisible
            };
            _toggleSimBtn.Clicked += this.ToggleSimBtn_Clicked;
            this.UIManager.Add(_toggleSimBtn);


            _levelResetBtn = new vxButtonImageControl(Engine, new Vector2(size+padding.X, 5),
            new Rectangle(504, 360, InitToolBarBtnSize, InitToolBarBtnSize), new Rectangle(504, 432, InitToolBarBtnSize, InitToolBarBtnSize), true)
            {
                Width = smallSize,
                Height = smallSize,
                IsShadowVisible = isShadowVisible
            };
            // Reset asks for confirmation; ReloadCurrentLevel runs only when the message box is
            // accepted.
            _levelResetBtn.Clicked += (object sender, vxGuiItemClickEventArgs e) =>
            {
                var msgBx = new vxMessageBox("Are you sure you want to\nreset the level", "Reset");
                vxSceneManager.AddScene(msgBx);
                msgBx.Accepted += (object sndr, PlayerIndexEventArgs arg) => {
                    this.ReloadCurrentLevel();
                };


            };
            this.UIManager.Add(_levelResetBtn);

            _pauseBtn = new vxButtonImageControl(this.Engine, new Vector2(size + smallSize + padding.X, 5), new Rectangle(72, 360, InitToolBarBtnSize, InitToolBarBtnSize), new Rectangle(72, 432, InitToolBarBtnSize, InitToolBarBtnSize), true)
            {
                Width = smallSize,
                Height = smallSize,
                IsShadowVisible = isShadowVisible
            };
            _pauseBtn.Clicked += PauseBtn_Clicked;
            this.UIManager.Add(_pauseBtn);

            this.LevelTitleLabel = new vxLabel(this.Engine, "Level Title", new Vector2(size + smallSize*2 + padding.X * 4, 45));
            this.LevelTitleLabel.IsShadowVisible = isShadowVisible;
            this.LevelTitleLabel.Font = vxGUITheme.Fonts.FontTitle;
            this.UIManager.Add(this.LevelTitleLabel);


            _toolBoxBtn = new vxButtonImageControl(Engine, new Vector2(vxGraphics.GraphicsDevice.Viewport.Width - size,
                padding.Y),
                        new Rectangle(576, 216, InitToolBarBtnSize, InitToolBarBtnSize), new Rectangle(576, 288, InitToolBarBtnSize, InitToolBarBtnSize), true)
            {
                Width = size,
                Height = size,
                IsShadowVisible = isShadowVisible
            };
            _toolBoxBtn.Clicked += ToolBoxBtn_Clicked;
            this.UIManager.Add(_toolBoxBtn);
            // Right-side layout example, if sizes come out as 128 and 96 with padding 16 on a
            // 1280-wide viewport: toolbox x 1152, trash 994, mirror 923, snap 847, pan/rotate 747,
            // zoom 651.
            float rightSideOfMenu = vxGraphics.GraphicsDevice.Viewport.Width - size - smallSize - padding.X * 2;
            _trashBtn = new vxButtonImageControl(Engine, new Vector2(rightSideOfMenu - 30, 25),
            new Rectangle(0, 360, InitToolBarBtnSize, InitToolBarBtnSize), new Rectangle(0, 432, InitToolBarBtnSize, InitToolBarBtnSize), true)
            {
                Width = smallSize,
                Height = smallSize,
                IsShadowVisible = isShadowVisible
            };
            _trashBtn.Clicked += TrashBtn_Clicked;
            this.UIManager.Add(_trashBtn);

            _mirrorBtn = new vxButtonImageControl(Engine, new Vector2(vxGraphics.GraphicsDevice.Viewport.Width-size-(smallSize*2)-padding.X*2 - 5, 5),
                new Rectangle(936, 216, InitToolBarBtnSize, InitToolBarBtnSize), new Rectangle(936, 288, InitToolBarBtnSize, InitToolBarBtnSize), true)
            {
                Width = smallSize,
                Height = smallSize,
                IsShadowVisible = isShadowVisible
            };
            _mirrorBtn.Clicked += MirrorItemToolbarItem_Clicked;
            this.UIManager.Add(_mirrorBtn);

            _toggleSnap = new vxButtonImageControl(Engine,
                new Vector2(vxGraphics.GraphicsDevice.Viewport.Width - size-(smallSize*3) - padding.X - 1, 25),
       new Rectangle(864, 216, InitToolBarBtnSize, InitToolBarBtnSize), new Rectangle(864, 288, InitToolBarBtnSize, InitToolBarBtnSize), true)
            {
                Width = smallSize,
                Height = smallSize,
                 IsTogglable=true,
                IsShadowVisible = isShadowVisible
            };
            _toggleSnap.Clicked +=ToggleSnapToolbarItem_Clicked;
            this.UIManager.Add(_toggleSnap);

            _togglePanRot = new vxButtonImageControl(Engine,
                new Vector2(vxGraphics.GraphicsDevice.Viewport.Width - size - (smallSize * 4) - padding.X - 5, 25),
       new Rectangle(720, 216, InitToolBarBtnSize, InitToolBarBtnSize), new Rectangle(720, 288, InitToolBarBtnSize, InitToolBarBtnSize), true)
            {
                Width = smallSize,
                Height = smallSize,
                IsShadowVisible = isShadowVisible
            };
            _togglePanRot.Clicked +=TogglePanRotToolbarItem_Clicked;
            this.UIManager.Add(_togglePanRot);

            _zoomWindowBtn = new vxButtonImageControl(Engine,
                new Vector2(vxGraphics.GraphicsDevice.Viewport.Width - size - (smallSize * 5) - padding.X - 5, 25),
       new Rectangle(792, 504, InitToolBarBtnSize, InitToolBarBtnSize), new Rectangle(792, 576, InitToolBarBtnSize, InitToolBarBtnSize), true)
            {
                Width = smallSize,
                Height = smallSize,
                IsShadowVisible = isShadowVisible,
                IsTogglable=true
            };
            _zoomWindowBtn.Clicked += ToggleZoomWindowToolbarItem_Clicked;
            this.UIManager.Add(_zoomWindowBtn);
            // Re-applies the static zoom choice now that the button exists.
            this.IsZoomWindowEnabled = _isZoomWindowEnabled;


            
            EndJointAdButton = new vxButtonImageControl(Engine, new Vector2(vxGraphics.GraphicsDevice.Viewport.Width - ToolBarBtnSize-this.ItemCountBtn.Padding.X,
                ToolBarBtnSize + (this.ItemCountBtn.Padding.Y)),
                new Rectangle(360, 360, InitToolBarBtnSize, InitToolBarBtnSize), new Rectangle(360, 432, InitToolBarBtnSize, InitToolBarBtnSize), true)
            {
                Width = smallSize,
                Height = smallSize,
                IsShadowVisible = true
            };
            this.UIManager.Add(EndJointAdButton);
            EndJointAdButton.Clicked += this.EndJointAdButton_Clicked;
            
            _showHintButton = new vxButtonImageControl(Engine, new Vector2(this.ItemCountBtn.Bounds.Right, Viewport.Height - smallSize - this.ItemCountBtn.Padding.Y),
                            new Rectangle(432, 360, InitToolBarBtnSize, InitToolBarBtnSize), new Rectangle(432, 432, InitToolBarBtnSize, InitToolBarBtnSize), true)
            {
                Width = smallSize,
                Height = smallSize,
                IsShadowVisible = true
            };
            this.UIManager.Add(_showHintButton);
            _showHintButton.Clicked += (object e, vxGuiItemClickEventArgs h) =>
            {
                // The hint is shown only when the player accepts this box.
                vxMessageBox msg = new vxMessageBox("Need a Hint? You can get one, but it\nwill cost you one bolt!\n\nAre you sure?","Get Hint?");
                msg.Accepted += (object k, PlayerIndexEventArgs p) =>
                {
                    this.ShowHint();
                };
                vxSceneManager.AddScene(msg);

            };


            // Editor toolbars exist only in a blank sandbox, which is why other code null-checks
            // them.
            if (this.GamePlayType== vxStartGameMode.Blank)
            {


                AddEditorGUIItems();

            }
            // The sheet must exist before PopulateToolbox, ToolboxStatus and AddToolboxGUIItems
            // use it.
            sheet = new ItemSandboxSheet(this, new Vector2(64, ToolBarBtnSize));
            this.UIManager.Add(sheet);


            
            _chaosScoreLabel = new CriteriaChaosScoreLabel(this);
            this.UIManager.Add(_chaosScoreLabel);

            _chaosCountdownLabel = new CriteriaChaosCountdownLabel(this);
            this.UIManager.Add(_chaosCountdownLabel);
        }

        /// <summary>
        /// Adds a shadow of one random held-back solution item and removes it from the list, so
        /// hints don't repeat. At most 3 are given, or fewer if the list runs out first.
        /// </summary>
        private void ShowHint()
        {
            if (SolnItemsList.Count>0 && this.MaxHintLevelReached<3)
            {
                var rng = new Random().Next(0, SolnItemsList.Count);
                this.Entities.Add(new HintItemShadow(this, SolnItemsList[rng]));
                this.MaxHintLevelReached += 1;
                SolnItemsList.RemoveAt(rng);

            }
            else
            {
                vxSceneManager.AddScene(new vxMessageBox("Well this is awkward...\n\nYou've gotten all the hints we have\nto give!","Out of Hints!"));
            }

        }

        private void PauseBtn_Clicked(object sender, vxGuiItemClickEventArgs e)
        {
            ShowPauseScreen();
        }

        private void ShowLevelInfo_Clicked(object sender, vxGuiItemClickEventArgs e)
        {
            this.PreviewImage = vxScreen.TakeScreenshot();
            vxSceneManager.AddScene(new UI.Dialogs.LevelPropertiesDialog(), 0);
        }

        /// <summary>
        /// Outside editing, only selected, unlocked items added since the test snapshot are
        /// disposed. In Editing, each selected item is removed through an undoable delete command,
        /// and the index is stepped back to recheck the slot.
        /// </summary>
        private void TrashBtn_Clicked(object sender, vxGuiItemClickEventArgs e)
        {
            if (this.SimulationStatus != SimulationStatus.Editing)
            {
                for (int i = 0; i < SandboxItems.Count; i++)
                {
                    if (!this.LevelStartItems.Contains(SandboxItems[i]))
                    {
                        ChaoticWorkshop.SDK.Entities.ChaoticBaseSandboxEntity item = this.SandboxItems[i];

                        if (item.SelectionState == vxSelectionState.Selected && !item.IsLocked)
                        {
                            item.Dispose();
                            i--;
                        }
                    }
                }
            }
            else
            {
                for (int i = 0; i < SandboxItems.Count; i++)
                {
                    if (this.SandboxItems[i].SelectionState == vxSelectionState.Selected)
                    {
                        CommandManager.Add(new Commands.cmdOnItemDelete(this, SandboxItems[i]));
                        i--;
                    }
                }
            }
        }

        private void EditorToolBoxBtn_Clicked(object sender, vxGuiItemClickEventArgs e)
        {
            this.ToggleToolbox();
        }
        private void ToolBoxBtn_Clicked(object sender, vxGuiItemClickEventArgs e)
        {
            this.ToggleToolbox();
        }
        /// <summary>
        /// Stopping a blank sandbox also captures a thumbnail with the GUI hidden; any state other
        /// than Running starts the simulation.
        /// </summary>
        private void ToggleSimBtn_Clicked(object sender, vxGuiItemClickEventArgs e)
        {
            if (this.SimulationStatus == SimulationStatus.Running)
            {
                this.SimulationStatus = SimulationStatus.Stopped;
                if (GamePlayType == vxStartGameMode.Blank)
                {
                    IsGUIVisible = false;
                    ThumbnailImage = vxScreen.TakeScreenshot();
                    IsGUIVisible = true;
                }
            }
            else
            {
                this.SimulationStatus = SimulationStatus.Running;
            }
        }

        private void ToggleTestModeToolbarItem_Clicked(object sender, vxGuiItemClickEventArgs e)
        {
            this.IsSolutionTestMode = !this.IsSolutionTestMode;
        }

        #region OTHERS
        /// <summary>
        /// Unlocks the next level (any exception there is ignored, so the score is still saved) and
        /// keeps the best score clamped to 0–3. A score of 5 over a stored 2 stores 3; a score of 1
        /// over a stored 2 leaves 2.
        /// </summary>
        protected virtual void OnSaveResults(UI.Dialogs.LevelInfo LevelInfo)
        {
            try
            {
                ChaoticProfile.PlayerProfile.PuzzleLevelStats[LevelNumber + 1].Locked = false;
            }
            catch { }

            ChaoticProfile.PlayerProfile.PuzzleLevelStats[LevelNumber].LevelScore = Math.Max(MathHelper.Clamp(LevelInfo.Score, 0, 3),
                ChaoticProfile.PlayerProfile.PuzzleLevelStats[LevelNumber].LevelScore);
            ChaoticProfile.Save();
        }
        /// <summary>
        /// Saves results and shows the results dialog on the first successful frame of a run,
        /// comparing star totals before and after the save.
        /// </summary>
        public virtual void AddSuccessScreen()
        {
            if (SuccessFirstLoop)
            {
                var LevelInfo = new UI.Dialogs.LevelInfo(this);

                previousStarCount = ChaoticProfile.StarCount;
                OnSaveResults(LevelInfo);
                int starCount = ChaoticProfile.StarCount;
                // A rank-up is detected when stars wrap past a multiple of 12. For example, 11
                // stars becoming 13 gives 13 % 12 = 1 < 11, so the rank is 13 / 12 + 1 = 2. Above
                // rank 4, no dialog is added.
                int prevRank = previousStarCount % 12;
                if (starCount % 12 < prevRank)
                {
                    int Rank = (starCount / 12) + 1;
                    if (Rank <= 4)
                    {
                        vxSceneManager.AddScene(new UI.Dialogs.ResultsDialog(LevelInfo, Rank), (PlayerIndex?)0);
                    }
                }
                else
                    vxSceneManager.AddScene(new UI.Dialogs.ResultsDialog(LevelInfo), (PlayerIndex?)0);

                this.SuccessFirstLoop = false;
            }
        }

        private void MsgBx_editor_Accepted(object sender, PlayerIndexEventArgs e)
        {
            EndTestEditorButton_Clicked(sender, null);
        }
        private void MsgBx_Accepted(object sender, PlayerIndexEventArgs e)
        {
            this.LoadNextLevel();
        }


        /// <summary>
        /// Shows the failure dialog; a File level stops its simulation and a blank sandbox ends its
        /// test run.
        /// </summary>
        public virtual void AddFailureScreen(string ItemType)
        {
            vxSceneManager.AddScene(new UI.Dialogs.FailureDialog(ItemType), 0);

            if (this.GamePlayType == vxStartGameMode.File)
            {
                this.SimulationStatus = SimulationStatus.Stopped;

            }
            if (this.GamePlayType == vxStartGameMode.Blank)
            {
                this.EndTest();
            }
        }

        #endregion

        public override void OnGraphicsRefresh()
        {
            base.OnGraphicsRefresh();
            this.DetailWindow.OnGraphicsRefresh();
            ResetLevelGUIItems();

        }

        /// <summary>
        /// Rebuilds the top-bar buttons after a graphics change, each removed, recreated with
        /// ScaleAvg-based sizes and rewired. The title label is moved beside the pause button and
        /// its OriginalPosition updated so UpdateScene moves it to the new spot. The hint button
        /// and sheet are kept, and the sheet's layout is reset.
        /// </summary>
        private void ResetLevelGUIItems()
        {
            int size = (int)(96f * vxLayout.ScaleAvg);
            int smallSize = (int)(72f * vxLayout.ScaleAvg);
            Vector2 padding = new Vector2(10, 25);
            bool isShadowVisible = true;

            this.UIManager.Remove(this._itemCountBtn);
            this._itemCountBtn = new ItemCountButton(this);
            this.UIManager.Add(_itemCountBtn);



            this.UIManager.Remove(this._toggleSimBtn);
            _toggleSimBtn = new vxButtonImageControl(Engine, new Vector2(-20, 5),
                        new Rectangle(144, 360, InitToolBarBtnSize, InitToolBarBtnSize), new Rectangle(144, 432, InitToolBarBtnSize, InitToolBarBtnSize), true)
            {
                Width = size,
                Height = size,
                IsShadowVisible = isShadowVisible
            };
            _toggleSimBtn.Clicked += this.ToggleSimBtn_Clicked;
            this.UIManager.Add(_toggleSimBtn);


            this.UIManager.Remove(this._levelResetBtn);
            _levelResetBtn = new vxButtonImageControl(Engine, new Vector2(size + padding.X, 5),
            new Rectangle(504, 360, InitToolBarBtnSize, InitToolBarBtnSize), new Rectangle(504, 432, InitToolBarBtnSize, InitToolBarBtnSize), true)
            {
                Width = smallSize,
                Height = smallSize,
                IsShadowVisible = isShadowVisible
            };
            _levelResetBtn.Clicked += (object sender, vxGuiItemClickEventArgs e) =>
            {
                var msgBx = new vxMessageBox("Are you sure you want to\nreset the level", "Reset");
                vxSceneManager.AddScene(msgBx);
                msgBx.Accepted += (object sndr, PlayerIndexEventArgs arg) => {
                    this.ReloadCurrentLevel();
                };


            };
            this.UIManager.Add(_levelResetBtn);

            this.UIManager.Remove(this._pauseBtn);
            _pauseBtn = new vxButtonImageControl(this.Engine, new Vector2(size + smallSize + padding.X, 5), new Rectangle(72, 360, InitToolBarBtnSize, InitToolBarBtnSize), new Rectangle(72, 432, InitToolBarBtnSize, InitToolBarBtnSize), true)
            {
                Width = smallSize,
                Height = smallSize,
                IsShadowVisible = isShadowVisible
            };
            _pauseBtn.Clicked += PauseBtn_Clicked;
            this.UIManager.Add(_pauseBtn);

            this.LevelTitleLabel.Position = new Vector2(_pauseBtn.Bounds.Right + padding.X*4, 45);
            this.LevelTitleLabel.OriginalPosition = this.LevelTitleLabel.Position;

            this.UIManager.Remove(this._toolBoxBtn);
            _toolBoxBtn = new vxButtonImageControl(Engine, new Vector2(vxGraphics.GraphicsDevice.Viewport.Width - size,
                padding.Y),
                        new Rectangle(576, 216, InitToolBarBtnSize, InitToolBarBtnSize), new Rectangle(576, 288, InitToolBarBtnSize, InitToolBarBtnSize), true)
            {
                Width = size,
                Height = size,
                IsShadowVisible = isShadowVisible
            };
            _toolBoxBtn.Clicked += ToolBoxBtn_Clicked;
            this.UIManager.Add(_toolBoxBtn);




            this.UIManager.Remove(this._trashBtn);
            float rightSideOfMenu = vxGraphics.GraphicsDevice.Viewport.Width - size - smallSize - padding.X * 2;
            _trashBtn = new vxButtonImageControl(Engine, new Vector2(rightSideOfMenu - 30, 25),
            new Rectangle(0, 360, InitToolBarBtnSize, InitToolBarBtnSize), new Rectangle(0, 432, InitToolBarBtnSize, InitToolBarBtnSize), true)
            {
                Width = smallSize,
                Height = smallSize,
                IsShadowVisible = isShadowVisible
            };
            _trashBtn.Clicked += TrashBtn_Clicked;
            this.UIManager.Add(_trashBtn);

            this.UIManager.Remove(this._mirrorBtn);
            _mirrorBtn = new vxButtonImageControl(Engine, new Vector2(vxGraphics.GraphicsDevice.Viewport.Width - size - smallSize * 2 - padding.X * 2 - 5, 5),
                new Rectangle(936, 216, InitToolBarBtnSize, InitToolBarBtnSize), new Rectangle(936, 288, InitToolBarBtnSize, InitToolBarBtnSize), true)
            {
                Width = smallSize,
                Height = smallSize,
                IsShadowVisible = isShadowVisible
            };
            _mirrorBtn.Clicked += MirrorItemToolbarItem_Clicked;
            this.UIManager.Add(_mirrorBtn);

            this.UIManager.Remove(this._toggleSnap);
            _toggleSnap = new vxButtonImageControl(Engine,
                new Vector2(vxGraphics.GraphicsDevice.Viewport.Width - size - smallSize * 3 - padding.X - 1, 25),
       new Rectangle(864, 216, InitToolBarBtnSize, InitToolBarBtnSize), new Rectangle(864, 288, InitToolBarBtnSize, InitToolBarBtnSize), true)
            {
                Width = smallSize,
                Height = smallSize,
                IsTogglable = true,
                IsShadowVisible = isShadowVisible
            };
            _toggleSnap.Clicked += ToggleSnapToolbarItem_Clicked;
            this.UIManager.Add(_toggleSnap);

            this.UIManager.Remove(this._togglePanRot);
            _togglePanRot = new vxButtonImageControl(Engine,
                new Vector2(vxGraphics.GraphicsDevice.Viewport.Width - size - smallSize * 4 - padding.X - 5, 25),
       new Rectangle(720, 216, InitToolBarBtnSize, InitToolBarBtnSize), new Rectangle(720, 288, InitToolBarBtnSize, InitToolBarBtnSize), true)
            {
                Width = smallSize,
                Height = smallSize,
                IsShadowVisible = isShadowVisible
            };
            _togglePanRot.Clicked += TogglePanRotToolbarItem_Clicked;
            this.UIManager.Add(_togglePanRot);


            this.UIManager.Remove(this._zoomWindowBtn);
            _zoomWindowBtn = new vxButtonImageControl(Engine,
                new Vector2(vxGraphics.GraphicsDevice.Viewport.Width - size - smallSize * 5 - padding.X - 5, 25),
       new Rectangle(792, 504, InitToolBarBtnSize, InitToolBarBtnSize), new Rectangle(792, 576, InitToolBarBtnSize, InitToolBarBtnSize), true)
            {
                Width = smallSize,
                Height = smallSize,
                IsShadowVisible = isShadowVisible,
                IsTogglable = true
            };
            _zoomWindowBtn.Clicked += ToggleZoomWindowToolbarItem_Clicked;
            this.UIManager.Add(_zoomWindowBtn);
            this.IsZoomWindowEnabled = _isZoomWindowEnabled;

            this.UIManager.Remove(this.EndJointAdButton);
            EndJointAdButton = new vxButtonImageControl(Engine, new Vector2(vxGraphics.GraphicsDevice.Viewport.Width - ToolBarBtnSize - this.ItemCountBtn.Padding.X,
                ToolBarBtnSize + (this.ItemCountBtn.Padding.Y)),
                new Rectangle(360, 360, InitToolBarBtnSize, InitToolBarBtnSize), new Rectangle(360, 432, InitToolBarBtnSize, InitToolBarBtnSize), true)
            {
                Width = smallSize,
                Height = smallSize,
                IsShadowVisible = true
            };
            this.UIManager.Add(EndJointAdButton);
            EndJointAdButton.Clicked += this.EndJointAdButton_Clicked;
            this.sheet.ItemPanel.ResetLayout();
            if (GamePlayType== vxStartGameMode.Blank)
            {


                AddEditorGUIItems();
            }
        }

        /// <summary>
        /// Bumps the number after the dash and keeps the first character: "A-3" becomes "A-4". A
        /// revision without a dash is left unchanged.
        /// </summary>
        private void RevMinorVersion()
        {
            string rev = SandBoxFile.Revision;
            if (rev.Contains("-"))
            {
                int Major = rev.ToCharArray()[0];
                int dotIndex = rev.IndexOf("-") + 1;
                int minor = int.Parse(rev.Substring(dotIndex, rev.Length - dotIndex));
                minor += 1;
                SandBoxFile.Revision = (string)((char)Major).ToString() + "-" + minor;
            }
        }

        /// <summary>
        /// Advances the first character and resets the minor number: "A-3" becomes "B-0". A
        /// revision without a dash is left unchanged.
        /// </summary>
        public void RevMajorVersion()
        {
            string rev = SandBoxFile.Revision;
            if (rev.Contains("-"))
            {
                int Major = rev.ToCharArray()[0];
                Major += 1;
                int dotIndex = rev.IndexOf("-") + 1;
                int minor = int.Parse(rev.Substring(dotIndex, rev.Length - dotIndex));
                minor = 0;
                SandBoxFile.Revision = (string)((char)Major).ToString() + "-" + minor;
            }
        }

        /// <summary>
        /// New and opened sandboxes both start in blank (editor) mode.
        /// </summary>
        public override vxGameplaySceneBase OnNewSandbox()
        {
            return new ChaoticBaseLevelScene(vxStartGameMode.Blank);
        }

        public override void Event_OpenFileToolbarItem_Clicked(object sender, vxGuiItemClickEventArgs e)
        {
            base.Event_OpenFileToolbarItem_Clicked(sender,e);
            OpenFileDialog.Image.Texture = ChaoticUI.Textures.CrumpledPaper;
        }

        public override vxGameplaySceneBase OnOpenSandboxFile(string filePath)
        {
            return new ChaoticBaseLevelScene(vxStartGameMode.Blank, filePath);
        }

        public override vxSaveBusyScreen GetAsyncSaveScreen()
        {
            return new SaveScreen(this);
        }

        /// <summary>
        /// Saved files are marked version 2, matching the loader dispatched in LoadFile, and carry
        /// the level's workshop ID.
        /// </summary>
        public override vxFileInfo GetFileInfo()
        {
            var fileData = base.GetFileInfo();
            fileData.Version = 2;
            fileData.WorkshopFileInfo.id = SandBoxFile.WorkshopID;
            return fileData;
        }

        public override vxSerializableSceneBaseData InitSaveFile()
        {
            return new Serialization.LevelFileStructRev2();
        }

        /// <summary>
        /// Reads the whole file as a Rev2 XML structure; a malformed file throws from Deserialize.
        /// </summary>
        public override vxSerializableSceneBaseData DeserializeFile(string path)
        {
            var serializer = new System.Xml.Serialization.XmlSerializer(typeof(Serialization.LevelFileStructRev2));
            var reader = new System.IO.StreamReader(path);
            var result  =(Serialization.LevelFileStructRev2)serializer.Deserialize(reader);
            reader.Close();
            return result;
        }

        /// <summary>
        /// The level start image, when present, becomes the thumbnail saved alongside the file.
        /// </summary>
        public override void SaveSupportFiles()
        {
            if (LevelStartImage != null)
            {
                ThumbnailImage = LevelStartImage;
            }

            base.SaveSupportFiles();
        }

        /// <summary>
        /// The minor revision is bumped before every save. base.SaveFile receives false for its
        /// screenshot flag whatever the caller passed, and sharing becomes available once a file
        /// name exists.
        /// </summary>
        public override void SaveFile(bool takeScreenshot, bool DoDump = false)
        {
            RevMinorVersion();
            vxConsole.WriteIODebug("SAVING TO " + this.FileName);
            base.SaveFile(false, DoDump);
            if (this.FileName != "" && ShareLevelButton != null)
                this.ShareLevelButton.IsEnabled = true;
        }

        /// <summary>
        /// Takes the author from the workshop info when present, otherwise the default profile's
        /// display name.
        /// </summary>
        public override void OnFileInfoLoad(vxFileInfo fileInfo)
        {
            if (fileInfo.WorkshopFileInfo != null)
                if (fileInfo.WorkshopFileInfo.Author != null)
                {
                    _author = fileInfo.WorkshopFileInfo.Author;
                    return;
                }

            _author = vxPlayerProfileManager.DefaultProfile.DisplayName;
        }

        /// <summary>
        /// Dispatches on file version, then rebuilds the border for the loaded paper size and,
        /// except for the start background, loads the level image from the temp folder. An image
        /// error is logged without failing the load; any other exception shows a message and
        /// returns a result built with the file path.
        /// </summary>
        public override vxSandboxFileLoadResult LoadFile(string FilePath, int version)
        {

            try
            {
                vxSandboxFileLoadResult result = new vxSandboxFileLoadResult();
                switch (version)
                {
                    case 1: result = LoadFileVersion1(FilePath);break;
                    case 2: result= LoadFileVersion2(FilePath); break;
                    default: result = base.LoadFile(FilePath, version); break;
                }

                OnSetBorderSize();
                if (!IsStartBackground)
                {
                    System.Console.WriteLine("Loading Background");
                    try
                    {
                        this.LevelStartImage = vxIO.LoadImage(vxIO.PathToTempFolder + "/img.png");
                    }
                    catch (Exception ex)
                    {
                        vxConsole.WriteLine("Error Loading Level Image File");
                        vxConsole.WriteException(this, ex);
                    }
                }
                return result;
            }
            catch (Exception ex)
            {
                vxMessageBox.Show(
                            "Error Loading File",
                            "There was an issue loading file\n'" + FilePath + "'",
                            vxEnumButtonTypes.OK);
                vxConsole.WriteException(this, ex);
                return new vxSandboxFileLoadResult(FilePath);
            }
        }

        /// <summary>
        /// Hides the base property with a Rev2-typed view; if the base holds another type, the cast
        /// throws InvalidCastException.
        /// </summary>
        public new Serialization.LevelFileStructRev2 SandBoxFile
        {
            get { return (Serialization.LevelFileStructRev2)base.SandBoxFile; }
        }

        /// <summary>
        /// Loads the older level format from level.xml in the temp folder; the FilePath argument is
        /// overwritten before use.
        /// </summary>
        public vxSandboxFileLoadResult LoadFileVersion1(string FilePath)
        {
            FilePath = vxIO.PathToTempFolder + "/level.xml";
            var serializer = new System.Xml.Serialization.XmlSerializer(typeof(ChaoticWorkshop.SDK.Serialization.CartoonPhysicsLevelFile));
            var reader = new System.IO.StreamReader(FilePath);
            var result = (ChaoticWorkshop.SDK.Serialization.CartoonPhysicsLevelFile)serializer.Deserialize(reader);
            reader.Close();


            this.SandBoxFile.LevelTitle = result.LevelTitle;
            this.SandBoxFile.LevelDescription = result.LevelDescription;
            this.SandBoxFile.PaperSize = new Point(result.LevelWidth, result.LevelHeight);
            this.SandBoxFile.Star1 = result.Star1;
            this.SandBoxFile.Star2 = result.Star2;
            this.SandBoxFile.Star3 = result.Star3;

            foreach (var item in result.item)
            {
                this.AddItem = true;
                if (this.IsStartBackground)
                {
                    // The start background replaces criteria entities with "Crate_Chkn" items.
                    if (item.ItemType == ChaoticWorkshop.SDK.Entities.CoreItemType.LevelCriteriaEntity.ToString() ||
                        item.ItemType == ChaoticWorkshop.SDK.Entities.CoreItemType.FailureCriteriaEntity.ToString())
                    {
                        item.ItemType = "Crate_Chkn";
                    }
                }
                // Loaded items skip the creation animation and are locked in File levels so the
                // player can't move the puzzle's fixed pieces.
                var e = (ChaoticWorkshop.SDK.Entities.ChaoticBaseSandboxEntity)this.AddNewItem(item.ItemType.ToString());
                if (e != null)
                {
                    e.DoCreationAnimation = false;
                    if (this.GamePlayType == vxStartGameMode.File)
                    {
                        e.IsLocked = true;
                    }
                    if (e != null)
                        e.InitisaiseItem(item);
                }
            }
            vxConsole.WriteLine("     GamePlay Type: " + GamePlayType.ToString());
            vxConsole.WriteLine(string.Format("     Loaded {0} items", result.item.Count));
            // Allowances for types that aren't registered throw and are skipped.
            foreach (var stats in result.levelItemStat)
            {
                try
                {
                    this.ItemRegister[stats.ItemType].TotalAllowed = stats.TotalAllowed;
                }
                catch { }
            }
            vxConsole.WriteLine("     Finished Loading File");

            result.Clear();
            return new vxSandboxFileLoadResult();
        }

        /// <summary>
        /// Loads the Rev2 format from level.xml in the temp folder; the FilePath argument is only
        /// logged.
        /// </summary>
        public vxSandboxFileLoadResult LoadFileVersion2(string FilePath)
        {
            vxConsole.WriteLine(FilePath);
            string filePath = vxIO.PathToTempFolder + "/level.xml";
            vxConsole.WriteLine(filePath);

            base.SandBoxFile = DeserializeFile(filePath);


            if (this.SandBoxFile.WorkshopID != 0)
                this.WorkshopID = this.SandBoxFile.WorkshopID;

            List<vxPluginMetaInfo> missingContent = new List<vxPluginMetaInfo>();

            foreach (var plugin in this.SandBoxFile.requiredPlugins)
            {
                if (!vxPluginManager.DLCPacks.ContainsKey(plugin.id) &&
                    !vxPluginManager.ModPacks.ContainsKey(plugin.id))
                {
                    vxConsole.WriteError(
                        "MISSING REQUIRED " + plugin.PluginType.ToString().ToUpper() + ": id: " + plugin.id +
                        ", Name: '" + plugin.name + "'");

                    missingContent.Add(plugin);
                }
            }

            // Returns before any items are created when required DLC or mod packs are missing, so
            // OnFirstUpdate can list them.
            if (missingContent.Count > 0)
                return new vxSandboxFileLoadResult(missingContent);

            // Allowances for listed types start at 0 so the totals below are built only from this
            // file.
            foreach (var stats in this.SandBoxFile.ItemStats)
                if (ItemRegister.ContainsKey(stats.ItemType) && ItemRegister[stats.ItemType] != null)
                {
                    ItemRegister[stats.ItemType].TotalAllowed = 0;
                }
            foreach (var item in this.SandBoxFile.Items)
            {
                this.AddItem = true;
                if (this.IsStartBackground)
                {
                    if (item.ItemType == ChaoticWorkshop.SDK.Entities.CoreItemType.LevelCriteriaEntity.ToString() ||
                        item.ItemType == ChaoticWorkshop.SDK.Entities.CoreItemType.FailureCriteriaEntity.ToString())
                    {
                        item.ItemType = "Crate_Chkn";
                    }
                }
                // In File levels, solution items are held back for hints unless overrideSolnItems
                // is set; otherwise they are placed like any other item.
                if (this.GamePlayType == vxStartGameMode.File && item.IsSolnItem && !this.overrideSolnItems)
                {
                    SolnItemsList.Add(item);
                }
                else
                {
                    var e = (ChaoticWorkshop.SDK.Entities.ChaoticBaseSandboxEntity)this.AddNewItem(item.ItemType.ToString(), item.Position);
                    if (e != null)
                    {
                        e.DoCreationAnimation = false;
                        if (this.GamePlayType == vxStartGameMode.File)
                        {
                            e.IsLocked = true;
                        }
                        if (e != null)
                            e.InitisaiseItem(item);
                    }
                }
            }

            vxConsole.WriteLine(string.Format("     GamePlay Type: {0}", GamePlayType));
            vxConsole.WriteLine(string.Format("     Loaded {0} items", this.SandBoxFile.Items.Count));
            foreach (var entity in this.Entities)
            {
                entity.PostFileLoad();
            }
            // Each held-back solution item adds one to its type's allowance, then the file's
            // stated allowance is added. For example, 2 solution items plus an allowance of 1
            // gives 0 + 2 + 1 = 3.
            foreach (var item in this.SolnItemsList)
            {
                if (ItemRegister.ContainsKey(item.ItemType) && ItemRegister[item.ItemType] != null)
                {
                    ItemRegister[item.ItemType].TotalAllowed += 1;
                }
            }
            foreach (var stats in this.SandBoxFile.ItemStats)
            {
                if (ItemRegister.ContainsKey(stats.ItemType) && ItemRegister[stats.ItemType] != null)
                {
                    ItemRegister[stats.ItemType].TotalAllowed += stats.TotalAllowed;
                }
            }
            vxConsole.WriteLine("     Finished Loading File");

            this.SandBoxFile.Clear();
            return new vxSandboxFileLoadResult();
        }
        /// <summary>
        /// Adds a group splitter to the toolbox panel; AddToolboxGUIItems later clears and rebuilds
        /// that panel.
        /// </summary>
        public void RegisterNewGroupType(object groupKey)
        {
            var splitter = new ItemListSplitter(this.Engine, groupKey);
            sheet.ItemPanel.AddItem(splitter);
        }

        /// <summary>
        /// Registers an entity's stats, group and toolbox button. Dictionary.Add throws on a
        /// duplicate key, so each key can be registered once per scene, and hidden entities get
        /// stats but no button.
        /// </summary>
        protected override void OnRegisterNewEntity(vxSandboxEntityRegistrationInfo entityDefinition)
        {
            base.OnRegisterNewEntity(entityDefinition);
            var key = entityDefinition.Key;
            var size = vxLayout.GetScaledSize(192);

            this.ItemRegister.Add(entityDefinition.Key, new ChaoticWorkshop.SDK.Serialization.LevelItemStats(entityDefinition.Name, key, entityDefinition.SubCategory));
            ItemGroupTypeRegister.Add(key, entityDefinition.SubCategory);
            var button = new ItemSandboxButton(this.Engine, key, Vector2.Zero, size, size);
            if(!entityDefinition.HideFromSandboxUI)
            _sandBoxButtons.Add(button);

            int starCount = ChaoticProfile.StarCount;
            if (this.GamePlayType == vxStartGameMode.Blank)
            {
                if (this.FilePath == "")
                {

                    // A new blank sandbox allows 99 of each type, while an opened sandbox starts
                    // at 0 and takes its allowances from the file.
                    this.ItemRegister[key].TotalAllowed = 99;
                }
                else
                {
                    this.ItemRegister[key].TotalAllowed = 0;
                }
                // In a blank sandbox, groups needing more stars than the player has are disabled
                // and set to 0.
                if (starCount < ItemSandboxButton.GetStarsNeededForGroup(entityDefinition.SubCategory))
                {
                    button.ForceDisable = true;
                    this.ItemRegister[key].TotalAllowed = 0;
                }

            }
        }
        /// <summary>
        /// Raised from AddNewItem with the requested key before anything is instantiated.
        /// </summary>
        public event EventHandler<Events.ToolBoxReturnedEventArgs> ToolBoxReturned;

        private List<ItemSandboxButton> _sandBoxButtons = new List<ItemSandboxButton>();
        public Dictionary<string, string> ItemGroupTypeRegister = new Dictionary<string, string>();
        public bool CloseAtEnd = true;
        /// <summary>
        /// Registers the Item_None entry, then, category by category, each subcategory sorted by
        /// name with its group splitter followed by its entity types.
        /// </summary>
        private void PopulateToolbox()
        {



            ItemGroupTypeRegister.Clear();
            ItemRegister.Add(CoreItemType.Item_None, new ChaoticWorkshop.SDK.Serialization.LevelItemStats("None", "Item_None", CoreItemTypeGroup.Default));
            foreach (var pair in vxEntityRegister.Categories)
            {
                List<KeyValuePair<object, vxSandboxEntitySubCategory>> subcategories =
                         pair.Value.SubCategories.ToList();
                subcategories.Sort(delegate (KeyValuePair<object, vxSandboxEntitySubCategory> pair1, KeyValuePair<object, vxSandboxEntitySubCategory> pair2)
                {
                    return pair1.Value.Name.CompareTo(pair2.Value.Name);
                });

                foreach (var pair2 in subcategories)
                {
                    this.RegisterNewGroupType(pair2.Value.Name);

                    foreach (var type in pair2.Value.types)
                    {
                        OnRegisterNewEntity(type);
                    }
                }
            }

        }

        /// <summary>
        /// With no position given, the item is created at the paper size taken as a point, e.g.
        /// (1280, 960) for 1280x960 paper.
        /// </summary>
        public override vxEntity2D AddNewItem(string key)
        {
            return AddNewItem(key, SandBoxFile.PaperSize.ToVector2());
        }

        /// <summary>
        /// Returns null for an unregistered key, though MostRecentItem is still overwritten and
        /// AddItem set.
        /// </summary>
        public override vxEntity2D AddNewItem(string key, Vector2 AddLocation)
        {
            vxEntity2D result = null;

            if (this.ToolBoxReturned != null)
            {
                this.ToolBoxReturned(this, new Events.ToolBoxReturnedEventArgs(key));
            }
            if (this.TypeRegister.ContainsKey(key))
            {
                result = this.Instaniate(this.TypeRegister[key], AddLocation);
            }
            this.AddItem = true;
            MostRecentItem = result;
            return result;
        }
        /// <summary>
        /// Every registered type needs a public constructor taking (ChaoticBaseLevelScene,
        /// Vector2); without one, GetConstructor returns null and the Invoke call throws
        /// NullReferenceException.
        /// </summary>
        protected override vxEntity2D Instaniate(Type type, Vector2 position)
        {
            return (vxEntity2D)type.GetConstructor(new Type[] { typeof(ChaoticBaseLevelScene), typeof(Vector2) })
                .Invoke(new object[] { this, position });
        }
        public static int MinLevelWidth = 640;
        public static int MinLevelHeight = 480;
        protected bool overrideSolnItems = false;
        private CriteriaChaosScoreLabel _chaosScoreLabel;
        private CriteriaChaosCountdownLabel _chaosCountdownLabel;
        /// <summary>
        /// Records whether the scene came from a local path or a workshop item, which decides how
        /// LoadNextLevel and ReloadCurrentLevel behave.
        /// </summary>
        private enum FileOrigin
        {
            Local,
            Workshop,
        }
    }
}
