using System;
using ChaoticWorkshop.SDK.Entities;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
#if ANDROID
using Plugin.CurrentActivity;
#endif
using VerticesEngine;
using VerticesEngine.Diagnostics;
using VerticesEngine.Graphics;
using VerticesEngine.Input;
using VerticesEngine.Utilities;
using VerticesEngine.UI;
using VerticesEngine.UI.Controls;
using VerticesEngine.UI.Events;
using VerticesEngine.UI.Themes;
using ChaoticWorkshop.SDK.Commands;
namespace ChaoticWorkshop.SDK.UI.Controls
{
    /// <summary>
    /// Toolbox button for one item type: draws the icon over its group colour band, shows how many
    /// may still be placed, and adds the item when tapped.
    /// </summary>
    public class ItemSandboxButton : vxSandboxItemButton
    {
        /// <summary>
        /// Casts the engine's current scene, so this button must only exist while a
        /// ChaoticBaseLevelScene is active or the cast throws.
        /// </summary>
        public ChaoticBaseLevelScene CurrentLevel
        {
            get
            {
                return (ChaoticBaseLevelScene)Engine .CurrentScene;
            }
        }


/// <summary>
/// Groups not listed, and any value that is not an ItemTypeGroup, need 0 stars.
/// </summary>
public static int GetStarsNeededForGroup(object group)
        {
            int StarsNeeded = 0;
            // The toolbox passes the group's registered name (its ItemTypeGroup as text).
            if (group is string name && Enum.TryParse(name, out ItemTypeGroup typeGroup))
                group = typeGroup;
            if (group is ItemTypeGroup)
            {
                if (group is ItemTypeGroup)
                {
                    switch ((ItemTypeGroup)group)
                    {
                        case ItemTypeGroup.BallsAndBoxes:
                            StarsNeeded = 0;
                            break;
                        case ItemTypeGroup.Construction:
                            StarsNeeded = 0;
                            break;
                        case ItemTypeGroup.Electrical:
                            StarsNeeded = 12;
                            break;
                        case ItemTypeGroup.Explosives:
                            StarsNeeded = 24;
                            break;
                        case ItemTypeGroup.Joints:
                            StarsNeeded = 0;
                            break;
                        case ItemTypeGroup.Miscelanous:
                            StarsNeeded = 0;
                            break;
                        case ItemTypeGroup.Projectile:
                            StarsNeeded = 36;
                            break;
                        case ItemTypeGroup.Science:
                            StarsNeeded = 48;
                            break;
                        case ItemTypeGroup.Criteria:
                            StarsNeeded = 0;
                            break;
                    }
                }
            }

            return StarsNeeded;
        }


        public string ItemType { get; private set; }
        //Graphics Related Members
        Rectangle btnrec;
        public bool CanUseSpriteSheet = false;
        Point TextureSize = new Point();
        Rectangle MainSourceRectangle = new Rectangle();
        float AspectRatio;
        //Since we have two sizes for everything, we'll want to store the original size num.
        int origWidth = 0;
        int origHeight = 0;
        /// <summary>
        /// Falls back to white when the item has no sub-category or its code has no entry in the
        /// colour table.
        /// </summary>
        Color GroupColour
        {
            get
            {
                Color col = Color.White;

                if (ChaoticUI.Colors.SubCategoryColours.Contains(colourCode))
                {
                    col = (Color)ChaoticUI.Colors.SubCategoryColours[colourCode];
                }
                return col;
            }
        }
        public bool ForceDisable = false;
        bool AmountButtonEnabled = false;

        /// <summary>
        /// Reads ItemRegister for this type, so the current level must already have registered
        /// ItemType or the lookup throws.
        /// </summary>
        public ItemSandboxButton(vxEngine Engine, string ItemType, Vector2 Position, int Width, int Height)
            : base(Engine)
        {
            this.Engine = Engine;
            this.Position = Position;
            Text = CurrentLevel.ItemRegister[ItemType].Name;
            this.ItemType = ItemType;
            Bounds = new Rectangle((int)Position.X, (int)Position.Y, Width, Height);

            Theme.Background = new vxColourTheme(Color.White, Color.LightBlue);


            base.Width = Width;
            base.Height = Height;

            origWidth = Width;
            origHeight = Height;

            OnInitialHover += this_OnInitialHover;
            Clicked += OnButtonClicked;



            base.Font = vxGUITheme.Fonts.Font;

            // Taps that end a scroll gesture do not select the button, so scrolling the toolbox
            // does not place items.
            DisableTouchSelectOnScroll = true;
            ClickType = vxEnumClickType.Press;
            // The constructor sizes the count badge at 72 scaled units, but ResetLayout uses 60,
            // so the badge shrinks after the first layout reset.
            cntBtnSize = vxLayout.GetScaledSize(72);
            cntBtnSizePadng = vxLayout.GetScaledSize(7);
            // Half the padding shifts the badge left of the button's own position; with padding 7
            // the integer division gives 3.
            btnrec = new Rectangle((int)(Position.X - cntBtnSizePadng / 2), (int)Position.Y, cntBtnSize, cntBtnSize);

            // Items without a sprite sheet entry keep CanUseSpriteSheet false, and Draw and
            // DrawText then render nothing for them.
            if (vxEntityRegister.EntitySpriteSheetRegister.ContainsKey(ItemType))
            {
                CanUseSpriteSheet = true;
               
                TextureSize = vxEntityRegister.EntitySpriteSheetRegister[ItemType].Size;
                colourCode = vxEntityRegister.EntityDefinitions[ItemType].SubCategory;
                MainSourceRectangle = vxEntityRegister.EntitySpriteSheetRegister[ItemType].IconSource;

                // Width over height of the sprite sheet texture, not of the icon source rectangle.
                AspectRatio = TextureSize.ToVector2().X / TextureSize.ToVector2().Y;
            }
            
        }


        /// <summary>
        /// Defaults are replaced in the constructor before any drawing happens.
        /// </summary>
        int cntBtnSize =60;
        int cntBtnSizePadng = 7;
        string colourCode = "";

        public override void ResetLayout()
        {
            base.ResetLayout();
            // Recomputed from unscaled base values on every reset, so repeated resets do not
            // compound the scaling.
            cntBtnSize = vxLayout.GetScaledSize(60);
            cntBtnSizePadng = vxLayout.GetScaledSize(7);
            btnrec = new Rectangle((int)(Position.X - cntBtnSizePadng / 2), (int)Position.Y, cntBtnSize, cntBtnSize);
            // Scales from the sizes captured at construction rather than the current Width and
            // Height, which would scale twice.
            Width = vxLayout.GetScaledSize(origWidth);
            Height = vxLayout.GetScaledSize(origHeight);

        }

        void this_OnInitialHover(object sender, EventArgs e)
        {
            if (IsEnabled)
                PlaySound(vxGUITheme.SoundEffects.MenuHover);
        }
        

        #region Event Handlers

        void Btn_ItmCntAllwd_Add_Clicked(object sender, vxGuiItemClickEventArgs e)
        {
            CurrentLevel.ItemRegister[ItemType].TotalAllowed += 1;
        }

        void Btn_ItmCntAllwd_Min_Clicked(object sender, vxGuiItemClickEventArgs e)
        {
            CurrentLevel.ItemRegister[ItemType].TotalAllowed -= 1;
            // Clamped so the allowed count never goes below zero.
            CurrentLevel.ItemRegister[ItemType].TotalAllowed = Math.Max(0, CurrentLevel.ItemRegister[ItemType].TotalAllowed);
        }

        public override void OnButtonClicked(object sender, vxGuiItemClickEventArgs e)
        {
            base.OnButtonClicked(sender, e);

            Console.WriteLine("DRAG: "+vxInput.DragDistance.ToString());

            // A press that dragged 50 or more units is treated as a scroll and adds nothing.
            if (vxInput.DragDistance.Length() < 50)
            {
                if (IsEnabled)
                    PlaySound(vxGUITheme.SoundEffects.MenuConfirm);

                CurrentLevel.AddItemOnNextClick = true;
                CurrentLevel.NewItemKey = ItemType;
                // When AddItem is false the item is placed at once and the pending flag is
                // cleared; otherwise placement waits for the next click on the level.
                if (!CurrentLevel.AddItem)
                {
                    CurrentLevel.AddNewItem(ItemType);
                    CurrentLevel.AddItemOnNextClick = false;
                }
                else
                {
                    // Joints go through an undoable command instead of waiting for the next click,
                    // so the pending flag is cleared here too.
                    if (vxEntityRegister.EntityDefinitions.ContainsKey(ItemType.ToString()) && vxEntityRegister.EntityDefinitions[ItemType].EntityType == EntityType.Joint)
                    {
                        //ON NEW JOINT
                        CurrentLevel.CommandManager.Add(new Commands.cmdOnNewJoint(CurrentLevel, ItemType));
                        CurrentLevel.AddItemOnNextClick = false;
                    }
                }
                //If we're using a method that opens and closes at end, do so.
                if (CurrentLevel.CloseAtEnd)
                {
                    CurrentLevel.ToggleToolbox();
                }

            }
        }
        #endregion

        public override void Draw()
        {
            // Recomputed every frame from the remaining count, so the button disables itself as
            // soon as the last item is placed.
            if (CurrentLevel.ItemRegister[ItemType].TotalAllowed == 0 || ForceDisable)
            { IsEnabled = false; }
            else
            {
                IsEnabled = true;
            }
            AmountButtonEnabled = IsEnabled;
            // While editing a sandbox, items stay usable regardless of count and the count badge
            // is dimmed, since limits apply only in play; ForceDisable still wins.
            if ((CurrentLevel.GamePlayType == vxStartGameMode.Blank && CurrentLevel.SimulationStatus == SimulationStatus.Editing) && ForceDisable == false)
            {
                IsEnabled = true;
                AmountButtonEnabled = false;
            }

            Color C = Color.Black * 0.75f;
            if (HasFocus && IsEnabled)
            { C = Color.DarkOrange; }

            if (CanUseSpriteSheet)
            {


                // The criteria item is hidden entirely in play mode.
                if (CurrentLevel.GamePlayType == vxStartGameMode.File && ItemType == typeof(ILevelCriteriaEntity).Name)
                {
                    return;
                }

                // Drawn first with a 2-pixel border rectangle so the focus or dim colour shows as
                // an outline around the colour band.
                vxGraphics.SpriteBatch.Draw(vxGraphics.MainSpriteSheet, Bounds.GetBorder(2), Rectangle.Empty, C);
                vxGraphics.SpriteBatch.Draw(vxGraphics.MainSpriteSheet, Bounds, Rectangle.Empty, (IsEnabled ? GroupColour : GroupColour * 0.5f));


                float SrcW = (Bounds.Width - 10);
                // Fits the icon into the button less 10 pixels; Math.Min keeps icons from growing
                // past their native size, e.g. a 40-wide button and 60-wide source gives 0.5.
                float SclDivder = SrcW / MainSourceRectangle.Width;

                if (IsEnabled)
                {
                    // Shadow drawn 4 pixels down-right before the icon, only for enabled items.
                    vxGraphics.SpriteBatch.Draw(vxEntityRegister.EntitySpriteSheetRegister[ItemType].SpriteSheet, Bounds.Center.ToVector2() + Vector2.One * 4, MainSourceRectangle, Color.Black * 0.5f, 0f, TextureSize.ToVector2() / 2, Math.Min(1, SclDivder), SpriteEffects.None, 1);

                }
                vxGraphics.SpriteBatch.Draw(vxEntityRegister.EntitySpriteSheetRegister[ItemType].SpriteSheet, Bounds.Center.ToVector2(), MainSourceRectangle, Color.White * (IsEnabled ? 1 : 0.5f), 0f, TextureSize.ToVector2() / 2, Math.Min(1, SclDivder), SpriteEffects.None, 1);

                // Badge follows the button's current position each frame, so it keeps up with
                // scrolling.
                btnrec.Location = Position.ToPoint();
                if (ItemType.ToString() == "Sci_ItemMultiplier_Entry" || ItemType.ToString() == "Sci_ItemMultiplier_Exit")
                {
                    // The multiplier entry and exit share one icon and are told apart by this
                    // tinted overlay.
                    vxGraphics.SpriteBatch.Draw(vxEntityRegister.EntitySpriteSheetRegister[ItemType].SpriteSheet, Bounds.Center.ToVector2(), new Rectangle(1314, 192, 96, 96), (ItemType == "Sci_ItemMultiplier_Entry" ? Color.DeepSkyBlue : Color.DeepPink) * (IsEnabled ? 1 : 0.5f), 0f, TextureSize.ToVector2() / 2, Math.Min(1, SclDivder), SpriteEffects.None, 1);
                }
                vxGraphics.SpriteBatch.Draw(vxGraphics.MainSpriteSheet, btnrec, (HasFocus && IsEnabled ? ChaoticBaseSandboxEntity.ButtonBlank_Hover : ChaoticBaseSandboxEntity.ButtonBlank), AmountButtonEnabled ? Color.White : Color.White * 0.5f);
            }
        }

        public override void DrawText()
        {
            if (CanUseSpriteSheet)
            {
                // Shows TotalAllowed, which the level decrements as items are placed, so this is
                // the count still available.
                String Amount = CurrentLevel.ItemRegister[ItemType].TotalAllowed.ToString();
                var offs = Font.MeasureString(Amount);
                vxGraphics.SpriteBatch.DrawString(Font, Amount, btnrec.Center.ToVector2(), (AmountButtonEnabled ? Color.Black : Color.Black * 0.5f), 0, offs / 2, vxLayout.Scale * 0.8f, SpriteEffects.None, 0);
            }
        }
    }
}
