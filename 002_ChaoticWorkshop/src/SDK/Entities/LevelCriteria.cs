/*
 * One requirement held by a LevelCriteriaBaseEntity: the item type that must touch it, a required
 * count, and whether it has been met. The owner sets CriteriaMet on contact and clears it when the
 * simulation stops.
 */
namespace ChaoticWorkshop.SDK.Entities
{
    public class LevelCriteria
    {
        public CriteriaType CriteriaType;

        public string ItemType;

        public int NumberOfItemsRequired;

        public bool CriteriaMet;

        public LevelCriteriaBaseEntity CriteriaEntity;

        public LevelCriteria(LevelCriteriaBaseEntity CriteriaEntity, CriteriaType CriteriaType, string ItemType, int NumberOfItemsRequired)
        {
            this.CriteriaEntity = CriteriaEntity;
            this.CriteriaType = CriteriaType;
            this.ItemType = ItemType;
            this.NumberOfItemsRequired = NumberOfItemsRequired;
        }
    }
}
