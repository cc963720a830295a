/*
 * Undoable editor commands for sandbox levels: each one records an item's id and the before and
 * after state it needs, then Do applies the change and Undo reverts it. The commands keep no
 * reference to the entity itself. The move, rotate and new-item commands, and the delete command's
 * Do, find their item again by id through GetItemFromID on every call, scanning the engine's
 * current scene. If the item is gone, those calls do nothing. The delete command's Undo instead
 * rebuilds the item from a snapshot taken in Do.
 */
using ChaoticWorkshop.SDK.Entities;
using Microsoft.Xna.Framework;
using VerticesEngine;
using VerticesEngine.Commands;
using VerticesEngine.Diagnostics;
using VerticesEngine.Utilities;
using ChaoticWorkshop.SDK.Serialization;
namespace ChaoticWorkshop.SDK.Commands
{
    public class BaseCommand : vxCommand
    {
        /// <summary>
        /// Reads the engine's current scene, not the level passed to the constructor, and the cast
        /// throws if that scene is not a ChaoticBaseLevelScene.
        /// </summary>
        public ChaoticBaseLevelScene CurrentLevel
        {
            get
            {
                return (ChaoticBaseLevelScene)Engine.CurrentScene;
            }
        }

        public BaseCommand(ChaoticBaseLevelScene level) : base(level)
        {
        }

        /// <summary>
        /// Linear scan over the level's sandbox items that returns the first item whose Id matches,
        /// or null when none does. If ids repeat, only the first match is ever changed.
        /// </summary>
        public ChaoticBaseSandboxEntity GetItemFromID(string id)
        {
            foreach (var item in CurrentLevel.SandboxItems)
            {
                if (item.Id == id)
                {
                    return item;
                }
            }
            return null;
        }
    }




    public class cmdOnItemDelete : BaseCommand
    {
        string id = "";
        string ItemKey;
        /// <summary>
        /// Filled only by Do. If Do never found the item, this stays null, and Undo then fails
        /// inside its try block and logs an error.
        /// </summary>
        ItemStruct itemStruct;

        public cmdOnItemDelete(ChaoticBaseLevelScene level, ChaoticBaseSandboxEntity item) : base(level)
        {
            id = item.Id;
            ItemKey = item.ItemType.ToString();
            Tag = "Removing: " + item.Id;
        }

        public override void Do()
        {
            base.Do();
            var item = this.GetItemFromID(id);
            if (item != null)
            {
                // The type and the full snapshot are taken at delete time, so Undo can rebuild the
                // item with its position, rotation, direction and user data.
                ItemKey = item.ItemType.ToString();
                itemStruct = new ItemStruct(item);
                item.Dispose();
            }
        }

        public override void Undo()
        {
            base.Undo();
            try
            {
                // Recreates the item at the saved position, then hands the whole snapshot to the
                // new item to restore the rest of its state.
                var newItem = (ChaoticBaseSandboxEntity)CurrentLevel.AddNewItem(ItemKey, itemStruct.Position);
                newItem.InitisaiseItem(itemStruct);

            }
            catch
            {
                vxConsole.WriteError("Couldn't Undo...");
            }
        }
    }

    public class cmdOnItemMove : BaseCommand
    {
        string id;
        Vector2 InitLocation;
        Vector2 NewLocation;

        public cmdOnItemMove(ChaoticBaseLevelScene level, string id, Vector2 InitLocation, Vector2 NewLocation) : base(level)
        {
            this.id = id;
            this.InitLocation = InitLocation;
            this.NewLocation = NewLocation;

            // The tag records the distance moved. For example, moving from (3,4) to (0,0) gives a
            // length of 5, so the tag ends in "dif:5".
            this.Tag = "Move: " + id+"dif:"+ (InitLocation - NewLocation).Length();
        }

        public override void Do()
        {
            base.Do();

            var item = GetItemFromID(id);
            if (item != null)
            {
                // An item that no longer exists is skipped silently, so Do and Undo both tolerate
                // the item having been deleted in the meantime.
                item.Position = NewLocation;
            }
        }

        public override void Undo()
        {
            base.Undo();

            var item = GetItemFromID(id);
            if (item != null)
            {
                item.Position = InitLocation;
            }
        }
    }


    public class cmdOnItemRotate : BaseCommand
    {
        string id;
        float InitRotation;
        float NewRotation;

        public cmdOnItemRotate(ChaoticBaseLevelScene level, string id, float InitRotation, float NewRotation) : base(level)
        {
            this.id = id;
            this.InitRotation = InitRotation;
            this.NewRotation = NewRotation;
            Tag = "Rotate: " + id;
        }

        public override void Do()
        {
            base.Do();

            var item = GetItemFromID(id);
            if (item != null)
            {
                item.Rotation = NewRotation;
            }
        }

        public override void Undo()
        {
            base.Undo();

            var item = GetItemFromID(id);
            if (item != null)
            {
                item.Rotation = InitRotation;
            }
        }
    }


    public class cmdOnNewItem : BaseCommand
    {
        public string ItemKey;
        public Vector2 AddLocation;
        /// <summary>
        /// Empty until Do runs. Each Do overwrites it with the id of the item just created, so Undo
        /// removes the most recently created one.
        /// </summary>
        public string id = "";

        public cmdOnNewItem(ChaoticBaseLevelScene level, string ItemKey, Vector2 AddLocation) : base(level)
        {
            this.ItemKey = ItemKey;
            this.AddLocation = AddLocation;
            Tag = "New: " + ItemKey;
        }

        public override void Do()
        {
            base.Do();
            CurrentLevel.DoCreationAnimation = true;
            var t = CurrentLevel.AddNewItem(ItemKey, AddLocation);
            id = t.Id;
            t.SelectionState = vxSelectionState.None;            
        }

        public override void Undo()
        {
            base.Undo();
            var item = GetItemFromID(id);
            if (item != null)
            {
                item.Dispose();
            }
        }
    }
}
