// StudyImportExport.cs : Implementation of StudyImportExport managed class that implements 
//                        StudyImportExport native-COM interface.
//

using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

using PowerLanguage;
using PowerLanguage.Common;
using PowerLanguage.Server;
using IxteTo;
using IxteTo.GuidsDefinitions;

namespace StudyImportExportNET
{
    [Guid(GUIDS.CLSID_DEFINE_CStudyImportExport)]
    [ClassInterface(ClassInterfaceType.None)] 
    [ComVisible(true)]
    public class StudyImportExport : IStudyImportExport
	{
		#region IStudyImportExport Members

		// IStudyImportExport interface implementation
		public void ExportStudies(string FileName, object _vtStudies2Export)
		{
			// The variant must hold a string array: any other type makes the cast throw, and null
			// makes ToList throw.
			List<string> _VariantStudyNames = ((string[])_vtStudies2Export).ToList<string>();
			
			if(_VariantStudyNames.Count > 0)
			{
				using (ServerProxy server = new ServerProxy(true,false))
				{
					List<IStudy> _studies = new List<IStudy>();
					foreach(IStudy study in server.Studies)
						if(_VariantStudyNames.Contains(study.Name))
							_studies.Add(study);

					// Nothing is written when no study names matched; "studies.pln" is appended
					// directly to FileName, so "C:\out\" gives "C:\out\studies.pln".
					if(_studies.Count > 0)
						server.Exchanger.Exporter.Write(_studies.ToArray(), FileName + "studies.pln");				
				}
			}



		}

		public void ImportStudies(string studyFilePath, bool bCompileOnImport, bool bReplaceOnConflict)
		{
			using (ServerProxy server = new ServerProxy(true, false))
			{
				ImportedStudies studies = server.Exchanger.Importer.Read(studyFilePath);

				foreach (IStudy study in studies.Studies)
				{
					IStudy template = null;

					// Studies are matched by ID, not name: an existing study is overwritten via
					// Assign and Change only when bReplaceOnConflict is set, otherwise it is kept;
					// unmatched studies are added.
					if (server.TryGet(study.ID, out template))
					{
						if (bReplaceOnConflict)
						{
							template.Assign(study);
							server.Change(template);
						}
					}
					else
					{
						server.Add(study);
					}
				}
				// Compilation runs once, after every study is stored; a
				// StudyInvalidOperationException is swallowed, so the import still completes.
				try
				{
					if (bCompileOnImport)
					{
						server.Compile(new StudiesCompileParams(StudiesCompileMode.Full, false));
					}
				}
				catch (StudyInvalidOperationException)
				{
				}
			}
		}

		#endregion
	}
}
