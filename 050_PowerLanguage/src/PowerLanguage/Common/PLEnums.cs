namespace PowerLanguage.Common {
	/// <summary>
	/// Order matters: StudyID.TryGetLanguageFromFileName checks languages in declared order and
	/// takes the first existing file.
	/// </summary>
	public enum StudyLanguage {
		CS,
		VB,
		PY,
		// The editor's further languages. (No second name for a value here: the name of a language
		// or type is part of study file names and namespaces.)
		PowerLanguage,
		Unknown,
	}
	public enum StudyType {
		Indicator,
		Strategy,
		/// <summary>
		/// Only Function has a set value. Indicator and Strategy are 0 and 1, and the names go into
		/// namespaces and file names.
		/// </summary>
		Function = 'M',
	}
	public enum EStudyChangeAttributes {
		Added,
		Changed,
		Deleted,
		ReferencesChanged,
		// The names the server core (ESCA_*), its proxy (Study*) and the editor use.
		ESCA_NONE = Added,
		ESCA_RECREATE_GRAPH_OBJECTS = Changed,
		ESCA_DELETE = Deleted,
		StudyState = Added,
		StudyProperties = Changed,
		StudyDelete = Deleted,
		Created = Added,
		PropertiesChanged = Changed,
		Attributes = Changed,
		/// <summary>
		/// Values go on from Attributes (1). All is 2 like Deleted, Data1 is 3 like
		/// ReferencesChanged, Data2 is 4 and FullReload is 5.
		/// </summary>
		All,
		Data1,
		Data2,
		FullReload,
	}
	public enum StudiesCompileMode
	{
		Debug,
		Release,
		// The name the import/export component uses for an optimized build.
		Full = Release,
	}
	public enum EAxisType {
		Linear,
		SemiLog,
	}
	public enum MaxBarsBackType {
		Manual,
		Auto,
	}
}
