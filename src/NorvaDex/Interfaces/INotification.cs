/*
 * A message named by an integer, carrying a body, type string and callback Action.
 */
namespace NorvaDex.Interfaces
{
    using System;

    public interface INotification
    {
        int Name { get; }
        object Body { get; set; }
        string Type { get; set; }
        Action Action { get; set; }

        string ToString();
    }
}
