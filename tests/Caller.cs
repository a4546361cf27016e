using System;
using System.IO;
using OBLAVIK.GUS.Support.Ioc;
using OBLAVIK.Support.Interfaces;
using OBLAVIK.Support.Interfaces.Ioc;
using Xunit;

// The tests share the caller's one container and change its translator's language.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace OBLAVIK.GUS.Tests
{
    /// <summary>
    /// Does the library caller's part: a container holding a Translator on Texts.csv.
    /// </summary>
    public abstract class Caller
    {
        protected static readonly Translator Translator =
            new Translator(Path.Combine(AppContext.BaseDirectory, "Texts.csv"));

        static Caller()
        {
            var container = new Container();
            container.RegisterInstance<ITranslator>(Translator);
            ContainerProvider.ContainerProviderFunc = () => container;
        }

        protected Caller()
        {
            Translator.CurrentLanguage = "en";
        }
    }
}
