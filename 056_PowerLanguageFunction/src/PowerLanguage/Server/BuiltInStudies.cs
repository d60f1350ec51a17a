namespace PowerLanguage.Server
{
using System;
using System.Collections.Generic;
using Common;
using Function;

/// <summary>The functions of this library, as the built-in studies that the editor lists.</summary>
public static class BuiltInStudies
{
    /// <summary>One built-in function per public class deriving from FunctionSeries or FunctionSimple.</summary>
    public static IStudy[] GetBuiltInStudies()
    {
        var studies = new List<IStudy>();
        foreach (Type type in typeof(BuiltInStudies).Assembly.GetExportedTypes())
        {
            if (type.IsAbstract) { continue; }
            for (Type b = type.BaseType; b != null; b = b.BaseType)
            {
                if (!b.IsGenericType) { continue; }
                Type def = b.GetGenericTypeDefinition();
                if (def == typeof(FunctionSeries<>) || def == typeof(FunctionSimple<>))
                {
                    studies.Add(new BuiltInFunction(type.Name, def == typeof(FunctionSimple<>), b.GetGenericArguments()[0]));
                    break;
                }
            }
        }
        return studies.ToArray();
    }
}
}
