/*
 * Declares the missile-race level, which adds no behaviour of its own: the constructor just
 * forwards the ship keys, GamePlayType.MissileRace and the network game type to
 * LevelScreenBaseClass.
 */
using Microsoft.Xna.Framework;
using VerticesEngine;
using VerticesEngine.Input;
using VerticesEngine.UI;
using VerticesEngine.UI.Themes;
using VerticesEngine.UI.Menus;
using VerticesEngine.UI.Controls;
using VerticesEngine.Input.Events;
using VerticesEngine.Monetization.Ads;
using VerticesEngine.UI.MessageBoxs;
using VerticesEngine.Graphics;
using SpaceEscape.UI;

namespace SpaceEscape
{
	/// <summary>
	/// The main scene class for missile race from Level 1.
	/// </summary>
	public class Level01MissileRaceScene : LevelScreenBaseClass
    {
        public Level01MissileRaceScene(ShipsKeys shipsKeys,vxNetworkGameType networkGameType) : base(shipsKeys, GamePlayType.MissileRace, networkGameType)
		{
		}  
	}
}
