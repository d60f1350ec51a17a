/*
 * Tests exporting studies to an exchange file and reading them back through TechniquesExchanger.
 * The first test compiles a tiny reference DLL and exports a study that points at it. It then
 * edits the server's copy and checks three things: the import keeps the exported text,
 * OnStudyImported copies the DLL under the common data folder, and the imported study can replace
 * the edited one through Change but not Add. The second test checks that rewriting an export with
 * fewer studies leaves a file no longer than a fresh one-study export. The third checks that a
 * file produced by the Written helper under the exporter's content type name is refused.
 */
using System;
using System.CodeDom.Compiler;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using PowerLanguage.Common;
using PowerLanguage.Server;
using Xunit;

namespace StudyServerTests
{
    public class ExchangeTests
    {
        /// <summary>
        /// StudyEnv.Init does its work only once, pointing the studies folder at a temporary one
        /// before Utils.CommonAppDataPath is first read.
        /// </summary>
        public ExchangeTests() { StudyEnv.Init(); }

        [Fact]
        public void ExportsStudiesWithTheirDllsAndImportsThemOverAStudyOfTheSameName()
        {
            string dir = Path.Combine(Path.GetTempPath(), "exchange-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string dll = Path.Combine(dir, "ExchangeRefLib.dll");
            // Compiling an empty class gives a real DLL on disk for the export to carry, and the
            // assertion stops the test if compilation failed.
            Assert.False(new Microsoft.CSharp.CSharpCodeProvider().CompileAssemblyFromSource(
                new CompilerParameters { OutputAssembly = dll }, "public class RefLib {}").Errors.HasErrors);

            using (IStudyServer server = new Factory())
            {
                IStudy ind = StudyFactory.Get(StudyLanguage.CS).Create(new StudyID("ExportedInd", StudyType.Indicator));
                ind.Text = "// exported";
                ind.References = new[] { dll };
                server.Add(ind);
                try
                {
                    string file = Path.Combine(dir, "studies.pln");
                    using (var stream = File.Create(file))
                        Exchange.SerializeToStream(server.Studies().Where(s => s.ID == ind.ID).ToArray(), stream);

                    // Changing the server's copy after the export lets the later asserts tell the
                    // file's text from the server's.
                    IStudy edited = ind.Clone(ind.ID);
                    edited.Text = "// edited after export";
                    server.Change(edited);

                    // Read only returns the studies from the file; nothing reaches the server
                    // until Change is called below.
                    ImportedStudies imported = new TechniquesExchanger(null).Importer.Read(file);
                    IStudy back = imported.Studies.Single();
                    Assert.Equal("// exported", back.Text);

                    // OnStudyImported places the carried DLL: afterwards the reference is a new
                    // path under CommonAppDataPath, with the same file name and the same bytes as
                    // the original.
                    imported.OnStudyImported(back);
                    string written = back.References.Single();
                    Assert.NotEqual(dll, written);
                    Assert.StartsWith(Utils.CommonAppDataPath, written);
                    Assert.EndsWith("ExchangeRefLib.dll", written);
                    Assert.Equal(File.ReadAllBytes(dll), File.ReadAllBytes(written));

                    // Add refuses an ID that already exists, while Change replaces the study,
                    // bringing back the exported text.
                    Assert.Throws<StudyAlreadyExistException>(() => server.Add(back));
                    server.Change(back);
                    Assert.Equal("// exported", server.Studies().Single(s => s.ID == ind.ID).Text);
                }
                finally
                {
                    // Deleting in finally stops the study from staying in the shared studies
                    // folder for later tests.
                    server.Delete(ind.ID);
                }
            }
        }

        [Fact]
        public void AnExportWrittenOverALongerFileLeavesNoOldBytes()
        {
            string dir = Path.Combine(Path.GetTempPath(), "exchange-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                // Five studies make the first export longer than a one-study export.
                IStudy[] studies = Enumerable.Range(0, 5).Select(i => StudyFactory.Get(StudyLanguage.CS).Create(new StudyID("Exported" + i, StudyType.Indicator))).ToArray();
                ITechniquesExporter exporter = new TechniquesExchanger(null).Exporter;
                string file = Path.Combine(dir, "studies.pln"), alone = Path.Combine(dir, "alone.pln");
                exporter.Write(studies, file);
                // One study is written over the five-study file and, for comparison, to a fresh
                // file. Equal lengths show that no bytes of the longer export remain, and the
                // import still reads exactly one study.
                exporter.Write(studies.Take(1).ToArray(), file);
                exporter.Write(studies.Take(1).ToArray(), alone);

                Assert.Equal(new FileInfo(alone).Length, new FileInfo(file).Length);
                Assert.Equal(studies[0].ID, new TechniquesExchanger(null).Importer.Read(file).Studies.Single().ID);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void AFileHoldingATypeThatNoExportWritesIsRefused()
        {
            string file = Path.Combine(StudyEnv.NewFolder(), "studies.pln");
            IStudy ind = StudyFactory.Get(StudyLanguage.CS).Create(new StudyID("Refused", StudyType.Indicator));
            // Written records itself under the full name of TechniquesExchanger.PersistentContent
            // with these members and gzips the result as an export is, so the file is only told
            // apart by its content.
            new Written(typeof(TechniquesExchanger.PersistentContent).FullName, "Server",
                "version", 1, "storage", new[] { ind }, "other", new Version(1, 0)).WriteTo(file);

            // Read throws SerializationException instead of returning the study.
            Assert.Throws<SerializationException>(() => new TechniquesExchanger(null).Importer.Read(file));
            Directory.Delete(Path.GetDirectoryName(file), true);
        }
    }
}
