/*
 * Configures the dog-fight level by passing GamePlayType.DogFight to LevelScreenBaseClass and
 * setting three hazard stages, with fighters reached first.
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
	/// The main Scene class for Dog Fight
	/// </summary>
	public class Level02DogFightModeScene : LevelScreenBaseClass
    {
        public Level02DogFightModeScene(ShipsKeys shipsKeys) : base(shipsKeys, GamePlayType.DogFight)
        {
            // Stage multiplies its argument by 1000, so fighters come at altitude 5000, raptor
            // missiles at 50000 and mines at 60000.
            FighterStage = new Stage(5);
            RaptorMissileStage = new Stage(50);
            MinesStage = new Stage(60);
        }
    }
}
