using System;
using System.CodeDom.Compiler;
using System.IO;
using Microsoft.Win32;
using PowerLanguage.Common;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace StudyServerTests
{
    /// <summary>
    /// Points the studies folder (the UserDataDirectory setting) at a fresh temporary folder, and puts
    /// an empty library wherever the study compiler's standard references name a platform assembly that
    /// the tests don't have (the study API, IntelliSense, ...).
    /// </summary>
    internal static class StudyEnv
    {
        private static bool s_ready;

        public static string Dir { get; private set; }

        /// <summary>Sets the studies folder setting to Dir until disposed, then puts the user's one back.</summary>
        public static IDisposable UseStudiesFolder()
        {
            string key = @"HKEY_CURRENT_USER\" + ProductPathInfo.ProductPathInfo.RegisterPath;
            object old = Registry.GetValue(key, "UserDataDirectory", null);
            Registry.SetValue(key, "UserDataDirectory", Dir);
            return new Restore(() => Registry.SetValue(key, "UserDataDirectory", old ?? string.Empty));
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
            Dir = Path.Combine(Path.GetTempPath(), "studies-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Dir);
            using (UseStudiesFolder())
                Assert.StartsWith(Dir, Utils.CommonAppDataPath); // Utils takes the folder once
            foreach (string asm in CSCompiler.StandardAssemblies)
            {
                if (!Path.IsPathRooted(asm) || File.Exists(asm)) continue;
                Directory.CreateDirectory(Path.GetDirectoryName(asm));
                var results = new Microsoft.CSharp.CSharpCodeProvider().CompileAssemblyFromSource(
                    new CompilerParameters { OutputAssembly = asm, CompilerOptions = "/target:library" }, "class Empty {}");
                Assert.False(results.Errors.HasErrors);
            }
        }

        /// <summary>A C# indicator; with a base class of the study API's full name, as the verifier asks.</summary>
        public static string IndicatorSource(string name, string body)
        {
            return "namespace PowerLanguage.Indicator {\n" +
                   "  public abstract class IndicatorObject { }\n" +
                   "  public class " + name + " : IndicatorObject {\n" +
                   "    public int Calc() { " + body + " }\n" +
                   "  }\n" +
                   "}\n";
        }
    }
}
