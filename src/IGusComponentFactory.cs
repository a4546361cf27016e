/*
 * Creates an IGus component from a component name, optionally with an id.
 */
namespace OBLAVIK.GUS
{
    public interface IGusComponentFactory
    {
        IGus Create(string componentName);
        IGus Create(string componentName, string id);

    }
}
