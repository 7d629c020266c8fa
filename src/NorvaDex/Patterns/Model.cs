
/*
 * Stores proxies in a dictionary keyed by ProxyName and calls their OnRegister and OnRemove hooks.
 * Registering under a name already in use replaces the old proxy without calling its OnRemove.
 */
namespace NorvaDex.Patterns
{
    using System.Collections.Generic;
    using NorvaDex.Interfaces;

    /// <summary>
    /// Keeps the proxies by their int ProxyName.
    /// </summary>
    public class Model : IModel
    {
        private readonly Dictionary<int, IProxy> proxyMap = new Dictionary<int, IProxy>();

        public void RegisterProxy(IProxy proxy)
        {
            proxyMap[proxy.ProxyName] = proxy;
            proxy.OnRegister();
        }

        public IProxy RetrieveProxy(int proxyName)
        {
            IProxy proxy;
            // A missing name leaves proxy null, so callers get null instead of an exception.
            proxyMap.TryGetValue(proxyName, out proxy);
            return proxy;
        }

        public IProxy RemoveProxy(int proxyName)
        {
            IProxy proxy = RetrieveProxy(proxyName);
            if (proxy != null)
            {
                // The proxy leaves the map before OnRemove runs, so the hook can no longer
                // retrieve it by name.
                proxyMap.Remove(proxyName);
                proxy.OnRemove();
            }
            return proxy;
        }

        public bool HasProxy(int proxyName)
        {
            return proxyMap.ContainsKey(proxyName);
        }
    }
}
