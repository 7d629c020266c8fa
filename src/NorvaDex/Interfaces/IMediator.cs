/*
 * Links a view component to notifications: it lists the integer ids it wants, handles them, and
 * has register and remove hooks.
 */
namespace NorvaDex.Interfaces
{
	using System.Collections.Generic;

    public interface IMediator
    {
        int MediatorName { get; }
        object ViewComponent { get; set; }

        IList<int> ListNotificationInterests();
        void HandleNotification(INotification notification);

        void OnRegister();
        void OnRemove();
    }
}
