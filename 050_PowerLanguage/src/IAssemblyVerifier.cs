/// <summary>
/// Declares one call that checks a built assembly at a path; the final and first compile results
/// and the study list are passed by reference, so an implementation may replace them.
/// </summary>
internal interface IAssemblyVerifier {
    void DoVerifyAssembly(ref PowerLanguage.Common.AssemblyCompileResults _final, ref PowerLanguage.Common.AssemblyCompileResults _first, string _assembly_path, ref System.Collections.Generic.List<PowerLanguage.Common.IStudy> _studies, System.Collections.Generic.IEnumerable<string> _references);
}
