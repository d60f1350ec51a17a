/*
 * Describes a strategy study: the StudyBase text and metadata plus order-generation options and a
 * SignalProperties object with chart styling. Deserialization reads its own fields after the base
 * ones and treats most of them as optional, giving them defaults when the stream lacks them.
 * Assign and Clone copy these settings between studies, deep-copying the styling through a
 * binary-formatter round trip.
 */
namespace PowerLanguage.Common
{

    using System;
    using System.IO;
    using System.Runtime.Serialization;
    using System.Runtime.Serialization.Formatters.Binary;

    [Serializable]
    public sealed class SignalStudy : StudyBase, ISignalStudy
    {
        private SignalProperties m_SignalProperties;
        private IOGMode? m_IOGMode;
        private ExitFromOneEntryOnce m_ExitFromOneEntryOnce;
        private bool m_NextBarOpen;
        private bool m_AllowSendOrdersAlways;

        public SignalStudy(StudyID _id, StudyLanguage _lang)
            : base(_id, _lang)
        {
            // A null IOGMode means no mode has been chosen; the two bool flags start at false.
            m_IOGMode = null;
            m_ExitFromOneEntryOnce = ExitFromOneEntryOnce.False;
        }

        /// <summary>
        /// Only m_IOGMode and m_SignalProperties are read without a fallback, so a stream missing
        /// either one throws. The other three fall back to False or false through their catch
        /// blocks when absent.
        /// </summary>
        private SignalStudy(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            m_IOGMode = (IOGMode?)info.GetValue("m_IOGMode",
                                             typeof (IOGMode?));
            try
            {
                m_ExitFromOneEntryOnce =
                    (ExitFromOneEntryOnce)info.GetValue(
                                            "m_ExitFromOneEntryOnce",
                                            typeof(ExitFromOneEntryOnce));
            }
            catch (SystemException)
            {
                m_ExitFromOneEntryOnce = ExitFromOneEntryOnce.False;
            }
            m_SignalProperties = (SignalProperties)info.GetValue(
                "m_SignalProperties", typeof(SignalProperties));
            try
            {
                m_NextBarOpen = info.GetBoolean("m_NextBarOpen");
            }
            catch (SystemException)
            {
                m_NextBarOpen = false;
            }
            try
            {
                m_AllowSendOrdersAlways = info.GetBoolean(
                    "m_AllowSendOrdersAlways"
                    );
            }
            catch (SystemException)
            {
                m_AllowSendOrdersAlways = false;
            }
        }

        #region ISerializable Members
        public override void GetObjectData(SerializationInfo info,
            StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("m_IOGMode", this.m_IOGMode);
            info.AddValue("m_ExitFromOneEntryOnce",
                this.m_ExitFromOneEntryOnce);
            info.AddValue("m_SignalProperties", this.m_SignalProperties);
            info.AddValue("m_NextBarOpen", m_NextBarOpen);
            info.AddValue("m_AllowSendOrdersAlways", m_AllowSendOrdersAlways);
        }
        #endregion ISerializable Members

        public IOGMode? IOGMode
        {
            get { return m_IOGMode; }
            set { m_IOGMode = value; }
        }

        public ExitFromOneEntryOnce ExitFromOneEntryOnce
        {
            get { return m_ExitFromOneEntryOnce; }
            set { m_ExitFromOneEntryOnce = value; }
        }

        /// <summary>
        /// StudyBase.Assign calls this after the shared fields are copied; the cast throws
        /// InvalidCastException when the source is not a SignalStudy.
        /// </summary>
        protected override void AssignImpl(IStudy _tech)
        {
            SignalStudy _st = (SignalStudy)_tech;
            this.m_IOGMode = _st.IOGMode;
            this.m_ExitFromOneEntryOnce = _st.m_ExitFromOneEntryOnce;
            // Copies the SignalProperties object, so each study keeps its own afterward.
            this.Properties = CopyProperties(_st.Properties);
            this.NextBarOpen = _st.NextBarOpen;
            this.AllowSendOrdersAlways = _st.AllowSendOrdersAlways;
        }

        /// <summary>
        /// The clone gets the new ID but the same language. Assign then copies everything else and,
        /// because it is the saving variant, stamps LastModify if the source was marked changed and
        /// clears the clone's Changed flag.
        /// </summary>
        public override IStudy Clone(StudyID _study)
        {
            SignalStudy _st = new SignalStudy(_study, Language);
            _st.Assign(this);
            return _st;
        }

        /// <summary>
        /// Serializing to memory and reading back yields a fresh object graph, with new
        /// dictionaries and style objects, built through the ISerializable code of
        /// SignalProperties.
        /// </summary>
        private static SignalProperties CopyProperties(SignalProperties _src)
        {
            using (MemoryStream _ms = new MemoryStream())
            {
                BinaryFormatter _bf = new BinaryFormatter();
                _bf.Serialize(_ms, _src);
                _ms.Position = 0;
                return (SignalProperties)_bf.Deserialize(_ms);
            }
        }

        public SignalProperties Properties
        {
            // The set is created lazily, so a study whose field is null still returns a default
            // set here, and CopyProperties never receives null from this getter.
            get { return m_SignalProperties ?? (m_SignalProperties =
                new SignalProperties()); }
            set { m_SignalProperties = value; }
        }

        public bool NextBarOpen
        {
            get { return m_NextBarOpen; }
            set { m_NextBarOpen = value; }
        }

        public bool AllowSendOrdersAlways
        {
            get { return m_AllowSendOrdersAlways; }
            set { m_AllowSendOrdersAlways = value; }
        }
    }
}
