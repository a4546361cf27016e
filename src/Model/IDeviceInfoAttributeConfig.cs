/*
 * Configures one device info attribute, with separate usage settings for scripts and reports, plus
 * a read-only IsUsedInScript flag.
 */
namespace OBLAVIK.GUS.Model
{
	public interface IDeviceInfoAttributeConfig
	{
		string Id { get; set; }
		string Name { get; set; }
		string DeviceInfoItemToFetch { get; set; }

		IDeviceInfoAttributeUsage InScriptUsage { get; set; }
		IDeviceInfoAttributeUsage InReportUsage { get; set; }

		bool IsUsedInScript { get; }
	}
}
