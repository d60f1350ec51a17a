using System;
using System.IO;
using Microsoft.Win32;
using PowerLanguage.Common;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace StudyServerTests
{
    /// <summary>
    /// Points the studies folder (the UserDataDirectory setting) at a fresh temporary folder, and
    /// finds the product's bin/ folder, where the study server program runs from as built.
    /// </summary>
    internal static class StudyEnv
    {
        private static bool s_ready;

        public static string Dir { get; private set; }

        /// <summary>The bin/ folder at the repository's root (the tests build into their own).</summary>
        public static readonly string BinDir = Path.GetFullPath(Path.Combine(
            Path.GetDirectoryName(typeof(StudyEnv).Assembly.Location), "..", "..", "..", "bin"));

        /// <summary>Sets the studies folder setting to _dir until disposed, then puts the user's one back.</summary>
        public static IDisposable UseStudiesFolder(string _dir = null)
        {
            object old = Registry.GetValue(@"HKEY_CURRENT_USER\" + ProductPathInfo.ProductPathInfo.RegisterPath, "UserDataDirectory", null);
            SetStudiesFolder(_dir ?? Dir);
            return new Restore(() => SetStudiesFolder(old ?? string.Empty));
        }

        /// <summary>
        /// Set as Utils reads it, and written through to the file at once (Mono keeps the key under
        /// the other spelling apart and saves it later), so a server program started next reads it too.
        /// </summary>
        private static void SetStudiesFolder(object _value)
        {
            Registry.SetValue(@"HKEY_CURRENT_USER\" + ProductPathInfo.ProductPathInfo.RegisterPath, "UserDataDirectory", _value);
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(ProductPathInfo.ProductPathInfo.RegisterPath))
            {
                key.SetValue("UserDataDirectory", _value);
                key.Flush();
            }
        }

        private sealed class Restore : IDisposable
        {
            private readonly Action m_undo;
            public Restore(Action undo) { m_undo = undo; }
            public void Dispose() { m_undo(); }
        }

        public static void Init()
        {
            if (s_ready) return;
            s_ready = true;
            Dir = NewFolder();
            using (UseStudiesFolder())
                Assert.StartsWith(Dir, Utils.CommonAppDataPath); // Utils takes the folder once
        }

        public static string NewFolder()
        {
            string dir = Path.Combine(Path.GetTempPath(), "studies-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>A C# indicator of the study API, with a method that holds the body.</summary>
        public static string IndicatorSource(string name, string body)
        {
            return "namespace PowerLanguage.Indicator {\n" +
                   "  public class " + name + " : IndicatorObject {\n" +
                   "    public int Calc() { " + body + " }\n" +
                   "  }\n" +
                   "}\n";
        }
    }
}
