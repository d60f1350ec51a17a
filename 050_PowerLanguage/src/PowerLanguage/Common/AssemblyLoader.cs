/*
 * Finds the file paths of assemblies that a given assembly depends on, directly or indirectly. It
 * loads the assembly from disk, then walks its references recursively. Global assembly cache
 * entries and paths in the caller's list are skipped. Deriving from MarshalByRefObject lets it be
 * called across an application domain boundary.
 */
using PowerLanguage.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace PowerLanguage.Common
{
    internal sealed class AssemblyLoader : MarshalByRefObject, IReferenceCollector
    {

        public AssemblyLoader()
        {
            
        }
        /// <summary>
        /// The set removes duplicate paths; the caller's array is copied to a list for the Contains
        /// checks.
        /// </summary>
        public HashSet<string> CollectReferences(string filePath, string[] paths)
        {
            var hashSet = new HashSet<string>();
            AddRefAssemblies(Assembly.LoadFrom(filePath), hashSet, 0, paths.ToList() );

            return hashSet;
        }

        private static void AddRefAssemblies(Assembly assembly, HashSet<string> hashSet, int level, List<string> paths)
        {
            // The root is level 0, so assemblies at levels 0 through 10 have their references
            // read, and reference cycles end at this cap.
            if (level > 10)
                return;

            // Neither a GAC assembly nor anything it references is collected.
            if (assembly.GlobalAssemblyCache)
                return;
            var referencedAssemblies = (assembly).GetReferencedAssemblies();
            foreach (AssemblyName referencedAssemblyName in referencedAssemblies)
            {
                try
                {
                    var referencedAssembly = Assembly.Load(referencedAssemblyName);
                    if (referencedAssembly.GlobalAssemblyCache)
                        continue;
                    if (paths.Contains(referencedAssembly.Location))
                        continue;


                    hashSet.Add(referencedAssembly.Location);
                    AddRefAssemblies(referencedAssembly, hashSet, level + 1, paths);
                }
                catch
                {
                }
            }
        }
    }
}
