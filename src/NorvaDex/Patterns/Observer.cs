
/*
 * Wraps a callback with the object that registered it, so the View can call the callback and later
 * remove it by owner.
 */
namespace NorvaDex.Patterns
{
    using System;
    using NorvaDex.Interfaces;

    /// <summary>
    /// Pairs a notify method with the object that owns it.
    /// </summary>
    public class Observer : IObserver
    {
        public Observer(Action<INotification> notifyMethod, object notifyContext)
        {
            NotifyMethod = notifyMethod;
            NotifyContext = notifyContext;
        }

        public Action<INotification> NotifyMethod { get; set; }
        public object NotifyContext { get; set; }

        public void NotifyObserver(INotification notification)
        {
            // Calls the stored method directly; a null NotifyMethod throws here.
            NotifyMethod(notification);
        }

        public bool CompareNotifyContext(object obj)
        {
            // Compares by reference, so an owner that overrides Equals still matches only itself.
            return ReferenceEquals(NotifyContext, obj);
        }
    }
}
