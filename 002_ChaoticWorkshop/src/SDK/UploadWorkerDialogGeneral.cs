using System;
using System.ComponentModel;
using VerticesEngine;
using VerticesEngine.UI;
using VerticesEngine.UI.MessageBoxs;
using System.Net;
using System.IO;
using VerticesEngine.UI.Events;
using VerticesEngine.Utilities;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;
using VerticesEngine.Graphics;
using System.Threading;
using VerticesEngine.Community.Events;
using VerticesEngine.Profile;
#if ANDROID
using Android.Text;
#endif

namespace ChaoticWorkshop.SDK
{
	public class UploadWorkerDialog : vxMessageBox
	{
        private BackgroundWorker uploadWorker;
        private ChaoticBaseLevelScene Level;
        private int dotcount = 0;
        private string msg = "Uploading";

        private static string userID = "000000000000000000000";

        /// <summary>The upload server: $CWS_UPLOAD_URL when set, else the game's own address.</summary>
        private static string ServerURL => Environment.GetEnvironmentVariable("CWS_UPLOAD_URL") ?? "http://localhost:5050";

        public UploadWorkerDialog(ChaoticBaseLevelScene Level) : base("Publishing File", "Publishing File", vxEnumButtonTypes.OK)
		{
            this.Level = Level;
            uploadWorker = new BackgroundWorker
            {
                WorkerReportsProgress = true,
                WorkerSupportsCancellation = true
            };
            uploadWorker.DoWork += HandleDoWorkEventHandler;
            uploadWorker.ProgressChanged += HandleProgressChangedEventHandler;
            uploadWorker.RunWorkerCompleted += UploadWorker_RunWorkerCompleted;
            msg = "Uploading '" + Level.Title + "'";
        }

        public override void LoadContent()
        {
            base.LoadContent();
            OKButton.Text = "Cancel";
        }

		protected override void OnFirstUpdate()
		{
            base.OnFirstUpdate();
            Message = msg + "\n" + new String(' ',40);
            // The share dialog's preview (the run's screenshot) and the thumbnail go beside the
            // saved files, and the level is published to the workshop as well.
            (Level.PreviewImage ?? vxScreen.TakeScreenshot()).SaveToDisk(vxIO.PathToTempFolder + "/soln.png", vxExtensions.ImageType.PNG);
            (Level.ThumbnailImage ?? vxScreen.TakeScreenshot()).SaveToDisk(vxIO.PathToTempFolder + "/tumbnail.png", vxExtensions.ImageType.PNG);
            vxPlayerProfileManager.DefaultProfile.ItemPublished += OnItemPublished;
            uploadWorker.RunWorkerAsync();
        }

        public override void OnOKButtonClicked(object sender, vxGuiItemClickEventArgs e)
		{
            if (uploadWorker.IsBusy) {
                // While the worker runs, the button only requests cancellation. It closes the
                // dialog once completion has relabelled it "OK".
                uploadWorker.CancelAsync();
            } else {
                ExitScreen();
            }
		}



        void HandleProgressChangedEventHandler(object sender, ProgressChangedEventArgs e)
        {
            // Reports and the completion reach the dialog on pool threads, in no set order; a
            // report handled once the upload has finished would hide its outcome.
            if (!uploadWorker.IsBusy)
                return;
            dotcount += 1;
            msg += ".";
            Message = msg + "\n" + new String(' ', 40);
        }

        private void UploadWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // A failure inside the work (a header the request cannot carry, say) is shown as the
            // upload's problem.
            if ((e.Error == null ? e.Result : new UploadResult(false, e.Error.Message)) is UploadResult result) {
                if (result.Sucessfull) {
                    Message = "'" + Level.Title + "' has been Published Online!\n";
                    // The version is raised only after the info and every file upload succeed.
                    Level.RevMajorVersion();
                } else {
                    Message = "There was a problem uploading '" + Level.Title + "'!\n";
                    String info = "Error Details:\n" + result.Info;
                    // Wraps the error details to the pixel width of the message built so far.
                    Message += "\n" + vxExtensions.WrapString(ArtProvider.Font, info, (int)ArtProvider.Font.MeasureString(Message).X, 1);
                }
            }
            if (Level.WorkshopID != 0)
                Message += "\nWorkshop ID: " + Level.WorkshopID;
            OKButton.Text = "OK";
        }


        /// <summary>The workshop's id is kept with the level, so its next share updates that item.</summary>
        void OnItemPublished(object sender, vxWorkshopItemPublishedEventArgs e)
        {
            vxPlayerProfileManager.DefaultProfile.ItemPublished -= OnItemPublished;
            if (e.IsUploadSuccessful)
                Level.WorkshopID = Level.SandBoxFile.WorkshopID = e.ItemID;
        }

        void HandleDoWorkEventHandler(object sender, DoWorkEventArgs e)
        {
            Console.WriteLine("Uploading files... ");

            List<string> filesToUpload = new List<string>
            {
                vxIO.PathToTempFolder + "/img.png",
                vxIO.PathToTempFolder + "/soln.png",
                vxIO.PathToTempFolder + "/tumbnail.png",
                vxIO.PathToTempFolder + "/level.xml",
                vxIO.PathToTempFolder + "/info.xml"
            };
            vxPlayerProfileManager.DefaultProfile.Publish(Level.Title, Level.Description, vxIO.PathToTempFolder + "/soln.png",
                Path.Combine(vxIO.PathToSandbox, Level.FileName + ".sbx"), new string[0], Level.WorkshopID, Level.ChangeLogText);

            // Level details go first, and files are sent only if they are accepted. The loop stops
            // at the first failed file, or before the next file once Cancel is pressed, so result
            // holds the outcome of the last request made, or the cancel.
            UploadResult result = UploadInfo();
            uploadWorker.ReportProgress(10);

            if (result.Sucessfull) {
                for (int i = 0; i < filesToUpload.Count; i++) {
                    result = uploadWorker.CancellationPending ? new UploadResult(false, "Cancelled") : UploadFile(filesToUpload[i]);
                    // With five files this reports 0, 20, 40, 60 and 80. The handler ignores the
                    // percentage and adds one dot per report, so a full run shows seven dots.
                    uploadWorker.ReportProgress((int)((float)(i * 100) / filesToUpload.Count));
                    Thread.Sleep(250);
                    if (!result.Sucessfull) {
                        break;
                    }
                }
            }
            uploadWorker.ReportProgress(100);
            e.Result = result;
            Console.WriteLine("Done!");
        }


        string extractValue(string text, string key)
        {
            if (text.Contains(key)) {
                // Skips the key plus one separator character, so "result=success" gives "success".
                // Returns an empty string when the key is absent.
                return text.Substring(text.IndexOf(key) + key.Length + 1);
            }
            return "";
        }


        private UploadResult getResult(string output)
        {
            // The reply is a list of key/value rows separated by ';'. A later matching row
            // overwrites an earlier one, and a reply with no "result" row counts as failure.
            String[] rows = output.Split(new char[] { ';' });
            bool result = false;
            String extraInfo = "";
            foreach (string r in rows) {
                if (r.Contains("result")) {
                    result = extractValue(r, "result") == "success";
                }
                if (r.Contains("info")) {
                    extraInfo = extractValue(r, "info");
                }
            }
            return new UploadResult(result, extraInfo);
        }

        public void Handshake()
        {
        }

        private UploadResult UploadInfo()
        {
            using (var webClient = new WebClient()) {
                webClient.Headers.Add("datatype", "fileinfo");
                webClient.Headers.Add("usrid", userID);
                // Both request types send the same lower-cased sandbox name, so the files share a
                // key with the info request.
                webClient.Headers.Add("sandboxname", Level.FileName.ToLower());
                webClient.Headers.Add("title", Level.Title);
                webClient.Headers.Add("desc", Level.Description);
                try {
                    string ret = webClient.UploadString(new Uri(ServerURL), "Prepare for new file!");
                    return getResult(ret);
                } catch (Exception e) {
                    Console.WriteLine("Error Uploading File");
                    Console.WriteLine(e);
                    return new UploadResult(false, e.Message);
                }
            }
        }

        private UploadResult UploadFile(string filePath)
        {
            using (var webClient = new WebClient()) {
                Console.WriteLine("     Uplading File: " + filePath);
                webClient.Headers.Add("datatype", "filedata");
                webClient.Headers.Add("usrid", userID);
                webClient.Headers.Add("filename", filePath);
                webClient.Headers.Add("sandboxname", Level.FileName.ToLower());
                try {
                    byte[] fileResponse =  webClient.UploadFile(new Uri(ServerURL), filePath);
                    return getResult(webClient.Encoding.GetString(fileResponse));
                } catch (Exception e) {
                    Console.WriteLine("Error Uploading File");
                    Console.WriteLine(e);
                    // The inner exception's message is preferred when present, and it becomes the
                    // error text shown in the dialog.
                    return new UploadResult(false, (e.InnerException ?? e).Message);
                }
            }
        }
    }
}
