using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.Serialization;

namespace PowerLanguage.Common
{
    /// <summary>
    /// Binds only the types that saved studies hold, and the types given for the file around them
    /// (its content class and the collections it keeps the studies in); any other type in the data
    /// is refused with a SerializationException.
    /// </summary>
    public sealed class StudyDataBinder : SerializationBinder
    {
        private static readonly Type[] s_study_types =
        {
            typeof(IStudy), typeof(IndicatorStudy), typeof(SignalStudy), typeof(Function), typeof(BuiltInFunction),
            typeof(StudyID), typeof(StudyType), typeof(StudyLanguage), typeof(List<string>),
            typeof(MaxBarsBackSettings), typeof(MaxBarsBackType), typeof(EAxisType), typeof(IOGMode), typeof(ExitFromOneEntryOnce),
            typeof(SignalProperties), typeof(Dictionary<int, ArrowStyle>), typeof(KeyValuePair<int, ArrowStyle>), typeof(ArrowStyle),
            typeof(Dictionary<int, LabelStyle>), typeof(KeyValuePair<int, LabelStyle>), typeof(LabelStyle),
            typeof(ConnectionLineStyle), typeof(Color), typeof(int),
            // A function's return type is written as the holder that stands for a System.Type.
            typeof(object).Assembly.GetType("System.UnitySerializationHolder")
        };

        private readonly Type[] m_file_types;

        public StudyDataBinder(params Type[] _file_types)
        {
            m_file_types = _file_types;
        }

        public override Type BindToType(string assemblyName, string typeName)
        {
            Type type = Type.GetType(typeName + ", " + assemblyName, false);
            if (type != null && (Admits(type) || IsKeyComparer(type)))
                return type;
            throw new SerializationException("Unexpected type in study data: " + typeName);
        }

        private bool Admits(Type _type)
        {
            return Array.IndexOf(s_study_types, _type) >= 0 || Array.IndexOf(m_file_types, _type) >= 0;
        }

        /// <summary>
        /// The runtime's own equality comparer, which a dictionary or set of admitted keys writes.
        /// </summary>
        private bool IsKeyComparer(Type _type)
        {
            return _type.IsGenericType && _type.Assembly == typeof(object).Assembly && Admits(_type.GetGenericArguments()[0])
                && typeof(EqualityComparer<>).MakeGenericType(_type.GetGenericArguments()[0]).IsAssignableFrom(_type);
        }
    }
}
