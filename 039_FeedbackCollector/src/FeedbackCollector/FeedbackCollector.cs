using BrineLia;
using FeedbackCollector.Interfaces;
using FeedbackCollector.Settings;
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace FeedbackCollector
{
    /// <summary>
    /// Gathers a feedback report in one folder (screenshot and the chosen product files) and sends
    /// it through the mailer's form post, with the folder's files when the upload option is set.
    /// </summary>
    public static class FeedbackCollector
    {
        public const string ScreenshotFileName = "screenshot.png";

        public static string FeedbackPath
        {
            get { return Path.Combine(ProductPathInfo.ProductPathInfo.ProductApplicationDataPath, "Feedback"); }
        }

        /// <summary>Empties the feedback folder; a file that can't be deleted is left.</summary>
        public static void ClearDirectory()
        {
            ClearDirectory(FeedbackPath);
        }

        public static void ClearDirectory(string path)
        {
            if (!Directory.Exists(path))
                return;
            foreach (var file in Directory.GetFiles(path))
            {
                try { File.Delete(file); }
                catch (Exception e) { Trace.TraceError("Feedback: can't delete " + file + ": " + e.Message); }
            }
            foreach (var dir in Directory.GetDirectories(path))
            {
                try { Directory.Delete(dir, true); }
                catch (Exception e) { Trace.TraceError("Feedback: can't delete " + dir + ": " + e.Message); }
            }
        }

        /// <summary>Saves a picture of all screens into the feedback folder, taken before the form shows.</summary>
        public static void DoScreenShot()
        {
            try
            {
                Directory.CreateDirectory(FeedbackPath);
                Rectangle bounds = SystemInformation.VirtualScreen;
                using (var bitmap = new Bitmap(bounds.Width, bounds.Height))
                {
                    using (var g = Graphics.FromImage(bitmap))
                        g.CopyFromScreen(bounds.Location, Point.Empty, bounds.Size);
                    bitmap.Save(Path.Combine(FeedbackPath, ScreenshotFileName), ImageFormat.Png);
                }
            }
            catch (Exception e)
            {
                Trace.TraceError("Feedback: screenshot failed: " + e.Message);
            }
        }

        /// <summary>
        /// Puts what the user chose into p.path: drops the screenshot unless wanted, copies the
        /// product's log files (Logs) and crash dumps (Dumps) from its log folder, and the product's
        /// settings and state files (Settings_MCFiles) for the application state or any data option.
        /// </summary>
        public static bool Collect(FeedbackCollectorParams p, IProgressProcess progress, out string error)
        {
            error = "";
            Directory.CreateDirectory(p.path);
            string screenshot = Path.Combine(p.path, ScreenshotFileName);
            if (!p.bScreenshot && File.Exists(screenshot))
                File.Delete(screenshot);
            if (p.bLogs)
                CopyFiles(ProductPathInfo.ProductPathInfo.ProductLogPath, Path.Combine(p.path, "Logs"), "*.log", "*.txt");
            if (p.bDumps)
                CopyFiles(ProductPathInfo.ProductPathInfo.ProductLogPath, Path.Combine(p.path, "Dumps"), "*.dmp");
            if (!p.bAppState && !p.NeedCollectData())
                return true;
            return new Settings_MCFiles(p.FeedbackTypeName).CollectAndSave(p.path, null, progress, out error);
        }

        private static void CopyFiles(string folder, string target, params string[] patterns)
        {
            if (!Directory.Exists(folder))
                return;
            foreach (var file in patterns.SelectMany(pattern => Directory.GetFiles(folder, pattern)))
            {
                Directory.CreateDirectory(target);
                try { File.Copy(file, Path.Combine(target, Path.GetFileName(file)), true); }
                catch (IOException e) { Trace.TraceError("Feedback: can't copy " + file + ": " + e.Message); }
            }
        }

        /// <summary>
        /// The report's text: the user's description, the chosen options and the files gathered in
        /// p.path.
        /// </summary>
        public static string ComposeMessage(FeedbackCollectorParams p)
        {
            var sb = new StringBuilder();
            sb.AppendLine(p.Description);
            sb.AppendLine();
            sb.AppendLine(p.ToString());
            if (Directory.Exists(p.path))
            {
                foreach (var file in Directory.GetFiles(p.path, "*", SearchOption.AllDirectories).OrderBy(f => f))
                    sb.AppendLine(file.Substring(p.path.Length).TrimStart('\\', '/'));
            }
            return sb.ToString();
        }

        /// <summary>
        /// Posts the report to postUrl; with the upload option the gathered files go with it, packed
        /// in one zip file. False with the error text when that fails.
        /// </summary>
        public static bool Send(FeedbackCollectorParams p, string postUrl, out string error)
        {
            string subject = string.Format("{0}: {1}", p.FeedbackTypeName, p.UserName);
            string message = ComposeMessage(p);
            if (!p.bUpload || !Directory.Exists(p.path) || !Directory.EnumerateFileSystemEntries(p.path).Any())
                return Mailer.PostPHP(postUrl, p.UserName, p.UserMail, subject, message, out error);
            string zip = Path.Combine(Path.GetTempPath(), "Feedback-" + Guid.NewGuid().ToString("N") + ".zip");
            try
            {
                ZipFile.CreateFromDirectory(p.path, zip);
                return Mailer.PostPHP(postUrl, p.UserName, p.UserMail, subject, message, zip, out error);
            }
            finally
            {
                File.Delete(zip);
            }
        }
    }
}
