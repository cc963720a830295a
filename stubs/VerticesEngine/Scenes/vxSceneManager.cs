// Stand-in for the VerticesEngine game engine: the stack of scenes.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using VerticesEngine.Input;
using VerticesEngine.UI;
using VerticesEngine.Screens.Async;

namespace VerticesEngine
{
    /// <summary>
    /// Keeps the scenes as a stack: each frame the scenes are updated from the top down (only the
    /// top one that has focus handles input) and drawn from the bottom up.
    /// </summary>
    public static class vxSceneManager
    {
        static readonly List<vxBaseScene> scenes = new List<vxBaseScene>();
        static readonly List<vxBaseScene> scenesToUpdate = new List<vxBaseScene>();

        static readonly ConcurrentQueue<(vxBaseScene, PlayerIndex?)> pending = new ConcurrentQueue<(vxBaseScene, PlayerIndex?)>();
        static int gameThreadId = Environment.CurrentManagedThreadId;

        public static Color LoadingScreenTextColor = Color.White;

        /// <summary>A copy of the stack, bottom first.</summary>
        public static vxBaseScene[] GetScenes() => scenes.ToArray();

        /// <summary>The top gameplay scene that is not leaving.</summary>
        public static vxGameplaySceneBase CurrentScene =>
            scenes.OfType<vxGameplaySceneBase>().LastOrDefault(s => !s.IsExiting) ?? scenes.OfType<vxGameplaySceneBase>().LastOrDefault();

        /// <summary>Adds a scene on top; a scene added from another thread (a web callback) joins at the next frame.</summary>
        public static void AddScene(vxBaseScene scene, PlayerIndex? controllingPlayer = null)
        {
            if (Environment.CurrentManagedThreadId != gameThreadId)
            {
                pending.Enqueue((scene, controllingPlayer));
                return;
            }
            scene.ControllingPlayer = controllingPlayer;
            scene.IsExiting = false;
            scenes.Add(scene);
            scene.LoadContent();
            scene.IsContentLoaded = true;
        }

        public static T AddScene<T>() where T : vxBaseScene, new()
        {
            var scene = new T();
            AddScene(scene);
            return scene;
        }

        /// <summary>Unloads the scene (still on the stack, so it is the current scene while it unloads) and removes it.</summary>
        public static void RemoveScene(vxBaseScene scene)
        {
            if (!scenes.Contains(scene))
                return;
            scene.UnloadContent();
            scenes.Remove(scene);
            scenesToUpdate.Remove(scene);
        }

        /// <summary>Exits every scene and shows the loading screen, which then adds the new scenes.</summary>
        public static void LoadScene(params vxBaseScene[] newScenes)
        {
            vxLoadingScreen.Load(newScenes);
        }

        /// <summary>Unloads every scene and shows the game's first screens again.</summary>
        public static void GoToMainMenu()
        {
            vxLoadingScreen.Load(() => vxEngine.Instance.Game.ShowMainMenu());
        }

        internal static void Update()
        {
            gameThreadId = Environment.CurrentManagedThreadId;
            while (pending.TryDequeue(out var added))
                AddScene(added.Item1, added.Item2);
            scenesToUpdate.Clear();
            scenesToUpdate.AddRange(scenes);
            bool otherSceneHasFocus = !vxEngine.Instance.Game.IsActive && !vxInput.IsHeadless;
            bool coveredByOtherScene = false;
            // A menu opened from a menu takes its place: the menu under it gives way until it closes.
            bool coveredByMenu = false;
            while (scenesToUpdate.Count > 0)
            {
                var scene = scenesToUpdate[scenesToUpdate.Count - 1];
                scenesToUpdate.RemoveAt(scenesToUpdate.Count - 1);
                bool isMenu = scene is UI.Menus.vxMenuBaseScreen;
                // Only the scene with the focus takes clicks: the controls of the scenes under it take no focus.
                vxGUIControlBaseClass.CanTakeFocus = !otherSceneHasFocus;
                scene.UpdateScreen(otherSceneHasFocus, coveredByOtherScene || coveredByMenu && isMenu);
                coveredByMenu |= isMenu && !scene.IsExiting;
                if (scene.ScreenState == ScreenState.TransitioningOn || scene.ScreenState == ScreenState.Active)
                {
                    if (!otherSceneHasFocus)
                    {
                        scene.HandleInputInternal();
                        otherSceneHasFocus = true;
                    }
                    if (!scene.IsPopup)
                        coveredByOtherScene = true;
                }
            }
            vxGUIControlBaseClass.CanTakeFocus = true;
        }

        internal static void Draw()
        {
            foreach (var scene in scenes.ToArray())
            {
                if (scene.ScreenState == ScreenState.Hidden)
                    continue;
                scene.Draw();
            }
        }

        /// <summary>Removes every scene at once (used when the game unloads).</summary>
        internal static void Clear()
        {
            foreach (var scene in scenes.ToArray())
                RemoveScene(scene);
        }
    }
}
