using HistoryBrowserProxy.Properties;
using System;

namespace HistoryBrowserProxy.Model.SettingsForTime
{
    /// <summary>
    /// Class to keep information about MC instance
    /// </summary>
    public class MCInstance
    {
        /// <summary>
        /// Info when Instance was started
        /// </summary>
        public DateTime StartTime { get; private set; }

        /// <summary>
        /// Prpcess ID
        /// </summary>
        public int ProcessID { get; private set; }

        /// <summary>
        /// Product Name
        /// </summary>
        public string ProductName { get; private set; }

        /// <summary>
        /// Any product name containing "net", in any case, gets the .NET logo; all others get the
        /// native one.
        /// </summary>
        public string ImageCode { get
            {
                if(!ProductName.ToLowerInvariant().Contains("net"))
                {
                    return "BraraVexLogoNative_24";
                }
                return "BraraVexLogoNET_24";
            } }
        /// <summary>
        /// The time part looks like "05 Mar 14:03:22". It uses the current culture's month name and
        /// long time format.
        /// </summary>
        public string Title => string.Format(Resources.InstanceStartedAt, ProductName, $"{StartTime.ToString("dd MMM")} {StartTime.ToLongTimeString()}");

        public MCInstance(DateTime startTime, int processID, string productName)
        {
            StartTime = startTime;
            ProcessID = processID;
            ProductName = productName;
        }
    }
}
