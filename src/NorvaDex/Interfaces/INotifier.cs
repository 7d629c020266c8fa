/*
 * Sends a notification by integer id, alone or with a body, a callback Action, or a body and type
 * string.
 */
namespace NorvaDex.Interfaces
{
    using System;

    public interface INotifier
    {
        void SendNotification(int notificationName);
        void SendNotification(int notificationName, object body);
        void SendNotification(int notificationName, Action action);
        void SendNotification(int notificationName, object body, string type);
    }
}
