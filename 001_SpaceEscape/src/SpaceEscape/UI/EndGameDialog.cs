using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;


using Vector2 = Microsoft.Xna.Framework.Vector2;
using Vector3 = Microsoft.Xna.Framework.Vector3;
using Vector4 = Microsoft.Xna.Framework.Vector4;

using vxMathHelper = VerticesEngine.vxMathHelper;
using vxInternalAssets = VerticesEngine.vxInternalAssets;
using vxLocalizer = VerticesEngine.vxLocalizer;

using vxAdManager = VerticesEngine.Monetization.Ads.vxAdManager;
using vxInAppProductManager = VerticesEngine.Monetization.Purchases.vxInAppProductManager;

using AppDashManager = VerticesEngine.AppDash.AppDashManager;
using LeaderboardEntry = VerticesEngine.AppDash.LeaderboardEntry;
using LeaderboardResponse = VerticesEngine.AppDash.LeaderboardResponse;

using vxGraphics = VerticesEngine.Graphics.vxGraphics;
using vxIO = VerticesEngine.Utilities.vxIO;
using vxPlatform = VerticesEngine.Profile.vxPlatform;

using vxGUIControlBaseClass = VerticesEngine.UI.vxGUIControlBaseClass;
using vxGuiItemClickEventArgs = VerticesEngine.UI.Events.vxGuiItemClickEventArgs;

using vxLayout = VerticesEngine.UI.vxLayout;
using vxMessageBox = VerticesEngine.UI.MessageBoxs.vxMessageBox;
using vxButtonControl = VerticesEngine.UI.Controls.vxButtonControl;
using vxNotification = VerticesEngine.UI.Controls.vxNotification;

using vxDialogBase = VerticesEngine.UI.Dialogs.vxDialogBase;
using vxScrollPanel = VerticesEngine.UI.Controls.vxScrollPanel;
using vxScrollPanelItem = VerticesEngine.UI.Dialogs.vxScrollPanelItem;

using PlayerIndexEventArgs = VerticesEngine.Input.Events.PlayerIndexEventArgs;
using vxPlatformType = VerticesEngine.vxPlatformType;
using vxEngine = VerticesEngine.vxEngine;
using vxSettings = VerticesEngine.vxSettings;
using vxSceneManager = VerticesEngine.vxSceneManager;

namespace SpaceEscape.UI
{
    public class EndGameDialog : vxDialogBase
    {

        LevelScreenBaseClass level;
        Vector2 lblPos;

        vxButtonControl GlobalLeaderBoardsBtn;
        vxButtonControl LocalLeaderBoardsBtn;
        vxButtonControl ShareBtn;
        public bool saved =     false;


        public EndGameDialog(LevelScreenBaseClass level) : 
            base("Game Over")
        {
            this.level = level;
        }

        public override void LoadContent()
        {
            base.LoadContent();
            level.IsPausable = true;
            PlayerGameProgress.Instance.ProcessNewScores(level.ScoreHandler);

            lblPos = ArtProvider.GUIBounds.Location.ToVector2();

            var miss = 50;
            var mineOffset = 30;

            IncrementLabelPosition();
            InternalGUIManager.Add(new EndGameDialogItem(vxLocalizer.GetText("Score") + ": " + level.ScoreHandler.Score.ToString(), PlayerGameProgress.Instance.TopTotalScore, lblPos, UIKeys.BasicShip, ArtProvider.GUIBounds.Width)
            { TotScale = 1.5f });
            IncrementLabelPosition(1.5f);
            InternalGUIManager.Add(new EndGameDialogItem(vxLocalizer.GetText("Time") + ": " + level.ScoreHandler.Time.GetShortenedTimespanString(), new TimeSpan(0, 0, 0, 0, PlayerGameProgress.Instance.LongestTime).GetShortenedTimespanString(), lblPos, UIKeys.best_time, ArtProvider.GUIBounds.Width));
            IncrementLabelPosition();
            InternalGUIManager.Add(new EndGameDialogItem(vxLocalizer.GetText("Altitiude") + ": " + string.Format("{0:n0}", level.ScoreHandler.Height), string.Format("{0:n0}", PlayerGameProgress.Instance.TopAltitude), lblPos, UIKeys.best_altitude, ArtProvider.GUIBounds.Width));
            IncrementLabelPosition();
            InternalGUIManager.Add(new EndGameDialogItem(vxLocalizer.GetText("Missiles") + ": " + level.ScoreHandler.MissileCount.ToString(), PlayerGameProgress.Instance.TopTotalMissiles, lblPos, UIKeys.best_missiles, ArtProvider.GUIBounds.Width));
            IncrementLabelPosition();
            InternalGUIManager.Add(new EndGameDialogItem(vxLocalizer.GetText("Mines") + ": " + level.ScoreHandler.MineCount.ToString(), PlayerGameProgress.Instance.TopTotalMines, lblPos, UIKeys.best_mines, ArtProvider.GUIBounds.Width));

            ArtProvider.DefaultWidth = ArtProvider.FormBounds.Width;

            int miner = vxLayout.GetScaledSize(25);
            lblPos += new Vector2(10, (miss + mineOffset) *1.5f) * vxLayout.ScaleAvg;


            var btnpos = new Vector2(ArtProvider.FormBounds.Location.X + miner, lblPos.Y);
            var activity = new LeaderboardEntry() { appId = vxEngine.Instance.Game.GetAppGuid(), id = VerticesEngine.Profile.vxPlatform.Player.Id, name = VerticesEngine.Profile.vxPlatform.Player.Name, leaderboard = ID.GlobalLeaderboardAltitude, score = level.GetMaxAltitude(), icon = level.LocalPlayerShip.LocalPlayerShip.ShipStats.ShipsKeys.ToString(), auxscore = level.ScoreHandler.Score, gameMode = level.GamePlayType.ToString().ToLower() };
            GlobalLeaderBoardsBtn = new vxButtonControl("Profile/GlobalLeaderboards", btnpos);
            GlobalLeaderBoardsBtn.Width = ArtProvider.FormBounds.Width - miner * 2;
            GlobalLeaderBoardsBtn.Height = GetScaledSize(48);
            GlobalLeaderBoardsBtn.Clicked += (c, e) =>
            {
                vxSceneManager.AddScene(new LeaderboardDialog(ID.GlobalLeaderboardAltitude, level.GamePlayType, activity));
            };
            InternalGUIManager.Add(GlobalLeaderBoardsBtn);

            lblPos += new Vector2(0, 100 * vxLayout.Scale.Y);
            btnpos = new Vector2(ArtProvider.FormBounds.Location.X + miner, lblPos.Y);
            string text = "ItchIO";
            if (vxPlatform.Platform == vxPlatformType.Android)
                text = "Android";
            if (vxPlatform.Platform == vxPlatformType.iOS)
                text = "iOS";
            LocalLeaderBoardsBtn = new vxButtonControl(text + " Leaderboards", btnpos);
            LocalLeaderBoardsBtn.Width = ArtProvider.FormBounds.Width - miner * 2;
            LocalLeaderBoardsBtn.Height = GetScaledSize(48);
            
            
            LocalLeaderBoardsBtn.Clicked += (c, e) =>
            {
                VerticesEngine.Profile.vxPlatform.Player.ViewAllLeaderboards();
            };
            InternalGUIManager.Add(LocalLeaderBoardsBtn);

            lblPos += new Vector2(0, 100 * vxLayout.Scale.Y);

            if (!vxInAppProductManager.Instance.GetProduct((object)InAppProductTypes.GoAddFree).IsPurchased)
            {
                var btn = new vxButtonControl("Game/Misc/UpgradeText", lblPos);
                InternalGUIManager.Add(btn);
                btn.Height = GetScaledSize(64f);

                btn.Position = new Vector2(ArtProvider.FormBounds.Left + ArtProvider.FormBounds.Width / 2 - btn.Width / 2, btn.Position.Y);
                btn.Clicked += (c, e) =>
                {
                    vxInAppProductManager.Instance.PurchaseItem(InAppProductTypes.GoAddFree);
                };

                lblPos += new Vector2(0, 100 * vxLayout.ScaleAvg);
            }

            ShareBtn = new vxButtonControl("Share", lblPos);

            if (!MainGame.IsTV)
            {
                InternalGUIManager.Add(ShareBtn);
            }
            ShareBtn.Width = ArtProvider.FormBounds.Width - miner * 10;
            ShareBtn.Height = GetScaledSize(64f);

            ShareBtn.Position = new Vector2(ArtProvider.FormBounds.Left + ArtProvider.FormBounds.Width / 2 - ShareBtn.Width / 2, ShareBtn.Position.Y);

            ShareBtn.Clicked += (c, e) =>
            {
                var general = vxIO.PathToTempFolder + "/share.png";
                saved = true;
                ShareBtn.SetLocalisedText("Sharing", "...");

                vxGraphics.FinalBackBuffer.SaveToDisk(general);

                vxPlatform.Player.ShareImage(general, $"{level.ScoreHandler.Score} Points in #PewZoomBoom. Try and Beat that!\n#{VerticesEngine.vxEngine.PlatformOS} #{VerticesEngine.vxEngine.ReleasePlatformType} #gaming");

                ShareBtn.SetLocalisedText("Share", "!");
            };
            OKButton.SetLocalisedText("Restart");

            OKButton.Width = (int)OKButton.Font.MeasureString(OKButton.Text).X;

            var OKpos = new Vector2(miner, ArtProvider.FormBounds.Bottom - OKButton.Height + miner/2);
            OKButton.Width = ArtProvider.FormBounds.Width - miner * 2;
            OKButton.Position = OKpos;
            OKButton.Clicked += (c, e) =>
            {
                vxSceneManager.AddScene(new ShipSelectSliderUIScreen(level.GamePlayType, level.NetGameType, false));
                if (!vxInAppProductManager.Instance.GetProduct((object)InAppProductTypes.GoAddFree).IsPurchased)
                {
                    try
                    {
                        if (vxSettings.ReviewCounter % 2 != 0)
                            vxAdManager.ShowInterstitial();
                    }
                    catch
                    { }
                }
                vxSettings.ReviewCounter++;

                vxSettings.Save();
                PlayerGameProgress.Save();
            };
            if (vxPlatform.Player.IsSignedIn)
                vxNotification.Show("Profile/LeaderboardScoreSubmitted", Color.DeepPink);
            if (level.GamePlayType == GamePlayType.Insane)
                vxPlatform.Player.SubmitLeaderboardScore(ID.InsaneAltitudeleaderBoardID, level.GetMaxAltitude());
            else
                vxPlatform.Player.SubmitLeaderboardScore(ID.LevelScoreID, level.ScoreHandler.Score);

            vxPlatform.Player.SubmitLeaderboardScore("ALTITUDE_LEADERBOARD_ID", level.GetMaxAltitude());
            vxPlatform.Player.SubmitLeaderboardScore("TIME_LEADERBOARD_ID", (long)level.ScoreHandler.Time.TotalMilliseconds);

            AppDashManager.Instance.AddNewLeaderboardStat("highest_altitude", level.GamePlayType.ToString().ToLower(), (long)level.GetMaxAltitude(), (long)level.ScoreHandler.Score, level.LocalPlayerShip.LocalPlayerShip.ShipStats.ShipsKeys.ToString(), (obj) =>
            {
                if (obj.IsNewHightScore && int.TryParse(obj.msg, out int result))
                {
                    vxSceneManager.AddScene(new NewHighScoreLeaderboardScreen(level.GamePlayType, level.LocalPlayerShip.LocalPlayerShip.ShipStats.ShipsKeys, level.GetMaxAltitude(), result));
                }
            }) ;

            IsCustomButtonPosition = true;
            if (!vxInAppProductManager.Instance.GetProduct((object)InAppProductTypes.GoAddFree).IsPurchased)
            {
                try
                {
                    vxAdManager.LoadInterstitialAd();
                }
                catch
                { }
            }
        }

        protected override void OnFirstUpdate()
        {
            base.OnFirstUpdate();
            var ang = PlayerGameProgress.Instance.CheckForNewUnlocks();
            if (ang > -1)
                vxSceneManager.AddScene(new ShipUnlockScreen((ShipsKeys)ang));
#if ANDROID
            CheckToShowReview();
#endif
        }
        public override void Update()
        {
            base.Update();
            var miner = vxLayout.GetScaledSize(25);
            LocalLeaderBoardsBtn.UseDefaultWidth = false;
            LocalLeaderBoardsBtn.Width = ArtProvider.FormBounds.Width - miner * 2;
            GlobalLeaderBoardsBtn.UseDefaultWidth = false;
            GlobalLeaderBoardsBtn.Width = ArtProvider.FormBounds.Width  - miner * 2;
            ShareBtn.UseDefaultWidth = false;
            ShareBtn.Width = ArtProvider.FormBounds.Width - miner * 10;

        }

        public void CheckToShowReview()
        {
            if (VerticesEngine.vxSettings.ReviewCounter == 4 || VerticesEngine.vxSettings.ReviewCounter == 12
                || VerticesEngine.vxSettings.ReviewCounter == 24 || (VerticesEngine.vxSettings.ReviewCounter > 24 && VerticesEngine.vxSettings.ReviewCounter % 8 == 0))
            {
                var msg = new vxMessageBox(vxLocalizer.GetText("Game/Misc/Review/Prompt/Msg"), vxLocalizer.GetText("Game/Misc/Review/Prompt/Title"));
                vxSceneManager.AddScene(msg);
                msg.OKButton.SetLocalisedText("Misc/Yes");
                msg.CancelButton.SetLocalisedText("Misc/No");
                msg.Accepted += (c, e) =>
                {
                    vxPlatform.Player.OpenStorePage(ID.StoreId);
                };
            }
        }
        void IncrementLabelPosition(float scale = 1)
        {
            lblPos += new Vector2(0, 72) * vxLayout.ScaleAvg * scale;
        }
    }

    public class EndGameDialogItem : vxGUIControlBaseClass
    {
        string NewScore;
        string BestScore;
        Rectangle iconSource;
        int OrigWidth;
        int ImgSize = 64;
        public float TotScale = 1;
        Vector2 TextOffset = Vector2.Zero;
        float cnt;
        Color bckgrndClr = Color.DeepPink;
        public EndGameDialogItem(string NewScore, object BestScore, Vector2 pos, UIKeys uiKey, int Width = 80) : 
            base(pos)
        {
            iconSource = SpriteSheets.GetSpriteInfo(uiKey).Bounds;
            this.NewScore = NewScore;
            this.BestScore = BestScore.ToString();
            ImgSize = GetScaledSize(64);
            Height = GetScaledSize(72 * TotScale);
            base.Width = 0;
            OrigWidth = Width;
            Padding = new Vector2(10) * GetScalerAvg;
            TextOffset = new Vector2(Height, 0);
        }

        public override void Draw()
        {
            Font = VerticesEngine.UI.Themes.vxGUITheme.Fonts.Size16;
            Height = GetScaledSize(72 * TotScale);
            TextOffset = Vector2.UnitX * Height;
            Width = vxMathHelper.Smooth(Width, OrigWidth, 4 * Index);
            cnt += 0.0167f;
            Position += new Vector2(10);
            SpriteBatch.Draw(vxInternalAssets.Textures.Blank, Bounds, Color.Black * (0.5f));

            Position -= new Vector2(10);

            SpriteBatch.Draw(vxInternalAssets.Textures.Blank, Bounds, Color.Black);
            SpriteBatch.Draw(vxInternalAssets.Textures.Blank, Bounds.GetBorder(GetScaledSize(-4)), bckgrndClr);
            vxGraphics.SpriteBatch.DrawString(Font, NewScore, Position + TextOffset + Padding + new Vector2(3)*vxLayout.ScaleAvg, Color.Black, 0, Vector2.Zero, GetScalerAvg * TotScale, SpriteEffects.None, 1);
            vxGraphics.SpriteBatch.DrawString(Font, NewScore, Position + TextOffset + Padding, Color.White, 0, Vector2.Zero, GetScalerAvg * TotScale, SpriteEffects.None, 1);
            var sLoc = new Point((int)(Position.X + Font.LineSpacing * GetScalerAvg * TotScale + Padding.X),
                (int)(Position.Y + Padding.Y + Font.LineSpacing * GetScalerAvg * TotScale));
            vxGraphics.SpriteBatch.DrawString(VerticesEngine.UI.Themes.vxGUITheme.Fonts.Size16, $"{vxLocalizer.GetText("Best")}: {BestScore}", sLoc.ToVector2() + TextOffset + new Vector2(3) * vxLayout.ScaleAvg, Color.Black * 0.75f, 0, Vector2.Zero, GetScalerAvg * TotScale, SpriteEffects.None, 1);


            vxGraphics.SpriteBatch.DrawString(VerticesEngine.UI.Themes.vxGUITheme.Fonts.Size16, $"{vxLocalizer.GetText("Best")}: {BestScore}", sLoc.ToVector2() + TextOffset, Color.White, 0, Vector2.Zero, GetScalerAvg * TotScale, SpriteEffects.None, 1);

            var shipOff = (int)Padding.X;
            SpriteBatch.Draw(DefaultTexture, new Rectangle((int)Position.X + shipOff, (int)Position.Y + shipOff, Height - 2 * shipOff, Height - 2*shipOff), Color.Lerp(bckgrndClr, Color.White, 0.55f));

            SpriteBatch.Draw(SpriteSheets.UISpriteSheet, new Rectangle((int)Position.X + shipOff, (int)Position.Y + shipOff, Height - 2 * shipOff, Height - 2 * shipOff).GetBorder(-2), iconSource, Color.White);


        }

    }


}
