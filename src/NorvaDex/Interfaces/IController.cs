/*
 * Maps integer notification ids to command types and runs the command registered for a
 * notification.
 */
namespace NorvaDex.Interfaces
{
	using System;

    public interface IController
    {
        void RegisterCommand(int notificationName, Type commandType);
        void ExecuteCommand(INotification notification);
        void RemoveCommand(int notificationName);
        bool HasCommand(int notificationName);
    }
}
