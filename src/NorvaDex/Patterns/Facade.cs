
/*
 * Single access point to the Model, View and Controller, created on the first read of Instance.
 * The constructor builds the View before the Controller because the Controller registers its
 * command observers on that View. Each method forwards to one of the three. The SendNotification
 * overloads wrap their arguments in a Notification and pass it to the View. The View then calls
 * every observer registered under that name, including command observers, before SendNotification
 * returns.
 */
namespace NorvaDex.Patterns
{
    using System;
    using NorvaDex.Interfaces;

    /// <summary>
    /// The single entry point: proxies go to the Model, mediators and observers to the View,
    /// commands to the Controller.
    /// </summary>
    public class Facade : IFacade
    {
        /// <summary>
        /// Set on the first read of Instance and never replaced.
        /// </summary>
        private static Facade instance;

        private readonly IModel model;
        private readonly IView view;
        private readonly IController controller;

        /// <summary>
        /// Protected, so subclasses can exist, but Instance always creates a plain Facade.
        /// </summary>
        protected Facade()
        {
            model = new Model();
            view = new View();
            controller = new Controller(view);
        }

        public static Facade Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new Facade();
                }
                return instance;
            }
        }

        public void RegisterProxy(IProxy proxy)
        {
            model.RegisterProxy(proxy);
        }

        public IProxy RetrieveProxy(int proxyName)
        {
            return model.RetrieveProxy(proxyName);
        }

        public IProxy RemoveProxy(int proxyName)
        {
            return model.RemoveProxy(proxyName);
        }

        public bool HasProxy(int proxyName)
        {
            return model.HasProxy(proxyName);
        }

        public void RegisterCommand(int notificationName, Type commandType)
        {
            controller.RegisterCommand(notificationName, commandType);
        }

        public void RemoveCommand(int notificationName)
        {
            controller.RemoveCommand(notificationName);
        }

        public bool HasCommand(int notificationName)
        {
            return controller.HasCommand(notificationName);
        }

        public void RegisterMediator(IMediator mediator)
        {
            view.RegisterMediator(mediator);
        }

        public IMediator RetrieveMediator(int mediatorName)
        {
            return view.RetrieveMediator(mediatorName);
        }

        public IMediator RemoveMediator(int mediatorName)
        {
            return view.RemoveMediator(mediatorName);
        }

        public bool HasMediator(int mediatorName)
        {
            return view.HasMediator(mediatorName);
        }

        public void NotifyObservers(INotification note)
        {
            view.NotifyObservers(note);
        }

        /// <summary>
        /// Handlers run synchronously inside this call, in the order their observers were added.
        /// </summary>
        public void SendNotification(int notificationName)
        {
            NotifyObservers(new Notification(notificationName));
        }

        public void SendNotification(int notificationName, object body)
        {
            NotifyObservers(new Notification(notificationName, body));
        }

        /// <summary>
        /// The constructor has no action parameter, so Action is set afterwards and the body stays
        /// null.
        /// </summary>
        public void SendNotification(int notificationName, Action action)
        {
            NotifyObservers(new Notification(notificationName) { Action = action });
        }

        public void SendNotification(int notificationName, object body, string type)
        {
            NotifyObservers(new Notification(notificationName, body, type));
        }
    }
}
