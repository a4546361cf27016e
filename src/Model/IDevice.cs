/*
 * Declares a device contract: identity, driver, application and device strings, project path,
 * availability flag, and runtime settings.
 */
namespace OBLAVIK.GUS.Model
{
	public interface IDevice
	{
		string Id { get; set; }
		string Name { get; set; }

		string Driver { get; set; }
		string Application { get; set; }
		string Device { get; set; }
		string ProjectFilePath { get; set; }
		bool IsAvailable { get; set; }

		IDeviceRuntimeConfig IRuntimeConfig { get; set; }
	}
}
