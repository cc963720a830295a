/*
 * Lays out a game mode's main menu: a large preview image across the form, a logo overlapping the
 * background's top-left corner, the mode's wrapped description under the image, and a launch
 * button straddling the image's bottom-right corner. Subclasses choose the three textures by
 * overriding the getters, which otherwise return the engine's default texture. They decide what
 * launching does by overriding OnBeginClick, which the button's click handler calls.
 */
using ChaoticWorkshop.SDK;
using Microsoft.Xna.Framework;
using VerticesEngine;
using VerticesEngine.Input;
using VerticesEngine.UI;
using VerticesEngine.UI.Controls;
using VerticesEngine.UI.Themes;

namespace ChaoticWorkshop.BaseGame.GameMode
{
    public class BaseGameModeMainMenu : ChaoticGameModeBaseMainMenu
    {
        public BaseGameModeMainMenu(IChaoticGameMode gameMode) : base(gameMode)
        {
          
        }

        protected virtual Microsoft.Xna.Framework.Graphics.Texture2D GetMainImage()
        {
            return vxInternalAssets.Textures.DefaultDiffuse;
        }

        protected virtual Microsoft.Xna.Framework.Graphics.Texture2D GetMainLogoImage()
        {
            return vxInternalAssets.Textures.DefaultDiffuse;
        }

        protected virtual Microsoft.Xna.Framework.Graphics.Texture2D GetLaunchImage()
        {
            return vxInternalAssets.Textures.DefaultDiffuse;
        }

        protected override int FormHeight => (int)(FormWidth * 0.65f);

        public override void LoadContent()
        {
            base.LoadContent();

            ArtProvider.IsTitleVisible = false;

            var img = GetMainImage();
            // Keeps the texture's aspect ratio at the form's width. For example, a 1024 by 512
            // image in an 800-pixel-wide form gets a height of 800 * 512 / 1024 = 400.
            Rectangle mainImage = new Rectangle(MainBounds.X, MainBounds.Y, MainBounds.Width, MainBounds.Width * img.Height / img.Width);
            var themeImage = new vxImage(Engine, img, mainImage);
            themeImage.IsShadowVisible = true;

            UIManager.Add(themeImage);

     
            var mainLogo = GetMainLogoImage();
            var mainLogoSize = mainLogo.Bounds.Size.ToVector2() * vxLayout.Scale;

            // The logo takes its texture size times the layout scale and is shifted up and left by
            // a third of that size, so it hangs past the background's corner.
            var creditPosition = new Rectangle(BackgroundBounds.Location - (mainLogoSize / 3).ToPoint(), mainLogoSize.ToPoint());
            var Logo = new vxImage(Engine, mainLogo, creditPosition);
            Logo.IsShadowVisible = true;
            Logo.ShadowOffset = vxLayout.GetScaledSize(10, 10);

            UIManager.Add(Logo);

           

            var description = new vxLabel(Engine, gameMode.Description, new Vector2(MainBounds.X, mainImage.Bottom + 10));
            description.ArtProvider.Theme = new vxGUIControlTheme(new vxColourTheme(Color.Black), new vxColourTheme(Color.Black));
            description.Font = vxGUITheme.Fonts.FontSmall;
            // Replaces the unwrapped text passed to the constructor with text wrapped to three
            // quarters of the image width.
            description.Text = vxExtensions.WrapString(description.Font, gameMode.Description, mainImage.Width * 3 / 4);

            UIManager.Add(description);


            var launchButtonTexture = GetLaunchImage();
            // Half the button's width hangs past the image's right edge, and its top third
            // overlaps the image's bottom.
            var btnLaunch = new vxButtonImageControl(Engine, new Vector2(mainImage.Right - launchButtonTexture.Width/2, mainImage.Bottom - launchButtonTexture.Height/3), launchButtonTexture);
            btnLaunch.IsShadowVisible = true;
            btnLaunch.Clicked += (object sender, VerticesEngine.UI.Events.vxGuiItemClickEventArgs e) =>
            {
                OnBeginClick();
            };

            UIManager.Add(btnLaunch);
        }

        protected virtual void OnBeginClick()
        {

        }
    }
}
