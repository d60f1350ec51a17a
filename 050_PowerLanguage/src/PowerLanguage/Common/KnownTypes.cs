/*
 * Builds a static index of the types and members in two assemblies under Utils.RootPath's Bin
 * folder, filled once by the static constructor. FullTypeName looks up types by short name and
 * MemberInfo looks up members by declaring type full name plus member name. A missing file or load
 * failure surfaces as a TypeInitializationException on first use.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace PowerLanguage.Common
{
    public static class KnownTypes
    {

        public static readonly string[] s_assemblies = 
        {
            Utils.RootPath + @"Bin\PowerLanguage.dll",
            Utils.RootPath + @"Bin\PowerLanguage.Function.dll"
        };

        static KnownTypes()
        {
            foreach (string ass in s_assemblies)
                AddAssembly(ass);
        }

        private static void AddAssembly(string _file)
        {
            Assembly ass = Assembly.LoadFile(_file);
            foreach (Type type in ass.GetTypes())
            {
                // NormName drops the generic arity, so "List`1" is stored as "List". A later type
                // with the same short name replaces an earlier one.
                _fcsTypes[NormName(type.Name)] = type;
                
                // Also stores an alias with every "Study" removed, so "IndicatorStudy" is also
                // found as "Indicator".
                if (type.Name.EndsWith("Study"))
                    _fcsTypes[type.Name.Replace("Study", string.Empty)] = type;

                AddTypeMembers(type);
            }
        }


        private static void AddTypeMembers(Type _type)
        {
            foreach (MemberInfo mem in _type.GetMembers(
                BindingFlags.Instance | 
                BindingFlags.Static | 
                BindingFlags.Public | 
                BindingFlags.NonPublic))
            {
                // Keys use the declaring type, so inherited members are stored under their base
                // type. Overloads share one key, and only the last one kept stays.
                _fcsMembers[MakeMemberName(mem.DeclaringType.FullName, mem.Name)] = mem;
            }
        } 

        private static string MakeMemberName(string _dearningType, string _memberName)
        {
            return string.Format("{0}.{1}", _dearningType, _memberName);
        }

        private static string NormName(string _name)
        {
            int index = _name.IndexOf('`');
            if (0 > index) return _name;
            return _name.Substring(0, index);
        }

        /// <summary>
        /// Exact, case-sensitive match against the stored short names. Null when none is found.
        /// </summary>
        public static Type FullTypeName(string partial_name)
        {
            Type type;
            if (_fcsTypes.TryGetValue(partial_name, out type))
                return type;

            return null;
        }

        /// <summary>
        /// declaring_t must be the full type name used when the index was built. Null when no
        /// member is found.
        /// </summary>
        public static MemberInfo MemberInfo(string declaring_t, string member_name)
        {
            MemberInfo member;
            if (_fcsMembers.TryGetValue(
                MakeMemberName(declaring_t, member_name), out member))
                return member;

            return null;
        }

        private static readonly Dictionary<string, Type> _fcsTypes = 
            new Dictionary<string, Type>();

        private static readonly Dictionary<string, MemberInfo> _fcsMembers =
            new Dictionary<string, MemberInfo>();
    }
}
