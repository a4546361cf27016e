// Stand-in for the container of the OBLAVIK support library: SimpleInjector's container, in which
// the caller registers instances (RegisterInstance) that GetInstance gives back.
namespace OBLAVIK.Support.Interfaces.Ioc
{
    public class Container : SimpleInjector.Container, IContainer
    {
    }
}
