
namespace NorvaDex.Interfaces
{
    using System;

    /// <summary>
    /// Calls NotifyMethod with each notification. NotifyContext is the owner, used to find the
    /// observer again on removal.
    /// </summary>
    public interface IObserver
    {
        Action<INotification> NotifyMethod { get; set; }
        object NotifyContext { get; set; }

        void NotifyObserver(INotification notification);
        bool CompareNotifyContext(object obj);
    }
}
