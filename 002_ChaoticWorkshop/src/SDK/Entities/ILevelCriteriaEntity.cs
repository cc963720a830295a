/*
 * Contract for entities holding a level criterion: simulation start and stop hooks, a criteria
 * check, a met flag and drawing.
 */
using VerticesEngine.Graphics;

namespace ChaoticWorkshop.SDK.Entities
{
    public interface ILevelCriteriaEntity
    {
        string ItemType { get; }

        bool EntityCriteriaMet { get; set; }

        void StartSimulationForItem();

        void StopSimulationForItem();

        void CheckCriteria();

        void DrawCriteriaWrapped();

        void DrawCriteriaDescription();
    }
}
