
/*
 * Message passed from the Facade to observers. It has an int name set only by the constructor,
 * plus a body, a type string and an optional Action that can all be changed later.
 */
namespace NorvaDex.Patterns
{
    using System;
    using NorvaDex.Interfaces;

    /// <summary>
    /// An int name with an optional body, type string and action.
    /// </summary>
    public class Notification : INotification
    {
        public Notification(int name, object body = null, string type = null)
        {
            Name = name;
            Body = body;
            Type = type;
        }

        public int Name { get; private set; }
        public object Body { get; set; }
        public string Type { get; set; }
        public Action Action { get; set; }

        public override string ToString()
        {
            // Prints null for a missing body or type; Action is not included.
            return "Notification Name: " + Name + "\nBody: " + (Body == null ? "null" : Body.ToString()) + "\nType: " + (Type == null ? "null" : Type);
        }
    }
}
