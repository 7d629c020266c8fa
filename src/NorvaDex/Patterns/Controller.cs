
/*
 * Routes notifications to commands. RegisterCommand records the command type and adds one observer
 * per name on the View, pointing at ExecuteCommand. When the View notifies, ExecuteCommand creates
 * a new instance of the mapped type through its parameterless constructor and runs it, so a
 * command keeps no state between notifications.
 */
namespace NorvaDex.Patterns
{
    using System;
    using System.Collections.Generic;
    using NorvaDex.Interfaces;

    /// <summary>
    /// Maps notification names to command types; each notification gets a new command instance.
    /// </summary>
    public class Controller : IController
    {
        private readonly IView view;
        private readonly Dictionary<int, Type> commandMap = new Dictionary<int, Type>();

        public Controller(IView view)
        {
            this.view = view;
        }

        public void RegisterCommand(int notificationName, Type commandType)
        {
            // Registering a name again only replaces the type. The observer is added once, so the
            // command still runs once per notification.
            if (!commandMap.ContainsKey(notificationName))
            {
                view.RegisterObserver(notificationName, new Observer(ExecuteCommand, this));
            }
            commandMap[notificationName] = commandType;
        }

        public void ExecuteCommand(INotification notification)
        {
            Type commandType;
            if (!commandMap.TryGetValue(notification.Name, out commandType))
            {
                return;
            }
            // Activator.CreateInstance needs a public parameterless constructor on the command
            // type.
            ICommand command = (ICommand)Activator.CreateInstance(commandType);
            command.Execute(notification);
        }

        public void RemoveCommand(int notificationName)
        {
            if (commandMap.Remove(notificationName))
            {
                // Removes every observer under this name whose context is this controller.
                view.RemoveObserver(notificationName, this);
            }
        }

        public bool HasCommand(int notificationName)
        {
            return commandMap.ContainsKey(notificationName);
        }
    }
}
