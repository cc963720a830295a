// Stand-in for the VerticesEngine game engine: the sandbox registration attributes and registers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using VerticesEngine.Graphics;
using VerticesEngine.Plugins;

namespace VerticesEngine
{
    public enum EntityType
    {
        Generic, Item, ItemJoint, Joint, JoinCreator, Neutral, Object, Obstacle, Other, Platform, PlayerGame,
        Projectile, SandboxItem, Solid, StaticObject, Terrain, Compound, DynamicObject
    }

    public enum vxSelectionState { None, NotSelected, UnSelected, Selected, Active, NotSelectable, Unselected = UnSelected, Normal = None }

    /// <summary>
    /// Registers a class as an item of the sandbox's toolbox: its name, category (the content
    /// pack), sub-category (the group), its region of the pack's sprite sheet, and its kind.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class vxRegisterAsSandboxEntityAttribute : Attribute
    {
        public string SandboxName { get; set; } = "";
        public object ContentPack { get; set; } = "";
        public object GroupName { get; set; } = "";
        public int Rect_X { get; set; }
        public int Rect_Y { get; set; }
        public int Rect_Width { get; set; }
        public int Rect_Height { get; set; }
        public EntityType EntityType { get; set; } = EntityType.Item;
        /// <summary>Registered but not shown in the toolbox (a part that other items create).</summary>
        public bool HideFromSandboxUI { get; set; }

        public vxRegisterAsSandboxEntityAttribute() { }

        public vxRegisterAsSandboxEntityAttribute(string name, object contentPack, object group, int textureX, int textureY, int width, int height,
            EntityType entityType = EntityType.Item)
        {
            SandboxName = name;
            ContentPack = contentPack;
            GroupName = group;
            Rect_X = textureX;
            Rect_Y = textureY;
            Rect_Width = width;
            Rect_Height = height;
            EntityType = entityType;
        }

        public vxRegisterAsSandboxEntityAttribute(string name, object contentPack, object group, int textureX, int textureY, int width, int height,
            bool hideFromSandboxUI) : this(name, contentPack, group, textureX, textureY, width, height)
        {
            HideFromSandboxUI = hideFromSandboxUI;
        }

        public Rectangle Source => new Rectangle(Rect_X, Rect_Y, Rect_Width, Rect_Height);
    }

    /// <summary>The preview region of an item that is built in code rather than registered.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class vxSandboxEntityMetaAttribute : Attribute
    {
        public string SandboxName { get; set; } = "";
        public int TabPreview_X { get; set; }
        public int TabPreview_Y { get; set; }
        public int TabPreview_Width { get; set; }
        public int TabPreview_Height { get; set; }

        public vxSandboxEntityMetaAttribute() { }

        public vxSandboxEntityMetaAttribute(string name, int x, int y, int width, int height)
        {
            SandboxName = name;
            TabPreview_X = x;
            TabPreview_Y = y;
            TabPreview_Width = width;
            TabPreview_Height = height;
        }
    }

    /// <summary>A sprite of a content pack's sheet, by key.</summary>
    public class vxEntitySpriteSheetDefinition
    {
        public string Key { get; }
        public vxIPlugin ContentPack { get; }
        public Rectangle Source { get; }
        public Point Location => Source.Location;
        public Point Size => Source.Size;
        public Rectangle IconSource => Source;
        public Texture2D SpriteSheet => ContentPack?.MainSpriteSheet ?? vxGraphics.MainSpriteSheet;

        public vxEntitySpriteSheetDefinition(string key, vxIPlugin contentPack, Rectangle source)
        {
            Key = key;
            ContentPack = contentPack;
            Source = source;
        }
    }

    /// <summary>What the registration attribute says of an item class.</summary>
    public class vxSandboxEntityRegistrationInfo
    {
        public string Key { get; }
        public Type Type { get; }
        public string Name { get; }
        public string SubCategory { get; }
        public EntityType EntityType { get; }
        public bool HideFromSandboxUI { get; }
        public vxPluginMetaInfo ContentPack { get; }
        public vxEntitySpriteSheetDefinition SpriteSheetInfo { get; }

        public vxSandboxEntityRegistrationInfo(Type type, vxRegisterAsSandboxEntityAttribute attribute, vxIPlugin pack)
        {
            Type = type;
            Key = type.Name;
            Name = attribute.SandboxName;
            SubCategory = attribute.GroupName?.ToString() ?? "";
            EntityType = attribute.EntityType;
            HideFromSandboxUI = attribute.HideFromSandboxUI;
            string packId = attribute.ContentPack?.ToString() ?? "";
            // A level needs the plugin whose assembly provides the class (the SDK's own entities ride in the game's pack).
            ContentPack = pack != null ? new vxPluginMetaInfo(pack.ContentKey, pack.Name, pack.PluginType) : new vxPluginMetaInfo(packId, packId, vxPluginType.DLC);
            SpriteSheetInfo = new vxEntitySpriteSheetDefinition(Key, pack, attribute.Source);
        }
    }

    /// <summary>A group of items within a category.</summary>
    public class vxSandboxEntitySubCategory
    {
        public string Name { get; set; }
        public object Key { get; }
        public Rectangle IconSource { get; set; }
        public Color Colour { get; set; } = Color.White;
        public List<vxSandboxEntityRegistrationInfo> types { get; } = new List<vxSandboxEntityRegistrationInfo>();

        public vxSandboxEntitySubCategory(object key, string name)
        {
            Key = key;
            Name = name;
        }
    }

    /// <summary>A category (a content pack's items) and its groups.</summary>
    public class vxSandboxEntityCategory
    {
        public string Name { get; }
        public Dictionary<object, vxSandboxEntitySubCategory> SubCategories { get; } = new Dictionary<object, vxSandboxEntitySubCategory>();
        public vxSandboxEntityCategory(string name) { Name = name; }
    }

    /// <summary>
    /// The registers filled when a content pack's assembly is scanned: every registered item,
    /// the sprites by key, and the categories with their groups.
    /// </summary>
    public static class vxEntityRegister
    {
        public static Dictionary<string, vxSandboxEntityRegistrationInfo> EntityDefinitions { get; } = new Dictionary<string, vxSandboxEntityRegistrationInfo>();
        public static Dictionary<string, vxEntitySpriteSheetDefinition> EntitySpriteSheetRegister { get; } = new Dictionary<string, vxEntitySpriteSheetDefinition>();
        public static Dictionary<string, vxSandboxEntityCategory> Categories { get; } = new Dictionary<string, vxSandboxEntityCategory>();

        static vxSandboxEntitySubCategory GetSubCategory(object category, object group)
        {
            string categoryKey = category?.ToString() ?? "";
            if (!Categories.TryGetValue(categoryKey, out var cat))
                Categories[categoryKey] = cat = new vxSandboxEntityCategory(categoryKey);
            var key = group?.ToString() ?? "";
            if (!cat.SubCategories.TryGetValue(key, out var sub))
                cat.SubCategories[key] = sub = new vxSandboxEntitySubCategory(group, key);
            return sub;
        }

        /// <summary>Names a group of a category and sets its icon and colour.</summary>
        public static void RegisterCategory(object category, string name, object group, Rectangle iconSource, Color colour)
        {
            var sub = GetSubCategory(category, group);
            sub.Name = name;
            sub.IconSource = iconSource;
            sub.Colour = colour;
        }

        internal static void Register(Type type, vxRegisterAsSandboxEntityAttribute attribute, vxIPlugin pack)
        {
            var info = new vxSandboxEntityRegistrationInfo(type, attribute, pack);
            EntityDefinitions[info.Key] = info;
            if (!EntitySpriteSheetRegister.ContainsKey(info.Key))
                EntitySpriteSheetRegister[info.Key] = info.SpriteSheetInfo;
            var sub = GetSubCategory(attribute.ContentPack, attribute.GroupName);
            sub.types.RemoveAll(t => t.Key == info.Key);
            sub.types.Add(info);
        }
    }
}
