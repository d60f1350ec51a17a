// The other half of DiffImportPresenter.StudyGroup: the import candidates of one study ID, whether
// the study is already on the server and its text there.
using System.Collections.Generic;
using System.Linq;
using PowerLanguage.Common;

internal sealed partial class DiffImportPresenter
{
    internal sealed partial class StudyGroup
    {
        public StudyID Id => id;
        public bool Exists { get { return exists; } set { exists = value; } }
        public string ExistingText { get { return existingText; } set { existingText = value; } }
        public List<ImportCandidate> Candidates => candidates;

        /// <summary>The most recently changed candidate.</summary>
        public ImportCandidate Preferred => candidates.OrderByDescending(c => c.Study.LastModify).FirstOrDefault();

        public void Add(ImportCandidate candidate) { candidates.Add(candidate); }

        public IEnumerable<ImportCandidate> GetItems() { return candidates; }
        public StudyID GetStudyID() { return id; }
        public bool IsExistingStudy() { return exists; }
    }
}
