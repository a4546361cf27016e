/*
 * Runtime timing settings; each is nullable, so an unset value differs from zero.
 */
namespace OBLAVIK.GUS.Model
{
	public interface IDeviceRuntimeConfig
	{
		int? StatusPollingIntervalSec { get; set; }
		int? DeviceInfoPollingIntervalSec { get; set; }
		int? GusCallTimeOutMs { get; set; }
	}
}
