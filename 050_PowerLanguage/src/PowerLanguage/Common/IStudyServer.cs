/*
 * Defines the study server and the delegates its events use. Clients subscribe to change,
 * change-query, compile and output events, and add, change or delete studies by object or by
 * StudyID. Compile returns results directly, while ECompile reports a final and a first result
 * pair.
 */
using System;
using System.Collections.Generic;
using IStudy = PowerLanguage.Common.IStudy;

namespace PowerLanguage.Common {
	public delegate void TCompileEvent(AssemblyCompileResults _final, AssemblyCompileResults _first);
	public delegate void TStudyChanged(IStudy[] _techs, EStudyChangeAttributes _type);
	public delegate void TOnOutput(params string[] _data);
	/// <summary>
	/// The handler answers through the passed IAnswer4StudyChangeRequest by calling Permit or
	/// Decline with study IDs.
	/// </summary>
	public delegate void TQueryStudiesForChange(StudyID[] _studies, EStudyChangeAttributes _type, IAnswer4StudyChangeRequest _answer);
	public interface IStudyServer : IDisposable {
		event TStudyChanged EChange;
		event TQueryStudiesForChange EQueryForChange;
		event TCompileEvent ECompile;
		event TOnOutput EOutput;
		void Output(string[] _data);
		void GetAll(TStudyChanged _sink);
		void Add(params IStudy[] _tech);
		void Delete(params StudyID[] _study);
		void Change(params IStudy[] _tech);
		void Change(bool _properties_only, params IStudy[] _tech);

		AssemblyCompileResults Compile(StudiesCompileParams _params);
        bool CompiledOnStart { get; }
		void LazyCompile();
        string CurrentAssemblyPath { get; }
		List<string> Obfuscators { get; }
		List<IStudy> ProtectTechniques(string _obf_name, List<IStudy> techniques, List<string> _func_names);
	}
}
