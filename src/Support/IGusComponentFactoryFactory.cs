/*
 * Maps a component name to an IGusComponentFactory through its single Create method.
 */
namespace OBLAVIK.GUS.Support
{
	public interface IGusComponentFactoryFactory
	{
		IGusComponentFactory Create(string componentName);
	}
}
