/*
 * Configures the insane level: five hazard stages are set 5000 altitude apart, and GetColorPairs
 * supplies four red and purple sky palettes for it.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

using VerticesEngine;
using VerticesEngine.Input;
using VerticesEngine.UI;
using VerticesEngine.UI.Themes;
using VerticesEngine.UI.Menus;
using VerticesEngine.UI.Controls;
using VerticesEngine.Graphics;
using VerticesEngine.Input.Events;

namespace SpaceEscape
{
	/// <summary>
	/// The main scene class for Insane Mode
	/// </summary>
	public class Level03InsaneModeScene : LevelScreenBaseClass
    {
        public Level03InsaneModeScene(ShipsKeys shipsKeys) : base(shipsKeys, GamePlayType.Insane)
        {
            // Stage takes thousands, so these milestones fall at 5000, 10000, 15000, 20000 and
            // 25000.
            RaptorMissileStage = new Stage(5);
            MinesStage = new Stage(10);
            FighterStage = new Stage(15);
            OrbitalCannonStage = new Stage(20);
            IonCannonStage = new Stage(25);
        }

        public override void GetColorPairs()
        {
            // Multiplying a Color by 0.75 scales all four channels, alpha included, so those
            // entries come out dimmer and partly transparent.
            ColorPairs.Add(new SkyColourPair(Color.Red, Color.MediumVioletRed, Color.Orange));
            ColorPairs.Add(new SkyColourPair(Color.MediumVioletRed, Color.WhiteSmoke * 0.75f, Color.MediumPurple));
            ColorPairs.Add(new SkyColourPair(Color.DeepPink * 0.75f, Color.OrangeRed, Color.MediumPurple));
            ColorPairs.Add(new SkyColourPair(Color.MediumVioletRed * 0.75f, Color.DeepPink, Color.MediumPurple));
        }
    }
}
