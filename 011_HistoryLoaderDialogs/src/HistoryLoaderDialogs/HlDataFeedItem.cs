/*
 * Holds one data feed's loading settings as a bindable item, with the name, time zone,
 * split-interval flag and duration length. The time zone is stored as TsBaseEnums.TimeZoneTypes
 * but exposed as an int. An item is built either with default values or by copying an
 * HlDataFeedSettings. LinkCount is a plain public field set to 1 by both constructors and raises
 * no notification. Equality compares only DataFeedName. HlDataFeedListItems is an
 * ObservableCollection of these items.
 */
namespace HistoryLoaderDialogs
{
    using System;
    using System.Collections.ObjectModel;
    using System.Runtime.InteropServices;

    using HistoryLoaderLib;

    using Notify = SimplesNET.Notify;
    using BrineLia;

    [ComVisible(false)]
    public class HlDataFeedItem : Notify, IEquatable<HlDataFeedItem>
    {
        #region Private Fileds

        string _name;

        TsBaseEnums.TimeZoneTypes _timeZone;
        /// <summary>
        /// Public counter outside the notification scheme: changing it never updates bindings.
        /// </summary>
        public int LinkCount;

        bool _splitInterval;
        /// <summary>
        /// Starts at 1, so the constructor's assignment of 1 hits the equality guard and raises no
        /// notification.
        /// </summary>
        int _durationLength = 1;

        #endregion

        #region Constructors

        /// <summary>
        /// Конструктор
        /// </summary>
        public HlDataFeedItem(string name)
        {
            DataFeedName = name;
            // The field's default is 0, so this assignment returns early without a notification.
            DataFeedTimeZone = 0;
            DataFeedSplitInterval = false;
            DataFeedDurationLength = 1;

            LinkCount = 1;
        }

        public HlDataFeedItem(string name, HlDataFeedSettings settings)
        {
            DataFeedName = name;
            // The enum is cast to int here and back to the enum type in the setter.
            DataFeedTimeZone = (int)settings.TimeZone;
            DataFeedSplitInterval = settings.SplitInterval;
            DataFeedDurationLength = settings.DurationLength;
            LinkCount = 1;
        }

        #endregion Constructors

        #region properties

        public string DataFeedName
        {
            get
            {
                return _name;
            }
            set
            {
                if (_name == value)
                    return;

                _name = value;
                OnPropertyChanged(() => DataFeedName);
            }
        }

        public int DataFeedTimeZone
        {
            get
            {
                return (int)_timeZone;
            }
            set
            {
                // Any int passes this comparison and is cast to the enum, whether or not it names
                // a defined member.
                if (value == (int)_timeZone)
                    return;

                _timeZone = (TsBaseEnums.TimeZoneTypes)value;
                OnPropertyChanged(() => DataFeedTimeZone);
            }
        }

        /// <summary>
        /// Свойство, возвращающее состояние - разбивать ли поповинам
        /// </summary>
        public bool DataFeedSplitInterval
        {
            get
            {
                return _splitInterval;
            }
            set
            {
                // No equality check, so every assignment raises a notification.
                _splitInterval = value;
                OnPropertyChanged(() => DataFeedSplitInterval);
            }
        }

        /// <summary>
        /// Длительность раятсегивания 
        /// </summary>
        public int DataFeedDurationLength
        {
            get
            {
                return _durationLength;
            }
            set
            {
                if (value == _durationLength)
                    return;

                _durationLength = value;
                OnPropertyChanged(() => DataFeedDurationLength);
            }
        }

        #endregion properties

        /// <summary>
        /// Items are equal by name alone, using case-sensitive ordinal string comparison. Two feeds
        /// with the same name but different time zones or durations therefore count as equal in
        /// lookups such as Contains or IndexOf.
        /// </summary>
        public bool Equals(HlDataFeedItem other)
        {
            return DataFeedName == other.DataFeedName;
        }
    }

    public class HlDataFeedListItems : ObservableCollection<HlDataFeedItem>
    {
        #region Constructors

        /// <summary>
        /// Конструктор
        /// </summary>
        public HlDataFeedListItems()
        {
        }

        #endregion
    }
}
