/*
 * A resizable region in the level that holds a list of LevelCriteria, each naming an item type.
 * While the simulation runs, a colliding body whose entity type matches a criterion marks that
 * criterion met. CheckCriteria then sets EntityCriteriaMet only when every criterion is met.
 * PreSave writes the list into UserDefinedData01, and InitisaiseItem rebuilds it from there. The
 * constructor registers the entity in the level's LevelCriteriaList and Dispose removes it.
 * DiagramPostProcess calls DrawCriteriaWrapped and DrawCriteriaDescription to draw the tiled
 * overlay and the floating label.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ChaoticWorkshop.SDK.Serialization;
using ChaoticWorkshop.SDK.UI.Controls;
using FarseerPhysics;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Dynamics.Contacts;
using FarseerPhysics.Dynamics.Joints;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using VerticesEngine;
using VerticesEngine.Graphics;
using VerticesEngine.UI;
using VerticesEngine.UI.Controls;
using VerticesEngine.UI.Events;
using VerticesEngine.UI.Themes;
using VerticesEngine.Utilities;

namespace ChaoticWorkshop.SDK.Entities
{
    public class LevelCriteriaBaseEntity : ReSizableEntity, ILevelCriteriaEntity
    {
        private bool _entityCriteriaMet;

        public List<LevelCriteria> CriteriaList = new List<LevelCriteria>();

        public static Texture2D Texture_Editor_Criteria_Pass;

        public static Texture2D Texture_GUI_NewCriteria;

        public static Texture2D Texture_GUI_NewCriteria_Hover;

        public static Texture2D Texture_CriteriaArrow_Dwn;

        /// <summary>
        /// Goes up on each collision while running and down on every separation, whether running or
        /// not.
        /// </summary>
        private int CollidingBodiesCount;

        public ImageTextPropertyGridUIControl addCriteriaGuiItem;

        public static Texture2D AddCriteriaPropertyTexture;

        public static Texture2D AddCriteriaPropertyTexture_Hover;

        private Vector2 scrnPos;

        /// <summary>
        /// Phase of the label's bobbing motion; it grows by 0.05 each time the description is
        /// drawn.
        /// </summary>
        private float i;

        /// <summary>
        /// Label opacity, eased toward 1 while the simulation is not running and toward 0 while it
        /// runs.
        /// </summary>
        private float lablealpha;

        /// <summary>
        /// Saved in Draw so that PostDraw can pass it to the base Draw.
        /// </summary>
        private vxCamera camera;

        public static Texture2D CriteriaWrapTexture;

        /// <summary>
        /// Horizontal offset into the wrap texture. It moves one texel per draw while the criteria
        /// are met, so the pattern scrolls.
        /// </summary>
        private int wlk;

        public bool EntityCriteriaMet
        {
            get
            {
                return _entityCriteriaMet;
            }
            set
            {
                _entityCriteriaMet = value;
            }
        }

        public LevelCriteriaBaseEntity(ChaoticBaseLevelScene level, Vector2 position)
            : base(level, position)
        {
            base.Texture = Texture_Editor_Criteria_Pass;
            // Registers the entity so the level's criteria loop, and the diagram pass, can reach
            // it.
            CurrentLevel.LevelCriteriaList.Add(this);
            base.PhysicCollider.OnCollision += CharacterOnCollision;
            base.PhysicCollider.OnSeparation += CharacterOnSeparation;
            HasDiagram = false;
            HasLockTexture = false;
        }

        /// <summary>
        /// Adds a default criterion (Item_None, InContact, count 1) and then rebuilds the property
        /// panel so a row appears for it.
        /// </summary>
        private void Button_Clicked(object sender, vxGuiItemClickEventArgs e)
        {
            CriteriaList.Add(new LevelCriteria(this, CriteriaType.InContact, CoreItemType.Item_None.ToString(), 1));
            RefreshCriteriaCrollPanel();
        }

        public void RefreshCriteriaCrollPanel()
        {
            SetPropertiesData();
        }

        public override void InitisaiseItem(ItemStructRev2 itemStruct)
        {
            base.InitisaiseItem(itemStruct);
            if (itemStruct.UserDefinedData01 != null)
            {
                string[] array = itemStruct.UserDefinedData01.Split(';');
                // Each saved entry ends with ';', so Split leaves an empty last element, which the
                // loop skips. For example, "A;B;" splits into "A", "B", "" and gives two criteria.
                // An entry without a closing ';' is skipped too.
                for (int i = 0; i < array.Length - 1; i++)
                {
                    string ItemType = CoreItemType.Item_None.ToString();
                    string[] array2 = array[i].Split('|');
                    foreach (string text in array2)
                    {
                        string[] array3 = text.Split(':');
                        string s = array3[0];
                        if (s != null)
                        {
                            switch (s)
                            {
                                case "ITEMTYPE":
                                    ItemType = SetType(array3[1]);
                                    break;
                                // These keys are read but ignored, so every rebuilt criterion gets
                                // InContact and a count of 1.
                                case "CRITERIATYPE":
                                case "NUM":
                                    break;
                                default:
                                    break;
                            }
                        }
                    }
                    CriteriaList.Add(new LevelCriteria(this, CriteriaType.InContact, ItemType, 1));
                }
            }
        }

        /// <summary>
        /// Returns the name only if it matches a key in the level's ItemRegister; any unregistered
        /// name becomes Item_None.
        /// </summary>
        public string SetType(string name)
        {
            foreach (object key in CurrentLevel.ItemRegister.Keys)
            {
                if (key.ToString() == name)
                {
                    return key.ToString();
                }
            }
            return CoreItemType.Item_None.ToString();
        }

        /// <summary>
        /// Builds one entry per criterion, such as "ITEMTYPE:A|CRITERIATYPE:InContact|NUM:1;". The
        /// string starts from empty, so removed criteria leave nothing behind.
        /// </summary>
        public override void PreSave()
        {
            UserDefinedData01 = "";
            foreach (LevelCriteria criteria in CriteriaList)
            {
                UserDefinedData01 = UserDefinedData01 + "ITEMTYPE:" + criteria.ItemType + "|CRITERIATYPE:" + criteria.CriteriaType.ToString() + "|NUM:" + criteria.NumberOfItemsRequired + ";";
            }
            base.PreSave();
        }

        /// <summary>
        /// The handlers are taken off before the base resize and put back after it. They therefore
        /// end up on whichever PhysicCollider exists after resizing, and are not doubled if it
        /// stays the same.
        /// </summary>
        public override void OnResize()
        {
            base.PhysicCollider.OnCollision -= CharacterOnCollision;
            base.PhysicCollider.OnSeparation -= CharacterOnSeparation;
            base.OnResize();
            base.PhysicCollider.OnCollision += CharacterOnCollision;
            base.PhysicCollider.OnSeparation += CharacterOnSeparation;
        }

        /// <summary>
        /// Works only while the simulation runs. Each criterion whose item type matches the other
        /// body's entity is marked met. OnCriteriaMet fires only on that criterion's first match.
        /// Returning true lets the contact go ahead.
        /// </summary>
        public virtual bool CharacterOnCollision(Fixture fixtureA, Fixture fixtureB, Contact contact)
        {
            if (CurrentLevel.SimulationStatus == SimulationStatus.Running)
            {
                CollidingBodiesCount++;
                // Half opacity shows that something is touching the region; separation sets it
                // back to 1.
                Alpha_Req = 0.5f;
                foreach (LevelCriteria criteria in CriteriaList)
                {
                    ChaoticBaseSandboxEntity item = ChaoticBaseSandboxEntity.GetItem(fixtureB.Body);
                    if (item != null && item.ItemType.ToString() == criteria.ItemType)
                    {
                        if (!criteria.CriteriaMet)
                        {
                            OnCriteriaMet(criteria.ItemType);
                        }
                        criteria.CriteriaMet = true;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// A hook for subclasses; it is empty here.
        /// </summary>
        public virtual void OnCriteriaMet(string type)
        {
        }

        public override void Dispose()
        {
            // Removes the entity from the level list before the base disposes it, so the criteria
            // loop and the diagram pass stop reaching it.
            CurrentLevel.LevelCriteriaList.Remove(this);
            base.Dispose();
        }

        public virtual void CharacterOnSeparation(Fixture fixtureA, Fixture fixtureB)
        {
            Alpha_Req = 1f;
            CollidingBodiesCount--;
        }

        protected override void OnSimulationStart()
        {
            base.OnSimulationStart();
            // While the simulation runs the region is a sensor, so bodies pass through it but
            // still raise collision events.
            IsSensor = true;
        }

        protected override void OnSimulationStop()
        {
            // Clears every met flag so that the next run starts fresh.
            EntityCriteriaMet = false;
            foreach (LevelCriteria criteria in CriteriaList)
            {
                criteria.CriteriaMet = false;
            }
            base.OnSimulationStop();
        }

        /// <summary>
        /// Adds a "Criteria Items" group with a header Add button and one row per criterion, each
        /// with a remove button. Each remove handler captures its criterion object, not the index,
        /// and then rebuilds the panel.
        /// </summary>
        public override void SetPropertiesData()
        {
            base.SetPropertiesData();
            vxPropertyGroup vxPropertyGroup = new vxPropertyGroup(CurrentLevel.PropertiesControl, "Criteria Items");
            CurrentLevel.PropertiesControl.AddItem(vxPropertyGroup);
            CriteriaListPropertyHeader criteriaListPropertyHeader = new CriteriaListPropertyHeader(vxPropertyGroup, "Criteria List", "Add new Item", new Rectangle(792, 360, 72, 72), false);
            vxPropertyGroup.Add(criteriaListPropertyHeader);
            criteriaListPropertyHeader.RightSideButton.CheckBox.Clicked += Button_Clicked;
            for (int j = 0; j < CriteriaList.Count; j++)
            {
                LevelCriteria type = CriteriaList[j];
                CriteriaListPropertyItem item = new CriteriaListPropertyItem(vxPropertyGroup, this, j);
                item.RightSideButton.CheckBox.Clicked += delegate
                {
                    // The Contains check makes a second click on an old row harmless once its
                    // criterion is gone.
                    if (CriteriaList.Contains(type))
                    {
                        CriteriaList.Remove(type);
                    }
                    RefreshCriteriaCrollPanel();
                };
                vxPropertyGroup.Add(item);
            }
        }

        /// <summary>
        /// The value ends true only if the loop gets through the whole list. For example, [met,
        /// unmet] sets true, then false, and stops. An empty list leaves the value as it was.
        /// </summary>
        public virtual void CheckCriteria()
        {
            foreach (LevelCriteria criteria in CriteriaList)
            {
                if (!criteria.CriteriaMet)
                {
                    EntityCriteriaMet = false;
                    break;
                }
                EntityCriteriaMet = true;
            }
        }

        /// <summary>
        /// Only records the camera; the base sprite is drawn later in PostDraw.
        /// </summary>
        public override void Draw(vxCamera camera, string renderpass)
        {
            this.camera = camera;
        }

        public override void PostDraw(string renderpass)
        {
            // The top-centre of the bounds is stored as the anchor for the floating label.
            scrnPos = new Vector2(base.Position.X, RecBounds.Top);
            base.Draw(camera, renderpass);
            base.PostDraw(renderpass);
        }

        public void DrawCriteriaWrapped()
        {
            Point point = new Point(Width / 2, Height / 2);
            // Re-centres the bounds on Position before drawing the overlay.
            RecBounds.Location = (base.Position - point.ToVector2()).ToPoint();
            if (EntityCriteriaMet)
            {
                wlk++;
                DisplayColor = Color.DeepSkyBlue * 2f;
            }
            // The source rectangle is a quarter of the bounds, stretched over the full area, so
            // each texel covers 4x4 pixels. For example, bounds of 200x100 use a 50x25 source
            // starting at wlk. The point-wrap sampler set by the caller tiles it.
            Rectangle sourceRectangle = new Rectangle(wlk, 0, RecBounds.Width / 4, RecBounds.Height / 4);
            Color color = new Color(DisplayColor * 1.5f, Alpha);
            SpriteBatch.Draw(CriteriaWrapTexture, RecBounds, sourceRectangle, color);
        }

        public void DrawCriteriaDescription()
        {
            SpriteFont fontSmall = vxGUITheme.Fonts.FontSmall;
            int num = 2;
            // Four 2-pixel strips around the bounds: top, left, right and bottom.
            Rectangle rectangle = new Rectangle(RecBounds.X - num, RecBounds.Y - num, RecBounds.Width + 2 * num, num);
            Rectangle rectangle2 = new Rectangle(RecBounds.X - num, RecBounds.Y - num, num, RecBounds.Height + 2 * num);
            Rectangle rectangle3 = new Rectangle(RecBounds.Right, RecBounds.Y - num, num, RecBounds.Height + 2 * num);
            Rectangle rectangle4 = new Rectangle(RecBounds.X - num, RecBounds.Bottom, RecBounds.Width + 2 * num, num);
            SpriteBatch.Draw(base.DefaultTexture, rectangle, Color.White);
            SpriteBatch.Draw(base.DefaultTexture, rectangle2, Color.White);
            SpriteBatch.Draw(base.DefaultTexture, rectangle3, Color.White);
            SpriteBatch.Draw(base.DefaultTexture, rectangle4, Color.White);
            // The header is "Goal" for the LevelCriteriaEntity type and "Failure" for any other
            // type. Criteria whose item type is not registered add no line.
            string text = ((ItemType == CoreItemType.LevelCriteriaEntity.ToString()) ? "Goal" : "Failure");
            foreach (LevelCriteria criteria in CriteriaList)
            {
                if (CurrentLevel.ItemRegister.ContainsKey(criteria.ItemType))
                {
                    text += $"\n{criteria.NumberOfItemsRequired} x {CurrentLevel.ItemRegister[criteria.ItemType].Name}";
                }
            }
            int num2 = (int)fontSmall.MeasureString(text).X;
            int num3 = (int)fontSmall.MeasureString(text).Y;
            Vector2 vector = scrnPos;
            i += 0.05f;
            int num4 = 5;
            // The box is centred on scrnPos, with 5 pixels of padding, and raised above the top
            // edge. It bobs up and down by 5 pixels with cos(i). For example, text of 80x20 gives
            // a 90x30 box at X-45, Y-35+5cos(i).
            Rectangle destinationRectangle = new Rectangle((int)(vector.X - (float)(num2 / 2) - (float)num4), (int)(vector.Y - (float)num3 - (float)(num4 * 3) + Math.Cos(i) * (double)num4), num2 + num4 * 2, num3 + num4 * 2);
            lablealpha = vxMathHelper.Smooth(lablealpha, (CurrentLevel.SimulationStatus != SimulationStatus.Running) ? 1 : 0, 8f);
            vxGraphics.SpriteBatch.Draw(vxInternalAssets.Textures.Blank, destinationRectangle, Color.Black * 0.75f * lablealpha);
            vxGraphics.SpriteBatch.Draw(Texture_CriteriaArrow_Dwn, new Vector2(destinationRectangle.Left + destinationRectangle.Width / 2 - Texture_CriteriaArrow_Dwn.Width / 2, destinationRectangle.Bottom), Color.Black * 0.75f * lablealpha);
            vxGraphics.SpriteBatch.DrawString(fontSmall, text, new Vector2(destinationRectangle.X + num4, destinationRectangle.Y + num4), Color.White * lablealpha, 0f, new Vector2(0f, 0f), 1f, SpriteEffects.None, 0f);
            base.PostDraw("OpaquePass");
        }

        /// <summary>
        /// Explicit no-op: this entity resets in OnSimulationStart and OnSimulationStop instead.
        /// </summary>
        void ILevelCriteriaEntity.StartSimulationForItem()
        {
        }

        void ILevelCriteriaEntity.StopSimulationForItem()
        {
        }
    }
}
