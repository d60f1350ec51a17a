/*
 * Pairs imported studies with wrappers for their external reference files. A null reference list
 * gives no wrappers, and each imported study is passed to every wrapper in order.
 */
using System.Collections.Generic;
using System.Linq;

using PowerLanguage.Common;

namespace PowerLanguage.Server
{
	public sealed class ImportedStudies
	{
		public ImportedStudies(IStudy[] studies, IEnumerable<ExtReferenceData> refs)
		{
			this.SetStudies(studies);
			this.m_references = ((refs == null) ? new ExtReference[0] : (from r in refs
				select new ExtReference(r)).ToArray<ExtReference>());
		}

		public IStudy[] Studies
		{
			get
			{
				return this.m_studies;
			}
		}

		private void SetStudies(IStudy[] value)
		{
			this.m_studies = value;
		}

		public void OnStudyImported(IStudy _study)
		{
			ExtReference[] references = this.m_references;
			for (int i = 0; i < references.Length; i++)
			{
				references[i].OnStudyImported(_study);
			}
		}

		private IStudy[] m_studies;
		private readonly ExtReference[] m_references;
	}
}
