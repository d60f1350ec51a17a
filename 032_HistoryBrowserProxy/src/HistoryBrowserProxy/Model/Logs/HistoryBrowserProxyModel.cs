/*
 * Enums for the log model: whether a session is active or a backup, which kind of value the
 * GetMapValues overloads return, and a connection status.
 */
using HistoryBrowserProxy.Model.Logs;
using HistoryBrowserProxy.ViewModel;
using System;

namespace HistoryBrowserProxy.Model.Logs
{
    #region Logs
    public enum ESessionType
    {
        Active,
        Backup
    }
    #endregion
}

#region Interface ILogsModuleExt
namespace HistoryBrowserProxy.Model.Logs
{
    public enum MapItemType
    {
        Index,
        Time
    }
}
#endregion

namespace HistoryBrowserProxy.Model.SettingsForTime
{
    public enum ConnectionStatus
    {
        Offline,
        Connecting,
        Online
    }
}
