/*
 * Defines the study contract. IStudy carries the identity (name, type, language, ID), the source
 * text and references, file name and modification state, the change, compile and standard flags,
 * and calls to assign, clone, flush and delete. IIndicatorStudy, ISignalStudy and IFunctionStudy
 * each extend it with the settings of their own kind, so code holding an IStudy must cast to reach
 * them.
 */
using System;
using StudyID = PowerLanguage.Common.StudyID;

namespace PowerLanguage.Common {
	public interface IIndicatorStudy : IStudy {
		MaxBarsBackSettings BarsBack { get; set; }
		EAxisType AxisType { get; set; }
		bool SameAsSymbol { get; set; }
		bool UpdateOnEveryTick { get; set; }
		bool SkipIdenticalTicks { get; set; }
	}
	public interface ISignalStudy : IStudy {
		/// <summary>
		/// The type is nullable, so a signal may carry no mode value at all.
		/// </summary>
		IOGMode? IOGMode { get; set; }
		ExitFromOneEntryOnce ExitFromOneEntryOnce { get; set; }
		SignalProperties Properties { get; set; }
		bool NextBarOpen { get; set; }
		bool AllowSendOrdersAlways { get; set; }
	}
	public interface IFunctionStudy : IStudy{
		Type ReturnType { get; set; }
		bool IsSimple { get; set; }
	}
	public interface IStudy {
		string Name { get; }
		StudyType Type { get; }
		StudyLanguage Language { get; }
		StudyID ID { get; }
		bool IsCreatable { get; }
		string Text { get; set; }
		string[] References { get; set; }
		void Assign(IStudy _tech);
		void PureAssign(IStudy _tech);
		void FlushChanges(StudiesSourcesFiles _params);
		string FileName { get; }
        DateTime LastModify { get; }
        bool Changed { get; }
		bool Compiled { get; set; }
		void Change();
		void Change(bool _properties_only);
		bool Standard { get; set; }
		IStudy Clone(StudyID _study);
        bool UseStrategyInfo { get; }
        bool RecoverDrawings { get; set; }
        bool ProcessMouseEvents { get; set; }
        string FileNameOnly { get; }
        bool BuiltIn { get; }
		bool ContainReference(string missingRefFile);
		void Delete();
	}
}
