/*
 * Holds the settings the form saves as XML: the switch state and the names of checked modules.
 */
using System;
using System.Collections.Generic;

namespace ExtendedLogging {
    [System.Serializable]
    public sealed class LoggingData
    {
        public Boolean ExtendedLogs;
        public List<String> CheckedModules;

        public LoggingData()
        {
            ExtendedLogs = false;
            // Null, unlike an empty list, means no selection was saved yet.
            CheckedModules = null;
        }
    };
}
