/*
 * The observer and mediator registry: observers are kept per integer notification id and removed
 * by their notify context, NotifyObservers passes a notification to them, and mediators are stored
 * by integer name.
 */
namespace NorvaDex.Interfaces
{
    using System;

    public interface IView
    {
        void RegisterObserver(int notificationName, IObserver observer);

        void RemoveObserver(int notificationName, object notifyContext);

        void NotifyObservers(INotification note);

        void RegisterMediator(IMediator mediator);
        IMediator RetrieveMediator(int mediatorName);
        IMediator RemoveMediator(int mediatorName);
        bool HasMediator(int mediatorName);
    }
}
