// Stand-in for the container interface of the OBLAVIK support library, which is not to be had.
namespace OBLAVIK.Support.Interfaces.Ioc
{
    public interface IContainer
    {
        T GetInstance<T>() where T : class;
    }
}
