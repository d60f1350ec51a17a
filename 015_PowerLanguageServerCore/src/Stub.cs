using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Win32;
using PowerLanguage.Common;

namespace PowerLanguage.ServerCore
{   
    public class Stub : MarshalByRefObjectInfiniteLifeTime, IStudyServer, IDisposable
    {
        private ServerCoreImpl _instance;

        public Stub()
        {
            _instance = ServerCoreImpl.Acquire();
        }

        public void Dispose()
        {
            // Returns early when no instance is held, so Release is only reached with a non-null
            // reference.
            if (object.ReferenceEquals(_instance, null))
                return;

            ServerCoreImpl.Release(ref _instance);

            // Tells the garbage collector not to run a finalizer for this object once the instance
            // has been released.
            GC.SuppressFinalize(this);
        }

        #region IStudyServer Members

        public event TStudyChanged EChange
        {
            add { _instance.AddStudyChangedHandler(value); }
            remove { _instance.RemoveStudyChangedHandler(value); }
        }

        public event TQueryStudiesForChange EQueryForChange
        {
            add { _instance.AddQueryStudiesHandler(value); }
            remove { _instance.RemoveQueryStudiesHandler(value); }
        }

        public event TCompileEvent ECompile
        {
            add { _instance.AddCompileHandler(value); }
            remove { _instance.RemoveCompileHandler(value); }
        }

        public event TOnOutput EOutput
        {
            add { _instance.AddOutputHandler(value); }
            remove { _instance.RemoveOutputHandler(value); }
        }

        public void Output(params string[] _data)
        {
            _instance.RaiseOutput(_data);
        }

        public void GetAll(TStudyChanged _sink)
        {
            _instance.InvokeStudyChangedHandler(_sink);
        }

        public void Add(IStudy[] _tech)
        {
            _instance.AddStudies(_tech);
        }

        public void Delete(StudyID[] _study)
        {
            _instance.DeleteStudies(_study);
        }

        public void Change(IStudy[] _tech)
        {
            _instance.ChangeStudies(_tech);
        }

        /// <summary>
        /// Unlike the single-argument Change, this overload passes the properties-only flag
        /// through, with the studies array first.
        /// </summary>
        public void Change(bool _properties_only, params IStudy[] _tech)
        {
            _instance.ApplyStudiesChange(_tech, _properties_only);
        }

        public AssemblyCompileResults Compile(StudiesCompileParams _params)
        {
            return _instance.CompileStudies(_params);
        }

        public bool CompiledOnStart
        {
            get { return _instance.IsCompileNeeded(); }
        }

        public void LazyCompile()
        {
            _instance.ScheduleCompile();
        }

        public string CurrentAssemblyPath
        {
            get { return _instance.GetCurrentAssemblyPath(); }
        }

        #endregion

        #region Obfuscators

        /// <summary>
        /// Creates a new Runner on every call; no runner is cached between calls.
        /// </summary>
        private static Obfuscation.Runner AviableObfuscators()
        {
            return Obfuscation.Runner.Create();
        }

        public List<String> Obfuscators
        {
            get
            {
                Obfuscation.Runner runner = AviableObfuscators();

                string[] names = runner.Names;

                // Copies the runner's names into a new list, so callers cannot alter the runner's
                // array through it.
                return new List<string>(names);
            }
        }

        public List<IStudy> ProtectTechniques(string _obf_name, List<IStudy> techniques, List<string> _func_names)
        {
            ExportImpl.Data clone_data = new ExportImpl.Data();

            List<IStudy> techs = ExportImpl.Clone(techniques, _func_names, ref clone_data);

            Obfuscation.Runner runner = AviableObfuscators();

            // Probe paths are set before any Execute call so every file run sees the cloned
            // assemblies' paths.
            runner.ProbePaths = clone_data.GetAsmPaths();

            foreach (string file in clone_data.GetSourcePaths())
                runner.Execute(_obf_name, file);
            // Runs once, after every source file has been processed.
            clone_data.ReadProtectedSources();

            return techs;
        }
        #endregion

    }
}

/// <summary>
/// Callback shape carrying a study's id, language and a text value.
/// </summary>
internal delegate void StudyCallback(PowerLanguage.Common.StudyID id, PowerLanguage.Common.StudyLanguage language, string text);
