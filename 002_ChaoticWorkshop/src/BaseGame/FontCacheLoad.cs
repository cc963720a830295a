/*
 * Copies bundled font-cache files into a folder under the user's internet cache, running on a
 * background worker while a message box shows progress. Files already at the destination are left
 * untouched. When the worker finishes, its result or error goes to the console and the box closes
 * itself. Update redraws the waiting text with animated dots, and Draw holds the box back for its
 * first 40 updates.
 */
using ChaoticWorkshop.SDK;
using VerticesEngine;
using VerticesEngine.UI;
using VerticesEngine.UI.MessageBoxs;
using VerticesEngine.Utilities;
using System;
using System.IO;
using System.ComponentModel;

namespace ChaoticWorkshop.BaseGame
{
    public class FontCacheLoad : vxMessageBox
    {
        public FontCacheLoad() : base("", "Font Cache", vxEnumButtonTypes.OK)
        {
            TransitionOnTime = TimeSpan.FromSeconds(0.2f);
            TransitionOffTime = TimeSpan.FromSeconds(0.2f);
        }

        public override void LoadContent()
        {
            base.LoadContent();
           
            // The copy runs off the calling thread, and RunWorkerCompleted closes the box when it
            // ends.
            var worker = new BackgroundWorker();
            worker.DoWork += Worker_DoWork;
            worker.RunWorkerCompleted += Worker_RunWorkerCompleted;
            worker.RunWorkerAsync();
        }

        private void Worker_DoWork(object sender, DoWorkEventArgs e)
        {
            string FontConfigPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.InternetCache), "com.xamarin.fontconfig");
            var startTime = DateTime.Now;

            vxConsole.WriteIODebug("Checkng for Font Cache: " + FontConfigPath);

            if (!Directory.Exists(FontConfigPath))
            {
                vxConsole.WriteIODebug("Font Cache Not Found. Creating Directory...");
                // The destination is created if it is missing, so the copy loop below has
                // somewhere to write.
                Directory.CreateDirectory(FontConfigPath);
            }

            vxConsole.WriteIODebug("Copying Cache Files...");

            string SourceFontConfigPath = "Content/Redist/font_cache";

            //FCONFIG FILES
            if (!Directory.Exists(SourceFontConfigPath))
            {
                vxConsole.WriteIODebug("Can't Find Content Path: " + SourceFontConfigPath);
                // The fallback is the same relative path under "../Resources/". When neither
                // exists, nothing is copied.
                SourceFontConfigPath = "../Resources/" + SourceFontConfigPath;
                vxConsole.WriteIODebug("Trying Secondary Path: " + SourceFontConfigPath);
            }

            

            if (Directory.Exists(SourceFontConfigPath))
            {
                vxConsole.WriteIODebug("Getting Files in Path: " + SourceFontConfigPath);
                foreach (string FONT in Directory.GetFiles(SourceFontConfigPath))
                {
                    var originalFile = new FileInfo(FONT);

                    vxConsole.WriteIODebug("     Checking File: " + originalFile.Name);
                    var fileName = Path.Combine(FontConfigPath, originalFile.Name);

                    // Existing files are skipped rather than overwritten, so repeat launches copy
                    // only what is new.
                    if (!File.Exists(fileName))
                    {
                        vxConsole.WriteIODebug("          Copying: " + originalFile.FullName + " to " + FontConfigPath);
                        File.Copy(FONT, fileName);
                    }
                    else
                    {
                        vxConsole.WriteIODebug("          Skipping, Already Exists.");
                    }
                }
            }

            e.Result = "Success!";

            vxConsole.WriteIODebug("Attempting test load: " + FontConfigPath);

            try
            {
                // This loads an image from the temp folder. A failure is logged and not rethrown,
                // so the worker still completes without error.
                var texture = vxIO.LoadImage($"{vxIO.PathToTempFolder}/img.png");
                vxConsole.WriteIODebug("Font Cache Generated in " + (DateTime.Now - startTime).ToString());
            }
            catch (Exception x)
            {
                vxConsole.WriteLine("Error Loading FONT CACHE GEN File");
                vxConsole.WriteException(this, x);
            }

            e.Result = "Font Cache already Present";

        }

        private void Worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // An exception that escapes Worker_DoWork, such as a failed copy, arrives here as
            // e.Error.
            if (e.Error != null)
            {
                vxConsole.WriteException(this, e.Error);
            }
            else
            {
                vxConsole.WriteLine(e.Result);
            }

            // The box closes in both cases.
            ExitScreen();
        }

        int inc = 0;
        public override void Update()
        {
            base.Update();

            var text = "Generating Font Cache for First Launch.\nThis can take a minute or two.\n\nPlease Wait.";

            inc++;

            // The dot count steps every 20 updates and cycles 0, 1, 2. At inc 45 it is (45 / 20) %
            // 3 = 2.
            text += new string('.', (inc / 20) % 3);

            Message = text;

        }

        public override void Draw()
        {
            // Nothing is drawn for the first 40 updates, so a quick copy may end before the box
            // appears.
            if (inc > 40)
            {
                base.Draw();
            }
        }
    }
}
