namespace ChaoticWorkshop.SDK.Entities
{
    /// <summary>
    /// The class ChaoticBaseElectricalItem, which is a base class for all electrical items.
    /// </summary>
    public class ChaoticBaseElectricalItem : ChaoticBaseSandboxEntity
    {
        /// <summary>
        /// Creates a new instance of the <see cref="ChaoticBaseElectricalItem"/> class.
        /// </summary>
        /// <param name="level">The level that this item belongs to.</param>
        public ChaoticBaseElectricalItem(ChaoticBaseLevelScene level,
            Microsoft.Xna.Framework.Vector2 position) : base(level, position, false)
        {

        }

        /// <summary>
        /// Follows connected power: this item is on exactly when at least one connected item is on,
        /// and null entries are skipped.
        /// </summary>
        public override void Update()
        {
            base.Update();
            // Check if any connected electrical items are On
            bool IsAnyConnectedOn = false;
            foreach (ChaoticBaseSandboxEntity item in ConnectedElectricalItems)
            {
                if (item != null && item.IsOn)
                {
                    IsAnyConnectedOn = true;
                    break;
                }
            }
            // If we're on, and the connected items are off, turn off.
            // If we're off and the connected items are on, turn on.
            if (IsOn)
            {
                if (IsAnyConnectedOn == false)
                {
                    TurnOff();
                }
            }
            else
            {
                if (IsAnyConnectedOn)
                {
                    TurnOn();
                }
            }
        }
    }//End Class
}
