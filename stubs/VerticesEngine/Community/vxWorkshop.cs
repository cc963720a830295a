// Stand-in for the VerticesEngine game engine: the workshop, a local folder under the data root.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using VerticesEngine.Community.Events;
using VerticesEngine.Utilities;

namespace VerticesEngine.Community
{
    /// <summary>An item of the workshop.</summary>
    public interface vxIWorkshopItem
    {
        ulong Id { get; }
        string Title { get; }
        string Description { get; }
        string Author { get; }
        string[] Tags { get; }
        DateTime PublishedTime { get; }
        /// <summary>The folder holding the item's files.</summary>
        string InstallPath { get; }
        /// <summary>The item's preview image file (it may not exist).</summary>
        string PreviewImagePath { get; }
    }

    /// <summary>How a search picks its items.</summary>
    public enum vxWorkshopItemSearchCriteria
    {
        /// <summary>Items whose title or description holds the search text.</summary>
        Text,
        /// <summary>Items the signed-in player published.</summary>
        Published,
        /// <summary>Every item, the newest first.</summary>
        Newest
    }

    public class vxWorkshopSearchCriteria
    {
        public string Text { get; }
        public vxWorkshopItemSearchCriteria Criteria { get; }
        /// <summary>Tags an item must all have.</summary>
        public string[] RequiredTags { get; }
        /// <summary>Tags an item must have none of.</summary>
        public string[] ExcludedTags { get; }

        public vxWorkshopSearchCriteria(string text, vxWorkshopItemSearchCriteria criteria, string[] requiredTags, string[] excludedTags)
        {
            Text = text ?? "";
            Criteria = criteria;
            RequiredTags = requiredTags ?? new string[0];
            ExcludedTags = excludedTags ?? new string[0];
        }

        public bool Matches(vxIWorkshopItem item, string playerName)
        {
            bool HasTag(string tag) => item.Tags.Any(t => string.Equals(t, tag, StringComparison.OrdinalIgnoreCase));
            if (!RequiredTags.All(HasTag) || ExcludedTags.Any(HasTag))
                return false;
            switch (Criteria)
            {
                case vxWorkshopItemSearchCriteria.Text:
                    return Text == "" || (item.Title ?? "").IndexOf(Text, StringComparison.OrdinalIgnoreCase) >= 0
                        || (item.Description ?? "").IndexOf(Text, StringComparison.OrdinalIgnoreCase) >= 0;
                case vxWorkshopItemSearchCriteria.Published:
                    return item.Author == playerName;
                default:
                    return true;
            }
        }
    }

    /// <summary>A published item: its record (item.json), preview.png and its files (content/) in a folder named by its id.</summary>
    public class vxWorkshopItem : vxIWorkshopItem
    {
        public ulong Id { get; set; }
        public string Title { get; set; } = "";
        public string Description { get; set; } = "";
        public string Author { get; set; } = "";
        public string[] Tags { get; set; } = new string[0];
        public DateTime PublishedTime { get; set; }
        public string ChangeNotes { get; set; } = "";
        [JsonIgnore]
        public string Folder { get; set; }
        [JsonIgnore]
        public string InstallPath => Path.Combine(Folder, "content");
        [JsonIgnore]
        public string PreviewImagePath => Path.Combine(Folder, "preview.png");
    }

    /// <summary>
    /// The workshop: a folder under the data root. Publish copies an item's files there under a
    /// new id (or the id it updates); Search lists the items that meet the criteria.
    /// </summary>
    public static class vxWorkshop
    {
        const string RecordFile = "item.json";
        static readonly object sync = new object();

        public static string PathToWorkshop => vxIO.EnsureDirExists(Path.Combine(vxIO.PathToRootExternal, "Workshop"));

        /// <summary>The results of the last search, newest first.</summary>
        public static List<vxIWorkshopItem> LastSearchResults { get; } = new List<vxIWorkshopItem>();

        public static IEnumerable<vxWorkshopItem> GetItems()
        {
            foreach (var folder in Directory.GetDirectories(PathToWorkshop))
            {
                string file = Path.Combine(folder, RecordFile);
                if (!File.Exists(file))
                    continue;
                var item = JsonConvert.DeserializeObject<vxWorkshopItem>(File.ReadAllText(file));
                item.Folder = folder;
                yield return item;
            }
        }

        /// <summary>Copies the content (a folder or a file) and the preview image into the workshop; returns the item's id.</summary>
        public static ulong Publish(string author, string title, string description, string imagePath, string contentPath, string[] tags, ulong idToUpdate, string changeNotes)
        {
            if (!Directory.Exists(contentPath) && !File.Exists(contentPath))
                throw new FileNotFoundException("Nothing to publish at '" + contentPath + "'", contentPath);
            lock (sync)
            {
                var items = GetItems().ToList();
                ulong id = idToUpdate != 0 && items.Any(i => i.Id == idToUpdate) ? idToUpdate : items.Select(i => i.Id).DefaultIfEmpty(0UL).Max() + 1;
                var item = new vxWorkshopItem
                {
                    Id = id, Title = title ?? "", Description = description ?? "", Author = author ?? "",
                    Tags = tags ?? new string[0], PublishedTime = DateTime.Now, ChangeNotes = changeNotes ?? "",
                    Folder = Path.Combine(PathToWorkshop, id.ToString())
                };
                if (Directory.Exists(item.InstallPath))
                    Directory.Delete(item.InstallPath, true);
                Directory.CreateDirectory(item.InstallPath);
                if (Directory.Exists(contentPath))
                    CopyFolder(contentPath, item.InstallPath);
                else
                    File.Copy(contentPath, Path.Combine(item.InstallPath, Path.GetFileName(contentPath)));
                if (File.Exists(imagePath))
                    File.Copy(imagePath, item.PreviewImagePath, true);
                File.WriteAllText(Path.Combine(item.Folder, RecordFile), JsonConvert.SerializeObject(item, Formatting.Indented));
                vxConsole.WriteLine("Workshop: published '" + item.Title + "' as " + id);
                return id;
            }
        }

        static void CopyFolder(string from, string to)
        {
            Directory.CreateDirectory(to);
            foreach (var file in Directory.GetFiles(from))
                File.Copy(file, Path.Combine(to, Path.GetFileName(file)), true);
            foreach (var folder in Directory.GetDirectories(from))
                CopyFolder(folder, Path.Combine(to, Path.GetFileName(folder)));
        }

        /// <summary>Finds the items that meet the criteria, newest first, and keeps them as LastSearchResults.</summary>
        public static List<vxIWorkshopItem> Search(vxWorkshopSearchCriteria criteria, string playerName)
        {
            List<vxIWorkshopItem> found;
            lock (sync)
                found = GetItems().Where(i => criteria.Matches(i, playerName)).OrderByDescending(i => i.PublishedTime).Cast<vxIWorkshopItem>().ToList();
            lock (LastSearchResults)
            {
                LastSearchResults.Clear();
                LastSearchResults.AddRange(found);
            }
            return found;
        }
    }
}

namespace VerticesEngine.Community.Events
{
    public class vxWorkshopItemPublishedEventArgs : EventArgs
    {
        public bool IsUploadSuccessful { get; }
        public ulong ItemID { get; }
        /// <summary>What went wrong, when the upload failed.</summary>
        public string Info { get; }

        public vxWorkshopItemPublishedEventArgs(bool isUploadSuccessful, ulong itemID, string info)
        {
            IsUploadSuccessful = isUploadSuccessful;
            ItemID = itemID;
            Info = info ?? "";
        }
    }
}
