using System;

namespace ChaoticWorkshop.SDK.Events
{
    /// <summary>
    /// Event data for when a toolbox is returned to and a toolbox key can be resturned.
    /// </summary>
    public class ToolBoxReturnedEventArgs : EventArgs
    {
        /// <summary>
        /// Set only in the constructor; Key exposes it read-only.
        /// </summary>
        string key;


        /// <summary>Creates an instance of a toolbox return key event args.</summary>
        /// <param name="key">The key the toolbox container should return unpopulated.</param>
        public ToolBoxReturnedEventArgs(string key)
        {

            this.key = key;
        }

        /// <summary>The toolbox container key.</summary>
        public string Key { get { return key; } }
    }



    /// <summary>
    /// Event arguments describing a level success. Contains the current level.
    /// </summary>
    public class LevelSuccessEventArgs : EventArgs
    {
        /// <summary>
        /// Set only in the constructor; Level exposes it read-only and may be null if null was
        /// passed.
        /// </summary>
        ChaoticBaseLevelScene level;


        /// <summary>
        /// Creates an instance of this event argumnet.
        /// </summary>
        /// <param name="level">The level thats being passed.</param>
        public LevelSuccessEventArgs(ChaoticBaseLevelScene level)
        {

            this.level = level;
        }

        /// <summary>
        /// The level being passed
        /// </summary>
        public ChaoticBaseLevelScene Level { get { return level; } }
    }





    /// <summary>
    /// Event arguments describing a level failure. Contains the current level.
    /// </summary>
    public class LevelFailureEventArgs : EventArgs
    {
        /// <summary>
        /// Set only in the constructor; Level exposes it read-only and may be null if null was
        /// passed.
        /// </summary>
        ChaoticBaseLevelScene level;


        /// <summary>
        /// Creates an instance of this event argumnet.
        /// </summary>
        /// <param name="level">The level thats being passed.</param>
        public LevelFailureEventArgs(ChaoticBaseLevelScene level)
        {

            this.level = level;
        }


        /// <summary>
        /// The level being passed.
        /// </summary>
        public ChaoticBaseLevelScene Level { get { return level; } }
    }
}
