/*
 * Compiles trading studies written in C#, VB or Python and ties each compiler error to the study
 * that caused it. Compile builds one module per language through DoCompileStudies and links them
 * with /addmodule into one assembly at a temporary path. While errors can be pinned to studies, it
 * drops the failing studies and builds again; CompileLibrary follows the same pattern through
 * DoCompileLibrary. ExtractReferences supplies the reference lists, and DoVerifyAssembly checks a
 * finished build inside a throwaway AppDomain.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Diagnostics;
using System.CodeDom.Compiler;
using System.Reflection;
using PowerLanguage.PlatformIndependence;
using IronPython.Hosting;
using Microsoft.Scripting.Hosting;

namespace PowerLanguage.Common
{
    public static class CSCompiler
    {
		/// <summary>
		/// Same provider object as the CS entry of m_LangCompillers. It is used directly for the
		/// Python path and the final link because the map has no PY entry.
		/// </summary>
		private static readonly CodeDomProvider m_CSharpCompiller;
		/// <summary>
		/// Only CS and VB are filled in, so a PY lookup here would throw KeyNotFoundException; the
		/// Python branches never look up this map.
		/// </summary>
		private static readonly Dictionary<StudyLanguage, CodeDomProvider> m_LangCompillers;

		static CSCompiler()
        {
			m_LangCompillers = new Dictionary<StudyLanguage, CodeDomProvider>();
			// One options dictionary is shared by both providers, so C# and VB are both compiled
			// with compiler version v4.0.
			var dict = new Dictionary<string, string> { { "CompilerVersion", "v4.0" } };
			m_LangCompillers[StudyLanguage.CS] = m_CSharpCompiller = new Microsoft.CSharp.CSharpCodeProvider(dict);
			m_LangCompillers[StudyLanguage.VB] = new Microsoft.VisualBasic.VBCodeProvider(dict);
        }

		/// <summary>
		/// Framework assemblies are given by bare file name and the compiler resolves them; the
		/// rest are full paths under Utils.RootPath. Every compile references the whole list, and
		/// the dependency walk in ExtractReferences uses it as an exclusion list unless _full is
		/// set.
		/// </summary>
		private static readonly string[] s_standard_assemblies = new[]
		{ 
			"mscorlib.dll",
			"System.dll",
			"System.Core.dll",
			"System.Data.dll",
            "System.Drawing.dll",
            "Microsoft.CSharp.dll",
			"System.Xml.dll",
            Path.Combine( Utils.RootPath, @"IronPython.dll" ),
            Path.Combine( Utils.RootPath, @"IronPython.Modules.dll" ),
            Path.Combine( Utils.RootPath, @"Microsoft.Scripting.dll" ),
            Path.Combine( Utils.RootPath, @"PLTechTypes.dll" ),
            Path.Combine( Utils.RootPath, @"PLTypes.dll" ),
            Path.Combine( Utils.RootPath, @"ManagedStudies.dll" ),
            Path.Combine( Utils.RootPath, @"PowerLanguage.Function.dll" ),
            Path.Combine( Utils.RootPath, @"PLUtil.dll" ),
            Path.Combine( Utils.RootPath, @"ProductPath.dll" ),
            Path.Combine( Utils.RootPath, @"PLCommon.dll" ),
            Path.Combine( Utils.RootPath, @"PLPlatform.dll" ),
            Path.Combine( Utils.RootPath, @"Applications", @"IntelliSense.dll" ),
            Path.Combine( Utils.RootPath, @"Applications", @"CommTask.dll" )
		};
		public static string[] StandardAssemblies
		{
			get { return s_standard_assemblies; }
		}

		/// <summary>
		/// Builds one module per study language, then an empty C# assembly that links those
		/// modules (the verifier loads them as the assembly's modules). The first language whose compile fails returns its results at once, so
		/// the later languages are not built in that pass.
		/// </summary>
		private static CompilerResults DoCompileStudies( StudiesCompileParams _params, List<IStudy> _used_techs, List<string> _link )
        {
			List<string> assemblies_list = new List<string>();
			FileInfo assemblyFileInfo = null;
			// The first call creates the temporary FileInfo and later calls reuse it through ref,
			// so the final assembly and every module share one base path. For base path X, the
			// modules are X_CS and X_VB with Utils.LibraryExtension appended, and the final
			// assembly is X.
			var parameters = PrepareCompilerParams( _params, ref assemblyFileInfo );
			foreach ( StudyLanguage lang in Enum.GetValues( typeof( StudyLanguage ) ) )
			{
				// The order of the StudyLanguage enum sets the build order. A language with no
				// study is skipped and gets no module.
				IStudy[] techs = _used_techs.Where( _tech => _tech.Language == lang ).ToArray();
				List<string> techs_names = new List<string>();
				techs_names.AddRange( techs.Select( _tech => _tech.FileName ).ToArray() );
				if ( techs_names.Count == 0 )
					continue;
				string[] sa_standard_assemblies;
				// A fresh parameter object is made for each language, so the options and
				// references added below do not pile up across loop passes.
				var paramsWithRef = PrepareCompilerParams( _params, ref assemblyFileInfo );
				paramsWithRef.ReferencedAssemblies.AddRange( StandardAssemblies );

				// Adds only this language's study references, with neither the standard list nor
				// the dependency walk.
				ExtractReferences( techs, out sa_standard_assemblies );
				paramsWithRef.ReferencedAssemblies.AddRange( sa_standard_assemblies );

				// Built as a netmodule so that the final compile can pull it in with /addmodule.
				paramsWithRef.CompilerOptions += " /target:module";
				var outputAssembly = paramsWithRef.OutputAssembly + "_" + lang + "." + Utils.LibraryExtension;
				paramsWithRef.OutputAssembly = outputAssembly;

				CompilerResults currResult = null;
				if ( lang == StudyLanguage.PY )
				{
					// The Python list is rebuilt below, and each study adds either its own file or
					// a wrapped temporary copy of it.
					techs_names.Clear();

					var engine = Python.CreateEngine();
					var pythonErrors = new List<CompilerError>();
					// The folder sits under the system temp path and is named after the current
					// second. It is deleted once this language's branch finishes.
					string tempDir = string.Format( @"{0}PL_{1}", Path.GetTempPath(),
						DateTime.Now.ToString( "yyyyMMddHHmmss" ) );
					if ( !Directory.Exists( tempDir ) )
						Directory.CreateDirectory( tempDir );
					foreach ( IStudy tech in techs )
						try
						{
                            // A Python study with references is scanned for an embedded script
                            // whose resource-name prefix it imports.
                            if( !tech.References.IsNullOrEmpty() )
                            {
                                string pythonScript = File.ReadAllText( tech.FileName );
                                bool resourceAdded = false;
                                foreach ( string res in tech.References )
                                {
                                    if( File.Exists( res ) )
                                    {
                                        // The referenced assembly is loaded into the current
                                        // AppDomain so its manifest resource names can be read.
                                        Assembly asm = Assembly.LoadFrom( res );
                                        string[] resn = asm.GetManifestResourceNames();
                                        foreach ( string rn in resn )
                                        {
                                            // The text before the first dot is the module name to
                                            // look for; resource "util.py" is matched by "import
                                            // util" in the script. A name with no dot, or one
                                            // starting with a dot, is skipped.
                                            int location = rn.IndexOf( '.' );
                                            if ( location > 0 )
                                                try
                                                {
                                                    var scName = rn.Substring( 0, location );
                                                    if ( pythonScript.Contains( string.Format( @"import {0}", scName ) ) )
                                                    {
                                                        // The wrapped copy keeps the study's file name but
                                                        // lives in the temp folder, so lookups by file name
                                                        // still lead to the study.
                                                        string file_path = Path.Combine( tempDir, Path.GetFileName( tech.FileName ) );
                                                        using ( Stream stream = asm.GetManifestResourceStream( rn ) )
                                                        using ( StreamReader reader = new StreamReader( stream ) )
                                                        {
                                                            // The copy holds a fixed prelude binding the context
                                                            // script and its shared data, then the resource
                                                            // text, then the study's own script.
                                                            File.WriteAllText( file_path, 
string.Format( @"from System import *
from System.IO import *

global __Data
global __BarInterval
global __SymbolName
global __ContextScript

plSys = __ContextScript
Utilities = __ContextScript
runningTechName = __ContextScript.RunningName
urFileStream = FileStream(plSys.__XlFilesPath(), FileMode.Open)
try:
    con_sh = plSys.GetContextScriptShare(runningTechName, Data.ContextScriptShare(urFileStream))
    Share = __ContextScript.GetContextScriptShare(con_sh)
finally:
    urFileStream.Close()
{0}

{1}",
reader.ReadToEnd(), pythonScript ) );
                                                        }
                                                        // From here, techs_names holds the wrapped copy in
                                                        // place of the original file.
                                                        techs_names.Add( file_path );
                                                        resourceAdded = true;
                                                        // Only the first matching resource is used, and the
                                                        // check below then stops at the first assembly that
                                                        // supplied one.
                                                        break;
                                                    }
                                                }
                                                catch ( Exception )
                                                {
                                                }
                                        }
                                        if ( resourceAdded )
                                            break;
                                    }
                                }
                                // When no resource matched, the original script file is used as it
                                // is.
                                if ( !resourceAdded )
                                    techs_names.Add( tech.FileName );
                            }
                            else
                            {
                                techs_names.Add( tech.FileName );
                            }

                            // verify script
                            var pythonTypes = AssemblyVerifier.GetPythonTypes( File.ReadAllText( techs_names.Last() ), engine );
                            // techs_names.Last() is the entry just added for this study, so the
                            // wrapped copy is the one checked when it exists. A failed check is
                            // turned into an exception so that the catch below records it like any
                            // other error.
                            if ( !AssemblyVerifier.VerifyAndCreatePythonTech( engine, pythonTypes, tech.ID ) )
                                throw new Exception( string.Format( ResourceStrings.ScriptCannotBeVerified(), tech.Name ) );
						}
						catch ( Exception _x )
						{
							// Line and column are -1 because the failure has no place in the
							// source. The study's own file name lets ProcessErrors map the error
							// back to the study.
							pythonErrors.Add( new CompilerError( tech.FileName, -1, -1, string.Empty,
								string.Format( "Error = {0}\nStack = {1}", _x.Message, _x.StackTrace ) ) );
						}
					// The engine is shut down only after all Python studies of this pass have been
					// checked.
					engine.Runtime.Shutdown();
					engine = null;
					if ( pythonErrors.IsNotNull() )
					{
						// try to create CompilerResults to comfortable error handle
						currResult = new CompilerResults( null );
						currResult.Errors.AddRange( pythonErrors.ToArray() );
					}
					else
					{
						paramsWithRef.EmbeddedResources.AddRange( techs_names.ToArray() );
						// One empty source, as Mono's compiler refuses a compile with no source at all.
						currResult = m_CSharpCompiller.CompileAssemblyFromSource( paramsWithRef, string.Empty );
					}
					if ( Directory.Exists( tempDir ) )
						Directory.Delete( tempDir, true );
				}
				else
				{
					// C# and VB studies are compiled straight from their files with the provider
					// for their language.
					currResult = m_LangCompillers[lang].CompileAssemblyFromFile( paramsWithRef, techs_names.ToArray() );
				}
				// Stops at the first failing language. Modules already built in this pass remain
				// on disk, and _link is not updated.
				if ( currResult.Errors.HasErrors )
				{
					return currResult;
				}
				// Only modules that built without errors are recorded for linking.
				assemblies_list.Add( paramsWithRef.OutputAssembly );
			}
			// When _link is given, it receives this pass's module paths, replacing whatever an
			// earlier pass left there.
			if ( _link != null )
			{
				_link.Clear();
				_link.AddRange( assemblies_list );
			}
			string[] sa_full_standard_assemblies;
			ExtractReferences( _used_techs.ToArray(), out sa_full_standard_assemblies );
			// Every per-language module is passed, quoted and separated by ';', in one /addmodule
			// option on the final compile. The separator after the last path is removed afterwards.
			StringBuilder assemblies_string = new StringBuilder( " /addmodule:" );
			foreach ( string assembly in assemblies_list )
			{
				assemblies_string.AppendFormat( "\"{0}\";", assembly );
			}
			// CompilerOptions already starts with "/optimize" or is empty, so the leading space in
			// the builder keeps the options separated. With no module (every study failed) there
			// is no option to pass.
			assemblies_string.Remove( assemblies_string.Length - 1, 1 );
			if ( assemblies_list.Count > 0 )
				parameters.CompilerOptions += assemblies_string.ToString();

			// One empty source: Mono's compiler refuses a compile with no source at all.
			return m_CSharpCompiller.CompileAssemblyFromSource( parameters, string.Empty );
        }


		/// <summary>
		/// This overload pair skips the dependency walk; _full adds the standard list to the
		/// result.
		/// </summary>
		public static void ExtractReferences( out string[] _references, bool _full, params IStudy[] _techs )
		{
		  ExtractReferences( out _references, _full, false, _techs );
		}

		public static string[] ExtractReferences( bool _full, params IStudy[] _techs )
		{
		  string[] result;
		  ExtractReferences( out result, _full, false, _techs );
		  return result;
		}

		/// <summary>
		/// Gathers the references of all given studies into a set, so a path named by several
		/// studies appears once. With _all_deps, each reference's own dependencies are added too,
		/// excluding the standard list unless _full is set. A failure on one reference is stored,
		/// and the walk goes on with the next.
		/// </summary>
		public static void ExtractReferences( out string[] _references, bool _full, bool _all_deps, params IStudy[] _techs )
        {
			HashSet<string> references = new HashSet<string>();
            ExtractReferencesException depsEx = null;
			try
			{
				foreach ( IStudy tech in _techs )
				{
					foreach ( string refer in tech.References )
					{
					  references.Add( refer );
					  if ( _all_deps )
					  {
					    try
					    {
                          // Проверяем зависимости
                          ExtractRefrences( refer, references, _full ? null : StandardAssemblies );
					    }
					    catch (Exception ex)
					    {
					      if (depsEx == null) depsEx = new ExtractReferencesException();
					      depsEx.OnException(ex);
					    }
					  }
					}
				}
			}
			finally
			{
				// Placed in finally so that the array is filled before any exception from the
				// study loop leaves the method.
				if (_full)
				{
				  foreach (var stdAsm in StandardAssemblies)
				  {
				    references.Add(stdAsm);
				  }
				}
				_references = new string[references.Count];
				references.CopyTo( _references, 0 );
			}
      // Dependency failures are thrown only after the whole list is built, so a caller catching
      // ExtractReferencesException still has _references.
      if (depsEx != null)
      {
        throw depsEx;
      }
        }

        /// <summary>
        /// Loads AssemblyLoader in a new AppDomain, so the assemblies it inspects are dropped again
        /// when that domain is unloaded in finally.
        /// </summary>
        private static void ExtractRefrences(string asmName, HashSet<string> _references, string[] _exclude)
        {
            AppDomain domain = AppDomain.CreateDomain(Guid.NewGuid().ToString());
            IReferenceCollector checker = (IReferenceCollector)domain.CreateInstanceAndUnwrap(Assembly.GetExecutingAssembly().FullName, "PowerLanguage.Common.AssemblyLoader");
			try
			{
				foreach (string refer in checker.CollectReferences(asmName, _exclude))
				{
					_references.Add(refer);
				}
			}
			catch ( SystemException )
			{
				// On a load failure, the assembly itself is still recorded if its file exists. The
				// exception then goes on to the caller, which gathers it.
				if(File.Exists(asmName))
				{
					_references.Add(asmName);
				}
				throw;
			}
		  finally
		  {
		    AppDomain.Unload(domain);
		  }
        }

		/// <summary>
		/// Private shorthand that returns study references only, with no standard list and no
		/// dependency walk.
		/// </summary>
		private static void ExtractReferences( IStudy[] _techs, out string[] _references )
		{
			ExtractReferences( out _references, false, _techs );
		}

		/// <summary>
		/// For callers that do not need the undetermined-error flag.
		/// </summary>
		private static List<CompileStudyError> ProcessErrors( CompilerResults _result, ICollection<IStudy> _techs )
		{
			bool foo;
			return ProcessErrors(_result, _techs, out foo);
		}

		/// <summary>
		/// Maps each compiler error to a study by the file name after the last path separator. Errors
		/// without a file name are matched by missing-reference file, which can add one error per
		/// study that holds that reference. Anything left unmatched sets _is_undetermined_error.
		/// </summary>
		private static List<CompileStudyError> ProcessErrors( CompilerResults _result, ICollection<IStudy> _techs, out bool _is_undetermined_error )
		{
			_is_undetermined_error = false;
			if ( !_result.Errors.HasErrors )
				return new List<CompileStudyError>();
			var errors = new List<CompileStudyError>();
			foreach ( CompilerError compilerError in _result.Errors )
			{
				// Keeps the text after the last '\' or '/'. With neither separator, LastIndexOfAny
				// gives -1, so the whole name stays; "C:\s\Avg.T.cs" becomes "Avg.T.cs".
				var fileName = compilerError.FileName.Substring( compilerError.FileName.LastIndexOfAny( new[] { '\\', '/' } ) + 1 );
				if ( !String.IsNullOrEmpty( fileName ) )
				{
					errors.Add( new CompileStudyError( compilerError, ExtractStudyInfo( fileName ) ) );
				}
				else
				{
					// An error without a file, such as a missing reference, is tied to every study
					// whose references contain the missing file.
					bool local_found_by_file_ref = false;
					var directErr = new CompileStudyError(compilerError);
					if (directErr.IsMissingRef)
					{
					  foreach (var tech in _techs)
					  {
					    if (tech.ContainReference(directErr.MissingRefFile))
					    {
					      local_found_by_file_ref = true;
                          errors.Add(new CompileStudyError(compilerError, tech.ID));
					    }
					  }
					}
					// An error that no study can claim marks the whole result undetermined, and
					// that stops the retry loops in Compile and CompileLibrary.
					if (!local_found_by_file_ref)
					{
					  _is_undetermined_error = true;
					  errors.Add(directErr);
					}
				}
			}
			return errors;
		}

		private static StudyID ExtractStudyInfo( string _file_name )
		{
			// StudyType names are tried in enum order, and the first one found as "." plus the
			// name wins. The study name is everything before the last occurrence of that type
			// name, less the dot, so type name T in "Avg.T.cs" gives "Avg". If nothing matches,
			// FileNotFoundException is thrown.
			foreach ( var stype in Enum.GetNames( typeof(StudyType) ) )
			{
				if ( _file_name.Contains( "." + stype ) )
				{
					return new StudyID( _file_name.Substring( 0, _file_name.LastIndexOf( stype, StringComparison.Ordinal ) - 1 ),
						(StudyType) Enum.Parse( typeof(StudyType), stype ) );
				}
			}
			throw new FileNotFoundException( );
		}


		/// <summary>
		/// Wraps one message for one study in a list shaped like the output of ProcessErrors.
		/// </summary>
		internal static List<CompileStudyError> CreateErrorList(StudyID _tech_id, string _err_stack)
		{
		  var errors = new List<CompileStudyError>();
		  errors.Add(new CompileStudyError(_err_stack, _tech_id));
		  return errors;
		}


		/// <summary>
		/// Returns an empty result when there are no studies. Only errors from the first build are
		/// accumulated into the result; later passes only decide which studies to drop.
		/// </summary>
		public static AssemblyCompileResults Compile( StudiesCompileParams _params, ICollection<IStudy> __techs, ref AssemblyCompileResults _notifier )
		{
			if (__techs.Count <= 0) return new AssemblyCompileResults();
			var techs = new List<IStudy>(__techs);
			var used_techs = new List<IStudy>(techs);
			var techsStringsList = new List<string>();
			var compRes = DoCompileStudies( _params, used_techs, techsStringsList );
			var was_undetermined_error = false;
			var result = new AssemblyCompileResults();
			if (compRes.Errors.HasErrors)
			{
				var errors = ProcessErrors(compRes, techs, out was_undetermined_error);
				result.Accumulate(new AssemblyCompileResults(errors, was_undetermined_error));
			}
			// Each pass keeps a study only if every error naming it is a warning, then rebuilds
			// from the studies that remain. The loop ends when a build has no errors, an error
			// cannot be tied to a study, or no error names a remaining study.
			while( compRes.Errors.HasErrors && 0 < techs.Count && !was_undetermined_error )
			{
				List<CompileStudyError> errors = ProcessErrors( compRes, used_techs );
				var usedTechs = new List<IStudy>( used_techs );
				used_techs.Clear();
				bool has_errors = false;
				foreach ( var tech in usedTechs )
				{
					bool add = true;
					foreach ( CompileStudyError error in errors )
					{
						if ( error.Study == tech.ID )
						{
							has_errors = true;
							add = error.IsWarning;
							if ( !add )
								break;
						}
					}
					if ( add )
						used_techs.Add( tech );
				}
				// Dropping studies cannot remove errors that name none of the remaining studies,
				// so the retry stops here.
				if ( !has_errors )
				{
					used_techs.Clear();
					break;
				}
				// Each rebuild refills techsStringsList with that pass's module paths, and the
				// final list goes to the verifier.
				compRes = DoCompileStudies(_params, used_techs, techsStringsList);
			}
			// A build that reports no errors but leaves no assembly file is also treated as
			// undetermined, and verification is then skipped.
			if (!was_undetermined_error)
			{
			  was_undetermined_error = !File.Exists(compRes.PathToAssembly);
			}
			result.AssemblyPath = compRes.PathToAssembly;
			// _notifier is replaced by a fresh result that carries only the assembly path before
			// verification can fill it.
			_notifier = new AssemblyCompileResults(){ AssemblyPath = compRes.PathToAssembly };
			if (!was_undetermined_error)
			{
  			DoVerifyAssembly(ref _notifier, ref result, compRes.PathToAssembly, techs, techsStringsList);
			}
			return result;
		}
        
		/// <summary>
		/// Unlike DoCompileStudies, each language becomes a standalone library with its own
		/// temporary path. Every language references the references of all studies, not only its
		/// own.
		/// </summary>
		private static CompilerResults DoCompileLibrary(CompileLibraryParams _comp_params, ref List<string> _impl_libs, ref List<string> _refs)
        {
			var assemblies_list = new List<string>();
			CompilerResults comp_res = null;
			// Reset at once, so the caller sees an empty list when a language fails.
			_impl_libs = new List<string>();
			foreach (StudyLanguage lang in Enum.GetValues(typeof(StudyLanguage)))
			{
				var techs = _comp_params.Techs.Where(_tech => _tech.Language == lang).ToArray();
				var techs_names = techs.Select(_tech => _tech.FileName).ToArray();
				if (techs_names.Length == 0)
					continue;
				string[] reference_assemblies;
				ExtractReferences(_comp_params.Techs.ToArray(), out reference_assemblies);
				FileInfo assemblyFileInfo = null;
				var parameters = PrepareCompilerParamsForLibrary(_comp_params.Comp_params, ref assemblyFileInfo);
				parameters.ReferencedAssemblies.AddRange(StandardAssemblies);
				parameters.ReferencedAssemblies.AddRange(reference_assemblies);
				parameters.CompilerOptions += " /target:library";
				if (lang == StudyLanguage.PY)
				{
					var engine = Python.CreateEngine();
					var pythonErrors = new List<CompilerError>();
					foreach (IStudy tech in techs)
						try
						{
							// Python library studies are checked from their text in memory, not
							// from their files.
							var pythonTypes = AssemblyVerifier.GetPythonTypes(tech.Text, engine);
							if (!AssemblyVerifier.VerifyAndCreatePythonTech(engine, pythonTypes, tech.ID))
								throw new Exception(string.Format(ResourceStrings.ScriptCannotBeVerified(), tech.Name));
						}
						catch (Exception _x)
						{
							pythonErrors.Add(new CompilerError(tech.Name, -1, -1, string.Empty,
								string.Format("Error = {0}\nStack = {1}", _x.Message, _x.StackTrace)));
						}
					if (pythonErrors.IsNotNull())
					{
						// try to create CompilerResults to comfortable error handle
						comp_res = new CompilerResults(null);
						comp_res.Errors.AddRange(pythonErrors.ToArray());
					}
					else
					{
						parameters.EmbeddedResources.AddRange(techs_names);
						comp_res = m_CSharpCompiller.CompileAssemblyFromSource(parameters, string.Empty);
					}
				}
				else
				{
					comp_res = m_LangCompillers[lang].CompileAssemblyFromFile(parameters, techs_names);
				}
				// Returns on the first failing language. Otherwise comp_res ends as the result of
				// the last language built.
				if (comp_res.Errors.HasErrors)
				{
					return comp_res;
				}
				assemblies_list.Add(parameters.OutputAssembly);
				// _refs must be non-null; each reference is added once across all languages and
				// across calls.
				if (reference_assemblies != null)
				{
					foreach (var refer in reference_assemblies)
					{
						if (!_refs.Contains(refer))
							_refs.Add(refer);
					}
				}
			}
			_impl_libs = assemblies_list;
			return comp_res;
		}

		/// <summary>
		/// Uses the same retry scheme as Compile, with two differences. A study matches an error
		/// when its name starts with the error's study name. The first non-warning error on any
		/// study throws an exception with that error's text instead of dropping the study.
		/// </summary>
		public static AssemblyCompileResults CompileLibrary( CompileLibraryParams _params, 
		  ref List<string> _impl_libs, ref List<string> _refs, ref AssemblyCompileResults _notifier )
		{
			if ( _params.Techs.Count <= 0 )
				return new AssemblyCompileResults();
			var techs = new List<IStudy>( _params.Techs );
			// This list stays empty and is passed to the verifier as the list of used modules.
			var used_techs_shared = new List<string>();
			var compRes = DoCompileLibrary(_params, ref _impl_libs, ref _refs);
			var was_undetermined_error = false;
			var result = new AssemblyCompileResults();
			if ( compRes.Errors.HasErrors )
			{
				var errors = ProcessErrors(compRes, _params.Techs, out was_undetermined_error);
				result.Accumulate(new AssemblyCompileResults(errors, was_undetermined_error));
			}
			while( compRes.Errors.HasErrors && 0 < _params.Techs.Count && !was_undetermined_error )
			{
				List<CompileStudyError> errors = ProcessErrors( compRes, techs );
				var usedTechs = new List<IStudy>( techs );
				techs.Clear();
				bool has_errors = false;
				foreach ( var tech in usedTechs )
				{
					bool add = true;
					foreach ( CompileStudyError error in errors )
					{
						var tid = tech.ID;
						if (tid.Name.StartsWith(error.Study.Name))
						{
							has_errors = true;
							add = error.IsWarning;
							if ( !add )
                            {
                                throw new Exception( error.Error );
                            }
						}
					}
					if ( add )
						techs.Add( tech );
				}
				if ( !has_errors )
				{
					techs.Clear();
					break;
				}
				if ( techs.Count == 0 )
				{
					throw new Exception("Empty techs");
				}
				compRes = DoCompileLibrary(_params, ref _impl_libs, ref _refs);
			}
			if (!was_undetermined_error)
			{
			  was_undetermined_error = !File.Exists(compRes.PathToAssembly);
			}
			result.AssemblyPath = compRes.PathToAssembly;
			_notifier = new AssemblyCompileResults() { AssemblyPath = compRes.PathToAssembly };
			if (!was_undetermined_error)
			{
				DoVerifyAssembly(ref _notifier, ref result, compRes.PathToAssembly, _params.Techs, used_techs_shared);
			}
			return result;
		}

		/// <summary>
		/// The verifier runs in a throwaway AppDomain, so the assembly it loads is dropped again
		/// when that domain is unloaded in finally.
		/// </summary>
		private static void DoVerifyAssembly(ref AssemblyCompileResults _notifier, ref AssemblyCompileResults _result, 
			string _pathToAssembly, IList<IStudy> _techs, IEnumerable<string> _used_techs)
		{
		  var domainName = Guid.NewGuid().ToString();
		  // create new AppDomain and load assmebly with scripts to check them
		  var domain = AppDomain.CreateDomain(domainName);
		  try
		  {
		    var checker = (IAssemblyVerifier) domain.CreateInstanceAndUnwrap(
		      Assembly.GetExecutingAssembly().FullName, "PowerLanguage.Common.AssemblyVerifier");
		    // A copy goes over by ref, and the descriptors that come back are written into the
		    // caller's studies by index. The verifier must therefore return at least as many
		    // entries, in the same order.
		    var techs = new List<IStudy>(_techs);
		    checker.DoVerifyAssembly(ref _notifier, ref _result, _pathToAssembly, ref techs, _used_techs);
		    // write new descriptors
		    for (int i = 0; i < _techs.Count; i++)
		    {
		      _techs[i].PureAssign(techs[i]);
		    }
		  }
		  finally
		  {
		    AppDomain.Unload(domain);
		  }
		}


		/// <summary>
		/// Release builds set CompilerOptions to exactly "/optimize", and debug builds leave it
		/// null; DoCompileStudies relies on this when it appends options that start with a space. A
		/// temporary FileInfo is created only when the caller passes null. Intermediate files go
		/// into the output folder and are kept.
		/// </summary>
		private static CompilerParameters PrepareCompilerParams(StudiesCompileParams _params, ref FileInfo _asmFileInfo)
		{
			var parameters = new CompilerParameters { GenerateInMemory = false };
			if ( _params.Mode == StudiesCompileMode.Debug )
			{
				parameters.IncludeDebugInformation = true;
			}
			else
			{
				parameters.CompilerOptions = "/optimize";
			}
			if ( _asmFileInfo == null )
				_asmFileInfo = CreateTempAssemblyExecOnly();
			parameters.OutputAssembly = _asmFileInfo.FullName;
			parameters.TempFiles = new TempFileCollection( _asmFileInfo.DirectoryName, true );

			return parameters;
		}

		/// <summary>
		/// Same as PrepareCompilerParams, except that a new temporary path is placed under the
		/// export folder.
		/// </summary>
		private static CompilerParameters PrepareCompilerParamsForLibrary(StudiesCompileParams _params, ref FileInfo _asmFileInfo)
		{
			var parameters = new CompilerParameters { GenerateInMemory = false };
			if (_params.Mode == StudiesCompileMode.Debug)
			{
				parameters.IncludeDebugInformation = true;
			}
			else
			{
				parameters.CompilerOptions = "/optimize";
			}
			if (_asmFileInfo == null)
				_asmFileInfo = CreateTempAssembliesForLibraries();
			parameters.OutputAssembly = _asmFileInfo.FullName;
			parameters.TempFiles = new TempFileCollection(_asmFileInfo.DirectoryName, true);

			return parameters;
		}

		/// <summary>
		/// The path is Utils.StudyAssemblyPrefix plus a random name without extension, joined to
		/// Utils.CompiledAssembliesDataPath by plain concatenation, so that path must end in a
		/// separator. Only the folder is created, not the file. If creating the folder with
		/// Utils.DirSec fails, the failure is traced and the folder is created without it.
		/// </summary>
		private static FileInfo CreateTempAssemblyExecOnly()
		{
			string tempFile = Path.ChangeExtension( Path.GetRandomFileName(), null );
			var fileInfo = new FileInfo( string.Format( @"{0}" + Utils.StudyAssemblyPrefix + @"{1}", Utils.CompiledAssembliesDataPath, tempFile ) );
			Trace.Assert(fileInfo.Directory != null, "PowerLanguage.Common.Com1iler.CreateTempAssembly() - _asmFileInfo.Directory = null");
			if ( fileInfo.Directory != null )
			{
				try
				{
					fileInfo.Directory.Create( Utils.DirSec );
				}
				catch (Exception x)
				{
					Trace.TraceInformation(x.Message);
					fileInfo.Directory.Create();
				}
			}
			return fileInfo;
		}
        
		/// <summary>
		/// The export-folder variant has no fallback, so a failure to create the folder with
		/// Utils.DirSec propagates to the caller.
		/// </summary>
		private static FileInfo CreateTempAssembliesForLibraries()
		{
			string tempFile = Path.ChangeExtension( Path.GetRandomFileName(), null );
			var fileInfo = new FileInfo( string.Format( @"{0}" + Utils.StudyAssemblyPrefix + @"{1}", Utils.ExportCompiledAssembliesDataPath, tempFile ) );
			Trace.Assert(fileInfo.Directory != null, "PowerLanguage.Common.Com1iler.CreateTempAssembly() - _asmFileInfo.Directory = null");
			if ( fileInfo.Directory != null ) fileInfo.Directory.Create( Utils.DirSec );
			return fileInfo;
		}

		/// <summary>
		/// Walks up the base types recursively, comparing each full name with the study's base
		/// class name. The type itself is never compared, and reaching a type with no base gives
		/// false.
		/// </summary>
		internal static bool InheritsFromStudy( StudyID _id, Type _type )
		{
			if ( _type.BaseType == null )
				return false;
			if ( _type.BaseType.FullName == _id.BaseClassTypeName )
				return true;
			return InheritsFromStudy( _id, _type.BaseType );
		}

		/// <summary>
		/// Reads the first TAttr declared directly on the type, ignoring inherited ones, and
		/// returns its value or _default when there is none.
		/// </summary>
		private static bool GetPropertyValue<TAttr>( Type _type, bool _default ) where TAttr : Attribute, IBoolValueAttribute
		{
		  var attrs = _type.GetCustomAttributes(typeof (TAttr), false);
		  if (0 < attrs.Length)
		  {
		    TAttr attr = (TAttr) attrs[0];
		    return attr.Value;
		  }
		  return _default;
		}

		/// <summary>
		/// Passes a found value to _setter and returns true, so callers fall back to study info
		/// only when the attribute is absent.
		/// </summary>
		private static bool GetPropertyValue<TAttr>(Type _type, BoolSetter _setter) where TAttr : Attribute, IBoolValueAttribute
		{
			var attrs = _type.GetCustomAttributes(typeof(TAttr), false);
			if (0 < attrs.Length)
			{
				TAttr attr = (TAttr)attrs[0];
				_setter(attr.Value);
				return true;
			}
			return false;
		}

		/// <summary>
		/// инициализация технологии значениями атрибутов ее сборки
		/// </summary>
		internal static void ApplyStudyAttributes( ScriptEngine _engine, string _pathAssembly, Type _type, IStudy _study, IStudyInfo _info )
		{
		  IIndicatorInfo iinfo;
		  ISignalInfo sinfo;

		  _study.RecoverDrawings = GetPropertyValue<RecoverDrawingsAttribute>(_type, 
        _info != null && _info.GetRecoverDrawings().HasValue ? _info.GetRecoverDrawings().Value : true);
		  _study.ProcessMouseEvents = GetPropertyValue<MouseEventsAttribute>(_type,
				_info != null && _info.GetMouseEvents().HasValue ? _info.GetMouseEvents().Value : false);

		  IIndicatorStudy indi = _study as IIndicatorStudy;
		  if (indi != null)
		  {
      BoolSetter SameAsSymbolSetter = (_value) => { indi.SameAsSymbol = _value; };
      BoolSetter SkipIdenticalTicksSetter = ( _value ) => { indi.SkipIdenticalTicks = _value; };
      BoolSetter UpdateOnEveryTickSetter = (_value) => { indi.UpdateOnEveryTick = _value; };

		    iinfo = _info as IIndicatorInfo;
        if (!GetPropertyValue<SameAsSymbolAttribute>(_type, SameAsSymbolSetter) && iinfo != null && iinfo.GetSameAsSymbol().HasValue)
          indi.SameAsSymbol = iinfo.GetSameAsSymbol().Value;
        if (!GetPropertyValue<SkipIdenticalTicksAttribute>(_type, SkipIdenticalTicksSetter) && iinfo != null && iinfo.GetSkipIdenticalTicks().HasValue)
          indi.SkipIdenticalTicks = iinfo.GetSkipIdenticalTicks().Value;
        if (!GetPropertyValue<UpdateOnEveryTickAttribute>(_type, UpdateOnEveryTickSetter) && iinfo != null && iinfo.GetUpdateOnEveryTick().HasValue)
          indi.UpdateOnEveryTick = iinfo.GetUpdateOnEveryTick().Value;
		  }

          ISignalStudy signal = _study as ISignalStudy;
		  if (signal != null)
		  {
		    // Without an attribute, IOGMode falls back to the info's value, or to null when there
		    // is no info. ExitFromOneEntryOnce falls back to ExitFromOneEntryOnce.Value.
		    sinfo = _info as ISignalInfo;
        var ogModeAttrs = _type.GetCustomAttributes(typeof (IOGModeAttribute), false);
        signal.IOGMode = (ogModeAttrs.Length > 0) ? ((IOGModeAttribute)ogModeAttrs[0]).Value : (sinfo != null ? sinfo.GetIOGMode() : null);
        var exitAttrs = _type.GetCustomAttributes(typeof (ExitFromOneEntryOnceAttribute), false);
        signal.ExitFromOneEntryOnce = (exitAttrs.Length > 0) ? ((ExitFromOneEntryOnceAttribute)exitAttrs[0]).Value : 
          (sinfo != null && sinfo.GetExitFromOneEntryOnce().HasValue ? sinfo.GetExitFromOneEntryOnce().Value : ExitFromOneEntryOnce.Value);

        BoolSetter CalcAtOpenNextBarSetter = (_value) => { signal.NextBarOpen = _value; };
        BoolSetter AllowSendOnlyWhenOnCloseSetter = (_value) => { signal.AllowSendOrdersAlways = _value; };

		    if (!GetPropertyValue<CalcAtOpenNextBarAttribute>(_type, CalcAtOpenNextBarSetter) && sinfo != null && sinfo.GetCalcAtOpenNextBar().HasValue)
          signal.NextBarOpen = sinfo.GetCalcAtOpenNextBar().Value;
        if (!GetPropertyValue<AllowSendOrdersAlwaysAttribute>(_type, AllowSendOnlyWhenOnCloseSetter) && sinfo != null && sinfo.GetAllowSendOrdersAlways().HasValue)
          signal.AllowSendOrdersAlways = sinfo.GetAllowSendOrdersAlways().Value;
		  }
		}

		/// <summary>
		/// Holds the input for CompileLibrary. Techs is a copy of the given collection, and the
		/// parameterless constructor leaves every property null.
		/// </summary>
		public sealed class CompileLibraryParams
		{
			public CompileLibraryParams()
			{
			}

			public CompileLibraryParams(StudiesCompileParams _params, ICollection<IStudy> _for_verify, string _dir_path)
			{
				Comp_params = _params;
				Techs = new List<IStudy>(_for_verify);
				Directory_path = _dir_path;
			}

			public StudiesCompileParams Comp_params { get; private set; }

			public List<IStudy> Techs { get; private set; }

			public string Directory_path { get; private set; }
		}

		/// <summary>
		/// Lets the second GetPropertyValue overload write an attribute's value into a study
		/// property.
		/// </summary>
		private delegate void BoolSetter(bool _value);
    }

}
