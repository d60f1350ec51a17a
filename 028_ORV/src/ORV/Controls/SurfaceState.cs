/*
 * Holds the display settings of a plotted surface: name, surface type, coloring mode, three
 * colors, figure color and size, and visibility. These settings go through binary serialization by
 * way of ISerializable. Each WPF Color is written as a ColorSerializable holding four named bytes.
 * SurfaceState writes a version number next to its fields and reads IsVisible back only when the
 * stored version is above 1. SurfaceParams overrides the properties to raise change notifications,
 * computes SurfaceType and Name from the result type instead of storing them, and adds source
 * details and result flags to the serialized data.
 */
using BrineLia;
using System;
using System.Runtime.Serialization;
using System.Text;
using System.Windows.Media;

namespace ORV.Controls
{
    /// <summary>
    /// Carries one Color through serialization as separate R, G, B and A bytes. The reading
    /// constructor and GetObjectData must use the same four keys.
    /// </summary>
    [Serializable]
    public class ColorSerializable : ISerializable
    {
        public Color color { get; set; }
        #region serializationcode

        public ColorSerializable(Color c)
        {
            color = c;
        }

        /// <summary>
        /// Reads the four bytes back by key. Color.FromArgb takes alpha first, so the argument
        /// order differs from the order in which the bytes are read.
        /// </summary>
        public ColorSerializable(SerializationInfo info, StreamingContext context)
        {
            byte r = info.GetByte("R");
            byte g = info.GetByte("G");
            byte b = info.GetByte("B");
            byte a = info.GetByte("A");
            color = Color.FromArgb(a,r,g,b);
            
        }

        // Serialization function.
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("R", color.R);
            info.AddValue("G", color.G);
            info.AddValue("B", color.B);
            info.AddValue("A", color.A);
        }
        #endregion

    }

    /// <summary>
    /// Base settings whose virtual properties simply store values, with IsVisible the only one that
    /// raises a notification. SurfaceParams overrides the properties to add notifications or
    /// computed values.
    /// </summary>
    [Serializable]
    public class SurfaceState: Notify,ISerializable
    {
        /// <summary>
        /// Written with the data; the constructor checks the stored value, not this one.
        /// Data written before IsVisible existed is read without it.
        /// </summary>
        public static int          Version = 2;
        /// <summary>
        /// These fields are protected so SurfaceParams can read them in its overrides and write
        /// them directly in updateFrom without going through setters.
        /// </summary>
        protected string            _name;
        protected EColoringType     _ColoringType;
        protected ESurfaceType      _SurfaceType;
        protected Color             _color1;
        protected Color             _color2;
        protected Color             _color3;
        protected Color             _figureColor;
        protected int               _figureSize;
        /// <summary>
        /// Set only from outside. It is neither copied by the copy constructor nor serialized, but
        /// Compare checks it element by element.
        /// </summary>
        public string[]  Functions { get; set; }
        public virtual string Name { get { return _name; } 
            set { _name = value;  } }
        public virtual ESurfaceType SurfaceType { get { return _SurfaceType; }
            set { _SurfaceType   = value; } }
        /// <summary>
        /// Отображать ли параметры отрисовки для простой плоскости или для ГА
        /// </summary>
        public bool IsPlainControlsVisible { get { return SurfaceType == ESurfaceType.ePlain; } }
        /// <summary>
        /// Отображать ли параметры отрисовки для простой плоскости или для ГА
        /// </summary>
        public bool IsGAControlsVisible { get { return !IsPlainControlsVisible; } }
        public virtual EColoringType ColoringType {  get { return _ColoringType; }
            set { _ColoringType = value; } }
        public virtual Color Color1 { get { return _color1; } set { _color1 = value; } }
        public virtual Color Color2 { get { return _color2; } set { _color2 = value; } }
        public virtual Color Color3 { get { return _color3; } set { _color3 = value; } }

        /// <summary>
        /// The three label texts depend on ColoringType. eDeep gives value labels (min, medium,
        /// max), and any other coloring type gives area labels. SurfaceParams raises change
        /// notifications for all three whenever ColoringType actually changes.
        /// </summary>
        public string Label1Text { get { return ColoringType == EColoringType.eDeep ? "Min. Value:" : "Smooth area:"; } }
        public string Label2Text { get { return ColoringType == EColoringType.eDeep ? "Medium Value:" : "Transitional area:"; } }
        public string Label3Text { get { return ColoringType == EColoringType.eDeep ? "Max. Value:" : "Paek area:"; } }

        public virtual Color FigureColor { get { return _figureColor; } set { _figureColor = value; } }
        public virtual int FigureSize { get { return _figureSize; } set { _figureSize = value; } }
        /// <summary>
        /// Starts as true, so new states are visible. States read from version-1 data also stay
        /// visible, because they carry no IsVisible entry.
        /// </summary>
        private bool _isVisible = true;
        public bool IsVisible { get { return _isVisible; } set { _isVisible = value; OnPropertyChanged(() => IsVisible); } }

        #region ctors
        /// <summary>
        /// new Color() has all four channels at zero, so every color starts as fully transparent
        /// black.
        /// </summary>
        public SurfaceState()
        {
            Name = "";
            SurfaceType = ESurfaceType.ePlain;
            ColoringType = EColoringType.eDeep;
            Color1 = new Color();
            Color2 = new Color();
            Color3 = new Color();
            FigureColor = new Color();
            FigureSize = 0;
        }
        /// <summary>
        /// Copies every setting except Functions. The assignments go through the virtual setters,
        /// so for a SurfaceParams instance the Name and SurfaceType assignments only raise
        /// notifications, because those overrides discard the value. Name.Clone() on a string
        /// returns the same instance and throws if the source Name is null.
        /// </summary>
        public SurfaceState(SurfaceState surfacesSetting)
        {
            Name = (string)surfacesSetting.Name.Clone();
            SurfaceType = surfacesSetting.SurfaceType;
            ColoringType = surfacesSetting.ColoringType;
            Color1 = surfacesSetting.Color1;
            Color2 = surfacesSetting.Color2;
            Color3 = surfacesSetting.Color3;
            FigureColor = surfacesSetting.FigureColor;
            FigureSize = surfacesSetting.FigureSize;
            IsVisible = surfacesSetting.IsVisible;
        }
        /// <summary>
        /// Deserialization constructor. The assignments dispatch to any overriding setters, just as
        /// in the copy constructor. Every key except IsVisible must be present, because GetValue
        /// and GetString throw on a missing key.
        /// </summary>
        public SurfaceState(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
                throw new ArgumentNullException("info");

            Name = info.GetString("Name");
            SurfaceType = (ESurfaceType)(info.GetValue("SurfaceType", typeof(ESurfaceType)));
            ColoringType = (EColoringType)(info.GetValue("ColoringType", typeof(EColoringType)));
            Color1 = ((ColorSerializable)(info.GetValue("Color1", typeof(ColorSerializable)))).color;
            Color2 = ((ColorSerializable)(info.GetValue("Color2", typeof(ColorSerializable)))).color;
            Color3 = ((ColorSerializable)(info.GetValue("Color3", typeof(ColorSerializable)))).color;
            FigureColor = ((ColorSerializable)(info.GetValue("FigureColor", typeof(ColorSerializable)))).color;
            FigureSize = info.GetInt32("FigureSize");
            // Scans the entries instead of calling GetInt32("Version"), because data written
            // before versioning has no such key and a direct read would throw. Such data counts as
            // version 1, so IsVisible keeps its default of true.
            int storedVersion = 1;
            foreach (SerializationEntry entry in info)
                if (entry.Name == "Version")
                    storedVersion = Convert.ToInt32(entry.Value);
            if(storedVersion > 1)
                IsVisible = info.GetBoolean("IsVisible");
        }
        #endregion
        #region GetObjectData override for Serialization
        /// <summary>
        /// Always writes the current Version (2) together with IsVisible, so anything written here
        /// is read back with its visibility. Colors are wrapped in ColorSerializable, one object
        /// per color.
        /// </summary>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
                throw new ArgumentNullException("info");
            
            info.AddValue("Version", SurfaceState.Version);
            info.AddValue("Name", Name);
            info.AddValue("SurfaceType", SurfaceType);
            info.AddValue("ColoringType", ColoringType);
            info.AddValue("Color1", new ColorSerializable(Color1));
            info.AddValue("Color2", new ColorSerializable(Color2));
            info.AddValue("Color3", new ColorSerializable(Color3));
            info.AddValue("FigureColor", new ColorSerializable(FigureColor));
            info.AddValue("FigureSize", FigureSize);
            info.AddValue("IsVisible", IsVisible);
        }
        #endregion
        /// <summary>
        /// Field-by-field equality of name, functions, types, colors and figure size. IsVisible is
        /// not compared. Because the getters are virtual, a SurfaceParams compares its computed
        /// Name and SurfaceType.
        /// </summary>
        public virtual bool Compare(object obj)
        {
            SurfaceState oBase = obj as SurfaceState;
            if (oBase == null)
                return false;

            if (Name != oBase.Name)
                return false;
            // When both arrays exist, they must have the same length and equal strings at every
            // position; for example, {"a","b"} against {"b","a"} is unequal.
            if (Functions != null && oBase.Functions != null)
            {
                if (Functions.Length != oBase.Functions.Length)
                    return false;
                for (int i = 0; i < Functions.Length; i++)
                {
                    if (Functions[i] != oBase.Functions[i])
                        return false;
                }
            }
            else if(Functions != null || oBase.Functions != null)
            {
                return false;
            }
            if (SurfaceType != oBase.SurfaceType)
                return false;
            if (ColoringType != oBase.ColoringType)
                return false;
            if (Color1 != oBase.Color1)
                return false;
            if (Color2 != oBase.Color2)
                return false;
            if (Color3 != oBase.Color3)
                return false;
            if (FigureColor != oBase.FigureColor)
                return false;
            if (FigureSize != oBase.FigureSize)
                return false;

            return true;
        }
    }


    /// <summary>
    /// Settings bound to a view, with change notifications. The surface type and name are derived
    /// from ResultTypeData and IsSurfaceAvaible, and the source file details and result flags are
    /// serialized after the base fields.
    /// </summary>
    [Serializable]
    public class SurfaceParams : SurfaceState
    {
        #region Fields
        #region IsSurfaceAvaible
        private Boolean _isSurfaceAvaible;
        /// <summary>
        /// SurfaceType reads this flag, so changing it also notifies SurfaceType, Name and both
        /// control-visibility properties.
        /// </summary>
        public Boolean IsSurfaceAvaible
        {
            get
            {
                return _isSurfaceAvaible;
            }
            set
            {
                _isSurfaceAvaible = value;
                OnPropertyChanged(() => IsSurfaceAvaible);
                OnPropertyChanged(() => SurfaceType);
                OnPropertyChanged(() => Name);
                OnPropertyChanged(() => IsPlainControlsVisible);
                OnPropertyChanged(() => IsGAControlsVisible);
            }
        }
        #endregion

        private bool _isContainsHollow;
        /// <summary>
        /// возвращает заужен ли результат отпимизации
        /// </summary>
        public bool IsContainsHollow
        {
            get { return _isContainsHollow; }
            set { _isContainsHollow = value; OnPropertyChanged(() => IsContainsHollow); }
        }

        private OResultData.ResultCompleteType _resultTypeData; 
        /// <summary>
        /// The setter is private and used only by the constructors. It notifies the same derived
        /// properties as IsSurfaceAvaible, because SurfaceType and Name are computed from it.
        /// </summary>
        public OResultData.ResultCompleteType ResultTypeData {
            get { return _resultTypeData; }
            private set { _resultTypeData = value; OnPropertyChanged(() => ResultTypeData); OnPropertyChanged(() => SurfaceType); OnPropertyChanged(() => Name); OnPropertyChanged(() => IsPlainControlsVisible); OnPropertyChanged(() => IsGAControlsVisible); }
        }
        #region SurfaceType
        #region ESurfaceType
        public override ESurfaceType SurfaceType
        {
            get
            {
                // Reports eGA when the result came from the genetic algorithm, or when the surface
                // is not available whatever the result type. For example, a Full result with
                // IsSurfaceAvaible false still reports eGA, so the GA controls are shown.
                if (ResultTypeData == OResultData.ResultCompleteType.GA || (IsSurfaceAvaible == false))
                    return ESurfaceType.eGA; 
                else
                    return ESurfaceType.ePlain;
            }
            set
            {
                // The assigned value is discarded and the getter stays computed; the setter only
                // raises a notification.
                OnPropertyChanged(() => SurfaceType);
            }
        }
        #endregion


        #endregion

        #region Name
        public override string Name
        {
            get
            {
                // Chooses a localized caption from the result type: one for GA, one for Partial,
                // and the current-results text for every other type.
                switch (ResultTypeData)
                {
                    case OResultData.ResultCompleteType.GA:
                        return ORV.Properties.Resources.GeneticAlgorithmOptimizationResults;
                    case OResultData.ResultCompleteType.Partial:
                        return ORV.Properties.Resources.LimitAlgorithmOptimizationResults;
                    default:
                        return ORV.Properties.Resources.CurrentOptimizationResults;
                }
            }
            set
            {
                // As with SurfaceType, an assigned name is discarded and only a notification is
                // raised.
                OnPropertyChanged(() => Name);
            }
        }
        #endregion

        public string SourceFile
        {
            get { return _sourceFile; }
            set { _sourceFile = value; OnPropertyChanged(() => SourceFile); }
        }

        public string SourceName
        {
            get { return _sourceName; }
            // Also notifies isVisibleSource, which is computed from this value.
            set { _sourceName = value; OnPropertyChanged(() => SourceName); OnPropertyChanged(() => isVisibleSource); }
        }

        public bool isVisibleSource { get { return !String.IsNullOrWhiteSpace(SourceName); } }

        public override EColoringType ColoringType
        {
            get
            {
                return _ColoringType;

            }
            set
            {
                // Raises notifications only on an actual change, and only for the three label
                // texts that depend on the coloring type, not for ColoringType itself.
                if (_ColoringType != value)
                {
                    _ColoringType = value;
                    OnPropertyChanged(() => Label1Text);
                    OnPropertyChanged(() => Label2Text);
                    OnPropertyChanged(() => Label3Text);
                }
            }
        }
        #region Color1
        /// <summary>
        /// This and the other color and size overrides store the value and notify only when it
        /// differs from the current one, so assigning the same value raises nothing.
        /// </summary>
        public override Color Color1
        {
            get
            {
                return _color1;
            }
            set
            {
                if (_color1 != value)
                {
                    _color1 = value;
                    OnPropertyChanged(() => Color1);
                }
            }
        }
        #endregion
        #region Color2
        public override Color Color2
        {
            get
            {
                return _color2;
            }
            set
            {
                if (_color2 != value)
                {
                    _color2 = value;
                    OnPropertyChanged(() => Color2);
                }
            }
        }
        #endregion
        #region Color3
        public override Color Color3
        {
            get
            {
                return _color3;
            }
            set
            {
                if (_color3 != value)
                {
                    _color3 = value;
                    OnPropertyChanged(() => Color3);
                }
            }
        }
        #endregion
        #region FigureColor
        public override Color FigureColor
        {
            get
            {
                return _figureColor;
            }
            set
            {
                if (_figureColor != value)
                {
                    _figureColor = value;
                    OnPropertyChanged(() => FigureColor);
                }
            }
        }
        #endregion
        #region FigureSize
        public override int FigureSize
        {
            get
            {
                return _figureSize;
            }
            set
            {
                if (_figureSize != value)
                {
                    _figureSize = value;
                    OnPropertyChanged(() => FigureSize);
                }
            }
        }
        #endregion
        /// <summary>
        /// Both start empty, so isVisibleSource is false and Surface uses Name for its title until
        /// a source name is assigned.
        /// </summary>
        private string _sourceFile = "";
        private string _sourceName = "";
        #endregion
        #region Ctrors
        #region ctors
        /// <summary>
        /// ResultTypeData keeps its default enum value and IsSurfaceAvaible starts false, so
        /// SurfaceType reports eGA until the flag is set.
        /// </summary>
        public SurfaceParams() { }
        /// <summary>
        /// Only the result type is set; IsSurfaceAvaible still starts false, so SurfaceType reports
        /// eGA until that flag is turned on.
        /// </summary>
        public SurfaceParams(OResultData.ResultCompleteType resultTypeData)
        {
            ResultTypeData = resultTypeData;
        }
        /// <summary>
        /// Copies only the base settings; the source details, result type and flags stay at their
        /// defaults.
        /// </summary>
        public SurfaceParams(SurfaceState surfacesSetting)
            : base(surfacesSetting)
        {

        }
        /// <summary>
        /// The base constructor copies the shared settings, and this constructor then copies the
        /// source details, result type and both flags.
        /// </summary>
        public SurfaceParams(SurfaceParams surfacesSetting)
            : base(surfacesSetting)
        {
            SourceName = surfacesSetting.SourceName;
            SourceFile = surfacesSetting.SourceFile;
            ResultTypeData = surfacesSetting.ResultTypeData;
            IsContainsHollow = surfacesSetting.IsContainsHollow;
            IsSurfaceAvaible = surfacesSetting.IsSurfaceAvaible;
        }
        /// <summary>
        /// Reads the keys written by the override of GetObjectData below. These keys have no
        /// version check, so data lacking any of them throws.
        /// </summary>
        public SurfaceParams(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            
            SourceName = info.GetString("SourceName");
            SourceFile = info.GetString("SourceFile");
            ResultTypeData = (OResultData.ResultCompleteType)(info.GetValue("ResultTypeData", typeof(OResultData.ResultCompleteType)));
            IsContainsHollow = info.GetBoolean("IsContainsHollow");
            IsSurfaceAvaible = info.GetBoolean("IsSurfaceAvaible");
        }
        #endregion
        #endregion

        #region GetObjectData override for Serialization
        /// <summary>
        /// The base fields are written first, then the fields specific to SurfaceParams, matching
        /// the order of the reading constructor.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("SourceName", SourceName);
            info.AddValue("SourceFile", SourceFile);
            info.AddValue("ResultTypeData", ResultTypeData);
            info.AddValue("IsContainsHollow", IsContainsHollow);
            info.AddValue("IsSurfaceAvaible", IsSurfaceAvaible);
        }
        #endregion

        #region update
        /// <summary>
        /// Writes the backing fields directly, so no per-property notifications are raised; a
        /// single notification follows instead. The Name and SurfaceType getters here ignore _name
        /// and _SurfaceType, so those two stay computed. IsVisible and Functions are not copied.
        /// </summary>
        public void updateFrom(SurfaceState sstate)
        {
            this._name = sstate.Name;
            this._ColoringType = sstate.ColoringType;
            this._SurfaceType = sstate.SurfaceType;
            this._color1 = sstate.Color1;
            this._color2 = sstate.Color2;
            this._color3 = sstate.Color3;
            this._figureColor = sstate.FigureColor;
            this._figureSize = sstate.FigureSize;
            OnPropertyChanged(() => "All");
        }



        /// <summary>
        /// Against an object that is not a SurfaceParams, only the base comparison applies.
        /// Otherwise the two flags and the result type must also match. Source name and file are
        /// not compared.
        /// </summary>
        public override bool Compare(object obj)
        {
            SurfaceParams oContext = obj as SurfaceParams;
            if (oContext == null)
                return base.Compare(obj);

            if (!base.Compare(obj))
                return false;
            if (IsSurfaceAvaible != oContext.IsSurfaceAvaible)
                return false;
            if (IsContainsHollow != oContext.IsContainsHollow)
                return false;
            if (ResultTypeData != oContext.ResultTypeData)
                return false;
            return true;
        }
        #endregion
    }

}
