/*
 * Exercises the mailer's form POST and the feedback collector against a local HttpListener. The
 * listener accepts one request and returns its decoded form fields, with the method and content
 * type added under keys starting with "__". Each posting test starts the listener, calls the
 * sender synchronously, then awaits the listener's task, and closes the listener in finally. The
 * feedback tests build a throwaway temp folder holding a screenshot file and sometimes a log, run
 * Collect before Send, and delete the folder afterwards.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using System.Web;
using BrineLia;
using FeedbackCollector;
using Xunit;

namespace Dialogs.Tests
{
    /// <summary>The mailer's form post, received by a listener on this machine.</summary>
    public class MailerTests
    {
        /// <summary>
        /// Port 0 asks the operating system for a free port. The listener is stopped at once, so
        /// the number can be used by the HttpListener, or left with nothing listening in the
        /// failure test.
        /// </summary>
        private static int FreePort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        /// <summary>Starts a listener that answers one POST and hands back its form fields.</summary>
        private static (string url, Task<NameValueCollection> form, HttpListener listener) Listen()
        {
            // HttpListener prefixes must end with a slash, hence the one after mail.php.
            string url = $"http://127.0.0.1:{FreePort()}/mail.php/";
            var listener = new HttpListener();
            listener.Prefixes.Add(url);
            listener.Start();
            // The task blocks in GetContext until a request arrives and serves only that one, so
            // each test posts once.
            var form = Task.Run(() =>
            {
                var ctx = listener.GetContext();
                string body;
                using (var reader = new StreamReader(ctx.Request.InputStream))
                    body = reader.ReadToEnd();
                // ParseQueryString URL-decodes the body, so the fields compare equal to the
                // original, unescaped strings.
                var fields = HttpUtility.ParseQueryString(body);
                // These keys sit alongside the posted fields and let the test assert how the
                // request was sent.
                fields.Add("__method", ctx.Request.HttpMethod);
                fields.Add("__type", ctx.Request.ContentType);
                // A short body is written back so the sender gets a normal response. Disposing the
                // writer closes the output stream.
                using (var writer = new StreamWriter(ctx.Response.OutputStream))
                    writer.Write("ok");
                return fields;
            });
            return (url, form, listener);
        }

        [Fact]
        public async Task PostPHP_sends_the_fields_escaped_as_a_form()
        {
            var (url, form, listener) = Listen();
            try
            {
                string error;
                // The values contain &, =, +, % and a newline, which all need percent-encoding in
                // a form body. The asserts below prove each one comes back unchanged.
                bool sent = Mailer.PostPHP(url, "Ann & Bob", "ann@example.org", "a=b", "line 1\nline 2 + 100%", out error);

                // The error text serves as the assertion message, so a failed send shows its
                // reason.
                Assert.True(sent, error);
                var f = await form;
                Assert.Equal("POST", f["__method"]);
                Assert.Equal("application/x-www-form-urlencoded", f["__type"]);
                Assert.Equal("Ann & Bob", f["name"]);
                Assert.Equal("ann@example.org", f["email"]);
                Assert.Equal("a=b", f["subj"]);
                Assert.Equal("line 1\nline 2 + 100%", f["mess"]);
            }
            finally
            {
                listener.Close();
            }
        }

        [Fact]
        public void PostPHP_reports_a_failure_instead_of_throwing()
        {
            string error;
            // Nothing listens on this port, so the connection fails. PostPHP returns false with
            // the exception type named in error instead of throwing.
            bool sent = Mailer.PostPHP($"http://127.0.0.1:{FreePort()}/mail.php", "a", "b", "c", "d", out error);

            Assert.False(sent);
            Assert.Contains("WebException", error);
        }

        [Fact]
        public async Task Feedback_report_is_posted_with_its_type_options_and_files()
        {
            string dir = Path.Combine(Path.GetTempPath(), "feedback-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, FeedbackCollector.FeedbackCollector.ScreenshotFileName), "png");
            // The first flag is false here, so no files are attached, and the second is true, so
            // the screenshot is kept.
            var p = new FeedbackCollectorParams(dir, ETypeFeedback.Feature, "Ann", "ann@example.org", "Please add X",
                false, true, false, false, false, false, false, false, false, false, false, false);
            var (url, form, listener) = Listen();
            try
            {
                string error;
                // Collect, given a null second argument, runs before Send, which then posts the
                // folder's result to the listener.
                Assert.True(FeedbackCollector.FeedbackCollector.Collect(p, null, out error), error);
                Assert.True(FeedbackCollector.FeedbackCollector.Send(p, url, out error), error);

                var f = await form;
                // The subject joins the feedback type's name and the user's name. The message
                // starts with the user's text, then lists the options and the screenshot file's
                // name.
                Assert.Equal("Feature: Ann", f["subj"]);
                Assert.StartsWith("Please add X", f["mess"]);
                Assert.Contains("bScreenshot=True", f["mess"]);
                Assert.Contains(FeedbackCollector.FeedbackCollector.ScreenshotFileName, f["mess"]);
                // Without the first flag, no attach field is posted at all.
                Assert.Null(f["attach"]);
            }
            finally
            {
                listener.Close();
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public async Task Feedback_with_the_upload_option_sends_the_collected_files()
        {
            string dir = Path.Combine(Path.GetTempPath(), "feedback-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(dir, "Logs"));
            File.WriteAllText(Path.Combine(dir, FeedbackCollector.FeedbackCollector.ScreenshotFileName), "png");
            File.WriteAllText(Path.Combine(dir, "Logs", "app.log"), "log line");
            var p = new FeedbackCollectorParams(dir, ETypeFeedback.Bug, "Ann", "ann@example.org", "It crashed",
                true, true, false, false, false, false, false, false, false, false, false, false);
            var (url, form, listener) = Listen();
            try
            {
                string error;
                Assert.True(FeedbackCollector.FeedbackCollector.Collect(p, null, out error), error);
                Assert.True(FeedbackCollector.FeedbackCollector.Send(p, url, out error), error);

                var f = await form;
                Assert.EndsWith(".zip", f["attachName"]);
                // The attachment arrives as base64 text of a zip. Entry names are normalised to
                // forward slashes, so the Logs subfolder matches whichever separator the archive
                // used.
                using (var zip = new ZipArchive(new MemoryStream(Convert.FromBase64String(f["attach"]))))
                {
                    var files = zip.Entries.ToDictionary(e => e.FullName.Replace('\\', '/'),
                        e => new StreamReader(e.Open()).ReadToEnd());
                    Assert.Equal("png", files[FeedbackCollector.FeedbackCollector.ScreenshotFileName]);
                    Assert.Equal("log line", files["Logs/app.log"]);
                }
            }
            finally
            {
                listener.Close();
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void An_unwanted_screenshot_is_dropped_and_an_unknown_type_has_no_name()
        {
            string dir = Path.Combine(Path.GetTempPath(), "feedback-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string shot = Path.Combine(dir, FeedbackCollector.FeedbackCollector.ScreenshotFileName);
            File.WriteAllText(shot, "png");
            // Both leading flags are false, so neither files nor the screenshot are wanted.
            var p = new FeedbackCollectorParams(dir, ETypeFeedback.Bug, "Ann", "a@b", "d",
                false, false, false, false, false, false, false, false, false, false, false, false);
            try
            {
                string error;
                Assert.True(FeedbackCollector.FeedbackCollector.Collect(p, null, out error));
                // Collect deletes a screenshot that is not wanted.
                Assert.False(File.Exists(shot));
                // An enum value with no name makes GetFeedbackTypeName throw. Assert.Throws
                // requires exactly Exception, not a subclass.
                Assert.Throws<Exception>(() => FeedbackCollectorParams.GetFeedbackTypeName((ETypeFeedback)7));
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}
