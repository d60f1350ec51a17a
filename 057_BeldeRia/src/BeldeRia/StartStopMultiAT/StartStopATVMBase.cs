/*
 * Lets the user switch AT on or off for checked charts across every running instance of this
 * product at once, with subclasses choosing the direction only through ForStart. Construction
 * scans the processes, attaches to each instance's automation server and builds an instance,
 * middle-level and chart tree in Items. ActionIsEnabled is re-evaluated from that tree whenever a
 * check box changes. The StartAT command collects the checked charts and, when starting, asks one
 * warning per profile. It then logs a parent command plus one child command per chart, switches
 * each chart and reports progress.
 */
extern alias bsclient;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using BugSlayerClientNET;
using ComAutomationWrappers;
using ComAutomationWrappers.Helpers;
using BeldeRia.Properties;
using BraraVex;
using ProductPathInfo;
using BrineLia;
using eltavio;
using System.Windows;
using System.Windows.Input;

namespace BeldeRia.StartStopMultiAT
{
    public abstract class StartStopATVMBase : BaseViewModel, ITreeViewWithComAutoObjects
    {

        #region ViewModel overridden members

        public override void Dispose()
        {
        }
        public abstract bool ForStart { get; }
        #endregion

        public string sInst = string.Empty;

        /// <summary>
        /// The tree is filled synchronously during construction, and ProgressMax stays at 10 until
        /// an action sets it from the chart count.
        /// </summary>
        public StartStopATVMBase()
            : base((Window)null)
        {
            Items = new ObservableCollection<TreeViewItemContainer>();
            InProgress = false;
            ProgressValue = 0;
            ProgressMax = 10;
            CanClose = true;
            ForceReloadData();
        }

        #region Bindings

        public string WindowTitle
        {
            get
            {
                if (ForStart)
                    return GeneralResource.StartATWindowTitle;

                return GeneralResource.StopATWindowTitle;

            }
        }
        public string ActionButtonText
        {
            get
            {
                if (ForStart)
                    return GeneralResource.StartATActionName;

                return GeneralResource.StopATActionName;

            }
        }
        /// <summary>
        /// Inverse of ForStart, for bindings that need the opposite flag.
        /// </summary>
        public bool ForStop
            {
                get
                {
                    return !ForStart;
                }
            }

        public ObservableCollection<TreeViewItemContainer> Items { get; set; }
        /// <summary>
        /// False while an action runs, because CanClose is cleared then. Otherwise it is true as
        /// soon as any checked chart with a visible check box is found, stopping at the first
        /// match.
        /// </summary>
        public bool ActionIsEnabled
        {
            get
            {
                if(!CanClose)
                    return false;

                foreach (TreeViewItemContainer container in Items)
                {
                    foreach (TreeViewItemBase timeZone in container.Items)
                    {
                        foreach (TreeViewItemChartWindow chart in timeZone.Items)
                        {
                            if (chart.ShowCheckBox)
                            {
                                if (chart.IsChecked.GetValueOrDefault())
                                    return true;
                            }
                        }
                    }


                }
                return false;
            }
        }

        
        public bool InProgress { get; private set; }
        public int ProgressValue { get; set; }
        public int ProgressMax { get; private set; }
        public bool CanClose { get; private set; }

        #endregion

        #region Filling items

        /// <summary>
        /// ActionIsEnabled is re-raised after the rebuild because it is computed from the new
        /// Items.
        /// </summary>
        private void ForceReloadData()
        {
            FillItemsColletion();
            OnPropertyChanged(() => ActionIsEnabled);
        }


        /// <summary>
        /// Fills a fresh collection and swaps it into Items only at the end, so bindings never see
        /// a half-built tree.
        /// </summary>
        public void FillItemsColletion()
        {
            ObservableCollection<TreeViewItemContainer> list = new ObservableCollection<TreeViewItemContainer>();
            try
            {
                string productName = ProductPathInfo.ProductPathInfo.ProductName;
                string AppName = Process.GetCurrentProcess().ProcessName;
                string InitialFolder = ProductPathInfo.ProductPathInfo.ProductPath;

                int CurrentProcessID = Process.GetCurrentProcess().Id;
                var processes = Process.GetProcesses();

                // Keeps processes with the current process name whose executable lies under the
                // product folder; a process whose MainModule cannot be read throws inside the
                // filter and is dropped. Sort key 1 versus 2 puts the current process first.
                var query = processes.Select(_1 => _1).Where(_2 =>
                                                                {
                                                                    try
                                                                    {
                                                                        return _2.ProcessName.Equals(AppName) &&
                                                                               _2.MainModule.FileName.StartsWith(
                                                                                   InitialFolder);
                                                                    }
                                                                    catch (Exception)
                                                                    {
                                                                        return false;
                                                                    }
                                                                }
                                        ).OrderBy(_4 => _4.Id != CurrentProcessID
                                                            ? 2
                                                            : 1
                                              );

                Int32 count = query.Count();
                foreach (var process in query)
                {
                    int id = process.Id;
                    // The moniker is the product name, a colon and the process id; a null server
                    // means that instance is skipped.
                    IBraraVexServer server = ComAutomationServerHelpers.Attach(String.Format("{0}:{1}", productName, id));
                
                    if (server != null)
                    {
                        var TreeViewItem_serv = new TreeViewItemContainer(server);
                        TreeViewItem_serv.SetVM(this);
                        TreeViewItem_serv.Fill();
                        // Instances that yield no child items are left out of the tree.
                        if (TreeViewItem_serv.Items.Count() > 0)
                            list.Add(TreeViewItem_serv);
                    }

                }
            }
            catch (Exception ex)
            {
                // A failure ends the scan, but instances gathered so far are kept because list is
                // still assigned below.
                Debug.WriteLine(ex.ToString());
                Trace.TraceError(ex.Message);
            }
            
            Items = list;
            OnPropertyChanged(() => Items);
        }

        #endregion

        #region GUI Event handlers

        /// <summary>
        /// Lets the action button re-evaluate after a check box changes.
        /// </summary>
        public void ItemCheckStatusChanged()
        {
            OnPropertyChanged(() => ActionIsEnabled);
        }

        /// <summary>
        /// Each read returns a new command; both directions run through StartATMethod with the
        /// bound parameter as x.
        /// </summary>
        public ICommand StartAT
        {
            get { return new BaseCommand(StartATMethod, null); }
        }

        /// <summary>
        /// Shows one warning, owned by StartATVM.Handle, per distinct profile and returns the
        /// profiles to skip. Only a true result lets a profile proceed, while false or null puts it
        /// on the list.
        /// </summary>
        List<string> GetProfileNamesToSkip(List<ChartWindowWrapper> checkedCharts)
        {
            var profileNames = new List<string>();

            List<ChartWindowWrapper> uniqueChartsWithProfiles = GetUniqueChartsWithProfiles(checkedCharts);
            foreach (var chart in uniqueChartsWithProfiles)
            {
                var hndl = (this as StartATVM).Handle;
                bool? dialogResult = chart.ShowATStartWarningDialog(hndl);
                if (dialogResult == null)
                {
                    profileNames.Add(chart.ProfileName);
                    continue;
                }
                if ((bool)dialogResult == false)
                    profileNames.Add(chart.ProfileName);
                
            }
            return profileNames;
        }

        /// <summary>
        /// Walks the same three levels as ActionIsEnabled but skips non-chart entries by as-cast,
        /// returning checked, visible charts in tree order.
        /// </summary>
        List<ChartWindowWrapper> CollectCheckedCharts()
        {
            var checkedCharts = new List<ChartWindowWrapper>();
            foreach (TreeViewItemContainer container in Items)
            {
                foreach (TreeViewItemBase timeZone in container.Items)
                {
                    foreach (TreeViewItemBase chart in timeZone.Items)
                    {
                        var childItem = (chart as TreeViewItemChartWindow);
                        if (childItem != null)
                        {
                            if (childItem.IsChecked.GetValueOrDefault() &&
                                childItem.ShowCheckBox)
                            {
                                var checkedChart =
                                                (chart as TreeViewItemChartWindow).Chart;
                                checkedCharts.Add(checkedChart);
                            }
                        }
                       
                    }
                }
            }
            return checkedCharts;
        }
        /// <summary>
        /// Keeps the first checked chart per distinct non-empty ProfileName. Example: profiles A,
        /// A, B give charts 1 and 3; seen names are removed, and the loop stops once none remain.
        /// </summary>
        List<ChartWindowWrapper> GetUniqueChartsWithProfiles(List<ChartWindowWrapper> checkedCharts)
        {
            var profileNames =
                                checkedCharts.Select(_1=>_1.ProfileName).Where(_2 => _2.Length > 0).Distinct().ToList();
            var uniqueCharts=new List<ChartWindowWrapper>();
            foreach (var chart in checkedCharts)
            {
                if (profileNames.Contains(chart.ProfileName))
                {
                    uniqueCharts.Add(chart);
                    profileNames.Remove(chart.ProfileName);
                }
                if(profileNames.Count == 0)
                    break;
            }
            return uniqueCharts;
        }

        /// <summary>
        /// CanClose is cleared first so the window cannot close and the button disables until every
        /// chart has been handled.
        /// </summary>
        private void StartATMethod(object x)
        {
            CanClose = false;
            OnPropertyChanged(() => CanClose);
            OnPropertyChanged(() => ActionIsEnabled);

            List<ChartWindowWrapper> checkedCharts = CollectCheckedCharts();
            List<string> profileNamesToSkip = ForStart ? GetProfileNamesToSkip(checkedCharts) : new List<string>();

            // Example: three checked charts give ProgressMax 2, and ProgressValue then rises once
            // per chart.
            ProgressMax = checkedCharts.Count - 1;

			InProgress = true;
			OnPropertyChanged(() => ProgressMax);
			OnPropertyChanged(() => InProgress);
		    // One parent command id covers the batch and is logged with the direction before any
		    // chart changes.
		    int start_cmd_id = IDSGeneratorNet.nextCmdID();
		    BSClientNET.WriteTALog("CD", new bsclient::eltavio.CChartStartStopATMultiWindowCmd(start_cmd_id, ForStart));
        
            foreach (var chart in checkedCharts)
            {
                if (ForStart)
                {
                    // Charts whose profile was declined are not switched but still advance
                    // progress.
                    if (profileNamesToSkip.Contains(chart.ProfileName) == false)
                    {
                        // Each switched chart gets its own id, linked to the parent id in the log
                        // before SwitchATLogged uses it.
                        int start_id = IDSGeneratorNet.nextCmdID();
                        BSClientNET.WriteTALogCommandGenerateCommand(start_cmd_id, start_id);
                        chart.SwitchATLogged(true, start_id);
                    }
                }
                else
                {
                    int stop_id = IDSGeneratorNet.nextCmdID();
                    BSClientNET.WriteTALogCommandGenerateCommand(start_cmd_id, stop_id);
                    chart.SwitchATLogged(false, stop_id);
                }
                
                ProgressValue++;
                OnPropertyChanged(() => ProgressValue);
            }
            CanClose = true;
            OnPropertyChanged(() => CanClose);
            OnPropertyChanged(() => ActionIsEnabled);
            // Only a Window parameter is closed after the action.
            if (x is Window)
                (x as Window).Close();
        }
        #endregion

    }
}
