/*
 * Contract for a command that acts on one received notification.
 */
namespace NorvaDex.Interfaces
{
    public interface ICommand
    {
        void Execute(INotification notification);
    }
}
