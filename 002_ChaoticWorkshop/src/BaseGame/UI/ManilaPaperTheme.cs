/*
 * A level theme with manila colours and paper key that draws the paper texture over the play area
 * without tint.
 */
using ChaoticWorkshop.SDK;
using ChaoticWorkshop.SDK.UI;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using VerticesEngine;
using VerticesEngine.Graphics;
using VerticesEngine.Utilities;

namespace ChaoticWorkshop.BaseGame.UI
{
	public class ManilaPaperTheme : LevelTheme
	{
        public ManilaPaperTheme() : base(vxColourUtil.HexToRGB("feb349"), Color.WhiteSmoke * 0.25f, Color.Yellow * 0.75f, 185, 8, 32, 0, BasePaperKey.Manila.ToString())
        {
        }

        public override void DrawBackgroundPaper(vxCamera camera, Rectangle sceneRectangle)
        {
            base.DrawBackgroundPaper(camera, sceneRectangle);

            // White tint leaves the paper texture's own colours unchanged.
            vxGraphics.SpriteBatch.Draw(PaperTexture, ((ChaoticBaseLevelScene)Engine.CurrentScene).Border.PlayArea, Color.White);
        }
    }
}
