namespace SpaceEscape
{
    // Ship can be unlocked if this is criteras is met.
    public class ShipUnlockCriteria
    {
        /// <summary>
        /// One unlock rule for a single ship. How CriteriaValue is read depends on CriteriaType,
        /// for example as a count or a threshold. The fields are public and writable, so the rule
        /// can change after it is built.
        /// </summary>
        public ShipsKeys ShipType;
        public CriteriaType CriteriaType;
        public int CriteriaValue;

        /// <summary>
        /// The values are stored as given, without any range or consistency check.
        /// </summary>
        public ShipUnlockCriteria(ShipsKeys ShipType, CriteriaType CriteriaType, int CriteriaValue)
        {
            this.ShipType = ShipType;
            this.CriteriaType = CriteriaType;
            this.CriteriaValue = CriteriaValue;
        }
    }
}
