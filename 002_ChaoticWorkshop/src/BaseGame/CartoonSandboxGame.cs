using System;
using System.Collections.Generic;
using VerticesEngine.Audio;
using VerticesEngine.Graphics;
using VerticesEngine.Input;
using VerticesEngine.Input.Events;
using VerticesEngine.UI;
using VerticesEngine.UI.Controls;
using VerticesEngine.UI.Dialogs;
using VerticesEngine.UI.MessageBoxs;
using VerticesEngine.UI.Menus;
using ChaoticWorkshop.SDK.UI;
using VerticesEngine.UI.Themes;
using VerticesEngine.Utilities;
using VerticesEngine;
using VerticesEngine.Localization;
using VerticesEngine.Monetization.Purchases;
using VerticesEngine.Community;
using VerticesEngine.Plugins;
using VerticesEngine.Profile;
using VerticesEngine.Screens.Async;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using VerticesEngine.Monetization.Ads;

#if ANDROID
using Android.Content;
#endif
#if ANDROID
using Android.App;
#endif
#if ANDROID
using Android.Support.V4.Content;
#endif
#if ANDROID
using Android.Support.V4.App;
#endif
#if ANDROID
using Android.Content.PM;
#endif
using VerticesEngine.Diagnostics;
using ChaoticWorkshop.SDK;
using ChaoticWorkshop.SDK.Entities;
using ChaoticWorkshop.BaseGame;

namespace ChaoticWorkshop.BaseGame
{
	/// <summary>
	/// Registers the game with the engine: a 2D game that loads a content pack and allows mods,
	/// without the tilted profile, loading-screen logo or global mouse cursor, locked to landscape.
	/// </summary>
	[vxGameConfigurations(
		GameName = "The Chaotic Workshop",
		GameType = vxGameEnviromentType.TwoD,
		ConfigOptions =
		vxGameConfigFlags.UseGameContentPack |
		 vxGameConfigFlags.EnableMods |

		vxGameConfigFlags.DisableTiltedPlayerProfile |
		vxGameConfigFlags.DisableLoadingScreenLogo |
		vxGameConfigFlags.DisableGlobalMouseCursor,

	MainOrientation = vxOrientationType.HORIZONTAL
	)]
	public class CartoonSandboxGame : vxGame
	{
		/// <summary>
		/// Loaded once in LoadContent and shared as a static, so it is null until content has
		/// loaded.
		/// </summary>
		public static Texture2D LogoTexture;

		/// <summary>
		/// The chaotic profile for CWS.
		/// </summary>
		public ChaoticProfile CrtnProfile;

		/// <summary>
		/// The permissions required on Android.
		/// </summary>
		private List<string> permissions = new List<string>();

		/// <summary>
		/// Layouts are authored against 1920x1080 and the engine scales from this ideal size.
		/// </summary>
		public CartoonSandboxGame()
		{
			// Ideal Screen Size
			vxLayout.IdealScreenSize = new Point(1920, 1080);
		}

		/// <summary>
		/// The app ID is returned as a fixed string and has to match the package the store and ads
		/// know this build by.
		/// </summary>
		public override string GetAppGuid()
		{
			return "com.zentero.chaoticworkshoplite";
		}

		/// <summary>
		/// Starts the engine with the level-start state and the main menu as the first screen.
		/// </summary>
		protected override void OnGameStart()
		{
			base.OnGameStart(new LevelStart(), new MainMenuBaseScreen());
		}

		/// <summary>
		/// Rebuilds the list on every call so it never holds duplicates, then returns true as soon
		/// as one permission is denied. RequestPermissions reads this same list, so this method
		/// must run first or an empty array is requested.
		/// </summary>
		public override bool IsPermissionsRequestRequired()
		{
			permissions.Clear();

#if ANDROID
			// Setup list of permissions
			permissions.Add(Android.Manifest.Permission.WriteExternalStorage);
			permissions.Add(Android.Manifest.Permission.ReadExternalStorage);

			// Check if any permission is not granted
			foreach (string perm in permissions)
			{
				// Logs each check to the console so a denied permission can be traced on a device.
				vxConsole.WriteLine("checking " + perm);

				// Only an explicit Denied result triggers a request; anything else counts as
				// granted.
				if (ContextCompat.CheckSelfPermission(Microsoft.Xna.Framework.Game.Activity, perm) == Permission.Denied)
				{
					vxConsole.WriteLine("DENIED!");
					return true;
				}
				else
					vxConsole.WriteLine("Granted!");

			}
#endif

			// All permissions granted, no need for permission request
			return false;
		}

		/// <summary>
		/// Explains the request before the system dialog appears. Name is the game name, so the
		/// text follows GameName.
		/// </summary>
		public override vxMessageBox OnShowPermissionRequestMessage()
		{
			return vxMessageBox.Show("Permissions", $"{Name} Requires\npermissions to save sandbox files \nto your device.", vxEnumButtonTypes.OK);
		}

		/// <summary>
		/// Request code 0 is passed; nothing shown here reads the result by that code.
		/// </summary>
		public override void RequestPermissions()
		{
#if ANDROID
			ActivityCompat.RequestPermissions(Microsoft.Xna.Framework.Game.Activity, permissions.ToArray(), 0);
#endif
		}

		/// <summary>
		/// Override to load the profile.
		/// </summary>
		public override void LoadPlayerProfile()
		{
			// Create the player profile.
			CrtnProfile = new ChaoticProfile();

			// Load the profile.
			ChaoticProfile.Load();
		}



		/// <summary>
		/// Loads game content
		/// </summary>
		protected override void LoadContent()
		{
			// Call base load content.
			base.LoadContent();


			// Set the Transition Times
			vxMenuBaseScreen.MenuTransitionOnTime = 0.85f;
			// Both transitions use 0.85 seconds so menus fade in and out at the same speed.
			vxMenuBaseScreen.MenuTransitionOffTime = 0.85f;

			// Load the Logo texture.
			LogoTexture = Content.Load<Texture2D>("Textures/mainmenu_logo");

			// Set after base.LoadContent so the engine's own setting does not override it; the
			// custom cursor sprites are drawn instead.
			vxEngine.Instance.Game.IsMouseVisible = false;
		}





		/// <summary>
		/// The second argument to InitSettings is false; its meaning lies in the ad manager.
		/// </summary>
		protected override void OnAdManagerInit()
		{
			vxAdManager.InitSettings(ID.AdAppId, false);
		}

		/// <summary>
		/// Only the Chapter key is added here; other strings must come from the engine's defaults.
		/// </summary>
		public override vxLanguagePack CreateDefaultLangaugePack()
		{
			vxLanguagePack pak = new vxLanguagePack("English", "en-GB");

			pak.Add(Localization.Chapter, "Chapter", "Text for Chapter");

			return pak;
		}

		public override string[] GetSupportedLanguages()
		{
			return new [] {"en-GB"
				};
		}

		/// <summary>
		/// Loads the GUI theme.
		/// </summary>
		public override void LoadGUITheme()
		{
			// Call base intialise
			ChaoticUI.Initialise();

			// Load default spritesheet
			vxGUITheme.LoadSpriteSheet(true, "Textures/Gui/GUISpriteSheet");

			// Supply theme with custom artproviders
			vxGUITheme.ArtProviderForButtons = new ButtonArtProvider();
			// Every custom art provider must be assigned before any menu is built, or that control
			// falls back to the stock look.
			vxGUITheme.ArtProviderForLabels = new LabelArtProvider();
			vxGUITheme.ArtProviderForMenuScreen = new MenuArtProvider();
			vxGUITheme.ArtProviderForMenuScreenItems = new MenuItemArtProvider();
			vxGUITheme.ArtProviderForMessageBoxes = new MsgBoxArtProvider();
			vxGUITheme.ArtProviderForSlider = new SliderArtProvider();
			vxGUITheme.ArtProviderForDialogs = new DialogArtProvider();
			vxGUITheme.ArtProviderForFileDialogItem = new FileDialoglItemArtProvider();
			vxGUITheme.ArtProviderForTextboxes = new TextboxArtProvider();
			vxGUITheme.ArtProviderForScrollPanel = new ScrollPanelArtProvider();
			vxGUITheme.ArtProviderForTabs = new TabArtProvider();
			vxGUITheme.ArtProviderForToolTips = new ToolTipArtProvider();

			// Set location of scroll bar sprites.
			vxGUITheme.ArtProviderForScrollBars.SpriteSheetRegion = new Rectangle(240, 0, 72, 216);

			// Override some sprite sheet locations
			vxGUITheme.SpriteSheetLoc.ArrowBtnFwd = new Rectangle(96, 144, 72, 72);
			// The toggles and arrow buttons use 72x72 cells on the same sheet; these rectangles
			// must follow the sheet layout if the art moves.
			vxGUITheme.SpriteSheetLoc.ArrowBtnBack = new Rectangle(24, 144, 72, 72);
			vxGUITheme.SpriteSheetLoc.ToggleOn = new Rectangle(865, 144, 72, 72);
			vxGUITheme.SpriteSheetLoc.ToggleOff = new Rectangle(937, 144, 72, 72);

			// Default scroll bar with
			vxScrollBar.DefaultWidth = 64;

			// Set up sound effects
			vxGUITheme.SoundEffects.MenuHover = Content.Load<SoundEffect>("SndFx/entities/generic hit/sndfx");
			// The hover sound plays at half volume so it stays quiet when the pointer sweeps
			// across many entries.
			vxMenuEntry.MenuHoverVolume = 0.5f;

			vxGUITheme.SoundEffects.MenuConfirm = Content.Load<SoundEffect>("SndFx/entities/create/sndfx-03");

			// Load some fonts.
			vxConsole.WriteLine("     Loading Fonts...");
			// Font sizes go 12, 16, 24 and 36 for tiny, small, normal and title text.
			vxGUITheme.Fonts.FontTiny = Content.Load<SpriteFont>("Fonts/Font-12");
			vxGUITheme.Fonts.FontSmall = Content.Load<SpriteFont>("Fonts/Font-16");
			vxGUITheme.Fonts.Font = Content.Load<SpriteFont>("Fonts/Font-24");
			vxGUITheme.Fonts.FontTitle = Content.Load<SpriteFont>("Fonts/Font-36");

			// Change the default color of the scroll bars.
			vxScrollBar.NormalColor = Color.White;
		}

		/// <summary>
		/// Returns the item that is the main game content pack. 
		/// This is required so that main game items can be called and loaded globally.
		/// </summary>
		protected override vxIPlugin GetMainGameContentPack()
		{
			// A new pack is returned on each call; the engine uses it to resolve base-game items
			// globally.
			return new BaseGameContentPack();
		}

		/// <summary>
		/// Override this method to load global assets
		/// </summary>
		protected override void LoadGlobalContent()
		{
			// Call base.
			base.LoadGlobalContent();

			// Load Criteria Sprite
			LevelCriteriaBaseEntity.CriteriaWrapTexture = Content.Load<Texture2D>("Textures/Items/Criteria");

			// Turns the splitter underline off for every scroll panel, because this is a static
			// flag.
			vxScrollPanelSpliter.DoUnderline = false;

			// Load Cursor Sprites
			vxInput.CursorSprite = Content.Load<Texture2D>("Textures/Gui/Cursor/Cursor");
			vxInput.CursorSpriteClicked = Content.Load<Texture2D>("Textures/Gui/Cursor/Cursor_Clicked");
			


		}

		/// <summary>
		/// Override to load content packs.
		/// This is NOT required but it should be used to load all the downloadable content packs
		/// that were released for this game.
		/// </summary>
		protected override string[] GetDLCPaths()
		{
			// No DLC paths are returned, so the engine gets an empty array rather than null.
			List<string> contentUrls = new List<string>();
		
			return contentUrls.ToArray();
		}

		/// <summary>
		/// Called when the Get Mod SDK clicked on the Upload Mod screen.
		/// </summary>
		public override void OnGetModSDK()
		{
			// Opens the mod kit page through the default profile.
			vxPlayerProfileManager.DefaultProfile.OpenURL("https://github.com/ZenteRoDesign/chaoticworkshop-modkit");
		}

		/// <summary>
		/// Called when the upload button clocked on the main menu.
		/// </summary>
		public override void OnUploadMod()
		{
            // Uploading starts from a file dialog that picks the mod to send.
            vxSceneManager.AddScene(new ModDevFileDialog());

        }




		/// <summary>
		/// Called to load overlays.
		/// </summary>
		protected override void InitOverlays()
		{
			// Call base.
			base.InitOverlays();

			// Initialise the ad manager.
			vxAdManager.InitInterstitialAd(ID.AdIDInterstitial);
		}

		/// <summary>
		/// Setup the In-App Products.
		/// </summary>
		protected override void InitInAppProducts()
		{
			// Add a new product.
			vxInAppProductManager.Instance.AddProduct(InAppProductTypes.GoAddFree,
				new vxInAppProduct("Remove Ads", vxInAppProductType.Durable,
				new vxPlatformString("", "cws_remove_ads")));

			// Subscribe to the events.
			vxInAppProductManager.Instance.OnPurchased += Instance_OnPurchased;
			// A restored purchase reuses the purchase handler, so the user gets the same
			// notification either way.
			vxInAppProductManager.Instance.OnPurchaseRestored += Instance_OnPurchased;
			// Failures show only the message, in red.
			vxInAppProductManager.Instance.OnPurchaseError += Instance_OnPurchaseError;
		}

		/// <summary>
		/// Raises the purchased event.
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="e">E.</param>
		private void Instance_OnPurchased(object sender, vxInAppPurchaseEventArgs e)
		{
			// Shows the product name and message, then logs the name and ID for diagnostics.
			vxNotificationManager.Show(e.Product.Name + " " + e.Message, Color.CornflowerBlue);
			vxConsole.WriteLine(e.Product.Name);
			vxConsole.WriteLine(e.Product.Id);
		}

		/// <summary>
		/// Raises the purchase error event.
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="e">E.</param>
		private void Instance_OnPurchaseError(object sender, vxInAppPurchaseEventArgs e)
		{
			vxNotificationManager.Show(e.Message, Color.Red);
		}

		/// <summary>
		/// Raises the show update info screen event.
		/// </summary>
		public override void OnShowUpdateInfoScreen()
		{
			vxConsole.WriteLine("Updated to version " + Version);
		}

		/// <summary>
		/// Raises the show review prompt event.
		/// </summary>
		public override void OnShowReviewPrompt()
		{
			// The scene is added before its buttons are relabelled; this works because the labels
			// are only read when it is drawn.
			vxMessageBox msgbox = new vxMessageBox("Enjoying " + vxEngine.Instance.Game.Name + "?\nLeave a review!", "Enjoying it?");
			vxSceneManager.AddScene(msgbox);

			msgbox.OKButton.Text = "Sure!";
			msgbox.CancelButton.Text = "No...";

			// Only accepting opens the store page; cancelling just closes the box.
			msgbox.Accepted += delegate
			{
				vxEngine.Instance.Game.OpenStorePage(ID.StoreFullVersion);

			};
		}

		/// <summary>
		/// Raises the workshop item open event.
		/// </summary>
		/// <param name="item">Item.</param>
		public override void OnWorkshopItemOpen(vxIWorkshopItem item)
		{
			// Loads a shared community level into a new level scene behind the loading screen.
			vxLoadingScreen.Load(
				vxEngine.Instance,
				true,
				PlayerIndex.One,
				new ChaoticBaseLevelScene(item));
		}

		/// <summary>
		/// Raises the show credits page event.
		/// </summary>
		public override void OnShowCreditsPage()
		{
			// Open the credits URL.
			vxPlayerProfileManager.DefaultProfile.OpenURL("https://zenterodesign.com/the-chaotic-workshop/credits/");
		}


		/// <summary>
		/// Adds no screens of its own and keeps the engine defaults.
		/// </summary>
		public override void AddSettingsScreens(vxSettingsMenuScreen SettingsMenuScreen)
		{
			base.AddSettingsScreens(SettingsMenuScreen);
		}

	}
}
