/*
 * A single entry point that combines three registries keyed by integers: proxies, command types
 * per notification id, and mediators. Through INotifier it also sends notifications, and
 * NotifyObservers hands a finished notification on.
 */
using System;
namespace NorvaDex.Interfaces
{
    public interface IFacade : INotifier
    {
        void RegisterProxy(IProxy proxy);
        IProxy RetrieveProxy(int proxyName);
        IProxy RemoveProxy(int proxyName);
        bool HasProxy(int proxyName);

        void RegisterCommand(int notificationName, Type commandType);
        void RemoveCommand(int notificationName);
        bool HasCommand(int notificationName);

        void RegisterMediator(IMediator mediator);
        IMediator RetrieveMediator(int mediatorName);
        IMediator RemoveMediator(int mediatorName);
        bool HasMediator(int mediatorName);

        void NotifyObservers(INotification note);
    }
}
