/*
 * Event data that carries one ChaoticBaseSandboxEntity, set in the constructor and read-only to
 * other code.
 */
using System;

namespace ChaoticWorkshop.SDK.Entities
{
    public class ChaoticBaseSandboxEntityEventArgs : EventArgs
    {
        public ChaoticBaseSandboxEntity Entity
        {
            get;
            private set;
        }

        public ChaoticBaseSandboxEntityEventArgs(ChaoticBaseSandboxEntity entity)
        {
            Entity = entity;
        }
    }
}
