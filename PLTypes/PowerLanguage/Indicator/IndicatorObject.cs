using System;

namespace PowerLanguage
{
    /// <summary>Marks a public property of a study as one of its inputs, which the user sets.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class InputAttribute : Attribute
    {
    }
}

namespace PowerLanguage.Indicator
{
    /// <summary>An indicator: a study that calculates and plots, with no orders.</summary>
    public abstract class IndicatorObject : CStudyControl
    {
        protected IndicatorObject() { }
    }
}
