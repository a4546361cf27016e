/*
 * Gives a device one settable flag, CanSelectProject, independent of IDevice.
 */
namespace OBLAVIK.GUS.Model
{
	public interface ISelectableDevice
	{
		bool CanSelectProject { get; set; }
	}
}
