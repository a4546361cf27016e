using System;
using System.IO;
using OBLAVIK.GUS.Simulation;
using OBLAVIK.GUS.Support;
using OBLAVIK.GUS.Support.Ioc;
using OBLAVIK.Support.Interfaces;
using OBLAVIK.Support.Interfaces.Ioc;
using Xunit;

// The tests share the caller's one container and change its translator's language.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace OBLAVIK.GUS.Tests
{
    /// <summary>
    /// Does the library caller's part: a container holding a Translator on Texts.csv and the
    /// simulated device's factory under the driver "Sim" (and a failing one under "Failing").
    /// </summary>
    public abstract class Caller
    {
        protected static readonly Translator Translator =
            new Translator(Path.Combine(AppContext.BaseDirectory, "Texts.csv"));

        static Caller()
        {
            var factories = new GusComponentFactoryFactory();
            factories.Add("Sim", new SimulatedGusFactory());
            factories.Add("Failing", new FailingGusFactory());
            var container = new Container();
            container.RegisterInstance<ITranslator>(Translator);
            container.RegisterInstance<IGusComponentFactoryFactory>(factories);
            ContainerProvider.ContainerProviderFunc = () => container;
        }

        protected Caller()
        {
            Translator.CurrentLanguage = "en";
        }

        private class FailingGus : SimulatedGus
        {
            protected override string GetStatus()
            {
                throw new InvalidOperationException("device lost");
            }
        }

        private class FailingGusFactory : IGusComponentFactory
        {
            public IGus Create(string componentName)
            {
                return new FailingGus();
            }

            public IGus Create(string componentName, string id)
            {
                return new FailingGus();
            }
        }
    }
}
