/*
 * Contract for a settings page: a title, a default flag, and saving or reverting its changes.
 */
namespace FTOProxy.Interface
{
	public interface ISettings
	{
		string Title { get; }

		bool IsDefault { get; set; }
		void SaveSettings();
		void RevertSettings();
	}
}
