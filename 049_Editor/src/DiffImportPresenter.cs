/*
 * Decides which imported studies are kept when some of their IDs already exist on the server.
 * ResolveImports groups the candidates by study ID, marks each group whose ID the server already
 * holds, and then either asks about each such group in a ConflictResolutionForm or, in compare
 * mode, hands the conflicts to a diff window. In compare mode the diff window calls back into
 * UserAction, which works on the front group of the shared groups list, records choices in
 * accepted and removes groups from the front until none remain. ResolveImports must run first,
 * because it fills the groups that the callbacks consume.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using System.Collections;
using System.Windows.Forms;
using PLImportDiffDialog;
using PowerLanguage.Common;
using PowerLanguage.Server;
using PowerLanguage;
using IStudy = PowerLanguage.Common.IStudy;

internal sealed partial class DiffImportPresenter : IDiffWindowCallback {
    /// <summary>
    /// Groups are kept in the order their ID first appears among the candidates. The compare-mode
    /// code reads and removes only the front entry, so this order is also the order of the
    /// comparisons.
    /// </summary>
    private readonly List<StudyGroup> groups = new List<StudyGroup>();
    /// <summary>
    /// Holds the choices made in compare mode, with one candidate per study ID. RunDiffWindow
    /// returns this same list object, so later UserAction calls change the list the caller
    /// received.
    /// </summary>
    private List<ImportCandidate> accepted = new List<ImportCandidate>();
    private IDiffWindow diffView;
    private bool compareMode;
    public DiffImportPresenter(bool compare) {
        this.CompareMode = compare;
    }

    /// <summary>
    /// Set only by the constructor. It decides whether MarkExisting keeps the server text and
    /// whether AskUser uses the dialog or the diff window.
    /// </summary>
    private bool CompareMode {
        get { return this.compareMode; }
        set { this.compareMode = value; }
    }

    public List<ImportCandidate> ResolveImports(ServerProxy server, ICollection<ImportCandidate> candidates, IWin32Window owner) {
        // The list is cleared first so that groups from an earlier call do not carry into this
        // one.
        this.groups.Clear();
        this.GroupCandidates(candidates);
        this.MarkExisting(server);
        return this.AskUser(owner);
    }

    private void GroupCandidates(IEnumerable<ImportCandidate> candidates) {
        foreach (var current in candidates) {
            // The lookup is a linear search by ID. Candidates with equal IDs land in one group, in
            // input order.
            var group = this.groups.Find(g => g.Id.Equals(current.Study.ID));
            if (group == null) {
                group = new StudyGroup(current.Study.ID);
                this.groups.Add(group);
            }
            group.Add(current);
        }
    }

    private void MarkExisting(ServerProxy server) {
        IStudy existing;
        foreach (var group in this.groups) {
            // Outside compare mode only the Exists flag is set, and the server text is not read.
            if (server.TryGet(group.Id, out existing)) {
                group.Exists = true;
                if (this.CompareMode) {
                    group.ExistingText = existing.Text;
                }
            }
        }
    }

    /// <summary>
    /// Returns null as soon as the user cancels any dialog, which discards every choice made so
    /// far.
    /// </summary>
    private List<ImportCandidate> AskUser(IWin32Window owner) {
        if (this.CompareMode) {
            return this.RunDiffWindow(owner);
        }
        var result = new List<ImportCandidate>();
        bool ignoreRest = false;
        bool takeRest = false;
        for (int i = 0; i < this.groups.Count; i++) {
            StudyGroup group = this.groups[i];
            if (group.Exists) {
                // After Ignore, every later conflicting group is left out. Groups without a
                // conflict are still added in the else branch.
                if (ignoreRest) {
                    continue;
                }
                // After Retry the remaining groups have already been added, so the first later
                // conflict ends the loop.
                if (takeRest) {
                    break;
                }
                var form = new ConflictResolutionForm(group);
                DialogResult answer = form.ShowDialog(owner);
                switch (answer) {
                case DialogResult.Yes:
                    result.Add(form.GetCheckedItem());
                    continue;
                case DialogResult.No:
                    continue;
                case DialogResult.Cancel:
                    return null;
                // Retry takes the preferred candidate of this group and of every later group,
                // conflicting or not. For example, with groups 0 to 4 and Retry at i = 2, groups
                // 2, 3 and 4 are added. The Exists check stops later non-conflicting groups from
                // being added a second time when the loop reaches them.
                case DialogResult.Retry:
                    takeRest = true;
                    for (int j = i; j < this.groups.Count; j++) {
                        var retryCandidate = this.groups[j].Preferred;
                        if (result.Exists(c => c == retryCandidate)) {
                            continue;
                        }
                        result.Add(retryCandidate);
                    }
                    continue;
                case DialogResult.Ignore:
                    ignoreRest = true;
                    continue;
                default:
                    continue;
                }
            } else {
                var candidate = group.Preferred;
                if (result.Exists(c => c == candidate)) {
                    continue;
                }
                result.Add(candidate);
            }
        }
        return result;
    }

    private IDiffWindow DiffView {
        get { return this.diffView; }
        set { this.diffView = value; }
    }

    private void EnsureDiffWindow(IWin32Window owner) {
        // The window is created once and kept for later calls, with this presenter as its callback
        // target.
        if (this.DiffView == null) {
            this.DiffView = new DiffWindow();
            this.DiffView.Create(this, owner.Handle);
        }
    }

    private List<ImportCandidate> RunDiffWindow(IWin32Window owner) {
        this.accepted.Clear();
        // With no conflicts no window is opened, and every group's preferred candidate is accepted
        // at once.
        if (this.groups.Exists(HasConflict)) {
            this.EnsureDiffWindow(owner);
        } else {
            this.SkipNonConflicting();
        }
        return this.accepted;
    }

    /// <summary>
    /// Shows the front group's server text against its preferred candidate, or, when there is no
    /// server text, the first two candidates against each other. Returns false when no group
    /// remains or when a group without server text has only one candidate, and UserAction then
    /// closes the window.
    /// </summary>
    private bool ShowNextComparison() {
        if (this.groups.Any()) {
            string text = this.groups.First().ExistingText;
            string text2 = this.groups.First().Preferred.Study.Text;
            if (string.IsNullOrWhiteSpace(text)) {
                if (this.groups.First().Candidates.Count > 1) {
                    text = this.groups.First().Candidates[0].Study.Text;
                    text2 = this.groups.First().Candidates[1].Study.Text;
                } else {
                    return false;
                }
            }
            this.DiffView.Compare(this.groups.First().Id.Name, text, text2);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Each action first accepts the non-conflicting groups at the front, applies the choice, then
    /// skips again so the next comparison starts on a conflict. OverwriteCompare needs at least one
    /// group left, because AdvanceCurrent reads the front group.
    /// </summary>
    public void UserAction(EAction e) {
        bool s = false;
        this.SkipNonConflicting();
        switch (e) {
        case EAction.OverwriteCompare:
            this.AcceptCurrent(true);
            this.AdvanceCurrent(true);
            break;
        case EAction.OverwriteAll:
            while (this.groups.Any()) {
                this.AcceptCurrent(true);
                this.AdvanceCurrent(true);
            }
            break;
        case EAction.ImportCompare:
            // When there is server text, import keeps the server version, so nothing is accepted.
            // Without server text, the left-hand candidate [0] is accepted.
            if (this.groups.Any() && string.IsNullOrWhiteSpace(this.groups.First().ExistingText)) {
                this.AcceptCurrent(false);
            }
            this.AdvanceCurrent(false);
            break;
        case EAction.ImportAll:
            while (this.groups.Any()) {
                if (string.IsNullOrWhiteSpace(this.groups.First().ExistingText)) {
                    this.AcceptCurrent(false);
                }
                this.groups.RemoveAt(0);
            }
            break;
        // This also clears accepted, so the non-conflicting studies accepted just above are
        // dropped too. It returns without closing the window.
        case EAction.SkipAll:
            this.groups.Clear();
            this.accepted.Clear();
            return;
        }
        this.SkipNonConflicting();
        s = this.ShowNextComparison();
        if (!s) {
            this.DiffView.Close();
        }
    }

    /// <summary>
    /// Requires a front group, since First() throws on an empty list. Example with no server text
    /// and candidates [A, B, C]: overwrite removes A and leaves [B, C] for a B-against-C
    /// comparison, while import removes B instead. With server text, import drops [0] and keeps the
    /// group, while overwrite clears the text. The group is removed when it had one candidate, or
    /// when removing one leaves a single candidate.
    /// </summary>
    private void AdvanceCurrent(bool overwrite) {
        if (this.groups.First().Candidates.Count > 1) {
            if (string.IsNullOrWhiteSpace(this.groups.First().ExistingText)) {
                if (overwrite) {
                    this.groups.First().Candidates.RemoveAt(0);
                } else {
                    this.groups.First().Candidates.RemoveAt(1);
                }
                if (this.groups.First().Candidates.Count > 1) {
                    return;
                }
            } else {
                if (!overwrite) {
                    this.groups.First().Candidates.RemoveAt(0);
                    return;
                }
                // Overwriting against the server text turns the group into a comparison of
                // candidate against candidate.
                this.groups.First().ExistingText = null;
                return;
            }
        }
        this.groups.RemoveAt(0);
    }

    private void SkipNonConflicting() {
        while (this.groups.Any() && !this.groups.First().Exists) {
            this.AcceptCurrent(default(bool?));
            this.groups.RemoveAt(0);
        }
    }

    /// <summary>
    /// A null argument picks Preferred. With a value and several candidates and no server text,
    /// true picks [1] and false picks [0]. With server text, true picks [0] and false keeps
    /// Preferred.
    /// </summary>
    private void AcceptCurrent(bool? overwrite) {
        if (this.groups.Any()) {
            ImportCandidate chosen = this.groups.First().Preferred;
            if (overwrite.HasValue && this.groups.First().Candidates.Count > 1) {
                if (string.IsNullOrWhiteSpace(this.groups.First().ExistingText)) {
                    if (overwrite.Value) {
                        chosen = this.groups.First().Candidates[1];
                    } else {
                        chosen = this.groups.First().Candidates[0];
                    }
                } else if (overwrite.Value) {
                    chosen = this.groups.First().Candidates[0];
                }
            }
            // Matching is by study ID, and a candidate of a group is added only when none of that
            // group is present. So at most one match exists and SingleOrDefault does not throw.
            var found = this.accepted.SingleOrDefault(c => c.Study.ID.Equals(chosen.Study.ID));
            // A later choice for the same ID replaces the earlier one. After A against B and then
            // B against C, accepted holds only the final winner.
            if (found == null) {
                this.accepted.Add(chosen);
            } else if (found != chosen) {
                this.accepted.Remove(found);
                this.accepted.Add(chosen);
            }
        }
    }

    /// <summary>
    /// A conflict means only that the ID exists on the server. This is the predicate used in
    /// RunDiffWindow.
    /// </summary>
    private static bool HasConflict(StudyGroup group) {
        return group.Exists;
    }

    internal sealed partial class StudyGroup {
        private readonly List<ImportCandidate> candidates = new List<ImportCandidate>();
        private readonly StudyID id;
        private bool exists;
        private string existingText;
        public StudyGroup(StudyID id) {
            this.id = id;
            // Exists stays false until MarkExisting finds the ID on the server.
            this.Exists = false;
        }
    }

    /// <summary>
    /// All three fields are readonly and are set only in the constructor.
    /// </summary>
    internal sealed class ImportCandidate {
        public readonly IStudy Study;
        public readonly string StudyKey;
        public readonly ImportedStudies ImportedStudies;
        public ImportCandidate(IStudy study, ImportedStudies importedStudies, string studyKey) {
            this.Study = study;
            this.StudyKey = studyKey;
            this.ImportedStudies = importedStudies;
        }
    }
}

/// <summary>
/// As a struct it is copied on assignment, so setting Value or Context on a copy leaves the
/// original unchanged.
/// </summary>
internal struct TechListItemTag {
    public object Value;
    public TechItem Context;
    public TechListItemTag(object value, TechItem context) {
        this.Value = value;
        this.Context = context;
    }
}
