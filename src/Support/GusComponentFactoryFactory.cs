using System.Collections.Generic;

namespace OBLAVIK.GUS.Support
{
    /// <summary>
    /// Holds one component factory for each component (driver) name that the caller adds; Create
    /// throws for a name it doesn't hold.
    /// </summary>
    public class GusComponentFactoryFactory : IGusComponentFactoryFactory
    {
        internal readonly Dictionary<string, IGusComponentFactory> _factories =
            new Dictionary<string, IGusComponentFactory>();

        public void Add(string componentName, IGusComponentFactory factory)
        {
            _factories.Add(componentName, factory);
        }

        public IGusComponentFactory Create(string componentName)
        {
            return _factories[componentName];
        }
    }
}
