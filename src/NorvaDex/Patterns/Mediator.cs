
namespace NorvaDex.Patterns
{
    using System.Collections.Generic;
    using NorvaDex.Interfaces;

    /// <summary>
    /// Base of the scene mediators. Each instance gets its own MediatorName, so a new mediator of a
    /// reloaded scene never meets the one it replaces.
    /// </summary>
    public class Mediator : IMediator
    {
        public const string NAME = "Mediator";

        private static int lastName;

        public Mediator()
        {
            MediatorName = ++lastName;
        }

        public int MediatorName { get; private set; }
        public object ViewComponent { get; set; }

        public virtual IList<int> ListNotificationInterests()
        {
            return new List<int>();
        }

        public virtual void HandleNotification(INotification notification)
        {
        }

        public virtual void OnRegister()
        {
        }

        public virtual void OnRemove()
        {
        }
    }
}
