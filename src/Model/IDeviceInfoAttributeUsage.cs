/*
 * Usage settings for an attribute in one context; UnitLocation is nullable, so it may be unset.
 */
namespace OBLAVIK.GUS.Model
{
	public interface IDeviceInfoAttributeUsage
	{
		string Name { get; set; }
		bool UseAsIsReadOnly { get; set; }
		bool Use { get; set; }
		UnitLocationToValue? UnitLocation { get; set; }
	}
}
