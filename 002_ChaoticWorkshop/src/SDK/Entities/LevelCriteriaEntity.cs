/*
 * Defines three level criteria. PuzzleModeCriteria stores its level and a met flag and has empty
 * drawing, scoring and simulation hooks. FailureCriteriaEntity and LevelCriteriaEntity are sandbox
 * items. When failure is met, the trigger type is recorded and the next Update raises a single
 * failure screen. When success is met, a sound plays and the item switches on; stopping the
 * simulation switches it off and restores its colour.
 */
using ChaoticWorkshop.SDK.Audio;
using FarseerPhysics.Dynamics;
using Microsoft.Xna.Framework;
using VerticesEngine;
using VerticesEngine.Audio;
using VerticesEngine.Graphics;

namespace ChaoticWorkshop.SDK.Entities
{
    public class PuzzleModeCriteria : ILevelCriteriaEntity
    {
        private bool _EntityCriteriaMet;
        private ChaoticBaseLevelScene level;

        public string ItemType
        {
            get { return "PuzzleModeCriteria"; }
        }

        public bool EntityCriteriaMet
        {
            get
            {
                return _EntityCriteriaMet;
            }
            set
            {
                _EntityCriteriaMet = value;
            }
        }

        public int GoldScore = 36;
        public int SilverScore = 32;
        public int BronzeScore = 24;

        /// <summary>
        /// Must be called before CheckCriteria, which reads level.
        /// </summary>
        public void Init(ChaoticBaseLevelScene level)
        {
            this.level = level;
        }

        public void DrawCriteriaDescription()
        {
        }

        public void DrawCriteriaWrapped()
        {
        }

        public void CheckCriteria() 
        {
            bool isPuzzle = level.ChaoticGameModeType == ChaoticGameModeType.Puzzle.ToString();
        }

        public void IncrementScore(int score) { }

        public void StartSimulationForItem() { }
            
        public void StopSimulationForItem() { }
    }

    [vxRegisterAsSandboxEntity("Failure Criteria", "Sandbox", ItemTypeGroup.Criteria, 560, 896, 64, 64)]
    public class FailureCriteriaEntity : LevelCriteriaBaseEntity
    {
        /// <summary>
        /// Holds the type passed to OnCriteriaMet until Update hands it to AddFailureScreen, after
        /// which it is reset to empty.
        /// </summary>
        private string triggerType = "";

        /// <summary>
        /// Red at 75% opacity, restored on every simulation stop.
        /// </summary>
        public FailureCriteriaEntity(ChaoticBaseLevelScene level, Vector2 position) : base(level, position) { DisplayColor = Color.Red * 0.75f; }

        protected override void OnSimulationStop()
        {
            base.OnSimulationStop();
            DisplayColor = Color.Red * 0.75f;
        }

#pragma warning disable CS0672 // Member overrides obsolete member
        /// <summary>
        /// Only records the event; the failure screen is raised later in Update.
        /// </summary>
        public override void OnCriteriaMet(string type)
        {
            base.OnCriteriaMet(type);
            EntityCriteriaMet = true;
            triggerType = type;
        }
#pragma warning restore CS0672 // Member overrides obsolete member

        public override void Update()
        {
            base.Update();
            // Clearing both values gives one screen per trigger. If the criterion is met twice
            // before an Update, only the last type is kept and a single screen appears.
            if (EntityCriteriaMet)
            {
                this.CurrentLevel.AddFailureScreen(triggerType);
                triggerType = "";
                EntityCriteriaMet = false;
            }
        }
    }

    [vxRegisterAsSandboxEntity("Success Criteria", "Sandbox", ItemTypeGroup.Criteria, 624, 832, 64, 64)]
    public class LevelCriteriaEntity : LevelCriteriaBaseEntity
    {
        public LevelCriteriaEntity(ChaoticBaseLevelScene level, Vector2 position) : base(level, position)
        {
            this.DisplayColor = Color.Lime * 0.75f;
            // Enables the on-state texture, which IsOn switches.
            HasOnTexture = true;
        }

#pragma warning disable CS0672 // Member overrides obsolete member
        public override void OnCriteriaMet(string type)
        {
            base.OnCriteriaMet(type);
            vxAudioManager.PlaySound(this, GeneralSoundEffects.LevelSuccess, 1.0f);
            // Stays on until the simulation stops.
            this.IsOn = true;
        }
#pragma warning restore CS0672 // Member overrides obsolete member

        protected override void OnSimulationStop()
        {
            base.OnSimulationStop();
            // Switching off here lets the criterion fire again on the next run.
            this.IsOn = false;
            this.DisplayColor = Color.Lime * 0.75f;
        }
    }
}
