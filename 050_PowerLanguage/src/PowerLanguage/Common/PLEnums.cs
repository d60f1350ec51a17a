namespace PowerLanguage.Common {
	public enum StudyLanguage {
		CS,
		VB,
		PY,
	}
	public enum StudyType {
		Indicator,
		Strategy,
		Function = 'M',
	}
	public enum EStudyChangeAttributes {
		Added,
		Changed,
		Deleted,
		ReferencesChanged
	}
	public enum StudiesCompileMode
	{
		Debug,
		Release,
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
