using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Input;
using BrineLia;
using HistoryBrowserProxy.Interface;

namespace HistoryBrowserProxy.Model.Logs
{
    /// <summary>
    /// One search of the text-log view: its text and options, and the lines it found in the
    /// modules shown. A child search looks only inside the lines that its parent found. Options
    /// edited after a search are pending until ApplySearchCommand runs the search again with them.
    /// </summary>
    public class SearchInfo : TreeBase
    {
        private readonly IBaseLogs _owner;

        private string _applyedSearchText = string.Empty;
        private bool _applyedIsRegister;
        private bool _applyedIsMatchWhole;
        private bool _applyedIsRegex;

        private string _searchText = string.Empty;
        private bool _isRegister;
        private bool _isMatchWhole;
        private bool _isRegex;
        private bool _isSearched;

        public SearchInfo(IBaseLogs owner)
        {
            _owner = owner;
        }

        public string SearchText
        {
            get { return _searchText; }
            set { _searchText = value ?? string.Empty; OnPropertyChanged(() => SearchText); OnPropertyChanged(() => HasChangesList); }
        }

        public bool IsRegister
        {
            get { return _isRegister; }
            set { _isRegister = value; OnPropertyChanged(() => IsRegister); OnPropertyChanged(() => HasChangesList); }
        }

        public bool IsMatchWhole
        {
            get { return _isMatchWhole; }
            set { _isMatchWhole = value; OnPropertyChanged(() => IsMatchWhole); OnPropertyChanged(() => HasChangesList); }
        }

        public bool IsRegex
        {
            get { return _isRegex; }
            set { _isRegex = value; OnPropertyChanged(() => IsRegex); OnPropertyChanged(() => HasChangesList); }
        }

        /// <summary>The text of the last search that ran.</summary>
        public string ApplyedSearchText
        {
            get { return _applyedSearchText; }
        }

        /// <summary>True when the text or an option differs from the last search that ran.</summary>
        public bool HasChangesList
        {
            get
            {
                return _searchText != _applyedSearchText || _isRegister != _applyedIsRegister ||
                       _isMatchWhole != _applyedIsMatchWhole || _isRegex != _applyedIsRegex;
            }
        }

        public bool IsSearched
        {
            get { return _isSearched; }
            set { _isSearched = value; OnPropertyChanged(() => IsSearched); }
        }

        /// <summary>The lines found, per module; null before the search ran.</summary>
        public LinesSearchInfo[] MapSearch { get; private set; }

        public bool HasParent
        {
            get { return Parent != null; }
        }

        public string ViewNameSearchText
        {
            get { return _applyedSearchText; }
        }

        /// <summary>The chain of searches, outermost first, with the options of this one.</summary>
        public string ViewSearchInfo
        {
            get
            {
                var chain = string.Join(" > ", Hierarchy.Reverse().Select(s => "\"" + s.ViewNameSearchText + "\""));
                var options = new List<string>();
                if (_applyedIsRegister) options.Add("Aa");
                if (_applyedIsMatchWhole) options.Add("Word");
                if (_applyedIsRegex) options.Add("Regex");
                return options.Any() ? string.Format("{0} ({1})", chain, string.Join(", ", options)) : chain;
            }
        }

        private IEnumerable<SearchInfo> Hierarchy
        {
            get
            {
                for (ITreeBase node = this; node is SearchInfo; node = node.Parent)
                    yield return (SearchInfo)node;
            }
        }

        /// <summary>The patterns of this search and of its parents, this one first.</summary>
        public IEnumerable<Regex> SearchTextHierarchy
        {
            get { return Hierarchy.Select(s => s.GetRegex()); }
        }

        /// <summary>The pattern of the last search that ran, built from its options.</summary>
        public Regex GetRegex()
        {
            var pattern = _applyedIsRegex ? _applyedSearchText : Regex.Escape(_applyedSearchText);
            if (_applyedIsMatchWhole)
                pattern = string.Format(@"\b{0}\b", pattern);
            return new Regex(pattern, _applyedIsRegister ? RegexOptions.None : RegexOptions.IgnoreCase);
        }

        /// <summary>Takes the pending text and options and shows this search again from the start.</summary>
        public ICommand ApplySearchCommand
        {
            get
            {
                return new BaseCommand(() =>
                {
                    _applyedSearchText = _searchText;
                    _applyedIsRegister = _isRegister;
                    _applyedIsMatchWhole = _isMatchWhole;
                    _applyedIsRegex = _isRegex;
                    foreach (var s in GetFlatList(new ITreeBase[] { this }).OfType<SearchInfo>())
                        s.IsSearched = false;
                    OnPropertyChanged(() => HasChangesList);
                    OnPropertyChanged(() => ViewSearchInfo);
                    _owner.SelectedSearchInfo = this;
                    _owner.ApplyChangesSearch(true);
                });
            }
        }

        /// <summary>Drops the pending text and options; with isSearch the search also runs again.</summary>
        public void CancelChanges(bool isSearch)
        {
            _searchText = _applyedSearchText;
            _isRegister = _applyedIsRegister;
            _isMatchWhole = _applyedIsMatchWhole;
            _isRegex = _applyedIsRegex;
            OnPropertyChanged(() => SearchText);
            OnPropertyChanged(() => HasChangesList);
            if (isSearch)
            {
                IsSearched = false;
                _owner.ApplyChangesSearch(true);
            }
        }

        /// <summary>
        /// Looks for the pattern in the modules shown, on a worker thread; a child looks only in
        /// its parent's lines. A newer search (another CallIdSearch) stops this one. When it is
        /// done the view is rebuilt with the lines found.
        /// </summary>
        public void Search()
        {
            var callId = _owner.CallIdSearch;
            Func<bool> isBreak = () => _owner.CallIdSearch != callId;
            var parent = Parent as SearchInfo;
            var modules = (_owner.ViewModules ?? new HistoryBrowserProxy.ViewModel.LogsTreeViewHelper[0])
                .SelectMany(v => v.Module.AllModules).Distinct().ToArray();
            _owner.IsWaitSearchOperation = true;

            ThreadPool.QueueUserWorkItem(_ =>
            {
                try
                {
                    if (parent != null && !parent.IsSearched)
                        parent.SearchSync(modules, isBreak);
                    SearchSync(modules, isBreak);
                }
                finally
                {
                    if (!isBreak())
                    {
                        _owner.IsWaitSearchOperation = false;
                        if (IsSearched) _owner.ApplyChangesSearch(true);
                    }
                }
            });
        }

        private void SearchSync(ILogsModuleExt[] modules, Func<bool> isBreak)
        {
            var parent = Parent as SearchInfo;
            var regex = GetRegex();
            var found = new List<LinesSearchInfo>();
            foreach (var module in modules)
            {
                if (isBreak()) return;
                IEnumerable<long> filter = null;
                if (parent != null)
                {
                    var parentLines = parent.MapSearch == null ? null : parent.MapSearch.FirstOrDefault(m => m.Module == module);
                    if (parentLines == null) continue;
                    filter = parentLines.IdxLines;
                }
                var lines = module.GetLinesSearchRegex(regex, isBreak, filter);
                if (lines != null && lines.Length > 0)
                    found.Add(new LinesSearchInfo(module, lines));
            }
            if (isBreak()) return;
            MapSearch = found.ToArray();
            IsSearched = true;
        }
    }
}
