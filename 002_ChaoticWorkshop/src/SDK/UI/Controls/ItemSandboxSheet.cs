/*
 * A blueprint-styled sheet that slides down from above the screen to show a level's title,
 * revision, author, description, size, paper type and score targets, with a scroll panel for
 * items. Show and Close only flip a flag. Update eases the panel toward the matching position and
 * moves every child along with it. Draw lays the text out in rows of LabelDistance and then draws
 * the divider lines in one line batch.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Collections.Generic;
using VerticesEngine;
using VerticesEngine.Graphics;
using VerticesEngine.UI;
using VerticesEngine.UI.Controls;

namespace ChaoticWorkshop.SDK.UI.Controls
{
    public class ItemSandboxSheet : vxPanel
    {
        /// <summary>
        /// The slide target, picked each update from the two fixed positions below.
        /// </summary>
        private Vector2 requestedPosition;
        private Vector2 OffScreenPosition;
        private Vector2 OnScreenPosition;

        private bool _isVisible;

        public bool IsOnScreen => _isVisible;
        private vxScrollPanel _itemPanel;

        public vxScrollPanel ItemPanel => _itemPanel;

        private ChaoticBaseLevelScene levelScene;


        /// <summary>
        /// The 128×128 size given to the base is replaced straight away by a size that fills the
        /// screen from position to the padding.
        /// </summary>
        public ItemSandboxSheet(ChaoticBaseLevelScene levelScene, Vector2 position) : base(vxEngine.Instance, position, 128, 128)
        {
            this.levelScene = levelScene;

            DrawBackground = true;
            BackgroundTexture = ChaoticUI.Textures.CrumpledPaper;
            BorderSize = 2;
            Padding = new Vector2(64, 64).ToLayoutScale();
            Width = (int)(vxScreen.Width - position.X - Padding.X);
            Height = (int)(vxScreen.Height - position.Y - Padding.Y);

            OnScreenPosition = Position;
            // Off-screen means fully above the top edge: one panel height plus padding above zero.
            OffScreenPosition = new Vector2(Position.X, -Height - Padding.Y);

            // The item panel fills the left two thirds, under the title rows, since the right
            // third holds the author column.
            _itemPanel = new vxScrollPanel(Engine, vxLayout.GetScaledSize(16, 132), Width * 2 / 3 - vxLayout.GetScaledWidth(32), Height - vxLayout.GetScaledHeight(148))
            {
                Alpha = 0.75f
            };

            Items.Add(_itemPanel);
        }

        /// <summary>
        /// Read in pairs as line start and end, so it must hold an even number of points.
        /// </summary>
        List<Vector2> Lines = new List<Vector2>();

        public override void ResetLayout()
        {
            base.ResetLayout();
            ItemPanel.ResetLayout();
        }

        public override void Update()
        {
            base.Update();

            requestedPosition = _isVisible ? OnScreenPosition : OffScreenPosition;

            Position = vxMathHelper.Smooth(Position, requestedPosition, 4);

            // Children keep their OriginalPosition as an offset from the sheet, so they move with
            // it as it slides.
            foreach (vxGUIControlBaseClass control in Items)
            {
                control.Position = control.OriginalPosition + Position;
            }
        }

        public void Show()
        {
            _isVisible = true;
        }

        public void Close()
        {
            _isVisible = false;
        }

        public override void Draw()
        {
            // Once the sheet has slid fully above the screen, nothing is drawn.
            if (Bounds.Bottom < 0)
                return;

            // Three layers in order: a shadow offset by 16, a white border, then the blue fill
            // over the bounds.
            SpriteBatch.Draw(BackgroundTexture, Bounds.GetOffset(16), BorderColour * Opacity * 0.5f);
            SpriteBatch.Draw(BackgroundTexture, Bounds.GetBorder(BorderSize), Color.White * Opacity * 1.25f);
            SpriteBatch.Draw(BackgroundTexture, Bounds, ChaoticUI.Colors.BlueprintBlue * Opacity * 1.25f);

            DrawItems();

            // Row height; every text row and divider below is spaced by this.
            int LabelDistance = vxLayout.GetScaledHeight(72);

            Vector2 TitleLoc = Position;
            Vector2 BriefLoc = Position + new Vector2(0, LabelDistance);
            Vector2 RevLoc = new Vector2(Bounds.Right - vxLayout.GetScaledWidth(128), TitleLoc.Y);
            // Start of the right-hand third; its X is reused for the author, description and size
            // rows.
            Vector2 AuthorLoc = new Vector2(Position.X + Width * 2 / 3, Bounds.Top);

            ChaoticUI.DrawTextBlock("Title: ", levelScene.Title, TitleLoc);

            ChaoticUI.DrawTextBlock("Rev: ", levelScene.SandBoxFile.Revision, RevLoc);
            ChaoticUI.DrawTextBlock("Author: ", levelScene.Author, new Vector2(AuthorLoc.X, TitleLoc.Y));

            ChaoticUI.DrawTextBlock("Items: ", $"Here are all the items you have to use!", BriefLoc, scale: 0.65f);
            // The description wraps to a third of the width, and its returned size pushes the rows
            // below it down by the height it used.
            Vector2 descSize = ChaoticUI.DrawTextBlock("Description: ", levelScene.Description, new Vector2(AuthorLoc.X, BriefLoc.Y), Width / 3);
            descSize += Vector2.UnitY * LabelDistance / 2;
            Vector2 dimLoc = new Vector2(AuthorLoc.X, BriefLoc.Y + descSize.Y);
            ChaoticUI.DrawTextBlock("Level Size: ", $"{levelScene.SandBoxFile.PaperSize.X} x {levelScene.SandBoxFile.PaperSize.Y}", dimLoc);
            ChaoticUI.DrawTextBlock("Paper Type: ", levelScene.SandBoxFile.themeName, dimLoc + Vector2.UnitX * Width / 3 / 2);
            Vector2 ScoreLoc = dimLoc + Vector2.UnitY * 1.5f * LabelDistance;

            Vector2 ScoreLocR1 = ScoreLoc;
            ChaoticUI.DrawTextBlock("Scoring", "Score Breakdown Below:", ScoreLoc);
            ScoreLoc += Vector2.UnitY * LabelDistance;

            // Puzzle targets are a maximum number of items used, while Chaos targets are minimum
            // scores, hence the chaosMode flag below.
            if (levelScene.ChaoticGameModeType == ChaoticGameModeType.Puzzle.ToString())
            {
                DrawStarLabelControl(BoltScoreType.Gold, levelScene.SandBoxFile.Star3, ScoreLoc);
                ScoreLoc += Vector2.UnitY * LabelDistance;
                DrawStarLabelControl(BoltScoreType.Silver, levelScene.SandBoxFile.Star2, ScoreLoc);
                ScoreLoc += Vector2.UnitY * LabelDistance;
                DrawStarLabelControl(BoltScoreType.Bronze, levelScene.SandBoxFile.Star1, ScoreLoc);
                ScoreLoc += Vector2.UnitY * LabelDistance;
            }

            if (levelScene.ChaoticGameModeType == ChaoticGameModeType.Chaos.ToString())
            {
                DrawStarLabelControl(BoltScoreType.Gold, levelScene.SandBoxFile.ChaosModeCriteria.GoldScore, ScoreLoc, true);
                ScoreLoc += Vector2.UnitY * LabelDistance;
                DrawStarLabelControl(BoltScoreType.Silver, levelScene.SandBoxFile.ChaosModeCriteria.SilverScore, ScoreLoc, true);
                ScoreLoc += Vector2.UnitY * LabelDistance;
                DrawStarLabelControl(BoltScoreType.Bronze, levelScene.SandBoxFile.ChaosModeCriteria.BronzeScore, ScoreLoc, true);
                ScoreLoc += Vector2.UnitY * LabelDistance;
            }


            // Bottom of the score block, closed off by a divider line.
            Vector2 ScoreLocR2 = ScoreLoc;


            // Lines are drawn with the first camera's projection so they line up with the
            // sprite-drawn panel.
            vxGraphics.LineBatch.Begin(levelScene.Cameras[0].Projection, Matrix.Identity);
            vxGraphics.LineBatch.DrawRectangle(Bounds, Color.White);
            vxGraphics.LineBatch.DrawLine(BriefLoc, BriefLoc + Vector2.UnitX * Width, Color.White);
            vxGraphics.LineBatch.DrawLine(RevLoc, RevLoc + Vector2.UnitY * LabelDistance, Color.White);
            vxGraphics.LineBatch.DrawLine(dimLoc, dimLoc + Vector2.UnitX * Width / 3, Color.White);
            vxGraphics.LineBatch.DrawLine(ScoreLocR2, ScoreLocR2 + Vector2.UnitX * Width / 3, Color.White);
            vxGraphics.LineBatch.DrawLine(ScoreLocR1, ScoreLocR1 + Vector2.UnitX * Width / 3, Color.White);
            vxGraphics.LineBatch.DrawLine(AuthorLoc, AuthorLoc + Vector2.UnitY * Height, Color.White);
            
            for (int i = 0; i < Lines.Count;i += 2)
            {
                vxGraphics.LineBatch.DrawLine(Lines[i], Lines[i+1], Color.White);
            }

            vxGraphics.LineBatch.End();
        }

        private void DrawStarLabelControl(BoltScoreType type, int amount, Vector2 position, bool chaosMode = false)
        {
            Color colour = ChaoticUI.Colors.GetBoltScoreColour(type);
            ChaoticUI.DrawBolt(position + new Vector2(40, 32).ToLayoutScale(), type);
            // The value's wording depends on chaosMode, for example "500 Min. Score" or "3 Items
            // Used Max".
            ChaoticUI.DrawTextBlock("", amount.ToString() + (chaosMode ? " Min. Score" : " Items Used Max"), position + Vector2.UnitX * vxLayout.GetScaledSize(64), scale: 0.75f);
        }
    }
}
