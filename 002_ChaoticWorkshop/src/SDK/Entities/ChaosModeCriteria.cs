/*
 * Runs the score and countdown for the Chaos game mode. It shows the level's success screen once,
 * either when the score reaches GoldScore or when the countdown runs out. CheckCriteria does its
 * work only once per DrawCriteriaWrapped call, because DrawCriteriaWrapped clears firstLoop and
 * CheckCriteria sets it again. IncrementScore adds points and raises HasNewScore, which later
 * passes lower again. Starting or stopping the simulation clears the score and resets the
 * countdown.
 */
using ChaoticWorkshop.SDK.Levels;
using VerticesEngine;

namespace ChaoticWorkshop.SDK.Entities
{
    public class ChaosModeCriteria : ILevelCriteriaEntity
    {
        private int _currentScore;

        private bool _EntityCriteriaMet;

        public int GoldScore = 2500;

        public int SilverScore = 2000;

        public int BronzeScore = 1500;

        public int TimeInSeconds = 15;

        /// <summary>
        /// Starts at 10 seconds; StartSimulationForItem and StopSimulationForItem replace it with
        /// TimeInSeconds + 1.
        /// </summary>
        private float _currentTimeCountdown = 10f;

        private ChaoticBaseLevelScene level;

        /// <summary>
        /// Counts increments not yet decayed. Each gated pass takes one away, and HasNewScore
        /// clears only when the count drops below zero. For example, two increments give a count of
        /// 2, and the passes go 1, 0, -1, so the flag stays up for three passes.
        /// </summary>
        private int newScoreCount;

        private bool _hasNewScore;

        private bool firstLoop;

        private bool isResultDisplayed;

        public string ItemType => "DestructionCriteria";

        public int CurrentScore => _currentScore;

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

        public float CurrentTimeCountdown => _currentTimeCountdown;

        public bool HasNewScore => _hasNewScore;

        public void Init(ChaoticBaseLevelScene level)
        {
            this.level = level;
        }

        public void DrawCriteriaDescription()
        {
        }

        public void DrawCriteriaWrapped()
        {
            // Re-opens the gate so the next CheckCriteria call runs once.
            firstLoop = false;
        }

        public void CheckCriteria()
        {
            // Closes the gate so repeated calls before the next DrawCriteriaWrapped do nothing.
            if (!firstLoop)
            {
                firstLoop = true;
                if (level.SimulationStatus == SimulationStatus.Running && level.ChaoticGameModeType == ChaoticGameModeType.Chaos.ToString())
                {
                    if (_currentTimeCountdown > 0f && !isResultDisplayed)
                    {
                        _currentTimeCountdown -= vxTime.ElapsedTime;
                        // Reaching GoldScore ends the run early, before the time is up.
                        if (_currentScore >= GoldScore && !isResultDisplayed)
                        {
                            isResultDisplayed = true;
                            level.AddSuccessScreen();
                        }
                    }
                    else if (!isResultDisplayed)
                    {
                        // The countdown has reached zero without gold; the success screen is still
                        // shown, once.
                        isResultDisplayed = true;
                        level.AddSuccessScreen();
                    }
                }
                if (_hasNewScore)
                {
                    newScoreCount--;
                }
                if (newScoreCount < 0)
                {
                    newScoreCount = 0;
                    _hasNewScore = false;
                }
            }
        }

        public void IncrementScore(int score)
        {
            newScoreCount++;
            _currentScore += score;
            _hasNewScore = true;
        }

        public void StartSimulationForItem()
        {
            _currentScore = 0;
            newScoreCount = 0;
            // The extra second is added on top of TimeInSeconds; the default of 15 gives 16.
            _currentTimeCountdown = (float)(TimeInSeconds + 1);
            _hasNewScore = false;
            isResultDisplayed = false;
        }

        public void StopSimulationForItem()
        {
            _currentScore = 0;
            newScoreCount = 0;
            _currentTimeCountdown = (float)(TimeInSeconds + 1);
            _hasNewScore = false;
            isResultDisplayed = false;
        }
    }
}
