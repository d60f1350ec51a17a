/*
 * A resolution is a bar type plus a size, for example 5 Minute. It can be built from a type and
 * size, from text such as "5 Minute", or by deserialization. The abbreviated size text is cached
 * whenever the size changes, and the display names are built from that cache. Equality and hashing
 * use only Type and Size. ListResolutions is an observable collection of resolutions that groups
 * them by type in a fixed order and sorts each group by size. Each change to the collection raises
 * a property change for Types.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Runtime.Serialization;
using VisualLibrary.Converters;
using BrineLia;
using System.Globalization;

namespace ResourcesManaged.Model
{
    /// <summary>
    /// A Resolution Object that contains all information to define the different types of resolutions.
    /// </summary>
    [DataContract]
    public class Resolution: Notify, IEquatable<Resolution>
    {
        /// <summary>
        /// One converter instance is shared by every Resolution, for the cached size text and for
        /// ToString.
        /// </summary>
        private static DigitsToAbbreviatedDisplayConverter _convDAD = new DigitsToAbbreviatedDisplayConverter();

        /// <summary>
        /// Defaults to 1 so that a parameterless instance has a usable size.
        /// </summary>
        private uint _size = 1;
        private EResolution _type;

        /// <summary>
        /// The setter always raises change events, even when the value is unchanged. It also raises
        /// them for the two names built from the type, so bound labels update.
        /// </summary>
        [DataMember]
        public EResolution Type { get { return _type; } set { _type = value; OnPropertyChanged(() => Type); OnPropertyChanged(() => AbbreviatedName); OnPropertyChanged(() => RecentName); } }

        /// <summary>
        /// Cache of the converter output for _size, rebuilt by every constructor and by the Size
        /// setter. AbbreviatedName and ToRecentName read it, never the converter.
        /// </summary>
        private string _abbreviatedSize = "";

        [DataMember]
        public uint Size { get { return _size; }
            set
            {
                // Equal values return without recomputing the cache or raising events.
                if (_size != value)
                {
                    _size = value;
                    // The cache is rebuilt before the events are raised, so handlers that read
                    // AbbreviatedSize or the names already see the new size.
                    _abbreviatedSize = _convDAD.Convert(_size, null, null, CultureInfo.CurrentCulture).ToString();
                    OnPropertyChanged(() => Size);
                    OnPropertyChanged(() => AbbreviatedSize);
                    OnPropertyChanged(() => AbbreviatedName);
                    OnPropertyChanged(() => RecentName);
                }
            }
        }
        public string AbbreviatedSize => _abbreviatedSize;
        /// <summary>
        /// Uses the raw size, not the cached abbreviation, so Name and AbbreviatedName can differ
        /// for the same instance.
        /// </summary>
        public string Name => $"{Size} {Type.ToString()}";
        public string AbbreviatedName => $"{AbbreviatedSize} {Type.ToString()}";
        public string RecentName => ToRecentName();


        private bool _isMouseOver;
        public bool IsMouseOver { get { return _isMouseOver; } set { _isMouseOver = value; OnPropertyChanged(() => IsMouseOver); } }

        /// <summary>
        /// The type keeps its enum default; only the size (1) gets an explicit starting value.
        /// </summary>
        public Resolution()
        {
            _abbreviatedSize = _convDAD.Convert(_size, null, null, CultureInfo.CurrentCulture).ToString();
            // Set through the property, so a change event is raised even during construction.
            IsMouseOver = true;
        }

        public Resolution(EResolution resolutionType, uint size)
        {
            _type = resolutionType;
            _size = size;
            _abbreviatedSize = _convDAD.Convert(_size, null, null, CultureInfo.CurrentCulture).ToString();
            IsMouseOver = true;
        }

        /// <summary>
        /// Parses "size label" text split on single spaces. Each part falls back on its own: an
        /// unparsable first token keeps size 1, and a missing or unknown second token keeps Tick.
        /// The Split call runs outside both try blocks, so a null string throws from the
        /// constructor.
        /// </summary>
        public Resolution(string resStr)
        {
            _size = 1;
            _type = EResolution.Tick;

            string[] split = resStr.Split(' ');
            try
            {
                // A token such as "-3" or "abc" throws here and is swallowed, leaving size 1.
                _size = uint.Parse(split[0]);
            }
            catch (Exception)
            {
                // all right
            }
            // With no second token, split[1] throws IndexOutOfRangeException, which is caught, so
            // the type stays Tick.
            try
            {
                // The label checks are separate ifs on distinct prefixes, so at most one matches.
                // A plural label such as "Minutes" or "Tick Bars" still matches its prefix.
                if (split[1].StartsWith("Tick"))
                {
                    _type = EResolution.Tick;
                }
                // "Contract" maps to Volume, mirroring the "Contract Bar" label used by
                // ToRecentName and ToString.
                if (split[1].StartsWith("Contract"))
                {
                    _type = EResolution.Volume;
                }
                if (split[1].StartsWith("Point"))
                {
                    // Both point kinds share the "Point" prefix. For example, "3 Point(original)s"
                    // contains "original" and becomes OrigPoints, while "3 Points" becomes Points.
                    _type = split[1].ToLowerInvariant().Contains("original") ? EResolution.OrigPoints : EResolution.Points;
                }
                if (split[1].StartsWith("Change"))
                {
                    _type = EResolution.Change;
                }
                if (split[1].StartsWith("Second"))
                {
                    _type = EResolution.Second;
                }
                if (split[1].StartsWith("Minute"))
                {
                    _type = EResolution.Minute;
                }
                if (split[1].StartsWith("Hour"))
                {
                    _type = EResolution.Hour;
                }
                if (split[1].StartsWith("Day"))
                {
                    _type = EResolution.Day;
                }
                if (split[1].StartsWith("Week"))
                {
                    _type = EResolution.Week;
                }
                if (split[1].StartsWith("Month"))
                {
                    _type = EResolution.Month;
                }
                if (split[1].StartsWith("Quarter"))
                {
                    _type = EResolution.Quarter;
                }
                if (split[1].StartsWith("Year"))
                {
                    _type = EResolution.Year;
                }
            }
            catch (Exception)
            {
                // all right
            }
            _abbreviatedSize = _convDAD.Convert(_size, null, null, CultureInfo.CurrentCulture).ToString();
            IsMouseOver = true;
        }

        /// <summary>
        /// A null argument yields false. Size is compared only when the types match.
        /// </summary>
        public bool Equals(Resolution other)
        {
            bool isEqual = other != null &&
                    Type.Equals(other.Type);

            if (isEqual)
            {
                isEqual = Size.Equals(other.Size);
            }

            return isEqual;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as Resolution);
        }

        public override int GetHashCode()
        {
            // Combines Type and Size, the same two fields Equals compares, so equal resolutions
            // hash equally. The multiplications wrap on overflow in the default unchecked context.
            int hashCode = 352033288;
            hashCode = hashCode * -1521134295 + Type.GetHashCode();
            hashCode = hashCode * -1521134295 + Size.GetHashCode();
            return hashCode;
        }

        /// <summary>
        /// Returns long Name.
        /// </summary>
        /// <returns></returns>
        public string ToRecentName()
        {
            // Builds the label from the cached abbreviated size. Custom types fall to the default
            // branch and use the enum name.
            string text ="";
            switch (_type)
            {
                case EResolution.Tick: 
                    text = $"{AbbreviatedSize} Tick Bar";
                    break;
                case EResolution.Volume: 
                    text = $"{AbbreviatedSize} Contract Bar";
                    break;
                case EResolution.Points: 
                    text = $"{AbbreviatedSize} Point";
                    break;
                case EResolution.OrigPoints:
                    text = $"{AbbreviatedSize} Point(original)";
                    break;
                case EResolution.Change: 
                    text = $"{AbbreviatedSize} Change";
                    break;
                case EResolution.Second: 
                    text = $"{AbbreviatedSize} Second";
                    break;
                case EResolution.Minute: 
                    text = $"{AbbreviatedSize} Minute";
                    break;
                case EResolution.Hour: 
                    text = $"{AbbreviatedSize} Hour";
                    break;
                case EResolution.Day: 
                    text = $"{AbbreviatedSize} Day";
                    break;
                case EResolution.Week: 
                    text = $"{AbbreviatedSize} Week";
                    break;
                case EResolution.Month: 
                    text = $"{AbbreviatedSize} Month";
                    break;
                case EResolution.Quarter: 
                    text = $"{AbbreviatedSize} Quarter";
                    break;
                case EResolution.Year: 
                    text = $"{AbbreviatedSize} Year";
                    break;
                default: 
                    text = $"{AbbreviatedSize} {_type.ToString()}";
                    break;
            }

            // Only sizes above 1 are made plural. Size 5 Minute gives "<abbr> Minutes", while size
            // 0 or 1 stays singular. For Tick, the result is "<abbr> Tick Bars".
            if (_size > 1)
            {
                text += "s";
            }

            return text;
        }

        /// <summary>
        /// Returns long Name.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Unlike ToRecentName, the converter receives the whole composed text (raw size plus
            // label), never plural. Types without a case, such as the custom ones, return
            // base.ToString().
            switch (_type)
            {
                case EResolution.Tick: return _convDAD.Convert(_size + " Tick Bar", null, null, CultureInfo.CurrentCulture).ToString();
                case EResolution.Volume: return _convDAD.Convert(_size + " Contract Bar", null, null, CultureInfo.CurrentCulture).ToString();
                case EResolution.Points: return _convDAD.Convert(_size + " Point", null, null, CultureInfo.CurrentCulture).ToString();
                case EResolution.OrigPoints: return _convDAD.Convert(_size + " Point(original)", null, null, CultureInfo.CurrentCulture).ToString();
                case EResolution.Change: return _convDAD.Convert(_size + " Change", null, null, CultureInfo.CurrentCulture).ToString();
                case EResolution.Second: return _convDAD.Convert(_size + " Second", null, null, CultureInfo.CurrentCulture).ToString();
                case EResolution.Minute: return _convDAD.Convert(_size + " Minute", null, null, CultureInfo.CurrentCulture).ToString();
                case EResolution.Hour: return _convDAD.Convert(_size + " Hour", null, null, CultureInfo.CurrentCulture).ToString();
                case EResolution.Day: return _convDAD.Convert(_size + " Day", null, null, CultureInfo.CurrentCulture).ToString();
                case EResolution.Week: return _convDAD.Convert(_size + " Week", null, null, CultureInfo.CurrentCulture).ToString();
                case EResolution.Month: return _convDAD.Convert(_size + " Month", null, null, CultureInfo.CurrentCulture).ToString();
                case EResolution.Quarter: return _convDAD.Convert(_size + " Quarter", null, null, CultureInfo.CurrentCulture).ToString();
                case EResolution.Year: return _convDAD.Convert(_size + " Year", null, null, CultureInfo.CurrentCulture).ToString();
                default: return base.ToString();
            }
        }
    }

    /// <summary>
    /// This List is especially for the Resolutions and support a grouping by types.
    /// </summary>
    public class ListResolutions : System.Collections.ObjectModel.ObservableCollection<Resolution>
    {
        /// <summary>
        /// Returns the found Resolution Types ordered.
        /// </summary>
        private IEnumerable<EResolution> _typesOrdered => this.Select(r => r.Type).Distinct().OrderBy(r => GetOrderResolution(r));

        /// <summary>
        /// Returns the found Resolution Types.
        /// </summary>
        public IEnumerable<EResolution> Types => _typesOrdered;

        /// <summary>
        /// Returns the tuples for types and Resolutions.
        /// </summary>
        public IEnumerable<Tuple<EResolution, IEnumerable<Resolution>>> TypesTuple => _typesOrdered.Select(r => new Tuple<EResolution, IEnumerable<Resolution>>(r, Resolutions(r)));

        /// <summary>
        /// Simple Construtor.
        /// </summary>
        public ListResolutions()
            : base()
        {
            // Every add, remove, replace, move or reset therefore re-announces Types.
            CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(ListResolutions_CollectionChanged);
        }

        /// <summary>
        /// Returns for a specific resolutiontype an order index. This index is used for the ordering of the resolutions.
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public int GetOrderResolution(EResolution type)
        {
            // Fixed rank for grouping: standard types first (Tick 0 through Year 12), then custom
            // types (13 to 24). Any other value ranks 999 and sorts last.
            switch (type)
            {
                case EResolution.Tick: return 0;
                case EResolution.Volume: return 1;
                case EResolution.Points: return 2;
                case EResolution.OrigPoints: return 3;
                case EResolution.Change: return 4;
                case EResolution.Second: return 5;
                case EResolution.Minute: return 6;
                case EResolution.Hour: return 7;
                case EResolution.Day: return 8;
                case EResolution.Week: return 9;
                case EResolution.Month: return 10;
                case EResolution.Quarter: return 11;
                case EResolution.Year: return 12;
                case EResolution.CustomTick: return 13;
                case EResolution.CustomVolume: return 14;
                case EResolution.CustomOrigPoints: return 15;
                case EResolution.CustomChange: return 16;
                case EResolution.CustomSecond: return 17;
                case EResolution.CustomMinute: return 18;
                case EResolution.CustomHour: return 19;
                case EResolution.CustomDay: return 20;
                case EResolution.CustomWeek: return 21;
                case EResolution.CustomMonth: return 22;
                case EResolution.CustomQuarter: return 23;
                case EResolution.CustomYear: return 24;
                default: return 999;
            }
        }


        /// <summary>
        /// Selects the resolutions found for a specific type.
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public IEnumerable<Resolution> Resolutions(EResolution type)
        {
            // Evaluated lazily on each enumeration, so it reflects the current contents. OrderBy
            // is stable, so equal sizes keep their insertion order.
            return this.Where(r => r.Type == type).OrderBy(r => r.Size);
        }

        /// <summary>
        /// Adds a range of Resolutions.
        /// </summary>
        /// <param name="resolutions"></param>
        public void AddRange(IEnumerable<Resolution> resolutions)
        {
            // A null sequence is ignored.
            if (resolutions != null)
            {
                foreach (Resolution r in resolutions)
                {
                    // Each Add raises its own CollectionChanged, so adding n items announces Types
                    // n times.
                    Add(r);
                }
            }
        }

        /// <summary>
        /// Handles the CollectionChanged Event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ListResolutions_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Only Types is announced. TypesTuple and the per-type Resolutions are lazy queries,
            // so they are current whenever they are re-enumerated.
            OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs(Notify.GetPropertyName(() => Types)));
        }
    }
}
