/*
 * Tracks one run's score, missile and mine counts, elapsed time and final altitude. Update adds
 * time only until Finalise marks the run finished. Reset clears the counters, the finished flag
 * and the timer for a new run, but not Height.
 */
using System;

using Microsoft.Xna.Framework;

using VerticesEngine;
using VerticesEngine.Audio;
using VerticesEngine.Graphics;
using VerticesEngine.Input.Events;
using VerticesEngine.Monetization.Ads;
using VerticesEngine.Profile;
using VerticesEngine.UI;
using VerticesEngine.UI.Controls;
using VerticesEngine.UI.MessageBoxs;
using VerticesEngine.UI.Menus;

namespace SpaceEscape
{
    public class ScoreHandler
    {
        public float _timeMS;
        private bool _isFinished;

        public int Score;
        public int MissileCount;
        public int MineCount;
        public int Height;
        public TimeSpan Time { get { return TimeSpan.FromMilliseconds(_timeMS); } }
        public ScoreHandler()
        {
            _timeMS = 0;
        }

        public void Start()
        {
            _timeMS = 0;
        }

        /// <summary>
        /// elapased is added straight to _timeMS, so it must be in milliseconds for Time to be
        /// right. For example, 60 calls of 16.67 give about 1000 ms.
        /// </summary>
        public void Update(float elapased)
        {
            if (!_isFinished)
            {
                _timeMS += elapased;
            }
        }

        public void Reset()
        {
            _isFinished = false;
            Score = 0;
            MissileCount = 0;
            MineCount = 0;
            Start();
        }

        public void Finalise(LevelScreenBaseClass level)
        {
            // Records the level's altitude once, then stops the timer.
            Height = level.GetAltitude(); 
            _isFinished = true;
        }
    }
}
