/*
 * Checks that a compiled assembly contains the studies it is meant to hold. The assembly is loaded
 * with its extra modules, and two sets of candidate types are gathered: its exported CLR types,
 * and the Python classes defined by scripts stored as manifest resources. Each study is then
 * matched by name, checked against its expected base class, and passed through attribute
 * application and input scanning. Results go into the caller's result objects, and the study's
 * Compiled flag is set. A Python engine made for each call is shut down when the call ends;
 * helpers also find or create Python classes from script text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.Scripting.Hosting;
using IronPython.Hosting;
using IronPython.Runtime.Types;

namespace PowerLanguage.Common
{
    public sealed class AssemblyVerifier : MarshalByRefObject, IAssemblyVerifier
    {
        /// <summary>
        /// Each study's result is added to both _comp_res and _notifier, so both end up with the
        /// same errors. Any exception is traced and rethrown, after the studies verified so far
        /// have already been accumulated.
        /// </summary>
        public void DoVerifyAssembly(ref AssemblyCompileResults _notifier, ref AssemblyCompileResults _comp_res, string _path2asm, ref List<IStudy> _for_verify, IEnumerable<string> _net_modules)
        {
            ScriptEngine py_engine = null;
            try {
                py_engine = IronPython.Hosting.Python.CreateEngine();

                Assembly asm = LoadAssembly(_path2asm, _net_modules);
                Type[]   extracted_types;
                PythonType[] python_types;
                // The resolver is built from the references of every study being verified and
                // stays alive through type extraction and every Verify call. It is disposed only
                // after the last study is done.
                using (ExtAsmResolver res = new ExtAsmResolver{ AssemblyRefs = CSCompiler.ExtractReferences(false, _for_verify.ToArray()) }) {
                    ExtractTypes(asm, py_engine, out extracted_types, out python_types);
                    foreach (IStudy for_verifying in _for_verify) {
                        AssemblyCheckingResults v_res = Verify(py_engine, _path2asm, extracted_types, python_types, for_verifying);
                        _comp_res.Accumulate(v_res);
                        _notifier.Accumulate(v_res);
                    }
                }
            }
            catch (Exception ex) { 
                System.Diagnostics.Trace.TraceError(ex.ToString());
                throw;
            }
            finally {
                if (py_engine != null) {
                    // Shutdown runs on success and on failure alike, so the engine's runtime never
                    // outlives this call.
                    py_engine.Runtime.Shutdown();
                    py_engine = null;
                }
            }
        }

        /// <summary>
        /// Returns the main assembly with every listed module attached; a module it already reports
        /// is left as it is.
        /// </summary>
        static Assembly LoadAssembly(string _path, IEnumerable<string> _net_modules)
        {
            var res = System.Reflection.Assembly.LoadFrom(_path);
            foreach (string net_module in _net_modules)
            {
                FileInfo fi = new FileInfo(net_module);
                // Each extra module is loaded by file name alone, so it must match the module name
                // recorded in the assembly's manifest. A runtime that has already loaded it from
                // beside the manifest (Mono, which has no LoadModule) keeps that one.
                if (res.GetModule(fi.Name) == null)
                    res.LoadModule(fi.Name, File.ReadAllBytes(fi.FullName));
            }
            return res;
        }

        /// <summary>
        /// CLR candidates are only the exported types. Python candidates come from reading each
        /// manifest resource as text and running it as a script; Distinct removes a type found
        /// twice. The engine is needed only when resources exist, and with none the Python list is
        /// empty.
        /// </summary>
        static void ExtractTypes(Assembly _asm, ScriptEngine _py_engine, out Type[] _out_types, out PythonType[] _python_types)
        {
            _out_types = _asm.GetExportedTypes();

            var res_names = _asm.GetManifestResourceNames();
            if (CollectionChecks.HasItems(res_names)) {
                if (_py_engine == null)
                    throw new NullReferenceException("Python script engine is null");
                List<PythonType> types = new List<PythonType>();
                foreach (var rn in res_names) {
                    using (Stream s = _asm.GetManifestResourceStream(rn))
                    using (StreamReader sr = new StreamReader(s))
                        types.AddRange(GetPythonTypes(sr.ReadToEnd(), _py_engine));
                }
                _python_types = types.Distinct().ToArray();
            }
            else
                _python_types = new PythonType[0];
        }

        /// <summary>
        /// Returns null when the assembly has no resources or no Python class matches. When no
        /// engine is passed in, one is created here.
        /// </summary>
        public static object GetInstancePythonObject(
            ScriptEngine engine,
            string assemblyPath,
            string techName,
            object ctx)
        {
            object pythonInstance = null;

            System.Reflection.Assembly asm = System.Reflection.Assembly.LoadFrom(assemblyPath);
            var res_names = asm.GetManifestResourceNames();
            if (CollectionChecks.HasItems(res_names)) {
                if (engine == null)
                    engine = Python.CreateEngine();

                bool done = false;
                // For techName "a.b.MyStudy" this gives "MyStudy". Only resources whose names
                // contain "mystudy" in any case are run, and a class named "mystudy" matches too.
                string class_name = techName.Split('.').Last();
                foreach (var rn in res_names) {
                    if (rn.ToLowerInvariant().Contains(class_name.ToLowerInvariant())) {
                        using (Stream s = asm.GetManifestResourceStream(rn))
                        using (StreamReader sr = new StreamReader(s)) {
                            PythonType[] types = GetPythonTypes(sr.ReadToEnd(), engine);

                            foreach (PythonType type in types)
                                if (class_name.Equals(PythonType.Get__name__(type), StringComparison.InvariantCultureIgnoreCase)) {
                                    // ctx is passed as the constructor argument of the matched
                                    // Python class.
                                    pythonInstance = engine.Operations.CreateInstance(type, ctx);
                                    done = true;
                                    break;
                                }
                        }
                    }
                    // The break above only leaves the type loop; this flag also ends the resource
                    // loop, so the first match wins.
                    if (done)
                        break;
                }
            }
            return pythonInstance;
        }

        /// <summary>
        /// Runs the script and keeps only the top-level variables that are Python types. A
        /// failure in running the script is thrown to the caller with its message; a variable
        /// that can't be read is skipped.
        /// </summary>
        public static PythonType[] GetPythonTypes(string codeSource, ScriptEngine engine = null)
        {
            List<PythonType> result = new List<PythonType>();

            if (engine == null)
                engine = Python.CreateEngine();

            // A new scope per call keeps variables from earlier scripts out of this result.
            ScriptScope scope = engine.CreateScope();
            try {
                engine.Execute(codeSource, scope);
                IEnumerable<string> vars = scope.GetVariableNames();
                foreach (string varName in vars)
                    try {
                        // The cast yields null for values that aren't Python types, such as
                        // functions or plain values, and those are skipped.
                        PythonType pythonType = scope.GetVariable(varName) as PythonType;
                        if (pythonType != null)
                            result.Add(pythonType);
                    }
                    catch (Exception)
                    {
                    }
            }
            catch (Exception)
            {
                throw;
            }

            return result.ToArray();
        }

        /// <summary>
        /// Returns true when a Python type's __name__ equals the last segment of the study's full
        /// name, compared case-sensitively. For anything but a function, its CLR type must also
        /// inherit from the study's base. Only the first name match is judged; if it fails the base
        /// check, the search ends with false.
        /// </summary>
        public static bool VerifyAndCreatePythonTech(ScriptEngine engine, PythonType[] pTypes, StudyID _id)
        {
            if (engine == null)
                throw new Exception("ScriptEngine is NULL");
            bool result = false;
            if (pTypes != null && CollectionChecks.HasItems(pTypes))
                foreach (PythonType pType in pTypes)
                    if (_id.FullName.Split('.').Last() == PythonType.Get__name__(pType)) {
                        if (_id.Type != StudyType.Function && !CSCompiler.InheritsFromStudy(_id, pType.__clrtype__()))
                            break;
                        result = true;
                        break;
                    }
            return result;
        }

        /// <summary>
        /// Checks run in a fixed order. No candidate types at all is an error. A study that is
        /// missing or abstract is not an error: the result is Good with Compiled false. Compiled
        /// becomes true only after attribute application and input scanning both succeed.
        /// </summary>
        static AssemblyCheckingResults Verify(ScriptEngine _py_engine, string _path2asm, Type[] _types, PythonType[] _python_types, IStudy _for_verifying)
        { 
            StudyID id = _for_verifying.ID;

            if (_types.Length == 0 && _python_types.Length == 0)
                return new AssemblyCheckingResults(CSCompiler.CreateErrorList(id, ResourceStrings.NotExportedType_Msg));

            bool found = false;
            Type for_verifying_type = null;
            foreach (Type type in _types)
                if (type.FullName == id.FullName) {
                    // Functions are exempt from the base-class check; every other study type must
                    // inherit from its declared base.
                    if (id.Type != StudyType.Function && !CSCompiler.InheritsFromStudy(id, type))
                        return new AssemblyCheckingResults(CSCompiler.CreateErrorList(id, string.Format(ResourceStrings.InvalidBaseClass_Msg, id.FullName, id.BaseClassTypeName)));
                    found = true;
                    for_verifying_type = type;
                    break;
                }

            // An exported CLR type with the full name wins. Python classes are consulted only
            // without one, and are matched by short name: study "Ns.MyInd" matches a Python class
            // named "MyInd".
            if (!found && _python_types != null && CollectionChecks.HasItems(_python_types))
                foreach (PythonType pt in _python_types)
                    if (id.FullName.Split('.').Last() == PythonType.Get__name__(pt)) {
                        if (id.Type != StudyType.Function && !CSCompiler.InheritsFromStudy(id, pt.__clrtype__()))
                            return new AssemblyCheckingResults(CSCompiler.CreateErrorList(id, string.Format(ResourceStrings.InvalidBaseClass_Msg, id.FullName, id.BaseClassTypeName)));
                        found = true;
                        for_verifying_type = pt.__clrtype__();
                        break;
                    }

            if (!found) {
                _for_verifying.Compiled = false;
                return AssemblyCheckingResults.Good;
            }
            // An abstract type can't be instantiated, so it is treated like a study that isn't
            // there.
            if (for_verifying_type.IsAbstract) {
                _for_verifying.Compiled = false;
                return AssemblyCheckingResults.Good;
            }
            try {
                CSCompiler.ApplyStudyAttributes(_py_engine, _path2asm, for_verifying_type, _for_verifying, null);
            }
            catch (Exception ex) {
                // Attribute failures report both the exception message and its stack trace, while
                // input scan failures below report the message only.
                return new AssemblyCheckingResults(CSCompiler.CreateErrorList(id, string.Format(AssemblyVerify_Msg, ex.Message, ex.StackTrace)));
            }
            try {
                InputsScaner.Scan(for_verifying_type, null);
            }
            catch (Exception ex) {
                return new AssemblyCheckingResults(CSCompiler.CreateErrorList(id, ex.Message));
            }
            _for_verifying.Compiled = true;
            return AssemblyCheckingResults.Good;
        }

        /// <summary>
        /// {0} is the exception message and {1} its stack trace.
        /// </summary>
        const string AssemblyVerify_Msg = "[SampleTrader] AssemblyVerify - {0} - {1}";
    }
}
