/*
 * Manages a full list of resolutions (a unit kind plus a count) and a most-recently-used list
 * drawn from it, for a picker view. The constructor loads both lists from files under the local
 * application data folder, or builds a default list, and then picks an initial selection. Choosing
 * a resolution through SelectResolutionCommand moves it to the front of the recent list and trims
 * that list. Focus then goes back to a native parent window, or the hosting Window is closed.
 * Dispose writes both lists back to the files only when the file store is on, so it must run for
 * changes to persist.
 */
namespace ResourcesManaged.ViewModel
{
    using Helper;
    using Model;
    using BrineLia;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Diagnostics;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Windows;
    using System.Windows.Input;

    public class MResolutionsVM : BaseViewModel
    {
        /// <summary>
        /// Win32 SetFocus returns the handle that previously had focus, or zero on failure; here it
        /// is called only to return focus to ParentWnd.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        static extern IntPtr SetFocus(IntPtr hWnd);

        /// <summary>
        /// Built once when the type loads; TrimEnd keeps a trailing backslash in the base path from
        /// doubling when the next segment is appended.
        /// </summary>
        public static readonly string SettingsPath = $"{ProductPathInfo.ProductPathInfo.ProductLocalApplicationDataPath.TrimEnd('\\')}\\Resolutions";
        public static readonly string RecentPath = $"{SettingsPath.TrimEnd('\\')}\\Recent.json";
        public static readonly string ResolutionsPath = $"{SettingsPath.TrimEnd('\\')}\\Resolutions.json";

        /// <summary>
        /// Upper bound on RecentResolutions; the constructor replaces it.
        /// </summary>
        private int _maxCountRecent = 9;

        public ObservableCollection<Resolution> RecentResolutions { get; private set; }
        public ListResolutions Resolutions { get; set; }
        private Resolution _selectedResolution = null;
        public Resolution SelectedResolution 
        { 
            get { return _selectedResolution; } 
            // Contains and IndexOf compare with Equals. For example, with a max of 3 and recent
            // [A,B,C], selecting C gives [C,A,B]; selecting a new D gives [D,A,B,C], which is
            // trimmed to [D,A,B].
            set 
            { 
                _selectedResolution = value; 
                OnPropertyChanged(() => SelectedResolution);
                OnPropertyChanged(() => this.ShowFieldsSelected);

                if (RecentResolutions.Contains(_selectedResolution))
                {
                    RecentResolutions.Move(RecentResolutions.IndexOf(_selectedResolution), 0);
                }
                else
                {
                    RecentResolutions.Insert(0, _selectedResolution);
                    while (RecentResolutions.Count > _maxCountRecent)
                    {
                        RecentResolutions.RemoveAt(RecentResolutions.Count - 1);
                    }
                }
            } 
        }

        public string ShowFieldsSelected 
        { 
            // Returns an empty string while nothing is selected, so the bound text never shows
            // null.
            get => SelectedResolution == null ? "" : SelectedResolution.Name; 
        }

        /// <summary>
        /// ResolutionChoosed is set by SelectResolutionCommand and ResolutionsCleaned by
        /// ClearRecentCommand.
        /// </summary>
        public bool ResolutionChoosed { get; set; }
        public bool ResolutionsCleaned { get; set; }

        public MResolutionsVM(bool isDemo = false, bool isJsonStore = false, Resolution[] recent = null, int maxCountRecent = 9, Resolution selectedRes = null, bool isShowRecent = true):base()
        {
            // A zero ParentWnd makes a selection close Window instead of returning focus.
            ParentWnd = IntPtr.Zero;

            this.Init(isDemo, isJsonStore, recent, maxCountRecent, selectedRes, isShowRecent);
        }

        /// <summary>
        /// Recent entries are read before the full list, because the loop below matches each one
        /// against Resolutions.
        /// </summary>
        private void Init(bool isDemo = false, bool isJsonStore = false, Resolution[] recent = null, int maxCountRecent = 9, Resolution selectedRes = null, bool isShowRecent = true)
        {
            _isShowRecent = isShowRecent;
            ResolutionChoosed = false;
            ResolutionsCleaned = false;
            _maxCountRecent = maxCountRecent;
            RecentResolutions = new ObservableCollection<Resolution>();
            _isJsonStore = isJsonStore;

            // A failed read of the recent file is swallowed, leaving recent as it was passed in.
            try
            {
                if (_isJsonStore)
                {
                    if (recent == null || !recent.Any())
                    {
                        recent = DataContractUtils.Load<Resolution[]>(RecentPath);
                    }
                }
            }
            catch (Exception) { }

            try
            {
                if (_isJsonStore)
                {
                    Resolutions = DataContractUtils.Load<ListResolutions>(ResolutionsPath);
                }
                else
                {
                    this.InitDef();
                }
            }
            catch (Exception)
            {
                this.InitDef();
            }

            if (recent != null && recent.Any())
            {
                // Swaps each recent entry for the equal instance already in Resolutions, so both
                // lists share objects where they match. SingleOrDefault throws if Resolutions
                // holds two equal entries. Copying stops at the cap, so 12 saved entries with a
                // max of 9 keep the first 9.
                foreach (var rec in recent)
                {
                    var res = Resolutions.SingleOrDefault(r => r.Equals(rec));
                    if (res != null)
                    {
                        RecentResolutions.Add(res);
                    }
                    else
                    {
                        RecentResolutions.Add(rec);
                    }

                    if (RecentResolutions.Count >= this._maxCountRecent) break;
                }
            }
            else if (isDemo)
            {
                // Demo mode seeds the first three entries of the full list, which are Tick 100,
                // 200 and 300 with the defaults; it needs at least three entries.
                RecentResolutions.Add(Resolutions[0]);
                RecentResolutions.Add(Resolutions[1]);
                RecentResolutions.Add(Resolutions[2]);
            }

            // set selected
            if (selectedRes != null)
            {
                // The field is set directly, bypassing the setter, so the recent list is not
                // reordered and no change notification is raised during construction. A selection
                // found in neither list throws ArgumentException.
                if (RecentResolutions.Any(r => r.Equals(selectedRes)))
                {
                    this._selectedResolution = RecentResolutions.Single(r => r.Equals(selectedRes));
                }
                else if (Resolutions.Any(r => r.Equals(selectedRes)))
                {
                    this._selectedResolution = Resolutions.Single(r => r.Equals(selectedRes));
                }
                else
                {
                    throw new ArgumentException("wrong selected res");
                }
            }
            else
            {
                // First throws if both lists are empty.
                this._selectedResolution = RecentResolutions.Any() ? RecentResolutions.First() : Resolutions.First();
            }
        }

        /// <summary>
        /// The fixed block holds 45 entries. The loop below appends 24 more: 1, 2, 3, 5, 10, 15, 30
        /// and 60 for each of Second, Minute and Change, which makes 69 in all.
        /// </summary>
        private void InitDef()
        {
            Resolutions = new ListResolutions();
            Resolutions.AddRange(new[]
            {
                new Resolution(EResolution.Tick, 100),
                new Resolution(EResolution.Tick, 200),
                new Resolution(EResolution.Tick, 300),
                new Resolution(EResolution.Tick, 500),
                new Resolution(EResolution.Tick, 1000),

                new Resolution(EResolution.Volume, 1000),
                new Resolution(EResolution.Volume, 5000),
                new Resolution(EResolution.Volume, 10000),
                new Resolution(EResolution.Volume, 25000),
                new Resolution(EResolution.Volume, 50000),
                new Resolution(EResolution.Volume, 100000),

                new Resolution(EResolution.Hour, 1),
                new Resolution(EResolution.Hour, 2),
                new Resolution(EResolution.Hour, 3),
                new Resolution(EResolution.Hour, 4),
                new Resolution(EResolution.Hour, 6),
                new Resolution(EResolution.Hour, 12),
                new Resolution(EResolution.Hour, 24),

                new Resolution(EResolution.Day, 1),
                new Resolution(EResolution.Day, 2),
                new Resolution(EResolution.Day, 3),
                new Resolution(EResolution.Day, 7),
                new Resolution(EResolution.Day, 14),
                new Resolution(EResolution.Day, 28),
                new Resolution(EResolution.Day, 30),

                new Resolution(EResolution.Week, 1),
                new Resolution(EResolution.Week, 2),
                new Resolution(EResolution.Week, 3),
                new Resolution(EResolution.Week, 4),
                new Resolution(EResolution.Week, 5),
                new Resolution(EResolution.Week, 10),
                new Resolution(EResolution.Week, 12),
                new Resolution(EResolution.Week, 52),

                new Resolution(EResolution.Month, 1),
                new Resolution(EResolution.Month, 2),
                new Resolution(EResolution.Month, 3),
                new Resolution(EResolution.Month, 4),
                new Resolution(EResolution.Month, 6),
                new Resolution(EResolution.Month, 12),

                new Resolution(EResolution.Year, 1),
                new Resolution(EResolution.Year, 2),
                new Resolution(EResolution.Year, 3),
                new Resolution(EResolution.Year, 4),
                new Resolution(EResolution.Year, 5),
                new Resolution(EResolution.Year, 10)
                });
            EResolution[] reses = new[] { EResolution.Second, EResolution.Minute, EResolution.Change };
            foreach (var res in reses)
            {
                this.Resolutions.Add(new Resolution(res, 1));
                this.Resolutions.Add(new Resolution(res, 2));
                this.Resolutions.Add(new Resolution(res, 3));
                this.Resolutions.Add(new Resolution(res, 5));
                this.Resolutions.Add(new Resolution(res, 10));
                this.Resolutions.Add(new Resolution(res, 15));
                this.Resolutions.Add(new Resolution(res, 30));
                this.Resolutions.Add(new Resolution(res, 60));
            }
        }

        public ICommand ClearRecentCommand
        {
            get
            {
                // Keeps only the head of the recent list, the most recently chosen entry, and
                // drops the rest. A new command object is built on every get.
                return new BaseCommand(new Action(() =>
                {
                    var res = RecentResolutions.FirstOrDefault();
                    RecentResolutions.Clear();
                    if (res != null)
                    {
                        RecentResolutions.Add(res);
                    }
                    ResolutionsCleaned = true;
                })); ;
            }
        }

        /// <summary>
        /// Governs both the load in Init and the save in Dispose.
        /// </summary>
        private bool _isJsonStore;

        public bool IsShowRecent 
        { 
            get => this._isShowRecent; 
            set 
            { 
                this._isShowRecent= value; 
                this.OnPropertyChanged(()=>this.IsShowRecent); 
            } 
        }

        private bool _isShowRecent = true;


        /// <summary>
        /// Native handle of the window that hosts the picker; when non-zero, a selection hands
        /// focus back to it instead of closing Window.
        /// </summary>
        public IntPtr ParentWnd { get; set; }
        /// <summary>The window that shows the picker; closed once a resolution is chosen.</summary>
        public Window Window { get; set; }
        #region commands

        public ICommand SelectResolutionCommand
        {
            get
            {
                return new BaseCommand(new Action<object>((x) =>
                {
                    // The setter runs first and reorders the recent list. A parameter that is not
                    // a Resolution becomes a null selection.
                    this.SelectedResolution = x as Resolution;
                    ResolutionChoosed = true;

                    if (ParentWnd != IntPtr.Zero)
                    {
                        // The handles are logged in hexadecimal.
                        Trace.TraceInformation("MResolutionsVM. Set focus back to {0} return {1}", ParentWnd.ToString("X"), SetFocus(ParentWnd).ToString("X"));
                    }
                    else
                    {
                        Window?.Close();
                    }
                }));
            }
        }

        public override void Dispose()
        {
            // Without the file store, changes to either list last only for the life of this
            // instance.
            if (_isJsonStore)
            {
                DataContractUtils.Save(RecentResolutions.ToArray(), RecentPath);
                DataContractUtils.Save(Resolutions, ResolutionsPath);
            }
        }
        #endregion
    }
}
