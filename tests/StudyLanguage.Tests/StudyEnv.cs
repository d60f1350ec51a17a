using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using ICSharpCode.SharpZipLib.GZip;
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
            object old = SetStudiesFolder(_dir ?? Dir);
            return new Restore(() => SetStudiesFolder(old ?? string.Empty));
        }

        /// <summary>
        /// Mono keeps a view of the registry per domain and writes all values of a key back from it, so
        /// the setting is written in a throwaway domain that reads the key fresh and writes it through at
        /// once: other programs' values of the key stay as they are, and a server program started next
        /// reads the setting. Returns the value it replaced.
        /// </summary>
        private static object SetStudiesFolder(object _value)
        {
            AppDomain domain = AppDomain.CreateDomain("registry", null, new AppDomainSetup { ApplicationBase = Path.GetDirectoryName(typeof(StudyEnv).Assembly.Location) });
            try
            {
                domain.SetData("value", _value);
                domain.DoCallBack(WriteStudiesFolder);
                return domain.GetData("old");
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }

        private static void WriteStudiesFolder()
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(ProductPathInfo.ProductPathInfo.RegisterPath))
            {
                AppDomain.CurrentDomain.SetData("old", key.GetValue("UserDataDirectory"));
                key.SetValue("UserDataDirectory", AppDomain.CurrentDomain.GetData("value"));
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

    /// <summary>
    /// An object that the formatter records as the named type with the given members (name, value,
    /// name, value...), as another program could write the study files.
    /// </summary>
    [Serializable]
    internal sealed class Written : ISerializable
    {
        private readonly string m_type;
        private readonly string m_assembly;
        private readonly object[] m_members;

        public Written(string type, string assembly, params object[] members)
        {
            m_type = type;
            m_assembly = assembly;
            m_members = members;
        }

        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.FullTypeName = m_type;
            info.AssemblyName = m_assembly;
            for (int i = 0; i < m_members.Length; i += 2)
                info.AddValue((string)m_members[i], m_members[i + 1]);
        }

        /// <summary>Writes it gzipped, as the exports and the server's cache are.</summary>
        public void WriteTo(string file)
        {
            using (var stream = new GZipOutputStream(File.Create(file)))
                new BinaryFormatter().Serialize(stream, this);
        }
    }
}
