namespace PowerLanguage.Server
{
    partial class TechniquesExchanger
    {
        private sealed partial class StudyImporter
        {
            /// <summary>
            /// An imported study that the server doesn't have is added; one of the same name and type
            /// replaces the server's study only with OverrideExisting, else it is skipped. The
            /// references it carries are written out before it goes to the server.
            /// </summary>
            private ImportStudyHandler _create_flags_based_import_checker(EImportFlags _flags)
            {
                bool override_existing = (_flags & EImportFlags.OverrideExisting) != 0;
                return (_tech, _im_studies) =>
                {
                    bool exists = _server.Exist(_tech.ID);
                    if (exists && !override_existing)
                        return;
                    _im_studies.OnStudyImported(_tech);
                    if (exists)
                        _server.Change(_tech);
                    else
                        _server.Add(_tech);
                };
            }
        }
    }
}
