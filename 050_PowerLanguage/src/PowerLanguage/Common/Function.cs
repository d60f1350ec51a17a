/*
 * Study that describes a function by its return type and whether it is simple. Clone and Assign
 * copy these two values, and the serialization constructor and GetObjectData store them by name
 * alongside the base data.
 */
using System;
using System.Runtime.Serialization;

namespace PowerLanguage.Common
{
    [Serializable]
    public class Function : StudyBase, IFunctionStudy, IStudy
    {
        /// <summary>
        /// Used only by Clone. The double return type and non-simple flag are overwritten right
        /// after by Assign.
        /// </summary>
        private Function(StudyID _id, StudyLanguage _lang) 
            : this(_id, _lang, false, typeof(Double)) {}
        
        public Function(StudyID _id, StudyLanguage _lang, bool _is_simple, Type _ret_type) : 
            base(_id, _lang)
        {
            ReturnType = _ret_type;
            IsSimple = _is_simple;
        }

        /// <summary>
        /// The keys read here must match those written in GetObjectData.
        /// </summary>
        protected Function(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            ReturnType = 
                (Type)info.GetValue("ReturnType", typeof(Type));
            IsSimple = info.GetBoolean("IsSimple");
        }

        public Type ReturnType
        {
            get { return _ret_type; }
            set { _ret_type = value;}
        }

        public bool IsSimple
        {
            get { return _is_simple; }
            set { _is_simple = value; }
        }

        /// <summary>
        /// The cast throws InvalidCastException unless _tech is a Function.
        /// </summary>
        protected override void AssignImpl(IStudy _tech)
        {
            var fn = (Function)_tech;
            ReturnType = fn.ReturnType;
            IsSimple = fn.IsSimple;
        }

        /// <summary>
        /// The clone takes the new id but keeps this study's Language, then copies the function
        /// settings through Assign.
        /// </summary>
        public override IStudy Clone(StudyID _study)
        {
            var f = new Function(_study, Language);
            f.Assign(this);
            return f;
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("ReturnType", ReturnType);
            info.AddValue("IsSimple", IsSimple);
        }

        private Type _ret_type;
        private bool _is_simple;
    }
}
