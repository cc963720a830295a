// Stand-in for the VerticesEngine game engine: save screens, distortion entities, buoyancy, colours and debug commands.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using FarseerPhysics;
using FarseerPhysics.Collision;
using FarseerPhysics.Controllers;
using FarseerPhysics.Dynamics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using VerticesEngine.Graphics;

namespace VerticesEngine
{
    public enum vxEnumSandboxStatus { Running, Editing }

    /// <summary>A screen shown while a scene's file is written on a worker thread.</summary>
    public class vxSaveBusyScreen : vxBaseScene
    {
        public vxGameplaySceneBase Scene { get; }
        readonly BackgroundWorker worker = new BackgroundWorker();
        public bool IsDone { get; private set; }

        public vxSaveBusyScreen(vxGameplaySceneBase scene)
        {
            Scene = scene;
            IsPopup = true;
            worker.DoWork += OnAsyncWriteSaveFile;
            worker.RunWorkerCompleted += (s, e) =>
            {
                if (e.Error != null)
                    vxConsole.WriteException(e.Error);
                IsDone = true;
            };
        }

        public override void LoadContent()
        {
            base.LoadContent();
            worker.RunWorkerAsync(Scene);
        }

        /// <summary>Writes the file; runs on the worker thread with the scene as the argument.</summary>
        public virtual void OnAsyncWriteSaveFile(object sender, DoWorkEventArgs e) { }

        public override void Update()
        {
            base.Update();
            if (IsDone && !IsExiting)
                ExitScreen();
        }

        public override void Draw()
        {
            var font = UI.Themes.vxGUITheme.Fonts.Size16;
            SpriteBatch.Begin();
            SpriteBatch.DrawString(font, "Saving...", new Vector2(16, vxScreen.Height - font.LineSpacing - 16), Color.White * TransitionAlpha);
            SpriteBatch.End();
        }
    }

    public class vxSaveBusyScreen2D : vxSaveBusyScreen
    {
        public vxSaveBusyScreen2D(vxGameplayScene2D scene) : base(scene) { }
    }

    /// <summary>An entity that draws a distortion map for the distortion pass.</summary>
    public class vxDistortionEntity2D : vxEntity2D
    {
        public vxDistortionEntity2D(vxGameplayScene2D scene, Texture2D distortionMap, Vector2 position) : base(scene, distortionMap, position)
        {
            DisplayColor = Color.White * 0.25f;
        }
    }

    /// <summary>
    /// Floats the dynamic bodies whose centre is inside a volume: an upward force for the
    /// displaced fluid and a drag against their velocity.
    /// </summary>
    public class vxBuoyancyController : Controller
    {
        public AABB Container { get; set; }
        public float Density { get; set; }
        public float LinearDragCoefficient { get; set; }
        public float RotationalDragCoefficient { get; set; }
        public Vector2 Gravity { get; set; }

        public vxBuoyancyController(AABB container, float density, float linearDragCoefficient, float rotationalDragCoefficient, Vector2 gravity)
        {
            Container = container;
            Density = density;
            LinearDragCoefficient = linearDragCoefficient;
            RotationalDragCoefficient = rotationalDragCoefficient;
            Gravity = gravity;
        }

        public override void Update(float dt)
        {
            if (World == null)
                return;
            foreach (var body in World.BodyList.ToArray())
            {
                if (body.BodyType != BodyType.Dynamic || !body.Enabled)
                    continue;
                var p = body.Position;
                if (p.X < Container.LowerBound.X || p.X > Container.UpperBound.X || p.Y < Container.LowerBound.Y || p.Y > Container.UpperBound.Y)
                    continue;
                body.ApplyForce(-Gravity * Density * body.Mass - body.LinearVelocity * LinearDragCoefficient * body.Mass);
                body.AngularVelocity -= body.AngularVelocity * Math.Min(1, RotationalDragCoefficient * dt);
            }
        }
    }

    public static class vxColourUtil
    {
        /// <summary>The colour of a hex string "rrggbb" (with or without '#').</summary>
        public static Color HexToRGB(string hex)
        {
            hex = hex.TrimStart('#');
            return new Color(int.Parse(hex.Substring(0, 2), NumberStyles.HexNumber), int.Parse(hex.Substring(2, 2), NumberStyles.HexNumber),
                int.Parse(hex.Substring(4, 2), NumberStyles.HexNumber));
        }

        public static string RGBToHex(Color colour) => colour.R.ToString("x2") + colour.G.ToString("x2") + colour.B.ToString("x2");
    }
}

namespace VerticesEngine.Diagnostics
{
    /// <summary>Registers a static method (vxEngine, string[] args) as a console command.</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class vxDebugMethodAttribute : Attribute
    {
        public string Command { get; }
        public string Description { get; }
        public vxDebugMethodAttribute(string command, string description) { Command = command; Description = description; }
    }

    public static partial class vxDebug
    {
        static readonly Dictionary<string, MethodInfo> commands = new Dictionary<string, MethodInfo>();

        internal static void RegisterCommands(Assembly assembly)
        {
            foreach (var type in assembly.GetTypes())
                foreach (var method in type.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    var attribute = method.GetCustomAttribute<vxDebugMethodAttribute>();
                    if (attribute != null)
                        commands[attribute.Command] = method;
                }
        }

        /// <summary>Runs a console line: the first word names the command, the rest are its arguments.</summary>
        public static bool ExecuteCommand(string line)
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || !commands.TryGetValue(words[0], out var method))
            {
                vxConsole.WriteLine("Unknown command: " + line);
                return false;
            }
            vxConsole.WriteLine("> " + line);
            method.Invoke(null, new object[] { vxEngine.Instance, words.Skip(1).ToArray() });
            return true;
        }
    }
}
