/*
 * Stores, retrieves, removes and checks proxies by their integer names.
 */
namespace NorvaDex.Interfaces
{
    public interface IModel
    {
        void RegisterProxy(IProxy proxy);
        IProxy RetrieveProxy(int proxyName);
        IProxy RemoveProxy(int proxyName);
        bool HasProxy (int proxyName);
    }
}
