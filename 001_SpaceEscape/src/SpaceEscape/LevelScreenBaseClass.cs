/*
 * Runs one play session of a vertical climbing game: it builds the player ships, advances a frame
 * counter, and uses that counter and the local ship's altitude to schedule hazards, power-ups,
 * stage messages and achievement unlocks. The constructor picks the ship and mode, resets
 * per-level achievement counters and logs analytics. LoadContent creates the ships, the fixed
 * explosion pool, the pause button and the stage list, and starts offline matches at once. Each
 * UpdateScene call feeds the camera, stage checks and spawners. DrawBackground and DrawScene paint
 * the altitude-driven sky, the HUD and an on-screen virtual joystick whose direction steers the
 * local ship.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;

using SpaceEscape.Entities;
using SpaceEscape.Particles;
using SpaceEscape.UI;

using System;
using System.Collections.Generic;
using System.Linq;

using VerticesEngine;
using VerticesEngine.AppDash;
using VerticesEngine.Audio;
using VerticesEngine.Graphics;
using VerticesEngine.Input;
using VerticesEngine.Monetization;
using VerticesEngine.Monetization.Ads;
using VerticesEngine.Net;
using VerticesEngine.Net.Events;
using VerticesEngine.Profile;
using VerticesEngine.Stats;
using VerticesEngine.UI;
using VerticesEngine.UI.Controls;
using VerticesEngine.UI.Themes;


namespace SpaceEscape {
    public class LevelScreenBaseClass : vxGameplayScene2D {
        protected virtual bool IsMainMenuBackground { get { return false; } }
        /// <summary>
        /// Size of the explosion pool that DoBlast cycles through; also the width of the random
        /// spread added to the weapon spawn period.
        /// </summary>
        const int EXP_OBJECT_COUNT = 20;

        /// <summary>
        /// Index into Ships of the ship this client controls. LoadContent sets it, so
        /// LocalPlayerShip is only valid after LoadContent has filled Ships.
        /// </summary>
        int localShipIndex;

        public ShipBase LocalPlayerShip => Ships[localShipIndex];

        public vxButtonControl PauseBtn { get; private set; }

        SpriteFont GUIFont => vxGUITheme.Fonts.Size16;

        int LineSpacing => GUIFont.LineSpacing;

        public int GetAltitude() {
            return (int)LocalPlayerShip.Altitude;
        }

        public int GetMaxAltitude() {
            return _maxAltitude;
        }

        public ScoreHandler ScoreHandler;

        public readonly ShipsKeys ShipsKeys;

        public readonly GamePlayType GamePlayType;


        List<ShipBase> Players = new List<ShipBase>();

        public List<ShipBase> Ships = new List<ShipBase>();
        public Texture2D SpaceBackground;
        public int skyindex = 3;
        public List<SkyColourPair> ColorPairs = new List<SkyColourPair>();

        public List<Stage> Stages = new List<Stage>();

        List<ExplosionInstance> Explosions = new List<ExplosionInstance>();

        Vector2 CursorPos = Vector2.Zero;

        int currentExpIndex;

        Vector2 Dir = -Vector2.UnitY;
        float CursorVector;
        public Rectangle BackgroundRect = new Rectangle(1, 448, 62, 62);

        /// <summary>
        /// Highest altitude seen so far. UpdateScene raises it each frame and never lowers it.
        /// </summary>
        int _maxAltitude;
        InGameWarningMessage InGameWarningMessage;

        public Random random = new Random();
        static int levelPlayCount;
        Vector2 IncPos = new Vector2(5, 5);
        /// <summary>
        /// Frame counter that UpdateScene increments once per update. The stage, power-up and
        /// weapon schedules all test it with modulo periods.
        /// </summary>
        int i;

        int serverUpdateCount;

        /// <summary>
        /// Stage thresholds are compared with GetAltitude in CheckStages and the spawners. A stage
        /// only shows its message if GetStageText has added it to Stages.
        /// </summary>
        public Stage InitialStage = new Stage(0);

        public Stage RaptorMissileStage = new Stage(50);

        public Stage SpaceStage = new Stage(100);
        public Stage MinesStage = new Stage(120);
        public Stage FighterStage = new Stage(150);
        public Stage OrbitalCannonStage = new Stage(180);
        public Stage IonCannonStage = new Stage(200);

        vxCamera2D _mainCamera;

        /// <summary>
        /// Spawn angle offset that GetWeaponSpawnPos advances by a quarter turn on every call, so
        /// spawns made one after another come from different directions.
        /// </summary>
        float rot;

        /// <summary>
        /// These static counters persist across level instances. The constructor resets only the
        /// gun, mine, fighter and satellite counts, so the reached-space count accumulates over
        /// every level played in the same run.
        /// </summary>
        public static int AchvmntCntReachedSpace;

        public static int AchvmntCntMinesDestroyed;
        public const int AchvmntCntMinesDestroyedMax = 7;

        public static int AchvmntCntGunHit;
        public const int AchvmntCntGunHitMax = 10;


        public static int AchvmntCntSatellitesDestroyed;
        public const int AchvmntCntSatellitesDestroyedMax = 5;

        public static int AchvmntCntFightersDestroyed;
        public const int AchvmntCntFightersDestroyedMax = 25;


        public static int AchvmntCntIonCannonsDestroyed;
        public const int AchvmntCntIonCannonsDestroyedMax = 1;

        /// <summary>
        /// Set the first time altitude passes 100000 in this level, so the reached-space count is
        /// incremented at most once per level.
        /// </summary>
        bool HasReachedSapce;

        /// <summary>
        /// Centre of the virtual joystick: horizontally centred at 85% of the viewport height.
        /// SetPositions recomputes it.
        /// </summary>
        Vector2 cursorCenterPosition;

        vxNetworkGameType networkGameType;
        List<AcvhievmentIncNotify> AchievmentIncNotifications = new List<AcvhievmentIncNotify>();

        Dictionary<string, vxEntity2D> NetItems = new Dictionary<string, vxEntity2D>();

        /// <summary>
        /// Parameterless form picks a random ship and gameplay type by converting a random index
        /// below each enum's value count back to the enum.
        /// </summary>
        public LevelScreenBaseClass() : this((ShipsKeys)new Random().Next(0, Enum.GetValues(typeof(ShipsKeys)).Length),
            (GamePlayType)new Random().Next(0, Enum.GetValues(typeof(GamePlayType)).Length)) {

        }

        public LevelScreenBaseClass(ShipsKeys shipsKeys, GamePlayType GamePlayType) : this(shipsKeys, GamePlayType, vxNetworkGameType.None) {

        }

        /// <summary>
        /// Sets up the session: copies the choices, fills the sky colour list and reads sprite
        /// bounds before the counters are reset and analytics are logged.
        /// </summary>
        public LevelScreenBaseClass(ShipsKeys shipsKeys, GamePlayType GamePlayType, vxNetworkGameType networkGameType)
            : base(vxStartGameMode.WhenPossible, "") {

            ShipsKeys = shipsKeys;
            this.GamePlayType = GamePlayType;
            ScoreHandler = new ScoreHandler();
            GetColorPairs();
            // Must run after GetColorPairs, because the index range comes from the list it has
            // just filled.
            skyindex = new Random().Next(0, ColorPairs.Count - 1);
            this.networkGameType = networkGameType;
            BackgroundRect = SpriteSheets.GetSpriteInfo(EntitiesKeys.GradientUp).Bounds;
            // This runs after the field initialiser of CursorRect, so the sprite sheet bounds
            // replace the default rectangle.
            CursorRect = SpriteSheets.GetSpriteInfo(EntitiesKeys.Shield).Bounds;

            // Per-level achievement counters start from zero for every new level instance.
            AchvmntCntGunHit = 0;
            AchvmntCntMinesDestroyed = 0;
            AchvmntCntFightersDestroyed = 0;
            AchvmntCntSatellitesDestroyed = 0;
            // Analytics and ad loading are wrapped so that any exception is only written to the
            // console and never stops the level from being built.
            try {
                // Main menu background scenes are not counted as plays. levelPlayCount is static,
                // so it grows across all levels played in this process.
                if (!IsMainMenuBackground) {
                    vxAnalytics.LogEvent("played_level", "game_mode", GamePlayType.ToString().ToLower());
                    vxAnalytics.LogEvent("played_ship", "ship_type", shipsKeys.ToString().ToLower());
                    vxAnalytics.LogEvent("played_level_count", "ccplays", (++levelPlayCount).ToString());

                    AppDashManager.Instance.LogEvent("played_level",
                        (vxPlatform.Platform.ToString().ToLower(),
                        vxEngine.PlatformOS.ToString().ToLower(),
                        GamePlayType.ToString().ToLower(),
                        shipsKeys.ToString().ToLower()));

                    AppDashManager.Instance.LogEvent("level_count", (vxPlatform.Platform.ToString().ToLower(),
                        vxEngine.PlatformOS.ToString().ToLower(),
                        levelPlayCount.ToString()));
                }

                vxAdManager.LoadInterstitialAd();
            } catch (Exception ex) {
                vxConsole.WriteException(ex);
            }
        }

        public override void InitialiseCameras() {
            base.InitialiseCameras();
            for (int i = 0; i < Cameras.Count; i++) {
            }
        }

        /// <summary>
        /// Fills ColorPairs with five sky gradients (lower colour, higher colour and a third
        /// colour). DrawBackground reads Lower and Higher from the pair at skyindex.
        /// </summary>
        public virtual void GetColorPairs() {
            ColorPairs.Add(new SkyColourPair(Color.WhiteSmoke * 0.75f, Color.DeepSkyBlue, Color.DarkOrange));
            ColorPairs.Add(new SkyColourPair(Color.MediumVioletRed, Color.Orange, Color.DeepSkyBlue));
            ColorPairs.Add(new SkyColourPair(Color.BlueViolet, Color.Turquoise, Color.DeepPink));
            ColorPairs.Add(new SkyColourPair(Color.ForestGreen, Color.DarkTurquoise, Color.Orange));
            ColorPairs.Add(new SkyColourPair(Color.MediumVioletRed, Color.DeepSkyBlue, Color.Orange));

        }


        /// <summary>
        /// Registers the stages with title and description text keys and adds them to Stages, which
        /// CheckStages scans each frame. Call it once per load, because every call appends again.
        /// </summary>
        public void GetStageText() {
            Stages.Add(InitialStage);
            InitialStage.Add("Stage1/Title1/EscapeToOrbit", "Stage1/Desc1/PowerUpsAreFriends");
            InitialStage.Add("Stage1/Title2/GetToZeroG", "Stage1/Desc2/AvoidRockets");
            InitialStage.Add("Stage1/Title3/GetOutOfAtmo", "Stage1/Desc3/RocketsAreNotFriends");
            InitialStage.Add("Stage1/Title4/InboundMissiles", "Stage1/Desc4/IfThereWasEverATimeToLeave");
            InitialStage.Add("Stage1/Title5/GetOffWorld", "Stage1Desc5_GoUpAndKeepGoingUp");
            InitialStage.Add("Stage1/Title5/GetOffWorld", "Stage1Desc5_GoUpAndKeepGoingUp");

            Stages.Add(RaptorMissileStage);
            RaptorMissileStage.Add("Stage_Raptors_Title1_RaptorMissilesInbound", "Stage_Raptors_Desc1_BraceAndBank");
            RaptorMissileStage.Add("Stage_Raptors_Title2_YouKickedTheHornetsNest", "Stage_Raptors_Desc2_AndTheyDontLookHappy");
            RaptorMissileStage.Add("Stage_Raptors_Title3_HereComesTheCalvary", "Stage_Raptors_Desc3_BraceYourSelf");

            SpaceStage.Add("Stage_Space_Title1_WelcomeToSpace", "Stage_Space_Desc1_NewLifeGoalSurvive");
            Stages.Add(SpaceStage);

            MinesStage.Add("Stage_Mines_Title1_MinesDetected", "Stage_Mines_Desc1_WatchYourStep");
            MinesStage.Add("Stage_Mines_Title2_MinesDetected", "Stage_Mines_Desc2_BoomBalloonsInbound");
            Stages.Add(MinesStage);

            FighterStage.Add("Stage_Jets_Title1_FightersIncoming", "Stage_Jets_Desc1_PunchIt");
            Stages.Add(FighterStage);


            OrbitalCannonStage.Add("Stage_Cannons_Title1_OrbitalCannons", "Stage_Cannons_Desc1_PewPewPewInbound");
            Stages.Add(OrbitalCannonStage);
        }

        Rectangle CursorRect = new Rectangle(0, 384, 64, 64);




        /// <summary>
        /// Builds the play session. Ships must exist before anything reads LocalPlayerShip, and the
        /// explosion pool must exist before DoBlast can do anything.
        /// </summary>
        public override void LoadContent() {
            base.LoadContent();

            // Online play makes one ship per connected player, in dictionary order. The one whose
            // ID matches this client is Local and its index is recorded; all others are Remote.
            if (NetGameType == vxNetworkGameType.Online) {
                int i = 0;
                foreach (KeyValuePair<string, vxNetPlayerInfo> item in vxNetworkManager.Client.PlayerManager.Players) {
                    vxEnumEntityController controller = vxEnumEntityController.Remote;
                    if (PlayerInfo.ID == item.Value.ID) {
                        localShipIndex = i;
                        controller = vxEnumEntityController.Local;
                    }

                    var ship = new ShipBase(ShipsKeys.MarkTwo, item.Value.ID, controller);
                    Ships.Add(ship);
                    i++;
                }
            } else {
                // Offline play has a single local ship using the chosen ShipsKeys, at index 0.
                for (int i = 0; i < 1; i++) {
                    var ship = new ShipBase(ShipsKeys, "", vxEnumEntityController.Local);
                    Ships.Add(ship);
                }
                localShipIndex = 0;
            }

            InGameWarningMessage = new InGameWarningMessage();
            UIManager.Add(InGameWarningMessage);
            // Zero gravity, so ship motion comes only from the ship's own forces.
            PhysicsSimulation.Gravity = Vector2.Zero;

            foreach (vxCamera camera in Cameras) {
                camera.Zoom = 0.5f * vxLayout.ScaleAvg;
            }

            ScoreHandler.Start();
            // Picks one of the backgrounds at indexes 1 to 4.
            SpaceBackground = MainGame.SpaceBackgrounds[new Random().Next(1, 5)];

            vxInput.CursorSprite = MainGame.CursorTexture;
            vxInput.CursorSpriteClicked = MainGame.CursorTexture;
            vxInput.CursorControllerSprite = vxInput.CursorSprite;
            vxInput.CursorControllerSpriteClicked = vxInput.CursorSprite;
            vxInput.CursorSpriteScale = 0.5f;
            vxInput.CursorSpriteColour = Color.White * 0.5f;
            // The cursor sprite is shown only for controller input; UpdateScene later sets
            // visibility from MainGame.IsTV instead.
            vxInput.IsCursorVisible = vxInput.InputType == InputType.Controller;

            // The pause button exists only outside the start background. DrawScene reads PauseBtn
            // under the same condition.
            if (!IsStartBackground) {
                PauseBtn = new vxButtonControl("Pause", new Vector2(Viewport.Width - vxLayout.GetScaledSize(200),
                   10f + 50 * vxLayout.Scale.Y + vxScreen.SafeArea.Y), vxLayout.GetScaledSize(150), vxLayout.GetScaledSize(36.0f));

                PauseBtn.Clicked += (sender, e) => { ShowPauseScreen(); };
                UIManager.Add(PauseBtn);
                PauseBtn.Width = vxLayout.GetScaledSize(175);
                PauseBtn.Height = vxLayout.GetScaledSize(42);
            }




            GetStageText();


            // Pre-creates the fixed pool of explosions. DoBlast reuses these instead of allocating
            // new ones.
            for (int i = 0; i < EXP_OBJECT_COUNT; i++) {
                var e = new ExplosionInstance();
                Explosions.Add(e);
            }


            for (int i = 0; i < AchvmntCntGunHitMax; i++) {
            }

            vxNotificationManager.Configs.IsOnBottom = false;





            if (!IsStartBackground) {
                vxSettings.Save();
            }




            // Starts the looping music track only if nothing is playing already, so a running
            // track carries on between scenes.
            if (MediaPlayer.State != MediaState.Playing) {
                MediaPlayer.Play(MainGame.Track1);
                MediaPlayer.Volume = vxAudioManager.MusicVolume;
                MediaPlayer.IsRepeating = true;
            }

            int j = 0;

            // Spaces ships 400 units apart along X: the first at x = 400, the second at x = 800,
            // and so on.
            foreach (var ship in Ships) {
                j = j + 1;
                ship.Position = Vector2.UnitX * j * 400;
            }

            // The joystick centre depends on the viewport, so it must be set before the first
            // DrawScene.
            SetPositions();

            InitNetCode();
            // Offline matches start at once. Networked matches leave ships unable to start until
            // StartMatch is called.
            if (NetGameType == vxNetworkGameType.None) {
                StartMatch();
            }
        }

        /// <summary>
        /// Sets CanStart on every ship. It is public so a networked flow can start all ships
        /// together.
        /// </summary>
        public void StartMatch() {
            foreach (var item in Ships) {
                item.CanStart = true;
            }

        }

        /// <summary>
        /// Lazily caches the first camera as a 2D camera; this assumes Cameras[0] is a vxCamera2D.
        /// </summary>
        vxCamera2D MainCamera {
            get {
                if (_mainCamera == null) {
                    _mainCamera = (vxCamera2D)Cameras[0];
                }
                return _mainCamera;
            }
        }
        /// <summary>
        /// Runs once per frame. It records the altitude peak, runs the base update, checks
        /// achievements, steers the camera and then runs the altitude-gated schedules with the new
        /// frame count.
        /// </summary>
        public override void UpdateScene() {
            _maxAltitude = Math.Max(_maxAltitude, (int)LocalPlayerShip.Altitude);
            vxInput.IsCursorVisible = MainGame.IsTV;
            base.UpdateScene();
            CheckAchievments();
            // The camera spring stiffens with boost but never drops below 100. For example, Boost
            // 4 gives max(1, 2.2) * 100 = 220, while Boost 1 gives max(1, 0.55) * 100 = 100.
            MainCamera.CameraTargetSpringStiffness = Math.Max(1f, LocalPlayerShip.Boost * 0.55f) * 100;
            MainCamera.Position = LocalPlayerShip.Position;

            i += 1;

            CheckStages(i);
            CanAddNewPowerUp(i);
            CanAddNewWeapons(i);

            // ScoreHandler is given the elapsed time scaled by 1000 from vxTime.DeltaTime.
            ScoreHandler.Update(vxTime.DeltaTime * 1000);
        }

        /// <summary>
        /// Network teardown runs first, while ships and lists still exist, and only then are the
        /// colour and explosion lists cleared.
        /// </summary>
        public override void UnloadContent() {

            DisposeNetCode();
            ColorPairs.Clear();
            Explosions.Clear();
            base.UnloadContent();
        }

        /// <summary>
        /// Clears the static flare references shared by chase entities, so a new level does not
        /// keep flares from the previous one. Online games also push the ready screen.
        /// </summary>
        protected override void OnFirstUpdate() {
            base.OnFirstUpdate();

            ChaseEntityBaseClass.Flare1 = null;
            ChaseEntityBaseClass.Flare2 = null;
            ChaseEntityBaseClass.Flare3 = null;
            if (NetGameType == vxNetworkGameType.Online) {
                vxSceneManager.AddScene(new LevelReadyScreen());
            }
        }
        public override void ShowPauseScreen() {

            vxSceneManager.AddScene(new PauseScreen(), ControllingPlayer);
        }

        /// <summary>
        /// Plays an explosion at pos using the next pooled instance in ring order. For example, the
        /// 21st blast reuses slot 0. Any exception, such as one thrown before LoadContent fills the
        /// pool, is swallowed.
        /// </summary>
        public void DoBlast(Vector2 pos) {
            try {
                var index = currentExpIndex % EXP_OBJECT_COUNT;
                currentExpIndex++;
                Explosions[index].Blast(pos);
            } catch {
            }
        }

        /// <summary>
        /// Same ring-buffer selection as the other overload, but passes an effect key through to
        /// the explosion instance.
        /// </summary>
        public void DoBlast(Vector2 pos, object effectKey) {
            try {
                var index = currentExpIndex % EXP_OBJECT_COUNT;
                currentExpIndex++;
                Explosions[index].Blast(pos, effectKey);
            } catch {
            }
        }


        public event EventHandler<EMPBlaseEventArgs> EMPBlaseEvent;
        /// <summary>
        /// Raises EMPBlaseEvent so that subscribers can react to an EMP; it does nothing when there
        /// are no subscribers.
        /// </summary>
        public void OnEMPBlase(EMP emp) {
            EMPBlaseEvent?.Invoke(this, new EMPBlaseEventArgs(emp));
        }

        /// <summary>
        /// Linear search of Ships by PlayerID; returns null when no ship matches.
        /// </summary>
        public ShipBase GetShip(string id) {
            foreach (var ship in Ships) {
                if (ship.PlayerID == id) return ship;
            }

            return null;
        }

        /// <summary>
        /// Shows each stage's message once: IsReached latches the first time altitude exceeds the
        /// stage's threshold. The frame parameter is not used here and exists for overrides.
        /// </summary>
        public virtual void CheckStages(int i) {
            foreach (var stage in Stages) {
                if (!stage.IsReached && GetAltitude() > stage.Altitude) {
                    stage.IsReached = true;
                    UIManager.Add(stage.GetStageMsg());
                }
            }

        }

        /// <summary>
        /// Only offline games, or the host of an online game, spawn items locally. &amp;&amp; binds
        /// tighter than ||, so the host check applies only to the online case.
        /// </summary>
        public bool CanAddLocalItems() {
            return NetGameType == vxNetworkGameType.None ||
                NetGameType == vxNetworkGameType.Online && NetPlayerRole == vxEnumNetworkPlayerRole.Host;
        }

        /// <summary>
        /// Creates the entity for an EntityType at pos. The entity starts as a plain vxEntity2D,
        /// and each case replaces it with the specific type.
        /// </summary>
        public vxEntity2D AddItem(EntityType entity, Vector2 pos, bool NetAdd = false) {


            vxEntity2D vxEntity2D = new vxEntity2D(this, null, pos);

            // While a networked match is running, the host returns null unless the call is flagged
            // as a network addition.
            if (vxNetworkManager.Client.IsMatchRunning && NetPlayerRole == vxEnumNetworkPlayerRole.Host && !NetAdd) {
                return null;
            }

            switch (entity) {
                case EntityType.Shield:
                    vxEntity2D = new ShieldPowerUp(pos);
                    break;
                case EntityType.Health:
                    vxEntity2D = new HealthPowerUp(pos);
                    break;
                case EntityType.SpeedBoost:
                    vxEntity2D = new SpeedBoostPowerUp(pos);
                    break;
                case EntityType.EMP:
                    vxEntity2D = new EMPPowerUp(pos);
                    break;
                case EntityType.Flare:
                    vxEntity2D = new FlarePowerUp(pos);
                    break;
                case EntityType.WaspMissiles:
                    vxEntity2D = new WaspsPowerUp(pos);
                    break;
                case EntityType.Missile:
                    // Missiles come from the shared object pool rather than new instances, so
                    // their position must be set after Spawn.
                    vxEntity2D = vxObjectPool.Instance.Spawn<HeatSeekerMissile>();
                    vxEntity2D.Position = pos;
                    break;
                case EntityType.RaptorMissile:
                    vxEntity2D = vxObjectPool.Instance.Spawn<RaptorHomingMissiles>();
                    vxEntity2D.Position = pos;
                    break;
                case EntityType.Mines:
                    vxEntity2D = new Mine(pos);
                    break;
                case EntityType.OrbitalGun:
                    // New orbital gun platforms are only built while fewer than 5 are active.
                    // Otherwise the method returns the plain entity created at the top.
                    if (OrbitalGunPlatform.activeCount < 5) {
                        vxEntity2D = new OrbitalGunPlatform(pos);

                    }
                    break;
                case EntityType.Satellite:
                    vxEntity2D = new Satellite(pos);
                    break;
                case EntityType.AttackFighter:
                    vxEntity2D = new AttackFighter(pos);
                    break;
                case EntityType.IonCannon:
                    vxEntity2D = new IonCannon(pos);
                    break;
            }


            if (vxEntity2D != null) {
                return vxEntity2D;
            }

            return null;
        }

        /// <summary>
        /// Places a spawn point around the local ship at a distance of about rad. Because posNorm *
        /// rad / 3 + pos * 2 / 3 equals the full offset when the offset's length is rad, the point
        /// is rad away in the rotated direction.
        /// </summary>
        private Vector2 GetWeaponSpawnPos(float randI, float rad, bool IsAlwaysInfront = false) {
            rot = rot + MathHelper.PiOver4;
            Vector2 pos = vxMathHelper.GetRotatedVector(randI + rot);
            pos *= rad;
            // For front-only weapons, an offset pointing toward positive Y is folded to (0,
            // -pos.Y). For example, with rad 6200 and pos.Y 3000 the point becomes 2066.7 + 2000 ≈
            // 4067 units straight toward negative Y from the ship.
            if (pos.Y > 0) {
                if (IsAlwaysInfront) {
                    pos = pos * -1 * Vector2.UnitY;
                }
            }

            var posNorm = pos;
            posNorm.Normalize();
            return LocalPlayerShip.Position + posNorm * rad / 3 + pos * 2 / 3;
        }

        /// <summary>
        /// Weapon scheduler. A frame qualifies when the frame count is a multiple of a random
        /// period between 100 and 119. Each weapon then adds its own divisor and altitude gate; for
        /// example, frame 1200 with period 100 passes the checks for % 12, % 10 and % 5.
        /// </summary>
        public virtual void CanAddNewWeapons(int i) {
            if (CanAddLocalItems() && i % (100 + random.Next(0, EXP_OBJECT_COUNT)) == 0) {
                if (GetAltitude() > IonCannonStage.Altitude && i % 12 == 0) {
                    AddItem(EntityType.IonCannon, GetWeaponSpawnPos(i, 6200f, true));
                }

                // Orbital guns use a period of 10 (the gun-hit maximum). Mines are considered only
                // on frames where the orbital gun branch did not fire.
                if (GetAltitude() > OrbitalCannonStage.Altitude && i % AchvmntCntGunHitMax == 0) {
                    AddItem(EntityType.OrbitalGun, GetWeaponSpawnPos(i, 5350f, true));
                } else if (GetAltitude() > MinesStage.Altitude && i % 8 == 0) {
                    AddItem(EntityType.Mines, GetWeaponSpawnPos(i, 5700f, true));
                }

                // Every qualifying frame fires a missile: a raptor missile past the raptor stage
                // on multiples of 5, otherwise a heat seeker.
                if (GetAltitude() > RaptorMissileStage.Altitude && i % 5 == 0) {
                    AddItem(EntityType.RaptorMissile, GetWeaponSpawnPos(i, 4500f));
                } else {
                    AddItem(EntityType.Missile, GetWeaponSpawnPos(i, 3500f));
                }

                // Satellites and fighters divide by a fresh random number (1 to 7 and 1 to 11), so
                // the cadence varies from frame to frame.
                if (GetAltitude() > 120000 && i % random.Next(1, 8) == 0) {
                    AddItem(EntityType.Satellite, GetWeaponSpawnPos(i, 4000f));
                }

                if (GetAltitude() > FighterStage.Altitude && i % random.Next(1, 12) == 0) {
                    AddItem(EntityType.AttackFighter, GetWeaponSpawnPos(i, 3000f));
                }
            }
        }

        /// <summary>
        /// Power-up scheduler, checked every 5th frame. The spawn point lies 2000 units toward
        /// negative Y from the ship, with a random horizontal offset between -2000 and 1999.
        /// </summary>
        public virtual void CanAddNewPowerUp(int i) {
            if (CanAddLocalItems() && i % 5 == 0) {
                var pos = LocalPlayerShip.Position - new Vector2(random.Next(-2000, 2000), 2000);

                // Cloud frequency falls with height: below 40000 clouds appear every 60 frames, up
                // to 60000 every 120 frames and up to 80000 every 240 frames, with none above
                // that.
                if (i % 60 == 0 && GetAltitude() < 40000 ||
                    i % 120 == 0 && GetAltitude() < 60000 ||
                    i % 240 == 0 && GetAltitude() < 80000) {

                    ((Clouds)ParticleSystem.SpawnParticle(ParticleTypes.Clouds)).Position = pos;
                }

                // At most one power-up per check, because the first matching branch wins. Each
                // branch draws a new random period, and later branches need greater altitude, so
                // EMP and wasp missiles only appear high up.
                if (i % (100 + random.Next(0, 12)) == 0) {
                    AddItem(EntityType.Shield, pos);
                } else if (i % (100 + random.Next(0, 15)) == 0 && GetAltitude() > 20000) {
                    AddItem(EntityType.Health, pos);
                } else if (i % (100 + random.Next(0, 8)) == 0 && GetAltitude() > 30000) {
                    AddItem(EntityType.SpeedBoost, pos);
                } else if (i % (100 + random.Next(0, 12)) == 0 && GetAltitude() > 50000) {
                    AddItem(EntityType.Flare, pos);
                } else if (i % (100 + random.Next(0, AchvmntCntGunHitMax)) == 0 && GetAltitude() > 60000) {
                    AddItem(EntityType.EMP, pos);
                } else if (i % (100 + random.Next(0, AchvmntCntGunHitMax)) == 0 && GetAltitude() > 80000) {
                    AddItem(EntityType.WaspMissiles, pos);
                }
            }
        }

        /// <summary>
        /// Increments the static counter that matches the achievement; several cases only queue a
        /// notification. If the profile has not earned the achievement yet, a progress notification
        /// is queued for DrawScene.
        /// </summary>
        public void IncAchievemnt(Achievments achievment) {
            switch (achievment) {
                case Achievments.Destroy25Fighters:
                    AchvmntCntFightersDestroyed++;
                    break;
                case Achievments.Destroy5OrbitalGuns:
                    AchvmntCntGunHit++;
                    break;
                case Achievments.Destroy5Satellites:
                    AchvmntCntSatellitesDestroyed++;
                    break;
                case Achievments.Destroy7Mines:
                    AchvmntCntMinesDestroyed++;
                    break;
                case Achievments.ReachedSpace10Times:
                    AchvmntCntReachedSpace++;
                    break;
                case Achievments.DestroyIonCannon:
                    break;
                case Achievments.Survived250Missiles:
                    break;
                case Achievments.Survived3Minutes:
                    break;
                case Achievments.Survived5Minutes:
                    break;
                case Achievments.Survived10Minutes:
                    break;
                default:
                    break;
            }
            if (!PlayerProfile.Achievements[achievment].Achieved) {
                AchievmentIncNotifications.Add(new AcvhievmentIncNotify(this, achievment));
            }
        }

        /// <summary>
        /// Unlocks an achievement when its counter hits an exact value. The equality tests rely on
        /// counters moving by one per event, and the Achieved guard stops a second unlock.
        /// </summary>
        public virtual void CheckAchievments() {
            if (GetAltitude() > 100000 && !HasReachedSapce) {
                IncAchievemnt(Achievments.ReachedSpace10Times);
                HasReachedSapce = true;

                // The reached-space achievement needs the accumulated count to equal 10
                // (AchvmntCntGunHitMax). That count is shared across levels in the process.
                if (!PlayerProfile.Achievements[Achievments.ReachedSpace10Times].Achieved &&
                    AchvmntCntReachedSpace == AchvmntCntGunHitMax) {
                    PlayerProfile.UnlockAchievement(Achievments.ReachedSpace10Times);
                }
            }

            if (!PlayerProfile.Achievements[Achievments.Destroy7Mines].Achieved &&
                AchvmntCntMinesDestroyed == 7) {
                PlayerProfile.UnlockAchievement(Achievments.Destroy7Mines);
            }

            if (!PlayerProfile.Achievements[Achievments.Destroy5OrbitalGuns].Achieved &&
                AchvmntCntGunHit == AchvmntCntGunHitMax) {
                PlayerProfile.UnlockAchievement(Achievments.Destroy5OrbitalGuns);
            }

            if (!PlayerProfile.Achievements[Achievments.Destroy5Satellites].Achieved &&
                AchvmntCntSatellitesDestroyed == 5) {
                PlayerProfile.UnlockAchievement(Achievments.Destroy5Satellites);
            }

            if (!PlayerProfile.Achievements[Achievments.Destroy25Fighters].Achieved && AchvmntCntFightersDestroyed
                == AchvmntCntFightersDestroyedMax) {
                PlayerProfile.UnlockAchievement(Achievments.Destroy25Fighters);
            }

            // The missile-count check is evaluated only on frames where the ion cannon unlock
            // condition is false.
            if (!PlayerProfile.Achievements[Achievments.DestroyIonCannon].Achieved && AchvmntCntIonCannonsDestroyed == 1) {

                PlayerProfile.UnlockAchievement(Achievments.DestroyIonCannon);
            } else if (!PlayerProfile.Achievements[Achievments.Survived250Missiles].Achieved && ScoreHandler.MissileCount > 250) {

                PlayerProfile.UnlockAchievement(Achievments.Survived250Missiles);
            }

            // Survival unlocks fire on any frame while the minutes component of the score time
            // equals the target.
            if (!PlayerProfile.Achievements[Achievments.Survived3Minutes].Achieved) {
                if (ScoreHandler.Time.Minutes == 3) {
                    PlayerProfile.UnlockAchievement(Achievments.Survived3Minutes);
                }
            }

            if (!PlayerProfile.Achievements[Achievments.Survived5Minutes].Achieved) {
                if (ScoreHandler.Time.Minutes == 5) {
                    PlayerProfile.UnlockAchievement(Achievments.Survived5Minutes);
                }
            }

            if (!PlayerProfile.Achievements[Achievments.Survived10Minutes].Achieved) {
                if (ScoreHandler.Time.Minutes == 10) {
                    PlayerProfile.UnlockAchievement(Achievments.Survived10Minutes);
                }
            }
        }

        /// <summary>
        /// Blends the sky by altitude. k = alt/80000 moves the gradient from Lower toward Higher
        /// and the clear colour from Higher toward black. For example, at 40000, k = 0.5 gives
        /// halfway colours. g = alt/100000 - 0.5 crosses zero at 50000 and reaches 0.5 at 100000,
        /// where the space image is drawn at White * 0.25 and the gradient at c * 0.5.
        /// </summary>
        public override void DrawBackground() {
            base.DrawBackground();

            float k = GetAltitude() / 80000.0f;
            float g = -0.5f + GetAltitude() / 100000.0f;
            var c = Color.Lerp(ColorPairs[skyindex].Lower, ColorPairs[skyindex].Higher, k);
            var bgc = Color.Lerp(ColorPairs[skyindex].Higher, Color.Black, k);
            BackBufferClearColor = bgc;
            vxGraphics.SpriteBatch.Begin();
            vxGraphics.SpriteBatch.Draw(SpaceBackground, vxGraphics.GraphicsDevice.Viewport.Bounds, Color.White * g * 0.5f);
            vxGraphics.SpriteBatch.Draw(vxGraphics.MainSpriteSheet, vxGraphics.GraphicsDevice.Viewport.Bounds, BackgroundRect, c * (1 - g),
                0, Vector2.Zero, SpriteEffects.None, 1);
            vxGraphics.SpriteBatch.End();
        }
        /// <summary>
        /// The viewport may change on a graphics refresh, so the joystick centre is recomputed.
        /// </summary>
        public override void OnGraphicsRefresh() {
            base.OnGraphicsRefresh();
            SetPositions();
        }

        void SetPositions() {
            cursorCenterPosition = new Vector2(vxGraphics.GraphicsDevice.Viewport.Width / 2, vxGraphics.GraphicsDevice.Viewport.Height * 0.85f);
        }

        Vector2 PrevPos = Vector2.Zero;
        /// <summary>
        /// Draws the HUD and the virtual joystick, and also turns pointer or stick input into the
        /// local ship's TargetDirection.
        /// </summary>
        public override void DrawScene() {
            base.DrawScene();




            // Zoom follows vertical motion: the change in Y since the last draw divided by
            // 1,000,000. For example, moving 500 units toward negative Y lowers zoom by 0.0005.
            // MinZoom sets the lower limit at 0.15.
            for (int i = 0; i < Cameras.Count; i++) {

                float height = LocalPlayerShip.Position.Y - PrevPos.Y;
                PrevPos = LocalPlayerShip.Position;
                Cameras[i].Zoom += height / 1000000.0f;
                Cameras[i].MinZoom = 0.15f;
            }


            vxGraphics.SpriteBatch.Begin();

            if (!IsStartBackground) {
                IncPos = Vector2.One * 5f + new Vector2(0, vxScreen.SafeArea.Y);
                DrawString(vxGUITheme.Fonts.Size20, "Score:  " + ScoreHandler.Score.ToString(), IncPos, Color.White);
                IncPos += new Vector2(0, vxGUITheme.Fonts.Size20.LineSpacing) * vxLayout.ScaleAvg;
                DrawString(GUIFont, "Time:  " + (ScoreHandler.Time.GetMinuteTimespanString()), IncPos, Color.White);
                IncPos += new Vector2(0, LineSpacing) * vxLayout.ScaleAvg;
                DrawString(GUIFont, "Altitude: " + string.Format("{0:n0}", GetAltitude()), IncPos, Color.White);
                IncPos += new Vector2(0, LineSpacing) * vxLayout.ScaleAvg;
                DrawString(GUIFont, "Speed:  " + ((int)LocalPlayerShip.PhysicCollider.LinearVelocity.Length())
                    .ToString() + "mps", IncPos, Color.White);
                IncPos += new Vector2(0, LineSpacing) * vxLayout.ScaleAvg;
                DrawString(GUIFont, "Health:  " + LocalPlayerShip.Health.ToString(), IncPos, LocalPlayerShip.HealthGUIColour);

                string txt = "Missiles: " + ScoreHandler.MissileCount.ToString();
                IncPos += new Vector2(0, LineSpacing) * vxLayout.ScaleAvg;
                // The missile count is right-aligned: its x position is the viewport width minus
                // the scaled text width minus 10.
                Vector2 msPos = new Vector2(Viewport.Bounds.Width - GUIFont.MeasureString(txt).X * vxLayout.ScaleAvg - 10,
                    6 + vxScreen.SafeArea.Y);
                DrawString(GUIFont, txt, msPos, Color.White);

                CursorPos = cursorCenterPosition;
                int i = 0;
                // Achievement notifications stack below the pause button, one line apart.
                // Iterating from the end puts the most recently queued one on the top row.
                for (int j = AchievmentIncNotifications.Count - 1; j >= 0; j--) {
                    var c = AchievmentIncNotifications[j];
                    Vector2 position = new Vector2(PauseBtn.Bounds.Left, PauseBtn.Bounds.Bottom + 32);
                    c.Height = position.Y + vxGUITheme.Fonts.Size16.LineSpacing * i;
                    i++;
                    c.Draw();
                }

                // Input is read only when the pause overlay has almost faded out and no other
                // screen has focus; otherwise Dir keeps its last value.
                if (PauseAlpha < 0.1f && !otherScreenHasFocus) {
                    if (vxInput.InputType == InputType.Controller) {
                        CursorPos = vxInput.Cursor;

                        // Stick input is scaled by 100 and Y is flipped to screen space, then the
                        // length is capped at 75. For example, full up (0, 1) gives Dir = (0, -1)
                        // and CursorVector = 75, so the knob sits 75 pixels above centre.
                        if (vxInput.GamePadState.ThumbSticks.Left.Length() > 0) {
                            Dir = vxInput.GamePadState.ThumbSticks.Left * 100;
                            Dir = new Vector2(Dir.X, -1 * Dir.Y);
                            CursorVector = Math.Min(Dir.Length(), 75);
                            Dir.Normalize();
                            CursorPos = cursorCenterPosition + CursorVector * Dir;
                            vxInput.Cursor = CursorPos;
                        } else {
                            // With the stick released, the cursor is re-centred and the knob
                            // length eases back toward zero.
                            CursorPos = vxInput.Cursor;
                            vxInput.Cursor = cursorCenterPosition;
                            CursorVector = vxMathHelper.Smooth(CursorVector, 0, 2);
                        }
                    } else if (vxInput.IsMainInputDown() && !UIManager.HasFocus) {
                        CursorPos = vxInput.Cursor;
                        Dir = CursorPos - cursorCenterPosition;

                        if (!UIManager.HasFocus) {
                            CursorVector = Math.Min(Dir.Length(), 75);
                            Dir.Normalize();
                        }
                    } else {
                        // On release, only the knob length decays; Dir keeps the last direction.
                        CursorVector = vxMathHelper.Smooth(CursorVector, 0, 2);
                    }

                }
                // The ship is steered opposite to the knob direction. For example, a knob pushed
                // up gives a TargetDirection of (0, 1).
                LocalPlayerShip.TargetDirection = -Dir;

                // Draws the faint joystick base at the centre, then the knob offset by Dir *
                // CursorVector. Both sprites use the 64-pixel sprite's centre (32, 32) as origin.
                vxGraphics.SpriteBatch.Draw(vxGraphics.MainSpriteSheet, cursorCenterPosition, CursorRect,
                    Color.Black * 0.25f, 0, Vector2.One * 32, 2 * vxLayout.ScaleAvg, SpriteEffects.None, 1);

                vxGraphics.SpriteBatch.Draw(vxGraphics.MainSpriteSheet, cursorCenterPosition + Dir * CursorVector, CursorRect,
                    Color.White * 0.75f, 0, Vector2.One * 32, 2 * vxLayout.ScaleAvg, SpriteEffects.None, 1);

            } else {
                var f = vxGUITheme.Fonts.Size16;
                DrawString(f, "V " + vxEngine.Instance.Game.Version, new Vector2(5, Viewport.Bounds.Bottom - f.LineSpacing * vxLayout.ScaleAvg), Color.White, 0.75f);
            }

            vxGraphics.SpriteBatch.End();
        }

        /// <summary>
        /// Draws text with a black drop shadow: first at pos plus 2 scaled pixels in black, then
        /// the coloured text on top. Both use the same layout scale.
        /// </summary>
        public void DrawString(SpriteFont Font, string text, Vector2 pos, Color color, float Scale = 1.0f) {
            vxGraphics.SpriteBatch.DrawString(Font, text, pos + 2 * vxLayout.Scale,
                 Color.Black, 0, Vector2.Zero, Scale * vxLayout.Scale, SpriteEffects.None, 1.0f);

            vxGraphics.SpriteBatch.DrawString(Font, text, pos,
              color, 0, Vector2.Zero, Scale * vxLayout.Scale, SpriteEffects.None, 1.0f);

        }

        #region Network

        public vxNetPlayerInfo PlayerInfo => vxNetworkManager.Client.PlayerState;

        public vxNetworkGameType NetGameType => networkGameType;
        public vxEnumNetworkPlayerRole NetPlayerRole => vxNetworkManager.Client.PlayerNetworkRole;

        public virtual void InitNetCode() {
        }

        public virtual void DisposeNetCode() {
        }

        /// <summary>
        /// Explodes the ship whose PlayerID matches the disconnected player, leaving the others in
        /// play.
        /// </summary>
        void NetworkSessionManager_OtherPlayerDisconnected(object sender, vxNetClientEventPlayerDisconnected e) {
            foreach (ShipBase ship in Ships) {
                if (ship.PlayerID == e.DisconnectedPlayer.ID) {
                    ship.Explode(typeof(vxNetClientEventPlayerDisconnected));
                }
            }
        }

        /// <summary>
        /// When this client loses the connection, every ship other than the local player's
        /// explodes. The game type is then reset to None, so CanAddLocalItems returns true and
        /// spawning runs locally from then on.
        /// </summary>
        protected virtual void NetworkSessionManager_Disconnected(object sender, vxNetClientEventDisconnected e) {
            Console.WriteLine(e.Reason);
            foreach (ShipBase ship in Ships) {
                if (ship.PlayerID != PlayerInfo.ID) {
                    ship.Explode(typeof(vxNetClientEventDisconnected));
                }
            }
            networkGameType = vxNetworkGameType.None;
        }


        void CheckIfNetItemsAdditions() {
        }


        #endregion
    }
}
