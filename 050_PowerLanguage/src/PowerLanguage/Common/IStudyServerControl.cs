/*
 * Declares a ping taking a process id and a millisecond timeout.
 */
using PowerLanguage.Common;
using IStudy = PowerLanguage.Common.IStudy;

namespace PowerLanguage.Common {
	public interface IStudyServerControl {
		bool StudyServerPing(int procID, int timeout_ms);
	}
}
