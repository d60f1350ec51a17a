/*
 * Study that carries an indicator's display and update settings: bars-back mode, axis type,
 * same-as-symbol, tick updating and identical-tick skipping. New instances get defaults in the
 * public constructor. Clone builds a fresh study and copies these settings through Assign. The
 * serialization constructor and GetObjectData store the same five values by name on top of the
 * base data.
 */
using System;
using System.Runtime.Serialization;

namespace PowerLanguage.Common
{
    [Serializable]
    public sealed class IndicatorStudy : StudyBase, IIndicatorStudy, IStudy
    {
        /// <summary>
        /// Defaults: automatic bars back with 50, linear axis, its own scale, updates on every tick
        /// and identical ticks skipped.
        /// </summary>
        public IndicatorStudy(StudyID _id, StudyLanguage _lang) : base(_id, _lang)
        {
            BarsBack = MaxBarsBackSettings.Auto;
            AxisType = EAxisType.Linear;
            SameAsSymbol = false;
            UpdateOnEveryTick = true;
            SkipIdenticalTicks = true;
        }

        /// <summary>
        /// Reads the five keys written by GetObjectData. A missing key makes deserialization throw.
        /// </summary>
        private IndicatorStudy(SerializationInfo info, StreamingContext context) : 
            base(info, context)
        {
            BarsBack = 
                (MaxBarsBackSettings)info.GetValue("BarsBack", typeof(MaxBarsBackSettings));

            AxisType = (EAxisType)info.GetValue("AxisType", typeof(EAxisType));

            SameAsSymbol = info.GetBoolean("SameAsSymbol");
            UpdateOnEveryTick = info.GetBoolean("UpdateOnEveryTick");
            SkipIdenticalTicks = info.GetBoolean("SkipIdenticalTicks");
        }

        public MaxBarsBackSettings BarsBack
        {
            get { return _barsBack; }
            set { _barsBack = value; }
        }

        public EAxisType AxisType
        {
            get { return _axisType; }
            set { _axisType = value;}
        }

        public bool SameAsSymbol
        {
            get { return _sameAsSymbol; }
            set { _sameAsSymbol = value; }
        }

        public bool UpdateOnEveryTick
        {
            get { return _updOnEveryTick; }
            set { _updOnEveryTick = value; }
        }

        public bool SkipIdenticalTicks
        {
            get { return _skipIdenticalTicks; }
            set { _skipIdenticalTicks = value; }
        }

        /// <summary>
        /// The cast throws InvalidCastException unless _tech is an IndicatorStudy. All five
        /// settings are copied, so a clone matches its source.
        /// </summary>
        protected override void AssignImpl(IStudy _tech)
        {
            var indi = (IndicatorStudy)_tech;
            BarsBack = indi.BarsBack;
            AxisType = indi.AxisType;
            SameAsSymbol = indi.SameAsSymbol;
            UpdateOnEveryTick = indi.UpdateOnEveryTick;
            SkipIdenticalTicks = indi.SkipIdenticalTicks;
        }

        /// <summary>
        /// The constructor's defaults are replaced at once by Assign, so the clone differs from
        /// this study only in its id.
        /// </summary>
        public override IStudy Clone(StudyID _study)
        {
            var indicator = new IndicatorStudy(_study, Language);
            indicator.Assign(this);
            return indicator;
        }

        /// <summary>
        /// Base data is written first, then the five settings under the names the serialization
        /// constructor reads.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("BarsBack", BarsBack);
            info.AddValue("AxisType", AxisType);
            info.AddValue("SameAsSymbol", SameAsSymbol);
            info.AddValue("UpdateOnEveryTick", UpdateOnEveryTick);
            info.AddValue("SkipIdenticalTicks", SkipIdenticalTicks);
        }

        private MaxBarsBackSettings _barsBack;
        private EAxisType _axisType;
        private bool _sameAsSymbol;
        private bool _updOnEveryTick;
        private bool _skipIdenticalTicks;
    }
}
