/*
 * Holds data under an integer name, with hooks for register and removal.
 */
namespace NorvaDex.Interfaces
{
    public interface IProxy
    {
        int ProxyName { get; }
        object Data { get; set; }

        void OnRegister();
        void OnRemove();
    }
}
