/*
 * Holds a referenced file's full path, its bytes and the set of studies using it, and can be
 * serialized. Path and content are read only if the file exists; otherwise both stay null, while
 * UsedByStudies always starts as an empty set.
 */
using System.Collections.Generic;
using System.IO;

using PowerLanguage.Common;

namespace PowerLanguage.Server
{
	[System.Serializable]
	public sealed class ExtReferenceData
	{
		private byte[] m_content;
		private string m_file;
		private HashSet<StudyID> m_used_by_studies;
		public ExtReferenceData(string file)
		{
			this.SetUsedByStudies(new HashSet<StudyID>());
			FileInfo fileInfo = new FileInfo(file);
			if (fileInfo.Exists)
			{
				this.SetFile(fileInfo.FullName);
				this.SetContent(System.IO.File.ReadAllBytes(fileInfo.FullName));
			}
		}

		public byte[] Content
		{
			get
			{
				return this.m_content;
			}
		}

		private void SetContent(byte[] value)
		{
			this.m_content = value;
		}

		public string File
		{
			get
			{
				return this.m_file;
			}
		}

		private void SetFile(string value)
		{
			this.m_file = value;
		}

		public HashSet<StudyID> UsedByStudies
		{
			get
			{
				return this.m_used_by_studies;
			}
		}

		private void SetUsedByStudies(HashSet<StudyID> value)
		{
			this.m_used_by_studies = value;
		}
	}
}
