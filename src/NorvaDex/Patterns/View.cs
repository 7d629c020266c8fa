
/*
 * Keeps an observer list per notification name, plus the registered mediators. Each interest of a
 * mediator becomes an observer whose context is that mediator, so RemoveMediator can strip exactly
 * those observers. NotifyObservers calls the observers for a name in the order they were added.
 * RemoveMediator calls ListNotificationInterests again, so an interest that has dropped out of
 * that list since registration keeps its observer.
 */
namespace NorvaDex.Patterns
{
    using System.Collections.Generic;
    using NorvaDex.Interfaces;

    /// <summary>
    /// Keeps the observers per notification name and the mediators by their int MediatorName.
    /// </summary>
    public class View : IView
    {
        private readonly Dictionary<int, List<IObserver>> observerMap = new Dictionary<int, List<IObserver>>();
        private readonly Dictionary<int, IMediator> mediatorMap = new Dictionary<int, IMediator>();

        public void RegisterObserver(int notificationName, IObserver observer)
        {
            List<IObserver> observers;
            if (!observerMap.TryGetValue(notificationName, out observers))
            {
                observers = new List<IObserver>();
                // Lists are created on demand and deleted by RemoveObserver when they become
                // empty, so a missing key means the name has no observers.
                observerMap[notificationName] = observers;
            }
            observers.Add(observer);
        }

        public void RemoveObserver(int notificationName, object notifyContext)
        {
            List<IObserver> observers;
            if (!observerMap.TryGetValue(notificationName, out observers))
            {
                return;
            }
            // Removes every match, so an owner registered twice under one name loses both
            // observers.
            observers.RemoveAll(o => o.CompareNotifyContext(notifyContext));
            if (observers.Count == 0)
            {
                observerMap.Remove(notificationName);
            }
        }

        /// <summary>
        /// Notifies a copy of the list, since an observer may remove itself or others meanwhile.
        /// </summary>
        public void NotifyObservers(INotification note)
        {
            List<IObserver> observers;
            if (!observerMap.TryGetValue(note.Name, out observers))
            {
                return;
            }
            // Iterates a ToArray snapshot. An observer removed during the loop still receives this
            // notification, and one added during it waits for the next.
            foreach (IObserver observer in observers.ToArray())
            {
                observer.NotifyObserver(note);
            }
        }

        /// <summary>
        /// Registers an observer per interest, then calls OnRegister.
        /// </summary>
        public void RegisterMediator(IMediator mediator)
        {
            // Replaces any mediator with the same name but leaves the old mediator's observers in
            // place.
            mediatorMap[mediator.MediatorName] = mediator;

            foreach (int interest in mediator.ListNotificationInterests())
            {
                RegisterObserver(interest, new Observer(mediator.HandleNotification, mediator));
            }
            // OnRegister runs after the observers exist, so a notification it sends can reach this
            // mediator.
            mediator.OnRegister();
        }

        public IMediator RetrieveMediator(int mediatorName)
        {
            IMediator mediator;
            mediatorMap.TryGetValue(mediatorName, out mediator);
            return mediator;
        }

        /// <summary>
        /// Removes the mediator's observers, then calls OnRemove.
        /// </summary>
        public IMediator RemoveMediator(int mediatorName)
        {
            IMediator mediator = RetrieveMediator(mediatorName);
            if (mediator == null)
            {
                return null;
            }
            foreach (int interest in mediator.ListNotificationInterests())
            {
                RemoveObserver(interest, mediator);
            }
            // Observers are removed first, then the map entry, then OnRemove runs, so a
            // notification sent from OnRemove no longer reaches this mediator.
            mediatorMap.Remove(mediatorName);
            mediator.OnRemove();
            return mediator;
        }

        public bool HasMediator(int mediatorName)
        {
            return mediatorMap.ContainsKey(mediatorName);
        }
    }
}
