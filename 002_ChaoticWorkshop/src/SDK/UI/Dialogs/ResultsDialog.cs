/*
 * Shows the end-of-level results screen over the current ChaoticBaseLevelScene, which must be the
 * engine's current scene because CurrentLevel casts it. LoadContent lays out a centered panel with
 * rows for time, hints and either items used (Puzzle) or score (Chaos), plus buttons chosen by
 * edit mode, workshop status and a pending chapter unlock. Update keeps the controls' alpha in
 * step with the screen transition. Draw paints the background, title frame, up to three bolts for
 * LevelInfo.Score and a tier label, then draws the controls on top. The retry and next buttons
 * share the hasShownNext flag, so a chapter unlock is announced once before they go back to their
 * normal actions.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using ChaoticWorkshop.SDK.Audio;
using VerticesEngine;
using VerticesEngine.Audio;
using VerticesEngine.Graphics;
using VerticesEngine.Profile;
using VerticesEngine.UI;
using VerticesEngine.UI.Controls;
using VerticesEngine.UI.Dialogs;
using VerticesEngine.UI.Events;
using VerticesEngine.UI.Menus;
using VerticesEngine.UI.Themes;

namespace ChaoticWorkshop.SDK.UI.Dialogs
{
  /// <summary>
  /// desplays success/failure dialog and allows user to return or proceed
  /// to next level.
  /// </summary>
  public class ResultsDialog : vxMenuBaseScreen
  {
    #region Fields

    protected vxGUIManager UIManager;
    Rectangle backgroundBounds;
    LevelInfo LevelInfo;

    Viewport viewport;

    /// <summary>
    /// Set only by the two-argument constructor; when false, the next and retry buttons always act
    /// on the level directly.
    /// </summary>
    bool DoNewChapterScreen;
    int NewChapterNumber;

    /// <summary>
    /// Shared by both side buttons, so whichever is pressed first uses up the chapter-unlocked
    /// announcement.
    /// </summary>
    bool hasShownNext;

    public ChaoticBaseLevelScene CurrentLevel => (ChaoticBaseLevelScene)Engine.CurrentScene;
    /// <summary>
    /// Any start mode other than File counts as edit mode, which swaps the next and retry buttons
    /// for a corner exit button.
    /// </summary>
    bool IsEditMode => CurrentLevel.SandboxStartGameType != vxStartGameMode.File;

    Color textColor = Color.Black;

    /// <summary>
    /// These start at -10 and are passed through vxMathHelper.Smooth on each Draw, so the stored
    /// value carries over between frames as it moves toward the target scale.
    /// </summary>
    float bolt_scale_bronze = -10;
    float bolt_scale_silver = -10;
    float bolt_scale_gold = -10;

    Rectangle nailsOverlayLoc = new Rectangle(462, 899, 462, 125);

    #endregion Fields

    #region Initialization

    public ResultsDialog(LevelInfo LevelInfo) : base("Success!")
    {
      this.LevelInfo = LevelInfo;
      TransitionOnTime = TimeSpan.FromSeconds(.2);
      TransitionOffTime = TimeSpan.FromSeconds(0.2);
    }

    public ResultsDialog(LevelInfo LevelInfo, int NewChapterNumber) : base("Success!")
    {
      this.LevelInfo = LevelInfo;
      this.NewChapterNumber = NewChapterNumber;

      DoNewChapterScreen = true;
      TransitionOnTime = TimeSpan.FromSeconds(.2);
      TransitionOffTime = TimeSpan.FromSeconds(0.2);
    }

    public override void LoadContent()
    {
      base.LoadContent();

      UIManager = new vxGUIManager(Engine);

      viewport = vxGraphics.GraphicsDevice.Viewport;

      // The game mode is stored as a string, so it is compared against the enum's name.
      if (LevelInfo.GameMode == ChaoticGameModeType.Chaos.ToString())
      {
        MenuTitle = "Results";
      }

      int WinWidth = vxLayout.GetScaledWidth(768);
      int WinHeight = vxLayout.GetScaledHeight(675);

      // Centers the panel in the viewport; for example, a 1920-wide viewport and a scaled width of
      // 768 give X = (1920 - 768) / 2 = 576.
      backgroundBounds = new Rectangle((viewport.Bounds.Width - WinWidth) / 2, (viewport.Bounds.Height - WinHeight) / 2, WinWidth, WinHeight);


      int itemHeight = vxLayout.GetScaledSize(64);
      int lineHeight = vxLayout.GetScaledSize(375);

      // Kept unscaled here and scaled at each use, so each row step is GetScaledHeight(64), and
      // the step before the buttons is GetScaledHeight(96).
      int verticalSpace = 64;

      int xPos = vxLayout.GetScaledSize(315);


      // Elapsed time is measured from the level's StartTime to when this dialog loads, not to when
      // the goal was reached.
      TimeSpan span = DateTime.Now - CurrentLevel.StartTime;

      //stupid string conversion with bullsh*t special case
      string secs = (span.Seconds) < 10 ? "0" + span.Seconds : span.Seconds.ToString();
      // The Minutes and Seconds components are each zero-padded to two digits, so 3 minutes 7
      // seconds shows as "03:07"; Minutes is the 0–59 component of the span.
      string mins = (span.Minutes) < 10 ? "0" + span.Minutes : span.Minutes.ToString();

      UIManager.Add(new ResultsDialogGuiItem(base.Engine, new Rectangle(720, 432, 72, 72), "Time:", mins + ":" + secs,
        new Vector2(viewport.Bounds.Width / 2 - xPos, backgroundBounds.Y + lineHeight), 1));

      lineHeight += vxLayout.GetScaledHeight(verticalSpace);

      UIManager.Add(new ResultsDialogGuiItem(base.Engine, new Rectangle(288, 360, 72, 72), "Hints Used:",
        CurrentLevel.MaxHintLevelReached.ToString(), new Vector2(viewport.Bounds.Width / 2 - xPos, backgroundBounds.Y + lineHeight), 2));


      lineHeight += vxLayout.GetScaledHeight(verticalSpace);

      // The Puzzle and Chaos rows use the same lineHeight, and since GameMode holds one value at
      // most one of them is added.
      if (LevelInfo.GameMode == ChaoticGameModeType.Puzzle.ToString())
      {
        UIManager.Add(new ResultsDialogGuiItem(base.Engine, new Rectangle(648, 432, 72, 72), "Items Used:",
          CurrentLevel.ItemCountBtn.ItemCount.ToString(), new Vector2(viewport.Bounds.Width / 2 - xPos, backgroundBounds.Y + lineHeight), 3));


      }

      if (LevelInfo.GameMode == ChaoticGameModeType.Chaos.ToString())
      {
        UIManager.Add(new ResultsDialogGuiItem(base.Engine, new Rectangle(288, 360, 72, 72), "Score:",
          CurrentLevel.DestructionCriteria.CurrentScore.ToString(), new Vector2(viewport.Bounds.Width / 2 - xPos, backgroundBounds.Y + lineHeight), 4));


      }


      var btnWidth = vxLayout.GetScaledSize(288);
      var btnHeight = vxLayout.GetScaledSize(96);

      lineHeight += vxLayout.GetScaledHeight(verticalSpace * 1.5f);


      // The button is always built, but it is added to the UI only when the level is a workshop
      // level.
      vxButtonControl rateBtn = new vxButtonControl(Engine, "Comment or Rate in\nthe Workshop!",
        new Vector2(vxGraphics.GraphicsDevice.Viewport.Width / 2 - btnWidth / 2, backgroundBounds.Y + lineHeight))
      {
        ArtProvider =
        {
          SpriteSheetRegion = new Rectangle(24, 72, 216, 72),
          Padding = new Vector2(20, 25)*vxLayout.Scale,
        },
        Width = btnWidth,
        Height = btnHeight
      };

      rateBtn.Clicked += (e, h) =>
      {
        // Opens the level's workshop page through the default profile, using
        // CurrentLevel.WorkshopID read at click time.
        vxPlayerProfileManager.DefaultProfile.OpenURL("https://steamcommunity.com/workshop/filedetails/?id=" + CurrentLevel.WorkshopID.ToString());
      };


      if (CurrentLevel.IsWorkshop)
        UIManager.Add(rateBtn);



      var backBtnWidth = vxLayout.GetScaledSize(72);

      // In edit mode the exit button is the only way out, because this class overrides OnCancel
      // with an empty body.
      if (IsEditMode)
      {
        vxButtonImageControl eb = new vxButtonImageControl(Engine, new Vector2(backgroundBounds.Right - itemHeight / 2, backgroundBounds.Top), new Rectangle(360, 360, 72, 72), new Rectangle(360, 432, 72, 72), true)
        {
          DrawHoverBackground = false,
          Width = backBtnWidth,
          Height = backBtnWidth,
          Alpha = 0,
        };

        vxButtonImageControl exitButton = eb;

        exitButton.Clicked += (e, h) =>
        {
          // Calls base.OnCancel directly, because the overridden OnCancel here does nothing.
          base.OnCancel(PlayerIndex.One);
        };

        UIManager.Add(exitButton);

      }

      vxButtonImageControl rb = new vxButtonImageControl(Engine, new Vector2(backgroundBounds.Right - backBtnWidth / 2, viewport.Height * 0.45f), new Rectangle(576, 360, 72, 72), new Rectangle(576, 432, 72, 72), true)
      {
        Width = backBtnWidth,
        Height = backBtnWidth
      };

      rb.Clicked += delegate (object sender, vxGuiItemClickEventArgs e)
      {
        // The first press with an unlock pending opens ChapterUnlockedDialog with true instead of
        // loading; any later press loads the next level.
        if (DoNewChapterScreen && !hasShownNext)
        {
          hasShownNext = true;

          vxSceneManager.AddScene(new ChapterUnlockedDialog("New Chapter Unlocked!", NewChapterNumber, true), PlayerIndex.One);
        }
        else
        {
          CurrentLevel.LoadNextLevel();
        }



      };

      // Outside edit mode these side buttons are how the player leaves the screen.
      if (!IsEditMode)
        UIManager.Add(rb);


      vxButtonImageControl nb = new vxButtonImageControl(Engine, new Vector2(backgroundBounds.Left - backBtnWidth / 2, viewport.Height * 0.45f), new Rectangle(504, 360, 72, 72), new Rectangle(504, 432, 72, 72), true)
      {
        Width = backBtnWidth,
        Height = backBtnWidth
      };



      nb.Clicked += delegate (object sender, vxGuiItemClickEventArgs e)
      {
        // Same flow as the right button, but passes false to ChapterUnlockedDialog, and a later
        // press reloads the current level.
        if (DoNewChapterScreen && !hasShownNext)
        {
          hasShownNext = true;

          vxSceneManager.AddScene(new ChapterUnlockedDialog("New Chapter Unlocked!", NewChapterNumber, false), PlayerIndex.One);
        }
        else
        {
          CurrentLevel.ReloadCurrentLevel();
        }



      };

      if (!IsEditMode)
        UIManager.Add(nb);



      // Played once, at the end of LoadContent.
      vxAudioManager.PlaySound(this, GeneralSoundEffects.LevelSuccess, 0.5f);
    }

    #endregion Initialization

    /// <summary>
    /// Empty on purpose in effect: the back or cancel input cannot close the results screen.
    /// </summary>
    public override void OnCancel(PlayerIndex playerIndex)
    {
    }

    protected override void OnFirstUpdate()
    {
      base.OnFirstUpdate();

      // The review prompt fires only when ReviewCounter is exactly 5, 12 or 24.
      if(vxSettings.ReviewCounter == 5 || vxSettings.ReviewCounter == 12 || vxSettings.ReviewCounter == 24)
      {
        Engine.Game.OnShowReviewPrompt();
      }
    }

    public override void Update()
    {
      // Set before Update so the controls fade in and out with the screen transition.
      UIManager.Alpha = TransitionAlpha;
      UIManager.Update();

      base.Update();
    }

    public override void Draw()
    {
      // The base screen draws first, so everything below is layered on top of it.
      base.Draw();

      vxGraphics.SpriteBatch.Begin("UI.ResultsDialog");

      // The first black pass is the background rectangle grown by 2 pixels on each side, giving a
      // thin outline; the second pass is offset by 10 pixels as a drop shadow, and the white
      // background is drawn last so it sits on top.
      int bufferSize = 2;

      //Shadow
      vxGraphics.SpriteBatch.Draw(vxGUITheme.SpriteSheet,
        new Rectangle(backgroundBounds.X - bufferSize, backgroundBounds.Y - bufferSize,
        backgroundBounds.Width + bufferSize * 2, backgroundBounds.Height + bufferSize * 2),
        new Rectangle?(ChaoticUI.UITextureLocs.DialogBckgrndLocation), Color.Black * TransitionAlpha);

      vxGraphics.SpriteBatch.Draw(vxGUITheme.SpriteSheet,
        new Rectangle(backgroundBounds.X + 10,
        backgroundBounds.Y + 10,
        backgroundBounds.Width, backgroundBounds.Height),
        new Rectangle?(ChaoticUI.UITextureLocs.DialogBckgrndLocation), Color.Black * 0.75f * TransitionAlpha);

      //Background
      vxGraphics.SpriteBatch.Draw(vxGUITheme.SpriteSheet, backgroundBounds,
          new Rectangle?(ChaoticUI.UITextureLocs.DialogBckgrndLocation), Color.White * TransitionAlpha);


      //Text and shture
      float cWidth = viewport.Bounds.Width / 2;
      float boltWidth = 128 * vxLayout.ScaleAvg;

      var font = vxGUITheme.Fonts.FontTitle;

      Vector2 stringSize = font.MeasureString(LevelInfo.LevelName);

      var posTitle = new Vector2(cWidth, backgroundBounds.Y + vxLayout.GetScaledHeight(0));

      // The rectangle is centered on posTitle using the text size multiplied by vxLayout.Scale,
      // matching the scale used in the DrawString calls below.
      var rect = new Rectangle((int)(posTitle.X - vxLayout.Scale.X * stringSize.X / 2), (int)(posTitle.Y - vxLayout.Scale.Y * stringSize.Y / 2),
        vxLayout.GetScaledWidth(stringSize.X), vxLayout.GetScaledHeight(stringSize.Y));


      Vector2 boltBorderPadding = new Vector2(128, 64) * vxLayout.Scale;


      // The frame is drawn three times: a shadow offset by (5, 5), an orange fill, and an overlay
      // region from nailsOverlayLoc on top.
      vxGraphics.SpriteBatch.Draw(vxGUITheme.SpriteSheet, rect.GetBorder(boltBorderPadding).GetOffset(5, 5),
     new Rectangle?(new Rectangle(0, 899, 462, 125)), Color.Black * 0.75f);

      vxGraphics.SpriteBatch.Draw(vxGUITheme.SpriteSheet, rect.GetBorder(boltBorderPadding),
     new Rectangle?(new Rectangle(0, 899, 462, 125)), Color.Orange);

      //Center it, draw frame 
      vxGraphics.SpriteBatch.Draw(vxGUITheme.SpriteSheet, rect.GetBorder(boltBorderPadding),
   new Rectangle?(nailsOverlayLoc), Color.White);

      // Each text is drawn twice, a half-opacity black copy offset by 5 pixels and then the white
      // text; the origin stringSize / 2 centers it on the position.
      SpriteBatch.DrawString(font, this.LevelInfo.LevelName, posTitle + Vector2.One * 5, Color.Black * 0.5f, vxLayout.Scale, stringSize / 2);
      SpriteBatch.DrawString(font, this.LevelInfo.LevelName, posTitle, Color.White, vxLayout.Scale, stringSize / 2);

      //bolts
      float topPos = backgroundBounds.Y + vxLayout.GetScaledHeight(142);

      float boltScale = 1.25f;

      // All three bolts ease toward the same target of 1.25 times the average layout scale.
      bolt_scale_bronze = vxMathHelper.Smooth(bolt_scale_bronze, boltScale * vxLayout.ScaleAvg, 4);
      bolt_scale_silver = vxMathHelper.Smooth(bolt_scale_silver, boltScale * vxLayout.ScaleAvg, 4);
      bolt_scale_gold = vxMathHelper.Smooth(bolt_scale_gold, boltScale * vxLayout.ScaleAvg, 4);

      Vector2 boltPosLeft = new Vector2(cWidth - boltWidth,
        topPos + 10 * vxLayout.ScaleAvg);

      // Each higher threshold overwrites the label, so it ends as the best tier reached: Score 0
      // gives "Failure", 1 "Bronze", 2 "Silver", 3 or more "Gold".
      string loreString = "Failure";

      if (LevelInfo.Score > 0)
      {
        ChaoticUI.DrawBronzeBolt(boltPosLeft, 0, bolt_scale_bronze, SpriteEffects.None);
        loreString = "Bronze";
      }

      Vector2 boltPosRight = new Vector2(cWidth + boltWidth,
          topPos + 10 * vxLayout.ScaleAvg);

      if (LevelInfo.Score > 1)
      {
        ChaoticUI.DrawSilverBolt(boltPosRight, 0, bolt_scale_silver, SpriteEffects.None);
        loreString = "Silver";

      }




      Vector2 boltPosCenter = new Vector2(cWidth,
          topPos);

      //Main
      ChaoticUI.DrawBolt(boltPosCenter,
        Color.Black * .5f, bolt_scale_gold, 1, SpriteEffects.None);

      if (LevelInfo.Score > 2)
      {
        ChaoticUI.DrawGoldBolt(boltPosCenter, 0, bolt_scale_gold, SpriteEffects.None);
        loreString = "Gold";
      }


      //Score String

      var font2 = vxGUITheme.Fonts.FontTitle;

      Vector2 mStringSize= font2.MeasureString(loreString);

      var posScore = new Vector2(cWidth, backgroundBounds.Y + vxLayout.GetScaledHeight(255));

      // The label frame is 1.5 times the unscaled text width, centered on posScore.
      var rect2 = new Rectangle((int)(posScore.X - mStringSize.X*1.5f / 2), (int)(posScore.Y - mStringSize.Y / 2),
        (int)(mStringSize.X * 1.5f), (int)(mStringSize.Y));
      
      //Outline
      vxGraphics.SpriteBatch.Draw(vxGUITheme.SpriteSheet, rect2.GetBorder(10).GetOffset(5, 5),
     new Rectangle?(new Rectangle(0, 899, 462, 125)), Color.Black * 0.75f);

      //Center it, draw frame 
      vxGraphics.SpriteBatch.Draw(vxGUITheme.SpriteSheet, rect2.GetBorder(10),
   new Rectangle?(new Rectangle(0, 899, 462, 125)), Color.White);

      //String
      SpriteBatch.DrawString(font2, loreString, posScore + Vector2.One * 5, Color.Black * 0.5f, vxLayout.Scale, mStringSize / 2);
      SpriteBatch.DrawString(font2, loreString, posScore, Color.White, vxLayout.Scale, mStringSize / 2);


      // The sprite batch is ended before UIManager.Draw, so the controls are drawn after and over
      // the whole dialog.
      vxGraphics.SpriteBatch.End();

      UIManager.Draw();
    }

  }
}
