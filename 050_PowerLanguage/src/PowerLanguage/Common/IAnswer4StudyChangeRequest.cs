/*
 * Lets the handler of a change query allow or refuse the listed studies.
 */
namespace PowerLanguage.Common {
	public interface IAnswer4StudyChangeRequest {
		void Permit(StudyID[] _id);
		void Decline(StudyID[] _id);
	}
}
