using System;

// The study attributes and settings that a study's class carries, read by CSCompiler.ApplyStudyAttributes
// when a compiled study is verified, and stored on SignalStudy/IndicatorStudy.
namespace PowerLanguage
{
    /// <summary>Intra-bar order generation of a signal.</summary>
    public enum IOGMode
    {
        Disabled,
        Enabled,
    }

    public enum ExitFromOneEntryOnce
    {
        False,
        True,
        /// <summary>The value a signal gets when neither its class nor its stored info sets one.</summary>
        Value = False,
    }

    /// <summary>The marks of a signal on the chart, the keys of SignalProperties' styles.</summary>
    public enum SignalPart
    {
        Entry,
        Exit,
        ExitStop,
        ExitProfit,
    }

    /// <summary>An attribute that sets one on/off property of a study.</summary>
    public interface IBoolValueAttribute
    {
        bool Value { get; }
    }

    public abstract class BoolValueAttribute : Attribute, IBoolValueAttribute
    {
        protected BoolValueAttribute(bool _value) { Value = _value; }
        public bool Value { get; private set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class RecoverDrawingsAttribute : BoolValueAttribute { public RecoverDrawingsAttribute(bool _value) : base(_value) { } }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class MouseEventsAttribute : BoolValueAttribute { public MouseEventsAttribute(bool _value) : base(_value) { } }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class SameAsSymbolAttribute : BoolValueAttribute { public SameAsSymbolAttribute(bool _value) : base(_value) { } }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class SkipIdenticalTicksAttribute : BoolValueAttribute { public SkipIdenticalTicksAttribute(bool _value) : base(_value) { } }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class UpdateOnEveryTickAttribute : BoolValueAttribute { public UpdateOnEveryTickAttribute(bool _value) : base(_value) { } }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CalcAtOpenNextBarAttribute : BoolValueAttribute { public CalcAtOpenNextBarAttribute(bool _value) : base(_value) { } }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AllowSendOrdersAlwaysAttribute : BoolValueAttribute { public AllowSendOrdersAlwaysAttribute(bool _value) : base(_value) { } }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class IOGModeAttribute : Attribute
    {
        public IOGModeAttribute(IOGMode _value) { Value = _value; }
        public IOGMode Value { get; private set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExitFromOneEntryOnceAttribute : Attribute
    {
        public ExitFromOneEntryOnceAttribute(ExitFromOneEntryOnce _value) { Value = _value; }
        public ExitFromOneEntryOnce Value { get; private set; }
    }

    /// <summary>The settings a study states about itself; a null value means "not stated".</summary>
    public interface IStudyInfo
    {
        bool? GetRecoverDrawings();
        bool? GetMouseEvents();
    }

    public interface IIndicatorInfo : IStudyInfo
    {
        bool? GetSameAsSymbol();
        bool? GetSkipIdenticalTicks();
        bool? GetUpdateOnEveryTick();
    }

    public interface ISignalInfo : IStudyInfo
    {
        IOGMode? GetIOGMode();
        ExitFromOneEntryOnce? GetExitFromOneEntryOnce();
        bool? GetCalcAtOpenNextBar();
        bool? GetAllowSendOrdersAlways();
    }
}
