/*
 * Bundles a study exporter and a study importer that both work against the same ServerProxy.
 * Export writes the proxy's current studies, or a given array, to a stream or file through
 * Exchange.SerializeToStream. Import reads a PersistentContent back into ImportedStudies and runs
 * a flag-dependent check on each study. Dispose releases both parts once. After that neither part
 * holds the proxy, so members that need it, such as ExportAllToFile, must be called before
 * Dispose.
 */
namespace PowerLanguage.Server
{
    using PowerLanguage.Common;

    using System;
    using System.IO;

    internal sealed partial class TechniquesExchanger: ITechniquesExchanger, IDisposable
    {
        #region Fields (4)

        private bool _disposed;
        private readonly ServerProxy _server;
        private readonly StudyExporter _exporter;
        private readonly StudyImporter _importer;

        #endregion Fields

        #region Constructors (1)

        public TechniquesExchanger(ServerProxy srv)
        {
            _server = srv;
            _exporter = new StudyExporter(_server);
            _importer = new StudyImporter(_server);
        }

        #endregion Constructors

        #region Properties (2)

        public ITechniquesExporter Exporter { get { return _exporter; } }

        public ITechniquesImporter Importer { get { return _importer; } }

        #endregion Properties

        #region Methods (1)

        /// <summary>
        /// Guarded by _disposed, so repeated calls do nothing.
        /// </summary>
        public void Dispose()
        {
            if (_disposed)
                return;

            _disposed = true;

            _exporter.Dispose();
            _importer.Dispose();
        }

        #endregion Methods

        #region Nested Classes (2)

        private sealed class StudyExporter: ITechniquesExporter, IDisposable
        {
            private ServerProxy _server;

            #region Constructors (1)

            public StudyExporter(ServerProxy technique_server)
            {
                _server = technique_server;
            }

            #endregion Constructors

            #region Methods (4)

            // Public Methods (4) 

            public void Dispose()
            {
                _server = null;
            }

            public void ExportAllToFile(string file_name)
            {
                // Exports the snapshot that Studies returns at call time, so later changes are not
                // included.
                Write(_server.Studies, file_name);
            }

            public void Write(IStudy[] techs, Stream dst_stream)
            {
                Exchange.SerializeToStream(techs, dst_stream);
            }

            public void Write(IStudy[] techs, string dst_file)
            {
                // FileMode.Create overwrites an existing file. The stream is closed when Write
                // returns or throws.
                using (FileStream _writer = new FileStream(dst_file, FileMode.Create, FileAccess.Write))
                {
                    Write(techs, _writer);
                }
            }

            #endregion Methods
        }

        private sealed partial class StudyImporter: ITechniquesImporter, IDisposable
        {
            private ServerProxy _server;

            #region Constructors (1)

            public StudyImporter(ServerProxy technique_server)
            {
                _server = technique_server;
            }

            #endregion Constructors

            #region Methods (6)

            // Public Methods (6) 

            public void Dispose()
            {
                _server = null;
            }

            public void ImportAllFromFile(string file_name)
            {
                ImportAllFromFile(file_name, EImportFlags.KeepExisting);
            }

            public void ImportAllFromFile(string file_name, EImportFlags flags)
            {
                ImportAllFromFile(file_name, flags, null);
            }

            public void ImportAllFromFile(string file_name, EImportFlags flags,
                Action<IStudy> action)
            {
                // Reads the whole file before any study is processed.
                var im_studies = Read(file_name);

                // The checker is chosen once from flags. KeepExisting is the default used by the
                // shorter overloads.
                var import_checker = _create_flags_based_import_checker(flags);

                foreach (var tech in im_studies.Studies)
                {
                    // The optional action runs before the check, so it sees each study first.
                    action?.Invoke(tech);

                    import_checker(tech, im_studies);
                }
            }

            public ImportedStudies Read(Stream src_stream)
            {
                PersistentContent _content = Exchange.ReadPersistentContent(src_stream);

                // References can be null when the content was written with version 1.
                return new ImportedStudies(_content.Storage, _content.References);
            }

            public ImportedStudies Read(string src_file)
            {
                // Opens the file read-only and closes it after the content has been read.
                using (FileStream _reader = new FileInfo(src_file).OpenRead())
                {
                    return Read(_reader);
                }
            }

            #endregion Methods

            #region Delegates and Events (1)

            /// <summary>
            /// Handler shape taking one study and the ImportedStudies it was read with.
            /// </summary>
            internal delegate void ImportStudyHandler(IStudy _tech, ImportedStudies _im_studies);

            #endregion Delegates and Events
        }

        #endregion Nested Classes
    }
}
