// Stand-in for the VerticesEngine game engine: the sandbox side of a 2D scene (items, files, commands, camera input).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using VerticesEngine.Commands;
using VerticesEngine.Graphics;
using VerticesEngine.Input;
using VerticesEngine.Serilization;
using VerticesEngine.UI.Events;
using VerticesEngine.UI.MessageBoxs;
using VerticesEngine.Utilities;

namespace VerticesEngine
{
    /// <summary>
    /// A sandbox file (.sbx) is a zip of level.xml (the scene's save data), info.xml (its
    /// vxFileInfo) and img.png; it is written under vxIO.PathToSandbox and unpacked into the temp
    /// folder to load.
    /// </summary>
    public partial class vxGameplayScene2D
    {
        public const string SandboxFileExtension = ".sbx";

        public vxSerializableSceneBaseData SandBoxFile { get; protected set; }

        /// <summary>The level's title and description, kept in its save data.</summary>
        public string Title
        {
            get => SandBoxFile?.LevelTitle ?? "";
            set => SandBoxFile.LevelTitle = value;
        }

        public string Description
        {
            get => SandBoxFile?.LevelDescription ?? "";
            set => SandBoxFile.LevelDescription = value;
        }
        public string FileName { get; set; } = "";
        public ulong WorkshopID { get; set; }
        public Texture2D ThumbnailImage { get; set; }
        public bool IsDumping { get; set; }
        public bool AllowCameraInput { get; set; } = true;
        public vxCommandManager CommandManager { get; } = new vxCommandManager();
        public Texture2D DefaultTexture => vxInternalAssets.Textures.Blank;

        /// <summary>The item classes by key, filled by OnRegisterNewEntity.</summary>
        public Dictionary<string, Type> TypeRegister { get; } = new Dictionary<string, Type>();

        /// <summary>Set while the toolbox adds items (the default); cleared while it only picks an item key.</summary>
        public bool AddItem { get; set; } = true;

        public vxSandboxFileDialog OpenFileDialog { get; private set; }

        public vxEnumSandboxStatus SandboxCurrentState =>
            SandboxStartGameType == vxStartGameMode.Blank ? vxEnumSandboxStatus.Editing : vxEnumSandboxStatus.Running;

        /// <summary>Sets up the save data and registers the item classes of the registered content.</summary>
        internal void InitialiseSandbox()
        {
            SandBoxFile = InitSaveFile();
            foreach (var definition in vxEntityRegister.EntityDefinitions.Values)
                TypeRegister[definition.Key] = definition.Type;
        }

        /// <summary>The empty save data of this kind of scene.</summary>
        public virtual vxSerializableSceneBaseData InitSaveFile() => new vxSerializableScene2DData();

        /// <summary>Reads the scene's save data from level.xml.</summary>
        public virtual vxSerializableSceneBaseData DeserializeFile(string path)
        {
            var serializer = new XmlSerializer(InitSaveFile().GetType());
            using (var reader = new StreamReader(path))
                return (vxSerializableSceneBaseData)serializer.Deserialize(reader);
        }

        protected virtual void OnRegisterNewEntity(vxSandboxEntityRegistrationInfo entityDefinition)
        {
            TypeRegister[entityDefinition.Key] = entityDefinition.Type;
        }

        protected virtual vxEntity2D Instaniate(Type type, Vector2 position) => (vxEntity2D)Activator.CreateInstance(type, this, position);

        public virtual vxEntity2D AddNewItem(string key) => AddNewItem(key, Vector2.Zero);

        public virtual vxEntity2D AddNewItem(string key, Vector2 position)
        {
            AddItem = true;
            return TypeRegister.TryGetValue(key, out var type) ? Instaniate(type, position) : null;
        }

        /// <summary>Unpacks the sandbox file into the temp folder and loads it; an empty path starts a blank scene.</summary>
        public vxSandboxFileLoadResult LoadFile(string filePath)
        {
            if (string.IsNullOrEmpty(filePath))
                return new vxSandboxFileLoadResult();
            if (!File.Exists(filePath))
                return new vxSandboxFileLoadResult(filePath);
            string temp = vxIO.PathToTempFolder;
            foreach (var file in Directory.GetFiles(temp))
                File.Delete(file);
            foreach (var directory in Directory.GetDirectories(temp))
                Directory.Delete(directory, true);
            System.IO.Compression.ZipFile.ExtractToDirectory(filePath, temp);
            var fileInfo = vxFileInfo.Load(temp);
            FileName = Path.GetFileNameWithoutExtension(filePath);
            OnFileInfoLoad(fileInfo);
            return LoadFile(filePath, fileInfo.Version);
        }

        /// <summary>Loads the unpacked file of the version; the base reads level.xml.</summary>
        public virtual vxSandboxFileLoadResult LoadFile(string filePath, int version)
        {
            SandBoxFile = DeserializeFile(Path.Combine(vxIO.PathToTempFolder, "level.xml"));
            return new vxSandboxFileLoadResult();
        }

        public virtual void OnFileInfoLoad(vxFileInfo fileInfo) { }

        public virtual vxFileInfo GetFileInfo() => new vxFileInfo
        {
            GameName = vxEngine.Instance.Game.Name,
            GameVersion = vxEngine.Instance.Game.Version,
            WorkshopFileInfo = new vxFileInfo.WorkshopInfo { id = WorkshopID, Author = Profile.vxPlatform.Player.Name }
        };

        /// <summary>The screen that writes the file on a worker thread.</summary>
        public virtual vxSaveBusyScreen GetAsyncSaveScreen() => new vxSaveBusyScreen(this);

        /// <summary>Writes the files beside level.xml into the temp folder: the thumbnail as img.png.</summary>
        public virtual void SaveSupportFiles()
        {
            var image = ThumbnailImage ?? vxScreen.TakeScreenshot();
            image.SaveToDisk(Path.Combine(vxIO.PathToTempFolder, "img.png"));
        }

        /// <summary>Saves the scene under its file name; a scene that has none asks for one first.</summary>
        public virtual void SaveFile(bool takeScreenshot, bool DoDump = false)
        {
            if (string.IsNullOrEmpty(FileName))
            {
                AskFileName(() => SaveFile(takeScreenshot, DoDump));
                return;
            }
            IsDumping = DoDump;
            if (takeScreenshot)
                ThumbnailImage = vxScreen.TakeScreenshot().Resize(Engine, 853, 480);
            string temp = vxIO.PathToTempFolder;
            foreach (var file in Directory.GetFiles(temp))
                File.Delete(file);
            SaveSupportFiles();
            vxSceneManager.AddScene(GetAsyncSaveScreen());
        }

        /// <summary>Asks for a file name, then saves the scene under it.</summary>
        public virtual void Event_SaveAsFileToolbarItem_Clicked(object sender, vxGuiItemClickEventArgs e) => AskFileName(() => SaveFile(true));

        /// <summary>A plain text box dialog for the file name: OK names the scene and saves it; Cancel (or no name) leaves it unsaved.</summary>
        void AskFileName(Action save)
        {
            var dialog = new UI.Dialogs.vxDialogBase("Save As");
            vxSceneManager.AddScene(dialog);
            var bounds = dialog.ArtProvider.GUIBounds;
            var name = new UI.Controls.vxTextbox(Engine, FileName, bounds.Location.ToVector2(), "File Name") { Width = bounds.Width };
            dialog.InternalGUIManager.Add(name);
            dialog.Accepted += (s, e) =>
            {
                string fileName = string.Concat(name.Text.Trim().Split(Path.GetInvalidFileNameChars()));
                if (fileName == "")
                    return;
                FileName = fileName;
                save();
            };
        }

        public virtual vxGameplaySceneBase OnNewSandbox() => null;
        public virtual vxGameplaySceneBase OnOpenSandboxFile(string filePath) => null;

        /// <summary>Opens the list of saved sandbox files; choosing one loads it.</summary>
        public virtual void Event_OpenFileToolbarItem_Clicked(object sender, vxGuiItemClickEventArgs e)
        {
            OpenFileDialog = new vxSandboxFileDialog(vxIO.PathToSandbox, SandboxFileExtension);
            OpenFileDialog.FileSelected += path =>
            {
                var scene = OnOpenSandboxFile(path);
                if (scene != null)
                    vxSceneManager.LoadScene(scene);
            };
            vxSceneManager.AddScene(OpenFileDialog);
        }

        /// <summary>Asks, then starts a new sandbox.</summary>
        public virtual void Event_NewFileToolbarItem_Clicked(object sender, vxGuiItemClickEventArgs e)
        {
            var box = new vxMessageBox("Start a new sandbox?\nUnsaved changes are lost.", "New");
            box.Accepted += (s, a) =>
            {
                var scene = OnNewSandbox();
                if (scene != null)
                    vxSceneManager.LoadScene(scene);
            };
            vxSceneManager.AddScene(box);
        }

        public virtual void LoadNextLevel() { }
        public virtual void ReloadCurrentLevel() { }

        /// <summary>The camera input of a sandbox: the wheel zooms, the right or middle button drags.</summary>
        public virtual void HandleInputBase()
        {
            if (!AllowCameraInput || Cameras.Count == 0 || !(Cameras[0] is vxCamera2D camera))
                return;
            int wheel = vxInput.MouseState.ScrollWheelValue - vxInput.PreviousMouseState.ScrollWheelValue;
            if (wheel != 0 && !UIManager.HasFocus)
                camera.Zoom *= wheel > 0 ? 1.1f : 1 / 1.1f;
            if (vxInput.MouseState.RightButton == ButtonState.Pressed || vxInput.MouseState.MiddleButton == ButtonState.Pressed)
                camera.Position -= (vxInput.Cursor - vxInput.PreviousCursor) / camera.Zoom;
        }

        /// <summary>Draws before the render passes (in the scene's target).</summary>
        public virtual void PreDraw() { }

        /// <summary>Draws the scene's GUI extras in screen space, inside a sprite batch.</summary>
        public virtual void DrawGUIItems() { }
    }
}
