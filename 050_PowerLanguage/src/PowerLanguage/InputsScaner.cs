using System;
using System.Collections.Generic;
using System.Reflection;

namespace PowerLanguage
{
    /// <summary>
    /// Finds the inputs of a study: its public properties marked with the study API's Input attribute
    /// (matched by name, as the verifier sees the study from another assembly). An input that the
    /// platform can't both read and set makes the study invalid.
    /// </summary>
    public static class InputsScaner
    {
        public static List<PropertyInfo> Scan(Type _study_type, object _study)
        {
            var inputs = new List<PropertyInfo>();
            foreach (PropertyInfo prop in _study_type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                bool is_input = false;
                foreach (object attr in prop.GetCustomAttributes(true))
                    if (attr.GetType().Name == "InputAttribute")
                        is_input = true;
                if (!is_input)
                    continue;
                if (prop.GetGetMethod() == null || prop.GetSetMethod() == null)
                    throw new InvalidOperationException(string.Format("Input '{0}' of '{1}' must have a public get and set.", prop.Name, _study_type.FullName));
                inputs.Add(prop);
            }
            return inputs;
        }
    }
}
