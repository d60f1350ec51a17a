namespace HistoryBrowserProxy.Model_COM
{
    using System.Runtime.InteropServices;
    using System.ServiceModel;
    using IxteTo.GuidsDefinitions;

    /// <summary>
    /// Simplified HistoryBrowser service interface.
    /// </summary>
    [Guid(GUIDS.HistoryBrowserCallBack_UUID)]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IHBCallBack
    {

        /// <summary>
        /// One-way call to the host, so the browser never waits for the host to answer.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void Ping();

        [OperationContract(IsOneWay = true)]
        void Showed(long handle);

        [OperationContract(IsOneWay = true)]
        void Closed(long handle);

        /// <summary>
        /// Two-way, so the browser blocks on the host to learn whether it should stop its work.
        /// </summary>
        [OperationContract(IsOneWay = false)]
        bool IsBreak();
    }

    /// <summary>
    /// HistoryBrowserProxy
    /// </summary>
    [Guid(GUIDS.HistoryBrowserProxy_UUID)]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IHistoryBrowserProxy
    {
        /// <summary>
        /// The callback passed here is how the browser reports back to the host that launched it.
        /// </summary>
        void Show(ShowParameters parameters, IHBCallBack callBack);
        void Dispose();
    }

    /// <summary>
    /// Sequential layout keeps field order for COM marshaling. Reordering, adding or removing
    /// fields breaks binary compatibility with the native host.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    [ComVisible(true)]

    public struct ShowParameters
    {
        /// <summary>
        /// Идентификатор процесса запуска.
        /// </summary>
        [MarshalAs(UnmanagedType.U8)]
        public long OwnerProcessId;

        /// <summary>
        /// Идентификатор окна AppWnd запустившего процесса.
        /// </summary>
        [MarshalAs(UnmanagedType.U8)]
        public long Owner;

        /// <summary>
        /// TypeShow, TypeView and the other enums here are backed by sbyte, so each field takes one
        /// byte in the marshaled layout.
        /// </summary>
        public TypeShow ShowType;

        public TypeView ViewType;

        /// <summary>
        /// Идентификтор ордера.
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string OrderID;

        /// <summary>
        /// Идентификатор MC (0, если идентификатор был порезан при подстановке в cmc).
        /// </summary>
        [MarshalAs(UnmanagedType.U4)]
        public int MCOrderID;

        /// <summary>
        /// Путь к папке с логами.
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string LogsPath;

        /// <summary>
        /// Тип вызова.
        /// </summary>
        public TypeCall CallType;

        /// <summary>
        /// Chooses which environment data is loaded: sessions only, sessions with codes, or all.
        /// </summary>
        public TypeEnviromentData EnviromentDataType;

        /// <summary>
        /// Request time ticks
        /// </summary>
        [MarshalAs(UnmanagedType.U8)]
        public long SettingsTimeTicks;
    }

    /// <summary>
    /// Shell open type.
    /// </summary>
    [ComVisible(true)]
    public enum TypeCall : sbyte
    {
        /// <summary>
        /// Default.
        /// </summary>
        Default,

        /// <summary>
        /// Has changes.
        /// </summary>
        HasChanges,

        /// <summary>
        /// Fill changed.
        /// </summary>
        FillChanged
    }

    /// <summary>
    /// Shell open type.
    /// </summary>
    [ComVisible(true)]
    public enum TypeEnviromentData : sbyte
    {
        /// <summary>
        /// Default.
        /// </summary>
        Sessions,

        /// <summary>
        /// Sessions and codes.
        /// </summary>
        Codes,

        /// <summary>
        /// Sessions and codes.
        /// </summary>
        All
    }

    /// <summary>
    /// Shell open type.
    /// </summary>
    [ComVisible(true)]
    public enum TypeShow : sbyte
    {
        /// <summary>
        /// Default.
        /// </summary>
        Main,

        /// <summary>
        /// Open HistoryBrowser for Text
        /// </summary>
        TextLogs,

        /// <summary>
        /// Open HistoryBrowser for Events
        /// </summary>
        Events,

        /// <summary>
        /// Open order form by Num ID;
        /// </summary>
        OrderID,

        /// <summary>
        /// Member values follow declaration order, so new members must go at the end to keep
        /// existing values valid.
        /// </summary>
        SettingsForDateTime,

        /// <summary>
        /// The name HistoryBrowser.exe gives the main window when it opens the viewer itself.
        /// </summary>
        WIN = Main
    }

    /// <summary>
    /// Shell view type.
    /// </summary>
    [ComVisible(true)]
    public enum TypeView : sbyte
    {
        /// <summary>
        /// Default mode, window.
        /// </summary>
        Window,

        /// <summary>
        /// Dialog mode.
        /// </summary>
        Dialog,

        /// <summary>
        /// Appended after Dialog, so Window is 0, Dialog is 1 and this member is 2.
        /// </summary>
        Subscribtion,

        /// <summary>
        /// The name HistoryBrowser.exe gives the plain window it opens for a logs path.
        /// </summary>
        Compare = Window
    }
}
