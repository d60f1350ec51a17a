/*
 * A C# function study known by name alone, which always reports itself as built-in, compiled and
 * unchanged; assigning Compiled has no effect.
 */
using System;
using System.Runtime.Serialization;

namespace PowerLanguage.Common
{
    [Serializable]
    public sealed class BuiltInFunction : Function
    {
        public BuiltInFunction(string _name, bool _is_simple, Type _ret_type)
            : base(new StudyID(_name, StudyType.Function), StudyLanguage.CS, _is_simple, _ret_type)
        { }

        BuiltInFunction(SerializationInfo _info, StreamingContext _context) : base(_info, _context) { }

        public override bool Changed { get { return false; } }
        public override bool BuiltIn { get { return true; } }
        public override bool Compiled { get { return true; } set { } }
    }
}
