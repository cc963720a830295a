/*
 * Registers the base game's content with the engine: two game modes, ten item categories,
 * sprite-sheet regions for item parts, sound effects, music, level themes and textures. The class
 * fills in hooks of ChaoticDLCPack, so that base class decides when each hook runs; LoadContent
 * calls base.LoadContent before adding its own categories and sprite regions. Every asset is read
 * through the Content property, which is the game's shared ContentManager. Many of the results are
 * stored in static fields or global registers of other classes, not on the pack itself.
 */
using ChaoticWorkshop.SDK;
using ChaoticWorkshop.SDK.Audio;
using ChaoticWorkshop.SDK.Entities;
using ChaoticWorkshop.SDK.UI;
using ChaoticWorkshop.SDK.UI.Dialogs;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using ChaoticWorkshop.BaseGame.GameMode;
using ChaoticWorkshop.BaseGame.UI;
using VerticesEngine;
using VerticesEngine.Audio;
using VerticesEngine.Graphics;
using VerticesEngine.Plugins;
using VerticesEngine.Utilities;

namespace ChaoticWorkshop.BaseGame
{
    public class BaseGameContentPack : ChaoticDLCPack
    {
        /// <summary>
        /// The key is the name of the BaseGame enum member as text, not the enum's numeric value.
        /// </summary>
        public override string ContentKey
        {
            get
            {
                return ContentPackType.BaseGame.ToString();
            }
        }
 

        /// <summary>
        /// The loaded texture is also set as the engine-wide main sprite sheet before it is
        /// returned, so vxGraphics.MainSpriteSheet and the returned value are the same texture.
        /// </summary>
        protected override Texture2D LoadSpriteSheet()
        {
            vxGraphics.MainSpriteSheet = Content.Load<Texture2D>("Textures/Items/SpriteSheet");
            return vxGraphics.MainSpriteSheet;
        }

        /// <summary>
        /// Passes the display name to the base pack; the constructor itself loads nothing.
        /// </summary>
        public BaseGameContentPack() : base("Base Game Content Pack")
        {

        }

        /// <summary>
        /// The key's ToString text is used both as the register key and as the definition's name,
        /// so an enum member and its string form give the same entry. The Rectangle is x, y, width
        /// and height in pixels; for example 913, 913, 46, 72 selects a 46 by 72 region whose
        /// top-left corner is at (913, 913).
        /// </summary>
        void AddSpriteFromSheet(object key, Rectangle source)
        {
            vxEntityRegister.EntitySpriteSheetRegister.Add(key.ToString(), new vxEntitySpriteSheetDefinition(key.ToString(), this, source));
        }

        /// <summary>
        /// Read from Engine.Game.Content on every access, so all loads here share the game's
        /// ContentManager. That manager caches by asset name, so loading the same path twice
        /// returns the asset that is already loaded.
        /// </summary>
        ContentManager Content
        {
            get
            {
                return Engine.Game.Content;
            }
        }    

        /// <summary>
        /// Puzzle mode is registered first, then chaos mode.
        /// </summary>
        protected override void OnRegisterGameModes()
        {
            RegisterGameMode(new BaseGamePuzzleMode());
            RegisterGameMode(new BaseGameChaosMode());
        }

        public override void LoadContent()
        {
            // Base setup runs first, and the categories and sprite regions below are added only
            // after it.
            base.LoadContent();

            // Each category pairs a display label with an item group and a colour.
            // Rectangle.Empty, which is (0, 0, 0, 0), gives it no sprite region. Projectile and
            // Criteria both use Gray.
            RegisterNewCategory("Balls and Boxes", ItemTypeGroup.BallsAndBoxes, Rectangle.Empty, Color.DeepSkyBlue);
            RegisterNewCategory("Construction", ItemTypeGroup.Construction, Rectangle.Empty, Color.Yellow);
            RegisterNewCategory("Electrical Items", ItemTypeGroup.Electrical, Rectangle.Empty, Color.Purple);
            RegisterNewCategory("Joints", ItemTypeGroup.Joints, Rectangle.Empty, Color.Magenta);
            RegisterNewCategory("Odds and Ends", ItemTypeGroup.Miscelanous, Rectangle.Empty, Color.LimeGreen);
            RegisterNewCategory("Explosives", ItemTypeGroup.Explosives, Rectangle.Empty, Color.Orange);
            RegisterNewCategory("Projectile", ItemTypeGroup.Projectile, Rectangle.Empty, Color.Gray);
            RegisterNewCategory("Mechanisms", ItemTypeGroup.Mechanisms, Rectangle.Empty, Color.MediumAquamarine);
            RegisterNewCategory("Science", ItemTypeGroup.Science, Rectangle.Empty, Color.DeepPink);
            RegisterNewCategory("Criteria", ItemTypeGroup.Criteria, Rectangle.Empty, Color.Gray);

            // Each sprite region is keyed by its ItemTypes member and cut from this pack's sheet
            // by the given rectangle.
            AddSpriteFromSheet(ItemTypes.Prjtl_Rocket, new Rectangle(913, 913, 46, 72));
            AddSpriteFromSheet(ItemTypes.Vehicle_RC_Remote, new Rectangle(1321, 888, 52, 35));
            AddSpriteFromSheet(ItemTypes.Vehicle_Cart_Wheel, new Rectangle(228, 449, 48, 48));
            AddSpriteFromSheet(ItemTypes.Vehicle_RC_Wheel, new Rectangle(1185, 263, 24, 24));
            AddSpriteFromSheet(ItemTypes.Cnstrctn_TrapDoor_Door, new Rectangle(690, 898, 110, 44));
            AddSpriteFromSheet(ItemTypes.EntityPulleyWheel, new Rectangle(759, 832, 32, 32));
            AddSpriteFromSheet(ItemTypes.Particle_Glow, new Rectangle(976, 384, 32, 32));
            AddSpriteFromSheet(ItemTypes.Prjtl_Plunger, new Rectangle(648, 672, 72, 48));
            AddSpriteFromSheet(ItemTypes.Misc_Toast, new Rectangle(192, 830, 8, 34));
            // This key is passed as a string, but AddSpriteFromSheet calls ToString on it anyway,
            // so the entry is the same as passing the enum. It also reuses the rocket's region
            // 913, 913, 46, 72, so the rocket particle and the rocket projectile show the same
            // image.
            AddSpriteFromSheet(ItemTypes.Sci_Rocket_Particle.ToString(), new Rectangle(913, 913, 46, 72));
            AddSpriteFromSheet(ItemTypes.Prjtl_Firecracker_Particle, new Rectangle(1191, 1291, 48, 152));
        }

        protected override void LoadSoundEffects()
        {
            // Each call below maps an enum key to an asset name under the content root. The names
            // carry no file extension because the ContentManager resolves built asset names.
            vxConsole.WriteLine("     Loading Sound Effects...");

            vxAudioManager.LoadSoundEffect(Content, GeneralSoundEffects.LevelSuccess, "SndFx/lvl_success/Success");
            vxAudioManager.LoadSoundEffect(Content, GeneralSoundEffects.LevelFailure, "SndFx/lvl_failure/lvl_fail");
            vxAudioManager.LoadSoundEffect(Content, GeneralSoundEffects.ChapterUnlock, "SndFx/lvl_newchptr/sndfx");
            vxAudioManager.LoadSoundEffect(Content, GeneralSoundEffects.PaperFold, "SndFx/menu/paper_fold/paper_fold_1");

            // Variants of one sound are stored under separate numbered keys, each with its own
            // file.
            vxAudioManager.LoadSoundEffect(Content, GeneralSoundEffects.OnCreation1, "SndFx/entities/create/sndfx-01");
            vxAudioManager.LoadSoundEffect(Content, GeneralSoundEffects.OnCreation2, "SndFx/entities/create/sndfx-02");
            vxAudioManager.LoadSoundEffect(Content, GeneralSoundEffects.OnCreation3, "SndFx/entities/create/sndfx-03");

            vxAudioManager.LoadSoundEffect(Content, GeneralSoundEffects.OnHitBasic, "SndFx/entities/generic hit/sndfx");

            vxAudioManager.LoadSoundEffect(Content, GeneralSoundEffects.Explosion1, "SndFx/explsns/exp1/explode");
            vxAudioManager.LoadSoundEffect(Content, GeneralSoundEffects.Explosion2, "SndFx/explsns/exp1/explodemini");

            vxAudioManager.LoadSoundEffect(Content, GeneralSoundEffects.FireStart, "SndFx/explsns/fire/sndfx");

            vxAudioManager.LoadSoundEffect(Content, GeneralSoundEffects.SwitchOn, "SndFx/entities/switch/on");
            vxAudioManager.LoadSoundEffect(Content, GeneralSoundEffects.SwitchOff, "SndFx/entities/switch/off");

            // From here on the keys come from BaseGameSoundEffects, which holds the item-specific
            // sounds; the keys above come from GeneralSoundEffects.
            vxAudioManager.LoadSoundEffect(Content, BaseGameSoundEffects.BowlingBallHit1, "SndFx/entities/ball_bowling/sndfx-01");
            vxAudioManager.LoadSoundEffect(Content, BaseGameSoundEffects.BowlingBallHit2, "SndFx/entities/ball_bowling/sndfx-02");
            vxAudioManager.LoadSoundEffect(Content, BaseGameSoundEffects.BowlingBallHit3, "SndFx/entities/ball_bowling/sndfx-03");

            vxAudioManager.LoadSoundEffect(Content, BaseGameSoundEffects.BoulderHit1, "SndFx/entities/bolder/sndfx-01");
            vxAudioManager.LoadSoundEffect(Content, BaseGameSoundEffects.BoulderHit2, "SndFx/entities/bolder/sndfx-02");
            vxAudioManager.LoadSoundEffect(Content, BaseGameSoundEffects.BoulderHit3, "SndFx/entities/bolder/sndfx-03");

            vxAudioManager.LoadSoundEffect(Content, BaseGameSoundEffects.TennisBallHit1, "SndFx/entities/tennis/sndfx-01");
            vxAudioManager.LoadSoundEffect(Content, BaseGameSoundEffects.TennisBallHit2, "SndFx/entities/tennis/sndfx-02");
            vxAudioManager.LoadSoundEffect(Content, BaseGameSoundEffects.TennisBallHit3, "SndFx/entities/tennis/sndfx-03");

            vxAudioManager.LoadSoundEffect(Content, BaseGameSoundEffects.MetalCrateHit1, "SndFx/entities/metal/sndfx-01");
            vxAudioManager.LoadSoundEffect(Content, BaseGameSoundEffects.MetalCrateHit2, "SndFx/entities/metal/sndfx-02");
            vxAudioManager.LoadSoundEffect(Content, BaseGameSoundEffects.MetalCrateHit3, "SndFx/entities/metal/sndfx-03");
            vxAudioManager.LoadSoundEffect(Content, BaseGameSoundEffects.MetalCrateHit4, "SndFx/entities/metal/sndfx-04");

            vxAudioManager.LoadSoundEffect(Content, BaseGameSoundEffects.WoodenCrateHit1, "SndFx/entities/crate_wooden/sndfx-01");
            vxAudioManager.LoadSoundEffect(Content, BaseGameSoundEffects.WoodenCrateHit2, "SndFx/entities/crate_wooden/sndfx-02");
            vxAudioManager.LoadSoundEffect(Content, BaseGameSoundEffects.WoodenCrateHit3, "SndFx/entities/crate_wooden/sndfx-03");

            vxAudioManager.LoadSoundEffect(Content, BaseGameSoundEffects.ChickenSquak, "SndFx/entities/chckn/squak/squak");
            vxAudioManager.LoadSoundEffect(Content, BaseGameSoundEffects.ChickenCluck, "SndFx/entities/chckn/cluck/cluck");

            vxAudioManager.LoadSoundEffect(Content, BaseGameSoundEffects.PinballBouncer, "SndFx/entities/pnbll_bncr/pnbll_bncr");

            vxAudioManager.LoadSoundEffect(Content, BaseGameSoundEffects.RubberDuckSqueek1, "SndFx/entities/rbbrdcky/squeak1");
            vxAudioManager.LoadSoundEffect(Content, BaseGameSoundEffects.RubberDuckSqueek2, "SndFx/entities/rbbrdcky/squeak2");
            vxAudioManager.LoadSoundEffect(Content, BaseGameSoundEffects.RubberDuckSqueek3, "SndFx/entities/rbbrdcky/squeak3");
            vxAudioManager.LoadSoundEffect(Content, BaseGameSoundEffects.RubberDuckSqueek4, "SndFx/entities/rbbrdcky/squeak5");

            vxAudioManager.LoadSoundEffect(Content, BaseGameSoundEffects.LaunchPad1, "SndFx/entities/boing/sndfx-01");
            vxAudioManager.LoadSoundEffect(Content, BaseGameSoundEffects.LaunchPad2, "SndFx/entities/boing/sndfx-02");
            vxAudioManager.LoadSoundEffect(Content, BaseGameSoundEffects.LaunchPad3, "SndFx/entities/boing/sndfx-03");

            vxAudioManager.LoadSoundEffect(Content, BaseGameSoundEffects.SpringBoing1, "SndFx/entities/spring/sndfx-01");
            vxAudioManager.LoadSoundEffect(Content, BaseGameSoundEffects.SpringBoing2, "SndFx/entities/spring/sndfx-02");
            vxAudioManager.LoadSoundEffect(Content, BaseGameSoundEffects.SpringBoing3, "SndFx/entities/spring/sndfx-03");
            vxAudioManager.LoadSoundEffect(Content, BaseGameSoundEffects.SpringBoing4, "SndFx/entities/spring/sndfx-04");

            vxAudioManager.LoadSoundEffect(Content, BaseGameSoundEffects.TennisBallGunFire1, "SndFx/entities/tube/sndfx-01");
            vxAudioManager.LoadSoundEffect(Content, BaseGameSoundEffects.TennisBallGunFire2, "SndFx/entities/tube/sndfx-02");
            vxAudioManager.LoadSoundEffect(Content, BaseGameSoundEffects.TennisBallGunFire3, "SndFx/entities/tube/sndfx-03");
            vxAudioManager.LoadSoundEffect(Content, BaseGameSoundEffects.TennisBallGunFire4, "SndFx/entities/tube/sndfx-04");

            vxAudioManager.LoadSoundEffect(Content, BaseGameSoundEffects.FireExtSwoosh, "SndFx/entities/spray/sndfx");
            vxAudioManager.LoadSoundEffect(Content, BaseGameSoundEffects.FanHum, "SndFx/entities/fan/sndfx");
            vxAudioManager.LoadSoundEffect(Content, BaseGameSoundEffects.BlowerHum, "SndFx/entities/blower/sndfx");

            vxAudioManager.LoadSoundEffect(Content, BaseGameSoundEffects.BalloonPop, "SndFx/entities/pop/sndfx");
            vxAudioManager.LoadSoundEffect(Content, BaseGameSoundEffects.ToastPop, "SndFx/entities/toaster/sndfx");

            vxAudioManager.LoadSoundEffect(Content, BaseGameSoundEffects.LaserHum, "SndFx/entities/laser/sndfx");

            vxAudioManager.LoadSoundEffect(Content, BaseGameSoundEffects.BlackWholeSwoosh1, "SndFx/entities/blckhl/SndFx1");
            vxAudioManager.LoadSoundEffect(Content, BaseGameSoundEffects.BlackWholeSwoosh2, "SndFx/entities/blckhl/SndFx2");
            vxAudioManager.LoadSoundEffect(Content, BaseGameSoundEffects.BlackWholeSwoosh3, "SndFx/entities/blckhl/SndFx3");
        }

        protected override void LoadMusic()
        {
            // The songs are appended to the engine's shared music list, not to a list kept by this
            // pack.
            vxConsole.WriteLine("     Loading Music...");

            // Each of the five passes adds the same five tracks, so the list ends with 25 entries
            // and the order 1 to 5 repeats five times. Because the ContentManager caches, the
            // later passes reuse the Song objects loaded in the first pass.
            for (int i = 0; i < 5; i++)
            {
                // Each vxSong wraps the loaded Song together with a title and an artist credit.
                vxAudioManager.Music.Songs.Add(new vxSong(Content.Load<Microsoft.Xna.Framework.Media.Song>("Music/1/file"), "Chaotic", "J. Fielding"));
                vxAudioManager.Music.Songs.Add(new vxSong(Content.Load<Microsoft.Xna.Framework.Media.Song>("Music/2/file"), "Gypselectric", "Composer42"));
                vxAudioManager.Music.Songs.Add(new vxSong(Content.Load<Microsoft.Xna.Framework.Media.Song>("Music/3/file"), "Space", "Jon Fielding"));
                vxAudioManager.Music.Songs.Add(new vxSong(Content.Load<Microsoft.Xna.Framework.Media.Song>("Music/4/file"), "Monkey Island Band", "Dale Horvath"));
                vxAudioManager.Music.Songs.Add(new vxSong(Content.Load<Microsoft.Xna.Framework.Media.Song>("Music/5/file"), "Sunday Morning", "Jon Fielding"));
            }
        }

        protected override void OnRegisterLevelThemes()
        {
            // Themes are keyed by the BaseGameThemes member name. Chapters 1 to 4 use theme
            // classes, and chapter 5 uses a LevelTheme built from explicit values.
            ChaoticUI.LevelThemes.Add(BaseGameThemes.Chapter1.ToString(), new LevelTheme());
            ChaoticUI.LevelThemes.Add(BaseGameThemes.Chapter2.ToString(), new RuledPaperTheme());
            ChaoticUI.LevelThemes.Add(BaseGameThemes.Chapter3.ToString(), new ManilaPaperTheme());
            ChaoticUI.LevelThemes.Add(BaseGameThemes.Chapter4.ToString(), new CuttingMatTheme());
            // The last argument, "Crumpled", is the same text as BasePaperKey.Crumpled.ToString(),
            // which is the key LoadTextures uses to store the crumpled paper texture.
            ChaoticUI.LevelThemes.Add(BaseGameThemes.Chapter5.ToString(), new LevelTheme(Color.LightGray, Color.DarkSlateGray * 0.75f, Color.DarkSlateGray * 0.75f, -15, 8, 32, 0, "Crumpled"));
        }

        protected override void LoadTextures()
        {
            vxConsole.WriteLine("     Loading Textures...");

            // This call uses Engine.Game.Content directly, which is the same manager the Content
            // property returns.
            ChaoticUI.Textures.CrumpledPaper = Engine.Game.Content.Load<Texture2D>("Textures/Gui/paper/crumpled_01/file");

            // The crumpled texture is kept in its own field and also added to the paper
            // collection, so both refer to the same object.
            ChaoticUI.Textures.PaperCollection.Add(BasePaperKey.Crumpled.ToString(), ChaoticUI.Textures.CrumpledPaper);
            ChaoticUI.Textures.PaperCollection.Add(BasePaperKey.Manila.ToString(), Content.Load<Texture2D>("Textures/Gui/paper/manila/file"));
            ChaoticUI.Textures.PaperCollection.Add(BasePaperKey.CuttingMat.ToString(), Content.Load<Texture2D>("Textures/Gui/paper/cuttingmat/file"));

            // Distortion maps are assigned to static fields of item classes, so every instance of
            // one of those items shares a single texture.
            ChaoticUI.Textures.ExplsnDistortion = Content.Load<Texture2D>("Textures/distortions/explosion/dist");

            Sci_AntiGravField.distortion = Content.Load<Texture2D>("Textures/distortions/antigravfield/dist");
            Sci_AntiGravField.distortion_tri = Content.Load<Texture2D>("Textures/distortions/antigravfield/dist_tri");

            Sci_BlckHl.distortion = Content.Load<Texture2D>("Textures/distortions/singularity/dist");
            Sci_BlckHl.BridgeDistortionMap = Content.Load<Texture2D>("Textures/distortions/singularity/dist_bridge");

            Sci_TrctrBm.distortion = Content.Load<Texture2D>("Textures/distortions/trctrbeam/dist");

            WaterVolume.distortion = Content.Load<Texture2D>("Textures/distortions/water/dist");

            LevelCriteriaBaseEntity.Texture_CriteriaArrow_Dwn = Content.Load<Texture2D>("Textures/Gui/Editor/criteria_arrow");
            // Both criteria property textures are set to the engine's blank texture instead of
            // loaded art.
            LevelCriteriaBaseEntity.AddCriteriaPropertyTexture = vxInternalAssets.Textures.Blank;
            LevelCriteriaBaseEntity.AddCriteriaPropertyTexture_Hover = vxInternalAssets.Textures.Blank;

            FailureDialog.Texture = Content.Load<Texture2D>("Textures/Gui/failure_screen/failure_screen");
            ChapterUnlockedDialog.Texture = Content.Load<Texture2D>("Textures/Gui/newchptr_screen/image");
            ChapterUnlockedDialog.BckgrndSnShne = Content.Load<Texture2D>("Textures/Gui/newchptr_screen/image_sunshine");

            // Each game-mode menu gets a preview image, a logo and a launch button, all stored in
            // static fields of the menu class.
            BaseGamePuzzleModeMainMenu.PreviewImage = Content.Load<Texture2D>("Textures/gamemodes/puzzle/preview");
            BaseGamePuzzleModeMainMenu.PreviewLogo = Content.Load<Texture2D>("Textures/gamemodes/puzzle/preview_logo");
            BaseGamePuzzleModeMainMenu.LaunchButton = Content.Load<Texture2D>("Textures/gamemodes/puzzle/button");

            BaseGameChaosModeMainMenu.PreviewImage = Content.Load<Texture2D>("Textures/gamemodes/chaos/preview");
            BaseGameChaosModeMainMenu.PreviewLogo = Content.Load<Texture2D>("Textures/gamemodes/chaos/preview_logo");
            // This is the same asset name as the puzzle button, so the cache returns the same
            // texture object and both menus hold it.
            BaseGameChaosModeMainMenu.LaunchButton = Content.Load<Texture2D>("Textures/gamemodes/puzzle/button");

            // The bouncer gets a normal physics image and a separate mirrored one, each in its own
            // static field.
            PinBall_TriBouncer.PhysicsTexture = Content.Load<Texture2D>("Textures/Items/Misc/pnblTriBncr/pnblTriBncr");
            PinBall_TriBouncer.PhysicsTextureMirror = Content.Load<Texture2D>("Textures/Items/Misc/pnblTriBncr/pnblTriBncr_mirror");

            Vehicle_Cart.Texture_Vechicle_Cart_verts = Content.Load<Texture2D>("Textures/Items/Vehicles/Vehicles_Cart/Cart_Edge");

            Cnstrctn_Duct_90.PhysicsTexture = Content.Load<Texture2D>("Textures/Items/Ducts/Duct_Corner_90");

            Misc_Cactus.PhysTexture = Content.Load<Texture2D>("Textures/Items/Misc/cactus/phys");
        }
    }
}
