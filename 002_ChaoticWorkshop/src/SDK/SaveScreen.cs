/*
 * Writes the current sandbox scene as a level file. Items and stats go into the scene's
 * SandBoxFile, which is serialized to level.xml in a staging folder along with the scene's file
 * info. That folder is then compressed into a .sbx archive. A dump request instead leaves the
 * uncompressed files in a dump folder and skips the archive. SaveScreen calls SaveFile from its
 * asynchronous write handler.
 */
using ChaoticWorkshop.SDK.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using SysIO = System.IO;
using VerticesEngine;
using VerticesEngine.Utilities;
using VerticesEngine.UI.Controls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.IO.Compression;
using System.Xml.Serialization;
using VerticesEngine.Serilization;
using ChaoticWorkshop.SDK.Entities;
using VerticesEngine.Plugins;

namespace ChaoticWorkshop.SDK
{


    public class SaveScreen : vxSaveBusyScreen2D
    {

        public SaveScreen(ChaoticBaseLevelScene Level) : base(Level)
        {

        }


        /// <summary>
        /// Saves the scene's sandbox items to a level file and returns the file's path.
        /// </summary>
        public static string SaveFile(vxEngine Engine, ChaoticBaseLevelScene CurrentScene, bool IsWorkshop = false)
        {
            string levelDirectory = vxIO.PathToSandbox;

            // Workshop saves get a fresh random subfolder of the temp folder, seeded from the
            // clock, which keeps the archive apart from the sandbox folder.
            if (IsWorkshop)
            {
                levelDirectory = System.IO.Path.Combine(vxIO.PathToTempFolder, new Random((int)DateTime.Now.Ticks).Next().ToString());
            }
            var tmpDirectory = vxIO.PathToTempFolder;

            // A dump stages files in a dump folder under the level folder instead of the temp
            // folder.
            if (CurrentScene.IsDumping) tmpDirectory = levelDirectory + "/dump";


            if (!SysIO.Directory.Exists(levelDirectory))
                SysIO.Directory.CreateDirectory(levelDirectory);
            if (!SysIO.Directory.Exists(tmpDirectory))
                SysIO.Directory.CreateDirectory(tmpDirectory);


            var requiredPlugins = new Dictionary<string, vxPluginMetaInfo>();

            LevelFileStructRev2 CrtnLevelFile = CurrentScene.SandBoxFile;

            foreach (ChaoticBaseSandboxEntity item in CurrentScene.SandboxItems)
            {
                // PreSave runs on every item, whether it is saveable or not.
                item.PreSave();

                if (vxEntityRegister.EntityDefinitions.ContainsKey(item.ItemType))
                {
                    var contentPack = vxEntityRegister.EntityDefinitions[item.ItemType].ContentPack;

                    // Each content pack other than BaseGame is listed once, keyed by its id, so
                    // the level records which plugins it needs.
                    if (contentPack.id != "BaseGame" && !requiredPlugins.ContainsKey(contentPack.id))
                        requiredPlugins.Add(contentPack.id, contentPack);
                }


                if (item.IsSaveable)
                {
                    CrtnLevelFile.Items.Add(new ItemStructRev2(item.Name, item.ItemType, item.Position, item.Rotation, item.ItemDirection, item.IsSolutionItem, item.UserDefinedData01, item.UserDefinedData02, item.UserDefinedData03, item.UserDefinedData04, item.UserDefinedData05));
                }
            }

            // The plugin list is rebuilt from scratch on each save.
            CrtnLevelFile.requiredPlugins.Clear();
            foreach (var item in requiredPlugins)
            {
                CrtnLevelFile.requiredPlugins.Add(item.Value);
            }

            foreach (var item in CurrentScene.ItemRegister)
            {
                CrtnLevelFile.ItemStats.Add(item.Value);
            }

            if (CurrentScene.IsDumping)
            {
                tmpDirectory = levelDirectory + "/dump";
                vxConsole.WriteLine($"Dumping Current File to {tmpDirectory}");
            }




            XmlSerializer serializer = new XmlSerializer(CrtnLevelFile.GetType());
            using (TextWriter writer = new StreamWriter(tmpDirectory + "/level.xml"))
            {
                serializer.Serialize(writer, CrtnLevelFile);
            }
            // Items and ItemStats were appended to the scene's own SandBoxFile, so Clear is called
            // right after writing and before a later save appends again.
            CrtnLevelFile.Clear();

            CurrentScene.GetFileInfo().Save(tmpDirectory);




            string filePath = levelDirectory + "/" + CurrentScene.FileName + ".sbx";

            if (!CurrentScene.IsDumping)
            {
                // The old archive is deleted first so compression creates a new file.
                if (System.IO.File.Exists(filePath)) System.IO.File.Delete(filePath);



                vxIO.CompressDirectory(tmpDirectory, filePath);
            }

            // Dumping is a one-shot request that is reset after each save. When dumping, the
            // returned path names an archive that was never written.
            CurrentScene.IsDumping = false;

            return filePath;
        }


        public override void OnAsyncWriteSaveFile(object sender, DoWorkEventArgs e)
        {

            // The worker's argument carries the scene to save.
            SaveScreen.SaveFile(Engine, (ChaoticBaseLevelScene)e.Argument);

        }
    }
}
