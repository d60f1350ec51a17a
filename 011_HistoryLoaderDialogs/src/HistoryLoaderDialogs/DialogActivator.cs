/*
 * Serves as the COM entry point for the history loader dialogs and keeps the storage and listener
 * objects handed in over COM together with one HlInstantDownloader. SetStorage should come before
 * loading, because the downloader and the symbol lookup both read the stored storage object.
 * PlanToLoad opens the scheduler window as a modal dialog, while LoadNow, StopLoad and StopLoadAll
 * drive the downloader. StopLoadAll discards the downloader, and LoadNow then rebuilds it from the
 * stored storage. GetPlanSymbols reports the instruments of active, enabled scheduled tasks, and
 * FinalRelease releases the held COM references once.
 */
namespace HistoryLoaderDialogs
{
    using System;
    using System.Runtime.InteropServices;
    using System.Windows;
    using System.Windows.Forms.Integration;
    using System.Windows.Interop;

    using BrineLia;

    using HistoryLoaderDialogs.Windows;

    using HistoryLoaderLib;

    /// <summary>
    /// COM clients create this class through the fixed GUID and ProgId. Changing either one breaks
    /// existing registrations, and AutoDual exposes a dual interface generated from the public
    /// members.
    /// </summary>
    [Guid("20AE1430-4B1D-42AF-AD76-A54A41E4203C")]
    [ProgId("HistoryLoader.LoaderManager.1")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    public class DialogActivator : IHistoryLoaderDlg
    {
        #region Private Fields

        /// <summary>
        /// Raw COM storage from SetStorage. LoadSymbolList reads it, a rebuilt downloader receives
        /// it, and FinalRelease releases it.
        /// </summary>
        private object m_storage = null;
        private object m_listener = null;
        /// <summary>
        /// Created eagerly with the parameterless constructor. It becomes null after StopLoadAll,
        /// and LoadNow then creates a replacement.
        /// </summary>
        HistoryLoaderDialogs.HlInstantDownloader Loader = new HistoryLoaderDialogs.HlInstantDownloader();
        #endregion

        public DialogActivator()
        {
            // Активация BugSlayer
            BugSlayerClientNET.BSClientNET.Activate();
        }

        #region IHistoryLoaderDlg Members
        /// <summary>
        /// Установка хранилища по COM
        /// </summary>
        /// <param name="storage"></param>
        public void SetStorage(object storage)
        {
            m_storage = storage;
            // The null-conditional skips this call when StopLoadAll has cleared the downloader.
            // The storage is still kept in m_storage for the next rebuild.
            Loader?.SetStorage(ref storage, true);
        }

        public void PlanToLoad(long parent)
        {
            try
            {
                // The Lazy postpones reading the symbol list until the view model first asks for
                // it, and then it reads whatever m_storage holds at that time.
                var wnd = new MainWindow(parent)
                {
                    DataContext = new HlSchedulerModelView { SymbolList = new Lazy<CSymbolList>(LoadSymbolList) },
                };

                // Lets a WPF window opened from a Windows Forms host receive keyboard input
                // correctly.
                ElementHost.EnableModelessKeyboardInterop(wnd);
                wnd.ShowDialog();
            }
            catch (Exception e)
            {
                // Errors from building or showing the window are shown in a message box instead of
                // being thrown back across COM.
                MessageBox.Show(e.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Загрузка данных
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="symbolTable"></param>
        public void LoadNow(long parent, object symbolTable, object nativeListener)
        {
            // Активация BugSlayer
            BugSlayerClientNET.BSClientNET.Activate();
            // Kept only so FinalRelease can release this reference.
            m_listener = nativeListener;

            if (Loader == null)
            {
                // This path runs after StopLoadAll set the field to null.
                Loader = new HlInstantDownloader(ref m_storage, true);
            }

            Loader.AddTask(parent, symbolTable, ref nativeListener);
        }

        public void StopLoad(object selectedSymbols)
        {
            if (Loader == null)
                return;
            // selectedSymbols is passed through unchanged, and its interpretation is left to the
            // downloader.
            Loader.StopLoad(selectedSymbols);
        }

        public void StopLoadAll()
        {
            if (Loader == null)
                return;
            // Disposes the downloader and clears the field, so the next load builds a new
            // instance.
            Loader.Dispose();
            Loader = null;
        }

        /// <summary>
        /// Guards against a second FinalRelease call, so each COM reference is released only once.
        /// </summary>
        private bool Released;
        public void FinalRelease()
        {
            if (Released)
                return;
            Released = true;
            if (m_storage != null)
                COMUtils.ReleaseComRef(m_storage);
            m_storage = null;
            if (m_listener != null)
                COMUtils.ReleaseComRef(m_listener);
            m_listener = null;
            if (Loader != null)
                Loader.Dispose();
        }


        /// <summary>
        /// The ids of the instruments of the active scheduled tasks, each with its task's next run.
        /// </summary>
        public void GetPlanSymbols(out object ids, out object dates)
        {
            var symbols = LoadSymbolList();
            var idList = new System.Collections.Generic.List<int>();
            var dateList = new System.Collections.Generic.List<DateTime>();
            // A new task manager is created on each call, and tasks that are inactive or disabled
            // are skipped.
            foreach (var task in new HlTaskManager().CurrentTasks.Values)
            {
                if (!task.Active || !task.IsEnabled)
                    continue;
                foreach (var instrument in task.Instruments)
                {
                    SymbolInfo symbol;
                    // Instruments missing from the symbol list are dropped, but the two lists are
                    // always extended together, so index i of ids matches index i of dates.
                    // Example: a task with NextRun T, where instrument A resolves to id 5 and
                    // instrument B is missing, gives ids [5] and dates [T].
                    if (symbols.Get(instrument.Name, instrument.DataFeedName, instrument.ExchangeName, instrument.Category, out symbol))
                    {
                        idList.Add(symbol.SymbolID);
                        dateList.Add(task.NextRun);
                    }
                }
            }
            // Returned as arrays boxed in object out parameters, which matches the object-typed
            // signature of the interface.
            ids = idList.ToArray();
            dates = dateList.ToArray();
        }

        /// <summary>
        /// The instruments of the storage that SetStorage gave (empty without one).
        /// </summary>
        private CSymbolList LoadSymbolList()
        {
            var symbols = new CSymbolList();
            // Without storage, or with storage of another type, the as cast gives null and an
            // empty list is returned.
            var storage = m_storage as fbStorage.interop.IqmStorage;
            if (storage != null)
                symbols.Load(storage);
            return symbols;
        }

        public void IsInProgress(out bool inProgress)
        {
            // Reports false when no downloader exists, as after StopLoadAll.
            inProgress = Loader != null && Loader.IsInProgress();
        }
        
        public void GetDataPath(out object path)
        {
            path = HistoryLoaderLib.HLUtils.GetLogsPath();
        }

        #endregion
    }
}
