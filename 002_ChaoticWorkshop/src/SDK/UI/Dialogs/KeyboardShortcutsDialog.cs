/*
 * Shows a scrollable dialog with six key-binding controls for the level hotkeys, each seeded from
 * the player profile's LevelHotKeys when content loads. LoadContent builds a scroll panel sized to
 * the dialog's GUI bounds and fills it with the controls. Pressing OK runs SetSettings, which
 * copies every control's KeyBinding back into the same profile object and saves the profile, and
 * then the dialog closes. Nothing is written to the profile until OK is pressed.
 */
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using VerticesEngine;

using VerticesEngine.UI;
using VerticesEngine.UI.Controls;
using VerticesEngine.UI.Dialogs;
using VerticesEngine.UI.Events;

namespace ChaoticWorkshop.SDK.UI.Dialogs
{
  public class KeyboardShortcutsDialog : vxDialogBase
  {
    KeyBindingSettingsGUIItem toggleToolboxKey;
    KeyBindingSettingsGUIItem setModeToTransKey;
    KeyBindingSettingsGUIItem setModeToRotKey;
    KeyBindingSettingsGUIItem toggleZoomWindow;
    KeyBindingSettingsGUIItem toggleSnap;
    KeyBindingSettingsGUIItem toggleFlip;


    /// <summary>
    /// Reads the profile on every access instead of caching it, so SetSettings writes into
    /// whichever LevelHotKeys object the profile holds at that moment.
    /// </summary>
    CrtnLevelHotKeys HotKeys
    {
      get
      {
        return ChaoticProfile.PlayerProfile.LevelHotKeys;
      }
    }

    /// <summary>
    /// The title passed here is replaced in LoadContent by the localized controls string.
    /// </summary>
    public KeyboardShortcutsDialog() : base("Keyboard",
        vxEnumButtonTypes.OK)
    {


    }


    List<KeyBindingSettingsGUIItem> KeyBindingGUIItems = new List<KeyBindingSettingsGUIItem>();


    public override void LoadContent()
    {
      base.LoadContent();

      Title = vxLocalizer.Language[vxLocalisationKey.ControlsStr]; //"Controls";
      // The width leaves one padding on each side, and the height leaves room for the OK button
      // plus four paddings; both read ArtProvider and OKButton after base.LoadContent has run.
      var panel = new vxScrollPanel(Engine, new Vector2(ArtProvider.GUIBounds.X + ArtProvider.Padding.X,
          ArtProvider.GUIBounds.Y + ArtProvider.Padding.Y) + ArtProvider.PosOffset,
          ArtProvider.GUIBounds.Width - (int)ArtProvider.Padding.X * 2,
          ArtProvider.GUIBounds.Height - OKButton.Bounds.Height - (int)ArtProvider.Padding.Y * 4);


      InternalGUIManager.Add(panel);

      // Each control starts with the current profile binding, so opening and confirming without
      // edits saves the same keys back.
      toggleToolboxKey = new KeyBindingSettingsGUIItem(Engine, "Toggle Toolbox", new Rectangle(576, 216, 72, 72), HotKeys.ToggleToolbox);

      setModeToTransKey = new KeyBindingSettingsGUIItem(Engine, "Set To Translate Mode", new Rectangle(720, 216, 72, 72), HotKeys.SetModeToTranslate);

      setModeToRotKey = new KeyBindingSettingsGUIItem(Engine, "Set To Rotate Mode", new Rectangle(792, 216, 72, 72), HotKeys.SetModeToRotate);

      toggleZoomWindow = new KeyBindingSettingsGUIItem(Engine, "Toggle Zoom Window", new Rectangle(792, 504, 72, 72), HotKeys.ToggleZoom);

      toggleSnap = new KeyBindingSettingsGUIItem(Engine, "Toggle Snap", new Rectangle(864, 216, 72, 72), HotKeys.ToggleSnap);


      toggleFlip = new KeyBindingSettingsGUIItem(Engine, "Mirror Item", new Rectangle(936, 216, 72, 72), HotKeys.ToggleFlip);

      panel.AddItem(toggleToolboxKey);
      panel.AddItem(setModeToTransKey);
      panel.AddItem(setModeToRotKey);
      panel.AddItem(toggleZoomWindow);
      panel.AddItem(toggleSnap);
      panel.AddItem(toggleFlip);

    }


    /// <summary>
    /// All six bindings are assigned first and then persisted by one Save call.
    /// </summary>
    void SetSettings()
    {
      HotKeys.ToggleToolbox = toggleToolboxKey.KeyBinding;
      HotKeys.SetModeToTranslate = setModeToTransKey.KeyBinding;
      HotKeys.SetModeToRotate = setModeToRotKey.KeyBinding;
      HotKeys.ToggleZoom = toggleZoomWindow.KeyBinding;
      HotKeys.ToggleSnap = toggleSnap.KeyBinding;
      HotKeys.ToggleFlip = toggleFlip.KeyBinding;

      ChaoticProfile.Save();

     
    }



    void Btn_Apply_Clicked(object sender, vxGuiItemClickEventArgs e)
    {
      SetSettings();
    }

    public override void OnOKButtonClicked(object sender, vxGuiItemClickEventArgs e)
    {
      // Values are copied out of the controls before ExitScreen, while the dialog and its panel
      // still exist.
      SetSettings();
      ExitScreen();
    }
  }
}
