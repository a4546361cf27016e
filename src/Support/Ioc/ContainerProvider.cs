using System;
using OBLAVIK.Support.Interfaces.Ioc;

namespace OBLAVIK.GUS.Support.Ioc
{
    /// <summary>
    /// Gives the library the container of its caller, who sets ContainerProviderFunc once.
    /// </summary>
    public static class ContainerProvider
    {
        public static Func<IContainer> ContainerProviderFunc { get; set; }

        public static IContainer Container
        {
            get { return ContainerProviderFunc(); }
        }
    }
}
