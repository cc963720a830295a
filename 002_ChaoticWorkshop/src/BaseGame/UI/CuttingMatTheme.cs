/*
 * A level theme that passes a fixed set of colours, numbers and the cutting-mat paper key to
 * LevelTheme. It then draws the paper texture over the play area, tinted with the background
 * colour.
 */
using ChaoticWorkshop.SDK;
using ChaoticWorkshop.SDK.UI;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using VerticesEngine.Utilities;
using VerticesEngine;
using VerticesEngine.Graphics;

namespace ChaoticWorkshop.BaseGame.UI
{
	public class CuttingMatTheme : LevelTheme
	{
        public CuttingMatTheme() : 
            base(vxColourUtil.HexToRGB("086064"), 
                vxColourUtil.HexToRGB("0ab4ff") * 1.0f,
                vxColourUtil.HexToRGB("0ab4ff") * 0.45f,
                -10, 200, 
                40, 0, 
                BasePaperKey.CuttingMat.ToString())
        {

        }

        public override void DrawBackgroundPaper(vxCamera camera, Rectangle sceneRectangle)
        {
            base.DrawBackgroundPaper(camera, sceneRectangle);

            // Drawn after the base background, filling the current level's play area.
            vxGraphics.SpriteBatch.Draw(PaperTexture, ((ChaoticBaseLevelScene)Engine.CurrentScene).Border.PlayArea, BackgroundColor);
        }
    }
}
