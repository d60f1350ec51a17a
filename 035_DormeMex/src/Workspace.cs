/*
 * Holds the open workspace, meaning its portfolio manager and file path, and saves and loads it as
 * a binary-serialized snapshot built by the main form. Saving verifies the form, flushes the data
 * range and settings windows, writes the file, and only then records the path. Loading first tries
 * the structured format and, if that fails, hands the raw file bytes to the portfolio manager
 * factory. Each successful save or load updates the recent list and raises the workspace-changed
 * event, as does creating a new workspace.
 */
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Reflection;
using BugSlayerClientNET;
using DormeMex.Common;
using PMAdapterInterface.portfolio;
using PortfolioCommon;
using DormeMex.Persist;
using System;
using PortfolioCommon.dialogs;
using DormeMex.Strings;
using eltavio;
using ProductPathInfo;
using PMAdapterInterface.environment;

namespace DormeMex
{
    class Workspace : IWorkspace, IDisposable
    {
        /// <summary>
        /// Null until a save or load succeeds; Save and Name both branch on whether it is empty.
        /// </summary>
        string currentPath;
        private readonly MainForm mainForm;
        private IPortfolioManager portfolioManager;
        private readonly RecentPortfolioList m_recent_list = new RecentPortfolioList();
        public RecentPortfolioList RecentList { get { return m_recent_list; } }
        /// <summary>
        /// Set only by the structured load path; stays null for new workspaces and for files read
        /// as raw bytes.
        /// </summary>
        private byte[] treeNodesStates;

        public Workspace(PortfolioCommon.Environment _environment, MainForm _mainForm)
        {
            mainForm = _mainForm;
            portfolioManager = mainForm.PortfolioManagerSite.Create(_environment);
            // Raised after the manager exists, so listeners reading PortfolioManager see the new
            // one.
            mainForm.Environment.EventsGenerators.GetGenerator(EventsID.WORKSPACE_CHANGED_EVENT).Generate(null);
        }

        public Workspace(int cmdID, PortfolioCommon.Environment _environment, MainForm _mainForm, string path)
        {
            mainForm = _mainForm;
            // The event is raised inside LoadImpl once the path is recorded.
            LoadImpl(cmdID, _environment, path);
        }

        public IPortfolioManager PortfolioManager { get { return portfolioManager; } }

        /// <summary>
        /// A workspace that was never saved or loaded has no path, so it goes through the Save As
        /// dialog instead.
        /// </summary>
        public bool Save(int cmdID)
        {
            if (string.IsNullOrEmpty(currentPath))
                return SaveAs(cmdID);
            else
                return SaveImpl(cmdID, currentPath);
        }

        bool SaveImpl(int cmdID, string path)
        {
            try
            {
                // Verification failure aborts before anything is logged or written, and the
                // message is shown to the user.
                mainForm.Verify();
            }
            catch (VerifyingException ex)
            {
                ProductPathInfo.ProductPathInfo.MessageBox(ex.Message);
                return false;
            }
            BSClientNET.WriteTALog("P9", new SavePortfolioPWS(cmdID, path));
            // Pending window edits are flushed into the model before MakeWSPData takes the
            // snapshot, otherwise they would be missing from the file.
            mainForm.DataRangeWindow.SaveData();
            mainForm.PortfolioSettingsWindow.SaveData();
            var data = mainForm.MakeWSPData();
            try
            {
                using (var file = File.Create(path))
                {
                    var serializer = new BinaryFormatter();
                    serializer.Serialize(file, data);
                }
                // The path, the event and the recent list change only after the file is fully
                // written; any failure keeps the previous path and returns false.
                currentPath = path;
                mainForm.Environment.EventsGenerators.GetGenerator(EventsID.WORKSPACE_CHANGED_EVENT).Generate(null);
                m_recent_list.OnWspOpertion(currentPath);
                return true;
            }
            catch (Exception ex)
            {
                string message = ResourceStr.ErrorWriteWorkspaceFile + ex.Message;
                ProductPathInfo.ProductPathInfo.MessageBox(message);
                return false;
            }
        }

        public bool SaveAs(int cmdID)
        {
            try
            {
                mainForm.Verify();
            }
            catch (VerifyingException ex)
            {
                ProductPathInfo.ProductPathInfo.MessageBox(ex.Message);
                return false;
            }
            var dialog = new SaveAsEx(".pws");
            dialog.Filter = ResourceStr.SaveWSPDialogFilter;
            // With no path, Name yields the untitled resource string, so the dialog starts with
            // that name.
            dialog.FileName = Name;
            if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                var path = dialog.FileName;
                return SaveImpl(cmdID, path);
            }
            return false;
        }

        void LoadImpl(int cmdID, IEnvironment _environment, string path)
        {
            BSClientNET.WriteTALog("P5", new OpenPortfolioPWS(cmdID, path));
            IFormatter deserializer = new BinaryFormatter();
            // The binder limits deserialized types to those in the assembly that defines
            // WorkspaceData; any other type throws and lands in the catch below.
            deserializer.Binder = new WorkspaceDataBinder();
            bool isWorkspaveFormat = false;
            WorkspaceData data = null;
            try
            {
                using (var fs = File.OpenRead(path))
                {
                    data = (WorkspaceData)deserializer.Deserialize(fs);
                }
            }
            catch (Exception)
            {
                // Any failure, whether an I/O error, a rejected type or a failed cast, is treated
                // as the older format, and data stays null.
                LoadImpl_V1(_environment, path);
                isWorkspaveFormat = true;
            }
            if (!isWorkspaveFormat)
                LoadImpl_V2(_environment, path, data);
            
            // Only the structured format carries these two states; after the raw-bytes path they
            // stay null.
            if (data != null)
            {
                ATOPTState = data.ATOPT;
                StrategyDetailsState = data.StrategyDetailsState;
            }
            
            currentPath = path;
            m_recent_list.OnWspOpertion(currentPath);
            mainForm.Environment.EventsGenerators.GetGenerator(EventsID.WORKSPACE_CHANGED_EVENT).Generate(null);
        }

        void LoadImpl_V2(IEnvironment _environment, string path, WorkspaceData _data)
        {
            // Builds the manager from the manager part of the snapshot, and keeps the GUI bytes
            // for TreeNodesStates.
            portfolioManager = mainForm.PortfolioManagerSite.Create(_environment, _data.PortfolioManager);
            treeNodesStates = _data.Gui;
        }

        void LoadImpl_V1(IEnvironment _environment, string path)
        {
            var bytes = File.ReadAllBytes(path);
            // The whole file content is passed to the factory unchanged.
            portfolioManager = mainForm.PortfolioManagerSite.Create(_environment, bytes);
        }

        public void Load(int cmdID, string path)
        {
            throw new NotSupportedException("The method or operation is not supported.");
        }

        public void Dispose()
        {
            portfolioManager.Dispose();

        }

        public string Name
        {
            get
            {
                // For example, a path ending in Book.pws gives Book.
                if (string.IsNullOrEmpty(currentPath))
                    return ResourceStr.Untitled;
                else 
                    return Path.GetFileNameWithoutExtension(currentPath);
            }
        }
        public byte[] TreeNodesStates { get { return treeNodesStates; } }
        public string ATOPTState { get; private set; }
        public string StrategyDetailsState { get; private set; }

        private sealed class WorkspaceDataBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                var assembly = typeof(WorkspaceData).Assembly;
                // Only simple names are compared, so a file written by another version of the same
                // assembly still binds.
                if (new AssemblyName(assemblyName).Name == assembly.GetName().Name)
                {
                    var type = assembly.GetType(typeName, false);
                    if (type != null)
                        return type;
                }
                throw new SerializationException("Unexpected type in workspace file: " + typeName);
            }
        }
    }
}
