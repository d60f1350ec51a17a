/*
 * Copies an external reference file used by imported studies into the common application data
 * folder and repoints those studies at the copy. The first import that needs the file writes it,
 * asking before overwriting an existing one; later imports only rewrite the study's reference
 * list.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using ProductPathInfo;
using PowerLanguage.Common;

namespace PowerLanguage.Server
{
	public sealed class ExtReference
	{
		private bool m_first_write_attempt_completed;
		private ExtReferenceData m_data;
		public ExtReference(ExtReferenceData data)
		{
			this.SetData(data);
		}

		public void OnStudyImported(IStudy _study)
		{
			string[] references = _study.References;
			// Studies without references, or not listed in Data.UsedByStudies, are left untouched.
			if (references == null || references.Length == 0)
				return;

			if (!Data.UsedByStudies.Contains(_study.ID))
				return;
			FileInfo file = new FileInfo(Utils.CommonAppDataPath + "\x005C" + new FileInfo(Data.File).Name);
			// Returns true only when the user declines to replace an existing file on the first
			// attempt, and the study's references are then kept as they are.
			if (this.AttemptWriteToFile(file))
				return;

			this.Update(_study, file);
		}

		private void Update(IStudy _study, FileInfo _file)
		{
			// Only an entry equal to Data.File is swapped: the first match is removed and the
			// copy's full path appended, so ["a.dll", lib] becomes ["a.dll", copy].
			var list = _study.References.ToList();
			if (list.Contains(this.Data.File))
			{
				list.Remove(this.Data.File);
				list.Add(_file.FullName);
				_study.References = list.ToArray();
			}
		}

		private bool AttemptWriteToFile(FileInfo _file)
		{
			// The flag makes the prompt and write happen once per instance; a failed write is
			// reported in a message box and still returns false.
			if (!this.m_first_write_attempt_completed)
			{
				this.m_first_write_attempt_completed = true;
				if (_file.Exists && DialogResult.No == ProductPathInfo.ProductPathInfo.MessageBox(string.Format("File {0} already exists. Replace it?", _file.FullName), MessageBoxButtons.YesNo, MessageBoxIcon.Question))
					return true;
				try
				{
					System.IO.File.WriteAllBytes(_file.FullName, Data.Content);
				}
				catch (System.SystemException ex)
				{
					ProductPathInfo.ProductPathInfo.MessageBox(string.Format("Failed to write file {0}: {1}", _file.FullName, ex.Message), MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
			return false;
		}

		public ExtReferenceData Data
		{
			get
			{
				return this.m_data;
			}
		}

		private void SetData(ExtReferenceData value)
		{
			this.m_data = value;
		}
	}
}
