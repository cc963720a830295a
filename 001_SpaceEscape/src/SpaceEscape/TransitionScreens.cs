/*
 * Holds the pre-match "Get Ready!" dialog and the row type that shows one networked player in it.
 * Each row stores only the player's ID and looks the player up in the network client's player
 * manager on every access, so its status text follows that manager. Starting the match closes the
 * dialog, marks the current scene as not pausable and asks the level to start.
 */
using System;
using Microsoft.Xna.Framework;
using SpaceEscape.Entities;
using SpaceEscape.UI;
using VerticesEngine;
using VerticesEngine.Audio;
using VerticesEngine.Graphics;
using VerticesEngine.Input;
using VerticesEngine.Net;
using VerticesEngine.UI;
using VerticesEngine.UI.Controls;
using VerticesEngine.UI.Dialogs;
using VerticesEngine.UI.Menus;
using VerticesEngine.UI.Themes;

namespace SpaceEscape
{
    class LevelReadyScreenItem : vxScrollPanelItem
    {
        vxNetPlayerInfo playerInfo => vxNetworkManager.Client.PlayerManager.Players[id];
        string id = "";

        public LevelReadyScreenItem(vxNetPlayerInfo playerInfo)
            : base(playerInfo.UserName, Vector2.Zero, null, 0)
        {
            id = playerInfo.ID;
        }

        public override void Draw()
        {
            Theme.SetState(this);

            vxGraphics.SpriteBatch.Draw(DefaultTexture, Bounds, Color.Black);

            vxGraphics.SpriteBatch
                .Draw(DefaultTexture, Bounds.GetBorder(-1), Theme.Background.Color);

            //Title
            vxGraphics.SpriteBatch.DrawString(vxGUITheme.Fonts.Size16, Text,
                new Vector2((int)(Position.X + 24 + Padding.X * 2), (int)(Position.Y + Padding.Y)), Theme.Text.Color);

            // Status
            vxGraphics.SpriteBatch.DrawString(vxGUITheme.Fonts.Size12, "Status: " + playerInfo.Status.ToString(),
                new Vector2((int)(Position.X + Padding.X * 4), (int)(Font.LineSpacing + Position.Y + Padding.Y)),
                Theme.Text.Color);

            // Height is recomputed on every draw: the title font's line spacing, plus the 12-point
            // font's line spacing, plus vertical padding on both sides.
            Height = (int)(Font.LineSpacing + vxGUITheme.Fonts.Size12.LineSpacing + Padding.Y * 2);
        }
    }

    public class LevelReadyScreen : vxDialogBase
    {

        public LevelReadyScreen()
            : base("Get Ready!", vxEnumButtonTypes.None)
        {
        }

        /// <summary>
        /// Assumes the current scene is a LevelScreenBaseClass; the cast throws for any other scene
        /// type.
        /// </summary>
        LevelScreenBaseClass Level => (LevelScreenBaseClass)vxEngine.Instance.CurrentScene;

        public override void LoadContent()
        {
            base.LoadContent();
        }

        void NetworkSessionManager_MatchStart(object sender, EventArgs e)
        {
            ExitScreen();
            vxEngine.Instance.CurrentScene.IsPausable = false;
            Level.StartMatch();
        }
    }
}
