/*
 * Declares two serializable exceptions based on PowerLanguageException. One records the study IDs
 * and operation involved in a refused action; the other carries a fixed wrong-name message and is
 * thrown by the StudyID constructor.
 */
using System;
using System.Collections.Generic;
using IStudy = PowerLanguage.Common.IStudy;
using PowerLanguage.Common;
using StudyID = PowerLanguage.Common.StudyID;
using System.Runtime.Serialization;

namespace PowerLanguage.Common {
	[Serializable]
	public class StudyInvalidOperationException : PowerLanguageException {
		private readonly List<StudyID> m_ids;
		private readonly EStudyChangeAttributes m_operation;
		public StudyInvalidOperationException(List<StudyID> _techs, EStudyChangeAttributes _operation) {
			// The caller's list is kept by reference, so later changes to it show through IDs.
			this.m_ids = _techs;
			this.m_operation = _operation;
		}
		/// <summary>
		/// Deserialization reads the keys "ids" and "attrs", which must match the names written in
		/// GetObjectData below.
		/// </summary>
		protected StudyInvalidOperationException(SerializationInfo info, StreamingContext context) : base(info, context) {
			this.m_ids = (List<StudyID>) info.GetValue("ids", typeof (List<StudyID>));
			this.m_operation = (EStudyChangeAttributes) info.GetValue("attrs", typeof (EStudyChangeAttributes));
		}
		public List<StudyID> IDs { get { return m_ids; } }
		public EStudyChangeAttributes Operation { get { return m_operation; } }
		public override void GetObjectData(SerializationInfo info, StreamingContext context) {
			base.GetObjectData(info, context);
			info.AddValue("ids", m_ids);
			info.AddValue("attrs", m_operation);
		}
	}
	[Serializable]
	public class StudyWrongNameException : PowerLanguageException {
		public StudyWrongNameException() : base(ResourceStrings.technique_s_name_is_wrong()) {
		}
		protected StudyWrongNameException(SerializationInfo info, StreamingContext context) : base(info, context) { }
	}
}
