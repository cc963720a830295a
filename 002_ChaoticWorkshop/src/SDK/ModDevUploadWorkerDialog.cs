/*
 * Shows a progress message box while a mod is published to the Steam Workshop. For its first 25
 * updates it only animates text. It then starts a BackgroundWorker that calls the player profile's
 * Publish with the mod's name, description, preview.png, folder, tags, ID and change log. The
 * worker's result only says whether the call was accepted. The final outcome arrives through the
 * profile's ItemPublished event, which records the new item ID in the config and saves it.
 * IsFinished freezes the animated text once either path has written a final message.
 */
using System;
using System.ComponentModel;
using System.IO;
using Microsoft.Xna.Framework.Graphics;
using VerticesEngine;
using VerticesEngine.Community.Events;
using VerticesEngine.Profile;
using VerticesEngine.UI;
using VerticesEngine.UI.Controls;
using VerticesEngine.UI.Events;
using VerticesEngine.UI.MessageBoxs;
using VerticesEngine.UI.Themes;
using VerticesEngine.Utilities;

namespace ChaoticWorkshop.SDK
{
    class ModDevUploadWorkerDialog : vxMessageBox
    {
        /// <summary>
        /// Runs the Publish call off the update thread; completion is handled in
        /// FileSaveWorker_RunWorkerCompleted.
        /// </summary>
        BackgroundWorker filesaveWorker;
        public enum WorkshopItemType
        {
            SandboxFile,
            Mod
        }
        VerticesEngine.Plugins.vxModConfig config;

        bool IsFinished;

        string changeLog;

        public ModDevUploadWorkerDialog(string path, string changeLog)
            : base("Publishing", "Publishing", vxEnumButtonTypes.None)
        {
            // The config is reloaded from disk, so the ID saved after a successful publish goes
            // into that folder's config file.
            config = VerticesEngine.Plugins.vxModConfig.Load(path);
            this.changeLog = changeLog;

            filesaveWorker = new BackgroundWorker();
            filesaveWorker.WorkerReportsProgress = true;
            filesaveWorker.WorkerSupportsCancellation = true;

            filesaveWorker.DoWork += new DoWorkEventHandler(FileSaveWorker_DoWorkEventHandler);
            filesaveWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(FileSaveWorker_RunWorkerCompleted);

            msg = "Preparing '" + config.Name + "'";
        }

        public override void LoadContent()
        {
            base.LoadContent();

            OKButton.Text = "Cancel";

            // This handler removes itself once the first publish result arrives, or when the publish call fails.
            vxPlayerProfileManager.DefaultProfile.ItemPublished += PlayerProfile_ItemPublished;
        }

        /// <summary>
        /// Base text for the animation; Update appends the dots, and the worker completion swaps it
        /// for a publishing or updating text.
        /// </summary>
        string msg = "Uploading";
        /// <summary>
        /// Counts updates while unfinished and paces both the stage changes and the dot animation.
        /// </summary>
        int Inc = 0;

        public override void Update()
        {
            if (Inc == 20)
                msg = "Saving File...";
            if (Inc == 25)
            {
                vxConsole.WriteIODebug("============================================");
                vxConsole.WriteIODebug("UploadingFile(" + config.Name + ")");
                // Starts the upload once the counter reaches 25. Once finished, the counter stops,
                // so the check is not hit again.
                filesaveWorker.RunWorkerAsync(config);
            }

            if (!IsFinished)
            {
                Inc++;

                // Dot count cycles 0, 1, 2 every 30 updates, e.g. Inc 65 → (65/30)%3 = 2 dots. The
                // padded second line keeps the box from resizing as the text changes.
                Message = msg + new string('.', (Inc / 30) % 3) + "\n" + new string(' ', 40);
            }

            base.Update();
        }

        public override void OnOKButtonClicked(object sender, vxGuiItemClickEventArgs e)
        {
            // While the worker runs, the button requests cancellation; afterwards, including once
            // it reads "OK", it closes the box.
            if (filesaveWorker.IsBusy)
                filesaveWorker.CancelAsync();
            else
                ExitScreen();
        }


        //background worker update
        private void FileSaveWorker_DoWorkEventHandler(object sender, DoWorkEventArgs e)
        {
            try
            {
                Console.WriteLine("Saving Workshop file... ");
                var cfg = ((VerticesEngine.Plugins.vxModConfig)e.Argument);

                Console.WriteLine("Uploading files... ");
                vxPlayerProfileManager.DefaultProfile.Publish(
                    cfg.Name,
                    cfg.Description,
                    Path.Combine(cfg.Path, "preview.png"),
                    cfg.Path,
                    new string[] { "mod", "mods" },
                    (ulong)cfg.ID,
                    changeLog
                    );


                // Success here only means Publish returned without throwing; the upload outcome
                // comes later through ItemPublished.
                e.Result = new UploadResult(true, "Publishing Started!");
            }
            catch (Exception ex)
            {
                vxConsole.WriteException(this, ex);
                e.Result = new UploadResult(false, ex.Message);
            }
        }
        private void FileSaveWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Result is UploadResult)
            {
                var uploadResult = (UploadResult)e.Result;

                // The ID still reflects the config before publishing, so 0 selects the
                // first-publish wording.
                if (uploadResult.Sucessfull)
                {
                    if (config.ID == 0)
                        msg =
                            "Publishing '" + config.Name + "'...";
                    else
                    {
                        msg =
                            "Updating '" + config.Name + "'...";
                    }

                }
                else
                {
                    Message = "There was a problem uploading '" + config.Name + "'!\n";
                    var info = "Error Details:\n" + uploadResult.Info;
                    // Error details are wrapped to the measured width of the first message line,
                    // so the box stays about that wide.
                    Message += "\n" + ArtProvider.Font.WrapString(info, (int)ArtProvider.Font.MeasureString(Message).X, 1f);
                    IsFinished = true;
                    vxPlayerProfileManager.DefaultProfile.ItemPublished -= PlayerProfile_ItemPublished;
                }
            }
        }

        private void PlayerProfile_ItemPublished(object sender, vxWorkshopItemPublishedEventArgs e)
        {
            if (e.IsUploadSuccessful)
            {
                // Saving the returned item ID makes later uploads of this mod update the same
                // Workshop item instead of creating a new one.
                config.ID = (long)e.ItemID;
                config.Save();

                OKButton.Text = "OK";
                IsFinished = true;
                Message =
                    "'" + config.Name + "' has been Published\n" +
                    "to Steam Workshops!\n\n" +
                    "It may take a few minutes for it to show on\n" +
                    "the Steam Workshop Servers";

                vxPlayerProfileManager.DefaultProfile.OpenURL("https://steamcommunity.com/workshop/filedetails/?id=" + e.ItemID.ToString());
            }
            else
            {
                IsFinished = true;

                Message = "There was a problem uploading '" + config.Name + "'!\n";
                var info = "Error Details:\n" + e.Info;
                Message += "\n" + ArtProvider.Font.WrapString(info, (int)ArtProvider.Font.MeasureString(Message).X, 1f);
            }

            vxPlayerProfileManager.DefaultProfile.ItemPublished -= PlayerProfile_ItemPublished;
        }
    }
}
