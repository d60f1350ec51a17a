/*
 * Starts the study server as its own mono process and reaches it through .NET remoting from a
 * separate AppDomain, then checks compiling, error reporting, built-in functions, protected export
 * and pickup of files written to disk. ServerProgram is the xUnit class fixture: its constructor
 * launches the process under a fresh port name, waits for the first output line, builds the client
 * domain and connects a RemoteClient there, and Dispose tears both down. The tests share this one
 * server and studies folder. Each test that adds a study deletes it again in a finally block, so
 * one test's studies do not end up in another's compile.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting;
using System.Threading;
using Bar = PowerLanguage.Bar;
using CStudyControl = PowerLanguage.CStudyControl;
using EResolution = PowerLanguage.EResolution;
using Resolution = PowerLanguage.Resolution;
using PowerLanguage.Common;
using PowerLanguage.Server;
using StudyEngine;
using Xunit;

namespace StudyServerTests
{
    /// <summary>
    /// The study server program, started from bin/ as built with a studies folder of its own, and a
    /// client set up as ServerProxy does it, in a domain of its own (remoting is configured once per domain).
    /// </summary>
    public sealed class ServerProgram : IDisposable
    {
        /// <summary>
        /// A fresh folder per fixture. Tests write study files into its data/code subfolder and put
        /// the export file here.
        /// </summary>
        public readonly string StudiesDir = StudyEnv.NewFolder();
        private readonly Process m_process;
        private readonly AppDomain m_domain;
        public readonly RemoteClient Client;

        public ServerProgram()
        {
            StudyEnv.Init();
            // The GUID gives each fixture its own port name, so two server instances never share
            // one.
            string port = "study-server-test-" + Guid.NewGuid().ToString("N");
            using (StudyEnv.UseStudiesFolder(StudiesDir))
            {
                // The port name is the only argument. UseShellExecute must be false for standard
                // output to be redirected, and the redirect lets the next line read the server's
                // first output.
                m_process = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(StudyEnv.BinDir, "PowerLanguage.Studies.Server.exe") + "\" " + port)
                    { UseShellExecute = false, RedirectStandardOutput = true });
                // ReadLine blocks until the server prints its first line, so the client does not
                // connect before the server has answered. If the process ends silently, ReadLine
                // returns null and this assertion fails.
                Assert.Contains(port, m_process.StandardOutput.ReadLine());
                // Setting ApplicationBase to Utils.RootPath makes the client domain resolve
                // assemblies from the same folder Connect loads the server executable from.
                m_domain = AppDomain.CreateDomain("study-client", null, new AppDomainSetup { ApplicationBase = Utils.RootPath });
                // RemoteClient derives from MarshalByRefObject, so Client is a proxy and every
                // call on it runs inside the client domain with that domain's remoting
                // configuration.
                Client = (RemoteClient)m_domain.CreateInstanceAndUnwrap(typeof(RemoteClient).Assembly.FullName, typeof(RemoteClient).FullName);
                Client.Connect(port);
            }
        }

        public void Dispose()
        {
            // Unloading the domain also drops its remoting configuration, so the next fixture can
            // configure a new domain from scratch.
            AppDomain.Unload(m_domain);
            m_process.Kill();
        }
    }

    public sealed class RemoteClient : MarshalByRefObject
    {
        /// <summary>
        /// Set only by Connect. Every other member dereferences it, so Connect must run first.
        /// </summary>
        private IStudyServer m_server;

        /// <summary>What ServerProxy's _initialize_remoting and _create_server_object do, with the given port.</summary>
        public void Connect(string port)
        {
            // The template is filled with two new GUIDs and the port. Configure reads only from a
            // file path, and the file is deleted right after because the configuration has already
            // been read by then.
            FileInfo cfg = Utils.CreateClientCfgFile(string.Format(StringResources.ClientConfigTemplate(), Guid.NewGuid(), Guid.NewGuid(), port));
            RemotingConfiguration.Configure(cfg.FullName, false);
            cfg.Delete();
            // Whether this activation yields a proxy to the server process or a local object
            // depends on the configuration just loaded. Ping reports which one it is.
            m_server = (IStudyServer)Activator.CreateInstanceFrom(Path.Combine(Utils.RootPath, "PowerLanguage.Studies.Server.exe"), "PowerLanguage.Server.Factory").Unwrap();
        }

        public string Ping()
        {
            // Passes this process's ID and 5000 to the ping. The test expects exactly "remote:True
            // ping:True", so both the proxy check and the ping must succeed.
            return "remote:" + RemotingServices.IsTransparentProxy(m_server) + " ping:" + ((IStudyServerControl)m_server).StudyServerPing(Process.GetCurrentProcess().Id, 5000);
        }

        public string CurrentAssemblyPath { get { return m_server.CurrentAssemblyPath; } }

        public void Delete(StudyID id) { m_server.Delete(id); }

        /// <summary>Adds the studies, compiles everything the server holds, and deletes them again.</summary>
        public AssemblyCompileResults Compile(StudiesCompileMode mode, params IStudy[] studies)
        {
            m_server.Add(studies);
            try
            {
                // Compiles everything the server currently holds, not only the studies just added.
                return m_server.Compile(new StudiesCompileParams(mode, true));
            }
            finally
            {
                // Runs even if Compile throws, so a failed compile leaves no studies behind on the
                // shared server.
                m_server.Delete(studies.Select(s => s.ID).ToArray());
            }
        }

        /// <summary>The editor's export with protection: the protected studies, written to the file and read back.</summary>
        public IStudy[] ExportProtected(string protector, string file, params IStudy[] studies)
        {
            m_server.Add(studies);
            try
            {
                // The protected copies come back as new study objects. The original studies on the
                // server keep their text.
                List<IStudy> protectedStudies = m_server.ProtectTechniques(protector, studies.ToList(), new List<string>());
                using (var stream = File.Create(file))
                    Exchange.SerializeToStream(protectedStudies.ToArray(), stream);
                // Reading the file back with a new importer makes the test see what the file holds
                // rather than the objects kept in memory.
                return new TechniquesExchanger(null).Importer.Read(file).Studies.ToArray();
            }
            finally
            {
                m_server.Delete(studies.Select(s => s.ID).ToArray());
            }
        }
    }

    /// <summary>
    /// xUnit builds one ServerProgram for all tests in this class and disposes it after the last
    /// one.
    /// </summary>
    public class StudyServerProgramTests : IClassFixture<ServerProgram>
    {
        private readonly ServerProgram m_program;

        public StudyServerProgramTests(ServerProgram program) { m_program = program; }

        [Fact]
        public void TheServerProgramHandsItsFactoryToAClientConfiguredAsTheProxyDoes()
        {
            Assert.Equal("remote:True ping:True", m_program.Client.Ping());
        }

        [Fact]
        public void CompilesTheProjectsOwnIndicatorStrategyAndFunctionTemplatesEachAlone()
        {
            var cs = StudyFactory.Get(StudyLanguage.CS);
            foreach (IStudy study in new[]
            {
                cs.Create(new StudyID("TplIndicator", StudyType.Indicator)),
                cs.Create(new StudyID("TplStrategy", StudyType.Strategy)),
                cs.CreateF(StudyLanguage.CS, "TplFunction", false, typeof(double)),
            })
            {
                // Each template is compiled alone, because Compile deletes the previous study
                // before the next one is added.
                AssemblyCompileResults res = m_program.Client.Compile(StudiesCompileMode.Release, study);
                Assert.True(res.Success, study.Name + ": " + string.Join("; ", res.Errors.Select(e => e.Error)));
                // The compiled assembly must contain a type named by the study's full ID.
                Assert.NotNull(Assembly.LoadFrom(res.AssemblyPath).GetType(study.ID.FullName));
            }
        }

        [Fact]
        public void CompilesAnIndicatorAndReportsAnErrorWithItsLine()
        {
            IStudy ind = StudyFactory.Get(StudyLanguage.CS).Create(new StudyID("CompiledInd", StudyType.Indicator));
            ind.Text = StudyEnv.IndicatorSource("CompiledInd", "return 1;");
            AssemblyCompileResults res = m_program.Client.Compile(StudiesCompileMode.Release, ind);
            Assert.True(res.Success, string.Join("; ", res.Errors.Select(e => e.Error)));
            // After a successful compile, the server's current assembly is the one just built.
            Assert.Equal(res.AssemblyPath, m_program.Client.CurrentAssemblyPath);

            ind.Text = StudyEnv.IndicatorSource("CompiledInd", "return undefinedName;");
            res = m_program.Client.Compile(StudiesCompileMode.Debug, ind);
            Assert.False(res.Success);
            // Single throws unless exactly one non-warning error carries a position, so extra
            // located errors also fail the test.
            CompileStudyError err = res.Errors.Single(e => !e.IsWarning && !e.Coordinate.IsEmpty);
            Assert.Equal(ind.ID, err.Study);
            Assert.Contains("undefinedName", err.Error);
            Assert.Equal(3, err.Coordinate.Line);
        }

        [Fact]
        public void APythonStudyWhoseScriptFailsIsReportedWithThePythonError()
        {
            IStudy ind = StudyFactory.Get(StudyLanguage.PY).Create(new StudyID("BrokenPyInd", StudyType.Indicator));
            // The class body refers to a name that is never defined, so running the script fails
            // while the class is being defined.
            ind.Text = "class BrokenPyInd(object):\n    length = undefinedLength\n";
            AssemblyCompileResults res = m_program.Client.Compile(StudiesCompileMode.Release, ind);
            Assert.False(res.Success);
            Assert.Contains(res.Errors, e => e.Study.Equals(ind.ID) && !e.IsWarning && e.Error.Contains("undefinedLength"));
        }

        [Fact]
        public void AStudyCallsABuiltInFunctionAndGetsItsValue()
        {
            IStudy ind = StudyFactory.Get(StudyLanguage.CS).Create(new StudyID("AvgOfCloses", StudyType.Indicator));
            ind.Text =
                "using PowerLanguage.Function;\n" +
                "namespace PowerLanguage.Indicator {\n" +
                "  public class AvgOfCloses : IndicatorObject {\n" +
                "    private AverageFC m_avg;\n" +
                "    [Input] public int Length { get; set; }\n" +
                "    protected override void Create() { m_avg = new AverageFC(this); }\n" +
                "    protected override void StartCalc() { m_avg.price = Bars.Close; m_avg.length = Length; }\n" +
                "    public double Average { get { return m_avg[0]; } }\n" +
                "  }\n" +
                "}\n";
            AssemblyCompileResults res = m_program.Client.Compile(StudiesCompileMode.Release, ind);
            Assert.True(res.Success, string.Join("; ", res.Errors.Select(e => e.Error)));

            Type type = Assembly.LoadFrom(res.AssemblyPath).GetType(ind.ID.FullName);
            // The study runs in the test's own domain from the loaded assembly, not inside the
            // server.
            var study = (CStudyControl)Activator.CreateInstance(type);
            type.GetProperty("Length").SetValue(study, 3);
            DateTime t = new DateTime(2024, 1, 2, 10, 0, 0);
            Bar[] bars = new double[] { 10, 12, 14, 13, 18 }.Select((c, i) => new Bar { Time = t.AddMinutes(i), Open = c, High = c, Low = c, Close = c }).ToArray();
            var values = new List<double>();
            // The callback records Average each time the runner reports a bar. The assertion
            // expects three values for five bars with Length 3, so only bars with a full window of
            // three closes are reported.
            new StudyRunner(2, new Resolution(EResolution.Minute, 1), bars).Run(study, () => values.Add((double)type.GetProperty("Average").GetValue(study)));

            // (10 + 12 + 14) / 3, (12 + 14 + 13) / 3, (14 + 13 + 18) / 3
            Assert.Equal(new[] { 12.0, 13, 15 }, values);
        }

        [Fact]
        public void AProtectedExportWritesWhatTheProtectorLeftInTheStudyFiles()
        {
            string dir = Path.Combine(StudyEnv.BinDir, "Obfuscators");
            // Records whether this test created the folder, so cleanup removes only what it made.
            bool made = !Directory.Exists(dir);
            string name = "TestProtector" + Guid.NewGuid().ToString("N");
            string exe = Path.Combine(Directory.CreateDirectory(dir).FullName, name + ".exe");
            try
            {
                // Builds a protector that overwrites the file named by its first argument with "//
                // protected". The exported text must then match what the protector left in the
                // study file.
                Assert.False(new Microsoft.CSharp.CSharpCodeProvider().CompileAssemblyFromSource(
                    new CompilerParameters { OutputAssembly = exe, GenerateExecutable = true },
                    "class P { static void Main(string[] a) { System.IO.File.WriteAllText(a[0], \"// protected\"); } }").Errors.HasErrors);
                IStudy ind = StudyFactory.Get(StudyLanguage.CS).Create(new StudyID("ExportedProtected", StudyType.Indicator));
                // The template text is kept to show that the export really replaced it.
                string plain = ind.Text;

                IStudy exported = m_program.Client.ExportProtected(name, Path.Combine(m_program.StudiesDir, "protected.pln"), ind).Single();

                Assert.Equal(ind.ID, exported.ID);
                Assert.Equal("// protected", exported.Text);
                Assert.NotEqual(plain, exported.Text);
            }
            finally
            {
                // File.Delete does not throw when the file is missing, for example if the
                // protector failed to compile.
                File.Delete(exe);
                if (made) Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void AStudyFileWrittenOutsideTheServerIsTakenInAndCompiled()
        {
            var id = new StudyID("WrittenOutside", StudyType.Indicator);
            // A rebuild by the server shows up as a change of this path.
            string before = m_program.Client.CurrentAssemblyPath;
            // The file goes straight into the watched code folder, under the study's file name,
            // without any call to the server.
            File.WriteAllText(Path.Combine(m_program.StudiesDir, "data", "code", id.FileNameOnly(StudyLanguage.CS)), StudyEnv.IndicatorSource(id.Name, "return 1;"));
            try
            {
                // Polls every 100 ms for at most 600 rounds, which is 60 seconds, until the server
                // has compiled a new assembly.
                for (int i = 0; i < 600 && m_program.Client.CurrentAssemblyPath == before; i++)
                    Thread.Sleep(100);
                Assert.NotEqual(before, m_program.Client.CurrentAssemblyPath);
                Assert.NotNull(Assembly.LoadFrom(m_program.Client.CurrentAssemblyPath).GetType(id.FullName));
            }
            finally
            {
                // Removes the study so later compiles on the shared server do not include it.
                m_program.Client.Delete(id);
            }
        }
    }
}
