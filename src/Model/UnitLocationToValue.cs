/*
 * Three placements of a unit relative to a value: before, hidden, or after.
 */
namespace OBLAVIK.GUS.Model
{
	public enum UnitLocationToValue
	{
		BeforeValue,
		NotShown,
		AfterValue
	}
}
