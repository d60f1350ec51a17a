/*
 * Declares the public export and import surface reached through ServerProxy.Exchanger. One
 * interface exposes an exporter and an importer. The others write studies to a stream or file and
 * read them back as ImportedStudies, with import-all overloads that take EImportFlags and an
 * optional per-study action.
 */
namespace PowerLanguage.Server
{
    using PowerLanguage.Common;

    using System;
    using System.IO;

    #region Nested Classes (2)

    public interface ITechniquesExchanger
    {
        #region Properties (2)
        ITechniquesExporter Exporter { get; }
        ITechniquesImporter Importer { get; }
        #endregion Properties
    }

    public interface ITechniquesExporter
    {
        #region Methods (3)

        void ExportAllToFile(string _file_name);

        void Write(IStudy[] _techs, Stream _dst_stream);

        void Write(IStudy[] _techs, string _dst_file);

        #endregion Methods
    }

    public interface ITechniquesImporter
    {
        #region Methods (5)

        void ImportAllFromFile(string _file_name);

        void ImportAllFromFile(string _file_name, EImportFlags _flags);

        void ImportAllFromFile(string _file_name, EImportFlags _flags, 
            Action<PowerLanguage.Common.IStudy> _action);

        ImportedStudies Read(Stream _dst_stream);

        ImportedStudies Read(string _src_file);

        #endregion Methods
    }
    #endregion Delegates and Events
}
