/*
 * Undoable command that adds a new item to the level by its item key. Do adds the item and
 * remembers its Id. Undo saves that item into an ItemStructRev2 and then disposes it. A Do after
 * that adds a fresh item and restores the saved state onto it.
 */
using ChaoticWorkshop.SDK.Entities;
using ChaoticWorkshop.SDK.Levels;
using ChaoticWorkshop.SDK.Serialization;
using VerticesEngine;

namespace ChaoticWorkshop.SDK.Commands
{
    public class cmdOnNewJoint : BaseCommand
    {
        private string ItemKey;

        private string id = "";

        private ItemStructRev2 itemStruct;

        public cmdOnNewJoint(ChaoticBaseLevelScene level, string ItemKey)
            : base(level)
        {
            this.ItemKey = ItemKey;
            Tag = "New Joint: " + ItemKey;
        }

        public override void Do()
        {
            base.Do();
            ChaoticBaseSandboxEntity item = (ChaoticBaseSandboxEntity)CurrentLevel.AddNewItem(ItemKey);
            id = item.Id;
            // This is null on the first Do. After an Undo it holds the saved state, which is
            // applied to the newly added item, and the stored id is replaced by the new item's Id.
            if (itemStruct != null)
            {
                item.InitisaiseItem(itemStruct);
            }
        }

        public override void Undo()
        {
            base.Undo();
            ChaoticBaseSandboxEntity itemFromID = GetItemFromID(id);
            if (itemFromID != null)
            {
                // PreSave runs before the snapshot so the item can write its extra data, such as a
                // criteria list, into its serialised fields.
                itemFromID.PreSave();
                itemStruct = new ItemStructRev2(itemFromID);
                itemFromID.Dispose();
            }
        }
    }
}
