/*
 * Defines the serializable record of one instrument queued for loading, and the strongly typed
 * accessor for the localized strings used in task summaries. InstrumentForLoad stores an
 * instrument's identity, the data-type bit mask, its interval and its erase flags, all set in one
 * constructor. Resources creates a single ResourceManager on first use and caches it. Each string
 * property then looks up its key by name, using the Culture override when one is set.
 * HlTaskSettings reads both types: it turns each instrument's Fields mask into text and fills
 * these resource strings with its values.
 */
using System;
using System.Runtime.Serialization;
using HistoryLoaderLib;


namespace HistoryLoaderShedulerLib
{
    /// <summary>
    /// Persisted inside HlTaskSettings.Instruments, so members that must round-trip need
    /// DataMember.
    /// </summary>
    [Serializable]
    [DataContract]
    public class InstrumentForLoad
    {
        [DataMember]
        public string Name;

        [DataMember]
        public string DataFeedName;

        [DataMember]
        public string ExchangeName;

        [DataMember]
        public TsBaseEnums.TagTsCategories Category;

        /// <summary>
        /// A bit mask of tagExportFields flags; HlTaskSettings.GetResolution casts it back and
        /// tests each data-type flag.
        /// </summary>
        [DataMember]
        public long Fields;

        /// <summary>
        /// Each instrument stores its own interval, separate from the interval on the owning task.
        /// </summary>
        [DataMember]
        public Interval Interval;

        /// <summary>
        /// Stored for each instrument, while the task summary reads the erase flags on
        /// HlTaskSettings instead.
        /// </summary>
        [DataMember]
        public bool EraceOldData;

        [DataMember]
        public bool EraceOnlyRequest;

        /// <summary>
        /// Being private, it stops other code from creating an instrument without supplying every
        /// value through the public constructor.
        /// </summary>
        private InstrumentForLoad()
        {
        }

        /// <summary>
        /// Copies each argument into the field of the same meaning with no validation, so null
        /// names or a zero mask are stored as given.
        /// </summary>
        public InstrumentForLoad(string name, string dataFeedName, string exchangeName,
            TsBaseEnums.TagTsCategories category, long fields, Interval interval, bool eraceOldData, bool eraceOnlyRequest)
        {
            Name = name;
            DataFeedName = dataFeedName;
            ExchangeName = exchangeName;
            Category = category;
            Fields = fields;
            Interval = interval;
            EraceOldData = eraceOldData;
            EraceOnlyRequest = eraceOnlyRequest;
        }
    }

}

namespace HistoryLoaderSchedulerLib.Properties {
    
    
    /// <summary>
    /// Each string property is a thin lookup by key, so renaming a key in the resource table
    /// without changing its property makes that lookup return null.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        /// <summary>
        /// Left null until ResourceManager is first read, then reused by every string property.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        
        /// <summary>
        /// Null by default, in which case GetString resolves strings using the thread's current UI
        /// culture.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                // Builds the manager only once; later reads return the cached instance.
                if (object.ReferenceEquals(resourceMan, null)) {
                    // The base name must match the embedded resource's name, or lookups fail when
                    // strings are requested.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("HistoryLoaderSchedulerLib.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        /// Setting this changes the language of every string read afterwards, across all callers,
        /// since the field is static.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string Rep {
            get {
                return ResourceManager.GetString("Rep", resourceCulture);
            }
        }
        
        /// <summary>
        /// Filled with two values: the start date and either the finish date or the "today" word.
        /// </summary>
        internal static string RepString_DataRange {
            get {
                return ResourceManager.GetString("RepString_DataRange", resourceCulture);
            }
        }
        
        /// <summary>
        /// Filled with three values: the count, the unit word and the starting point.
        /// </summary>
        internal static string RepString_DataRangeFromTo {
            get {
                return ResourceManager.GetString("RepString_DataRangeFromTo", resourceCulture);
            }
        }
        
        internal static string RepString_Day {
            get {
                return ResourceManager.GetString("RepString_Day", resourceCulture);
            }
        }
        
        internal static string RepString_Day_Ask {
            get {
                return ResourceManager.GetString("RepString_Day_Ask", resourceCulture);
            }
        }
        
        internal static string RepString_Day_Bid {
            get {
                return ResourceManager.GetString("RepString_Day_Bid", resourceCulture);
            }
        }
        
        internal static string RepString_Day_Trade {
            get {
                return ResourceManager.GetString("RepString_Day_Trade", resourceCulture);
            }
        }
        
        internal static string RepString_Days {
            get {
                return ResourceManager.GetString("RepString_Days", resourceCulture);
            }
        }
        
        /// <summary>
        /// Takes five placeholders, in order: name, data feed, exchange, category and resolution
        /// text.
        /// </summary>
        internal static string RepString_InstrumentLine {
            get {
                return ResourceManager.GetString("RepString_InstrumentLine", resourceCulture);
            }
        }
        
        internal static string RepString_Minute_Ask {
            get {
                return ResourceManager.GetString("RepString_Minute_Ask", resourceCulture);
            }
        }
        
        internal static string RepString_Minute_Bid {
            get {
                return ResourceManager.GetString("RepString_Minute_Bid", resourceCulture);
            }
        }
        
        internal static string RepString_Minute_Trade {
            get {
                return ResourceManager.GetString("RepString_Minute_Trade", resourceCulture);
            }
        }
        
        internal static string RepString_Month {
            get {
                return ResourceManager.GetString("RepString_Month", resourceCulture);
            }
        }
        
        internal static string RepString_Months {
            get {
                return ResourceManager.GetString("RepString_Months", resourceCulture);
            }
        }
        
        internal static string RepString_NoScheduledTasks {
            get {
                return ResourceManager.GetString("RepString_NoScheduledTasks", resourceCulture);
            }
        }
        
        /// <summary>
        /// Used by the default branch of the period switch, replacing the hard-coded "Once"
        /// default.
        /// </summary>
        internal static string RepString_PeriodOnce {
            get {
                return ResourceManager.GetString("RepString_PeriodOnce", resourceCulture);
            }
        }
        
        internal static string RepString_ScheduledTasks {
            get {
                return ResourceManager.GetString("RepString_ScheduledTasks", resourceCulture);
            }
        }
        
        internal static string RepString_ScheduledTasksFileName {
            get {
                return ResourceManager.GetString("RepString_ScheduledTasksFileName", resourceCulture);
            }
        }
        
        /// <summary>
        /// Must accept seven placeholders, indexed 0 to 6, or string.Format in
        /// HlTaskSettings.ToString throws a FormatException.
        /// </summary>
        internal static string RepString_TaskFormatString {
            get {
                return ResourceManager.GetString("RepString_TaskFormatString", resourceCulture);
            }
        }
        
        internal static string RepString_TaskName {
            get {
                return ResourceManager.GetString("RepString_TaskName", resourceCulture);
            }
        }
        
        internal static string RepString_Tick_Ask {
            get {
                return ResourceManager.GetString("RepString_Tick_Ask", resourceCulture);
            }
        }
        
        internal static string RepString_Tick_Bid {
            get {
                return ResourceManager.GetString("RepString_Tick_Bid", resourceCulture);
            }
        }
        
        internal static string RepString_Tick_Trade {
            get {
                return ResourceManager.GetString("RepString_Tick_Trade", resourceCulture);
            }
        }
        
        /// <summary>
        /// Shared by both the fixed-start and the fixed-end range texts.
        /// </summary>
        internal static string RepString_Today {
            get {
                return ResourceManager.GetString("RepString_Today", resourceCulture);
            }
        }
        
        internal static string RepString_Week {
            get {
                return ResourceManager.GetString("RepString_Week", resourceCulture);
            }
        }
        
        internal static string RepString_Weeks {
            get {
                return ResourceManager.GetString("RepString_Weeks", resourceCulture);
            }
        }
    }
}
