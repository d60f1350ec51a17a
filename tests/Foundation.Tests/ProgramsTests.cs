/*
 * Tests three small programs against real files and registry values made in temporary places.
 * ExtendedLoggingTests builds a working folder with bin_pure and bin_logs trees and drives the
 * ExtendedLogging form through its private click handlers over three runs. NGenLauncherTests
 * points the framework InstallRoot value at a temporary folder holding a copy of ngen.exe, runs
 * the launcher's entry point in this process and reads the ngen.log that copy leaves.
 * ProductPathInfoTests writes values under the current user's key and reads them back as
 * directories.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace Foundation.Tests
{
    public class ExtendedLoggingTests : IDisposable
    {
        /// <summary>
        /// Saved so that Dispose can put the process's working folder back after the test.
        /// </summary>
        private readonly string m_oldDir = Environment.CurrentDirectory;
        /// <summary>
        /// A new GUID per run gives every test instance its own folder under the temp path.
        /// </summary>
        private readonly string m_dir = Path.Combine(Path.GetTempPath(), "extlog-" + Guid.NewGuid().ToString("N"));

        public ExtendedLoggingTests()
        {
            // Both trees hold a.dll and sub\b.dll with different text, so a copied file shows
            // which tree it came from; only_pure.dll sits in one tree only.
            Directory.CreateDirectory(Path.Combine(m_dir, "bin_pure", "sub"));
            Directory.CreateDirectory(Path.Combine(m_dir, "bin_logs", "sub"));
            File.WriteAllText(Path.Combine(m_dir, "bin_pure", "a.dll"), "pure a");
            File.WriteAllText(Path.Combine(m_dir, "bin_logs", "a.dll"), "logs a");
            File.WriteAllText(Path.Combine(m_dir, "bin_pure", "sub", "b.dll"), "pure b");
            File.WriteAllText(Path.Combine(m_dir, "bin_logs", "sub", "b.dll"), "logs b");
            File.WriteAllText(Path.Combine(m_dir, "bin_pure", "only_pure.dll"), "x");
            // The working folder's own sub directory is made up front, so sub\b.dll has a place to
            // go.
            Directory.CreateDirectory(Path.Combine(m_dir, "sub"));
            // The form and the file checks below use relative paths, which resolve inside the test
            // folder from here on.
            Environment.CurrentDirectory = m_dir;
        }

        public void Dispose()
        {
            Environment.CurrentDirectory = m_oldDir;
            // The recursive delete also removes the copied modules and the trees.
            Directory.Delete(m_dir, true);
        }

        private static void Click(Form form, string handler)
        {
            // The handler is called with a null sender and empty arguments, as a click without its
            // event source.
            form.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { null, EventArgs.Empty });
        }

        private static ListView Modules(Form form)
        {
            return (ListView)form.GetType().GetField("listViewModules", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
        }

        [Fact]
        public void ApplyCopiesTheCheckedModulesOfTheChosenVariantAndTheNextStartReadsTheChoiceBack()
        {
            using (var form = new ExtendedLogging.ExtendedLogging())
            {
                // Only modules present under both roots are listed, sub-folders included.
                Assert.Equal(new[] { "a.dll", "sub" + Path.DirectorySeparatorChar + "b.dll" }, Modules(form).Items.Cast<ListViewItem>().Select(i => i.Text).OrderBy(t => t));
                // The first run starts on the plain variant; Switch turns to the logging one and
                // OK copies, so both files take the bin_logs text.
                Click(form, "buttonSwitch_Click");
                Click(form, "buttonOK_Click");
            }
            Assert.Equal("logs a", File.ReadAllText("a.dll"));
            Assert.Equal("logs b", File.ReadAllText(Path.Combine("sub", "b.dll")));

            using (var form = new ExtendedLogging.ExtendedLogging())
            {
                // On the second run a.dll is unchecked and Switch goes back to plain, so only
                // sub\b.dll is copied again.
                Modules(form).Items.Cast<ListViewItem>().First(i => i.Text == "a.dll").Checked = false;
                Click(form, "buttonSwitch_Click");
                Click(form, "buttonOK_Click");
            }
            // The plain variant comes from bin_pure, and only the module still checked is copied.
            Assert.Equal("logs a", File.ReadAllText("a.dll"));
            Assert.Equal("pure b", File.ReadAllText(Path.Combine("sub", "b.dll")));

            using (var form = new ExtendedLogging.ExtendedLogging())
            {
                // The third run reads back the checks left by the second one, keyed by module
                // name.
                var items = Modules(form).Items.Cast<ListViewItem>().ToDictionary(i => i.Text, i => i.Checked);
                Assert.False(items["a.dll"]);
                Assert.True(items["sub" + Path.DirectorySeparatorChar + "b.dll"]);
            }
        }
    }

    public class NGenLauncherTests
    {
        [Fact]
        public void EachArgumentBecomesOneInstallCallOfTheNgenThatTheRegistryNames()
        {
            // root ends with a separator as the InstallRoot value holds it; the expected AppBase
            // below trims it off.
            string root = Path.Combine(Path.GetTempPath(), "ngenroot-" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            string ngenDir = Path.Combine(root, "v2.0.50727");
            Directory.CreateDirectory(ngenDir);
            string here = AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar);
            // ngen.exe and NGenLauncher.exe are taken from the folder the test runs from.
            File.Copy(Path.Combine(here, "ngen.exe"), Path.Combine(ngenDir, "ngen.exe"));
            string app = Path.Combine(root, "app.exe");
            // app.exe exists, so its full path is passed as given; missing.dll does not, which
            // sends the launcher to its own folder.
            File.WriteAllText(app, "");

            object oldRoot;
            using (var key = Registry.LocalMachine.CreateSubKey(@"Software\Microsoft\.NETFramework"))
            {
                // The old value is kept, or null when there was none, so finally can restore or
                // remove it.
                oldRoot = key.GetValue("InstallRoot");
                key.SetValue("InstallRoot", root);
            }
            Assembly launcher;
            var output = new StringWriter();
            var oldOut = Console.Out;
            Console.SetOut(output);
            try
            {
                launcher = Assembly.LoadFrom(Path.Combine(here, "NGenLauncher.exe"));
                // The loaded assembly's Main runs in this process with the two arguments, writing
                // to the captured console.
                launcher.EntryPoint.Invoke(null, new object[] { new[] { app, "missing.dll" } });
            }
            finally
            {
                Console.SetOut(oldOut);
                using (var key = Registry.LocalMachine.CreateSubKey(@"Software\Microsoft\.NETFramework"))
                {
                    if (oldRoot == null)
                        key.DeleteValue("InstallRoot", false);
                    else
                        key.SetValue("InstallRoot", oldRoot);
                }
            }

            string[] calls = File.ReadAllLines(Path.Combine(ngenDir, "ngen.log"));
            // Two arguments give two lines, one install call each.
            Assert.Equal(2, calls.Length);
            Assert.Equal(string.Format("install {0} /AppBase:{1}", app, root.TrimEnd(Path.DirectorySeparatorChar)), calls[0]);
            // A name not found in the working folder is taken from the launcher's own folder.
            Assert.StartsWith("install " + Path.GetDirectoryName(launcher.Location) + "\\missing.dll /AppBase:", calls[1]);
            Assert.Contains("Command args:", output.ToString());
            Directory.Delete(root, true);
        }
    }

    public class ProductPathInfoTests
    {
        [Fact]
        public void ARegistryDirectoryEndsWithASeparatorAndFallsBackToItsDefault()
        {
            // Registry.SetValue takes the full key name with its root and creates the key if
            // needed.
            string key = @"HKEY_CURRENT_USER\Software\ProductPathInfoTests";
            Registry.SetValue(key, "DataPath", "/data/studies");
            Registry.SetValue(key, "Empty", "");
            string sep = Path.DirectorySeparatorChar.ToString();
            // A stored path gets the directory separator added at its end.
            Assert.Equal("/data/studies" + sep, ProductPathInfo.ProductPathInfo.get_registry_directory(key, "DataPath", "/default"));
            // An empty value, a missing value and a missing key each fall back to the default,
            // which also gets the separator.
            Assert.Equal("/default" + sep, ProductPathInfo.ProductPathInfo.get_registry_directory(key, "Empty", "/default"));
            Assert.Equal("/default" + sep, ProductPathInfo.ProductPathInfo.get_registry_directory(key, "Missing", "/default"));
            Assert.Equal("/default" + sep, ProductPathInfo.ProductPathInfo.get_registry_directory(key + @"\NoSuchKey", "DataPath", "/default"));
            // The test key is removed with all its values.
            Registry.CurrentUser.DeleteSubKeyTree(@"Software\ProductPathInfoTests");
        }
    }
}
