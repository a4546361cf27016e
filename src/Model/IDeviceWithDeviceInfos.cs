/*
 * Extends IDevice with a list of attribute configs and a settable info string.
 */
using System.Collections.Generic;

namespace OBLAVIK.GUS.Model
{
	public interface IDeviceWithDeviceInfos : IDevice
	{
		List<IDeviceInfoAttributeConfig> IDeviceInfoConfig { get; set; }

		string GetDeviceInfoStr { get; set; }
	}
}
