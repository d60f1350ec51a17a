using System.Collections.Generic;
using PowerLanguage.Common;

namespace PowerLanguage.ServerCore
{
    // The halves of ServerCoreImpl and StudyChangeAnswer that their other halves call.
    internal sealed partial class ServerCoreImpl
    {
        /// <summary>A study file appeared in the sources folder: add the study, or update it if known.</summary>
        private void AddStudies(StudyID _id, StudyLanguage _language, string _path)
        {
            AssemblyChanged(_id, _language, _path);
        }

        /// <summary>A study file changed in the sources folder: take its text into the known study.</summary>
        private void _flush_files(StudyID _id, StudyLanguage _language, string _path)
        {
            if (m_storage.IsExist(_id))
                UpdateStorageW(_id, _language, _path);
        }

        private sealed partial class StudyChangeAnswer
        {
            /// <summary>The change may go ahead unless some client declined it.</summary>
            public bool IsApproved()
            {
                return m_declined.Count == 0;
            }

            /// <summary>The studies whose change was declined.</summary>
            public List<StudyID> GetDecisions()
            {
                return new List<StudyID>(m_declined);
            }
        }
    }
}
