/*
 * XML shapes for level files in two revisions, read and written by XmlSerializer through the
 * element and attribute names on each member. The first revision, CartoonPhysicsLevelFile, keeps
 * one ItemStruct per placed item plus LevelItemStats limits. The second, LevelFileStructRev2,
 * keeps ItemStructRev2 entries on top of engine scene data, together with scoring criteria and
 * required plugins. ItemStructRev2 can be built from a first-revision ItemStruct to carry old
 * items forward, and both item shapes can be taken straight from a live ChaoticBaseSandboxEntity.
 * ItemStruct also serves as the snapshot the delete command restores from.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using ChaoticWorkshop;
using Microsoft.Xna.Framework;
using VerticesEngine;
using VerticesEngine.Diagnostics;
using VerticesEngine.Plugins;
using VerticesEngine.Serilization;
using ChaoticWorkshop.SDK.Entities;
using System;
namespace ChaoticWorkshop.SDK.Serialization
{
    [Obsolete("This has been updated.")]
    public class CartoonPhysicsLevelFile
    {
        /// <summary>
        /// XmlElement on a list writes each entry as its own element directly under the root, with
        /// no wrapping list element.
        /// </summary>
        [XmlElement("item")]
        public List<ItemStruct> item { get; set; }
        [XmlElement("levelItemStat")]
        public List<LevelItemStats> levelItemStat { get; set; }

        [XmlElement("Title")]
        public string LevelTitle = "Level Title";

        /// <summary>
        /// Existing files are matched against these element names, so renaming any of them, this
        /// one included as spelt, stops that value from being read back.
        /// </summary>
        [XmlElement("Desciption")]
        public string LevelDescription = "Enter a Level Description Here!";

        /// <summary>
        /// These initial values are what a loaded level keeps when its file lacks the element,
        /// because XmlSerializer builds the object with the parameterless constructor first.
        /// </summary>
        [XmlElement("Star1")]
        public int Star1 = 3;
        [XmlElement("Star2")]
        public int Star2 = 2;
        [XmlElement("Star3")]
        public int Star3 = 1;

        [XmlElement("LevelWidth")]
        public int LevelWidth = 1280;
        [XmlElement("LevelHeight")]
        public int LevelHeight = 720;

        [XmlElement("rev")]
        public string Revision = "A-1";
               


        #region Constructor

        /// <summary>
        /// The lists are created here so that deserialization appends into them and Clear never
        /// meets a null list.
        /// </summary>
        public CartoonPhysicsLevelFile()
        {
            item = new List<ItemStruct>();
            levelItemStat = new List<LevelItemStats>();
        }

        #endregion

        /// <summary>
        /// Empties only the two lists; title, description, stars, size and revision keep their
        /// values.
        /// </summary>
        public void Clear()
        {
            item.Clear();
            levelItemStat.Clear();
        }
    }

    public class ItemStruct
    {
        #region Variables 

        [XmlElement("ItemType")]
        public string ItemType;

        [XmlElement("Position")]
        public Vector2 Position;

        [XmlElement("Rotation")]
        public float Rotation;

        [XmlElement("ItemDirection")]
        public VerticesEngine.ItemDirection ItemDirection;


      [XmlElement("UserDefinedData01")]
        public string UserDefinedData01;

        [XmlElement("UserDefinedData02")]
        public string UserDefinedData02;

        [XmlElement("UserDefinedData03")]
        public string UserDefinedData03;

        [XmlElement("UserDefinedData04")]
        public string UserDefinedData04;

        [XmlElement("UserDefinedData05")]
        public string UserDefinedData05;

        [XmlElement("ID")]
        public string ID = "";
        


        #endregion
        /// <summary>
        /// XmlSerializer uses this constructor, so these placeholder values remain for every
        /// element that an item in the file lacks.
        /// </summary>
        public ItemStruct()
        {
            ID = "default_name";

            ItemType = "Item_None";
            Position = Vector2.Zero;
            Rotation = 0;
            ItemDirection = VerticesEngine.ItemDirection.Up;

            UserDefinedData01 = "-- insert user defined data here --";
            UserDefinedData02 = "-- insert user defined data here --";
            UserDefinedData03 = "-- insert user defined data here --";
            UserDefinedData04 = "-- insert user defined data here --";
            UserDefinedData05 = "-- insert user defined data here --";

        }

        /// <summary>
        /// Copies a live entity's saved fields. It is used both for level files and by the delete
        /// command to rebuild a removed item.
        /// </summary>
        public ItemStruct(ChaoticBaseSandboxEntity entity)
        {
            ID = entity.Id;
            ItemType = entity.ItemType;
            Position = entity.Position;
            Rotation = entity.Rotation;
            ItemDirection = entity.ItemDirection;
            UserDefinedData01 = entity.UserDefinedData01;
            UserDefinedData02 = entity.UserDefinedData02;
            UserDefinedData03 = entity.UserDefinedData03;
            UserDefinedData04 = entity.UserDefinedData04;
            UserDefinedData05 = entity.UserDefinedData05;

         
        }



        public ItemStruct(string ID, string ItemType, Vector2 Position, float Rotation, VerticesEngine.ItemDirection ItemDirection,
            string userDefinedData01, string userDefinedData02, string userDefinedData03, string userDefinedData04, string userDefinedData05)
        {
            this.ID = ID;
            this.ItemType = ItemType;
            this.Position = Position;
            this.Rotation = Rotation;
            this.ItemDirection = ItemDirection;
            this.UserDefinedData01 = userDefinedData01;
            this.UserDefinedData02 = userDefinedData02;
            this.UserDefinedData03 = userDefinedData03;
            this.UserDefinedData04 = userDefinedData04;
            this.UserDefinedData05 = userDefinedData05;
        }
    }

    public class ItemStructRev2 : vxSerializableEntityState2D
    {

        [XmlElement("ItemType")]
        public string ItemType;

        [XmlElement("IsSolnItem")]
        public bool IsSolnItem;

        /// <summary>
        /// Used by the serializer. ItemType stays null unless the file supplies it.
        /// </summary>
        public ItemStructRev2()
        {
            this.IsSolnItem = false;
            this.id = "default_name";
        }

        /// <summary>
        /// Unlike the first-revision conversion below, this constructor carries the entity's
        /// solution-item flag over.
        /// </summary>
        public ItemStructRev2(ChaoticBaseSandboxEntity entity)
        {
            this.id = entity.Id;
            this.ItemType = entity.ItemType;
            this.Position = entity.Position;
            this.Rotation = entity.Rotation;
            this.ItemDirection = entity.ItemDirection;
            this.UserDefinedData01 = entity.UserDefinedData01;
            this.UserDefinedData02 = entity.UserDefinedData02;
            this.UserDefinedData03 = entity.UserDefinedData03;
            this.UserDefinedData04 = entity.UserDefinedData04;
            this.UserDefinedData05 = entity.UserDefinedData05;
            this.IsSolnItem = entity.IsSolutionItem;
        }

        /// <summary>
        /// Migrates a first-revision item: its ID maps onto the base id. This constructor does not
        /// chain to the parameterless one, so IsSolnItem keeps its default of false, as the first
        /// revision has no such flag.
        /// </summary>
        public ItemStructRev2(ItemStruct rev1Struct)
        {
            this.id = rev1Struct.ID;
            this.ItemType = rev1Struct.ItemType;
            this.Position = rev1Struct.Position;
            this.Rotation = rev1Struct.Rotation;
            this.ItemDirection = rev1Struct.ItemDirection;
            this.UserDefinedData01 = rev1Struct.UserDefinedData01;
            this.UserDefinedData02 = rev1Struct.UserDefinedData02;
            this.UserDefinedData03 = rev1Struct.UserDefinedData03;
            this.UserDefinedData04 = rev1Struct.UserDefinedData04;
            this.UserDefinedData05 = rev1Struct.UserDefinedData05;
        }

        public ItemStructRev2(string ID, string ItemType, Vector2 Position, float Rotation, VerticesEngine.ItemDirection ItemDirection, bool IsSolnItem,
            string userDefinedData01, string userDefinedData02, string userDefinedData03, string userDefinedData04, string userDefinedData05)
        {
            this.id = ID;
            this.ItemType = ItemType;
            // Also fills the base Type with the same text. Calling ToString throws a
            // NullReferenceException when ItemType is null.
            this.Type = ItemType.ToString();
            this.Position = Position;
            this.Rotation = Rotation;
            this.ItemDirection = ItemDirection;
            this.IsSolnItem = IsSolnItem;


            // An empty string is skipped, so the base class keeps whatever value it already holds
            // for that slot. A null string is not equal to "" and is assigned.
            if (userDefinedData01 != "")
            { this.UserDefinedData01 = userDefinedData01; }
            if (userDefinedData02 != "")
            { this.UserDefinedData02 = userDefinedData02; }
            if (userDefinedData03 != "")
            { this.UserDefinedData03 = userDefinedData03; }
            if (userDefinedData04 != "")
            { this.UserDefinedData04 = userDefinedData04; }
            if (userDefinedData05 != "")
            { this.UserDefinedData05 = userDefinedData05; }
        }
    }

    public class LevelFileStructRev2 : vxSerializableScene2DData
    {

        [XmlElement("wrkshpID")]
        public ulong WorkshopID = 0;

        /// <summary>
        /// Star1 to Star3 hold no data of their own; they read and write the bronze, silver and
        /// gold scores in PuzzleModeCriteria. That object must therefore exist before any of them
        /// is used. The same scores are written to the file both here and inside the
        /// PuzzleModeCriteria element.
        /// </summary>
        [XmlElement("Star1")]
        public int Star1 { get { return PuzzleModeCriteria.BronzeScore; } set { PuzzleModeCriteria.BronzeScore = value; } }
        [XmlElement("Star2")]
        public int Star2 { get { return PuzzleModeCriteria.SilverScore; } set { PuzzleModeCriteria.SilverScore = value; } }
        [XmlElement("Star3")]
        public int Star3 { get { return PuzzleModeCriteria.GoldScore; } set { PuzzleModeCriteria.GoldScore = value; } }


        [XmlElement("PuzzleModeCriteria")]
        public PuzzleModeCriteria PuzzleModeCriteria { get; set; }

        [XmlElement("ChaosModeCriteria")]
        public ChaosModeCriteria ChaosModeCriteria { get; set; }

        [XmlElement("reqPlugin")]
        public List<vxPluginMetaInfo> requiredPlugins { get; set; }

        [XmlElement("item")]
        public List<ItemStructRev2> Items { get; set; }

        [XmlElement("stat")]
        public List<LevelItemStats> ItemStats { get; set; }
               

        [XmlElement("rev")]
        public string Revision = "A-1";

        [XmlElement("size")]
        public Point PaperSize = new Point(1200, 700);

        [XmlElement("themeName")]
        public string themeName = "Chapter1";

        [XmlElement("gameMode")]
        public string GameMode = "Puzzle";

        /// <summary>
        /// Creates every list and criteria object up front, so deserialization fills them and the
        /// Star properties have a target.
        /// </summary>
        public LevelFileStructRev2()
        {
            Items = new List<ItemStructRev2>();
            ItemStats = new List<LevelItemStats>();
            requiredPlugins = new List<vxPluginMetaInfo>();
            PuzzleModeCriteria = new PuzzleModeCriteria();
            ChaosModeCriteria = new ChaosModeCriteria();
        }

        /// <summary>
        /// Resets only items and item stats. Plugins, criteria, workshop id, theme, mode, size and
        /// revision are left as they were.
        /// </summary>
        public override void Clear()
        {
            this.Items.Clear();
            this.ItemStats.Clear();
        }
    }
    

    public class LevelItemStats
    {
        #region Variables 

        /// <summary>
        /// These three members are stored as attributes, so each stat is a single element carrying
        /// Name, ItemType and TotalAllowed.
        /// </summary>
        [XmlAttribute("Name")]
        public string Name;

        [XmlAttribute("ItemType")]
        public string ItemType;

        [XmlAttribute("TotalAllowed")]
        public int TotalAllowed;

        /// <summary>
        /// Not written to files. After loading it holds the default group set by the parameterless
        /// constructor.
        /// </summary>
        [XmlIgnore]
        public object EntityGroup;
        #endregion

        public LevelItemStats()
        {
            Name = "none";
            ItemType = "Item_None";
            EntityGroup = CoreItemTypeGroup.Default;
            TotalAllowed = 0;
        }

        /// <summary>
        /// TotalAllowed is not set here and starts at 0.
        /// </summary>
        public LevelItemStats(string name, string itemType, object entityGroup)
        {
            Name = name;
            ItemType = itemType;
            EntityGroup = entityGroup;
        }
    }
}
