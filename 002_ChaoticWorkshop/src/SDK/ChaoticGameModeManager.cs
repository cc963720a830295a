/*
 * Keeps the registered game modes in one static list whose order is the menu page order. Add
 * accepts a mode only while AcceptNewModes is set and throws otherwise.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ChaoticWorkshop.SDK
{
    public static class ChaoticGameModeManager
    {
        internal static List<IChaoticGameMode> GameModes = new List<IChaoticGameMode>();

        /// <summary>
        /// While false, every Add call throws instead of adding to the list.
        /// </summary>
        internal static bool AcceptNewModes = false;

        public static void Add(IChaoticGameMode gameMode)
        {
            if (AcceptNewModes)
            {
                GameModes.Add(gameMode);
            }
            else
            {
                throw new Exception("Game Mode added outside of OnRegisterGameMode");
            }
        }

        public static IChaoticGameMode[] ToArray() => GameModes.ToArray();

        public static int Count { get => GameModes.Count; }
    }

}
