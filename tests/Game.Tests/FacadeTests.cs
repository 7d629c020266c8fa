/*
 * Drives the NorvaDex Facade singleton through mediators and commands using notification codes
 * 9101 to 9103. Probe mediators log registration, each notification ("id name body") and removal
 * into a list the test owns, and hooks let a Probe call back into the Facade while it is being
 * notified or registered. Count records its own instance and the notification body in a static
 * list. Because Facade.Instance is shared, each test removes what it registered, so later tests
 * start from the same state.
 */
using System;
using System.Collections.Generic;
using NorvaDex.Interfaces;
using NorvaDex.Patterns;
using Xunit;

// The NorvaDex Facade's View and Controller, with notification names no scene uses.
public class FacadeTests
{
    const int A = 9101, B = 9102, C = 9103;

    sealed class Probe : Mediator
    {
        readonly List<string> log;
        readonly string id;
        readonly int[] interests;
        public Action<Probe> OnNote, Registered;

        public Probe(List<string> log, string id, params int[] interests)
        {
            this.log = log;
            this.id = id;
            this.interests = interests;
        }

        public override IList<int> ListNotificationInterests() => interests;
        /// <summary>
        /// Logs before the OnNote hook runs, so a mediator that removes itself still logs the
        /// notification that made it do so.
        /// </summary>
        public override void HandleNotification(INotification n) { log.Add(id + " " + n.Name + " " + n.Body); OnNote?.Invoke(this); }
        public override void OnRegister() { log.Add(id + " registered"); Registered?.Invoke(this); }
        public override void OnRemove() => log.Add(id + " removed");
    }

    sealed class Count : ICommand
    {
        /// <summary>
        /// Static and shared by all Count instances, so the test clears it before registering the
        /// command.
        /// </summary>
        public static readonly List<(Count, object)> Runs = new List<(Count, object)>();
        public void Execute(INotification n) => Runs.Add((this, n.Body));
    }

    static readonly Facade F = Facade.Instance;

    [Fact]
    public void MediatorRemovingItselfWhileNotifiedLeavesTheOthersNotified()
    {
        List<string> log = new List<string>();
        Probe p = new Probe(log, "p", A), q = new Probe(log, "q", A), r = new Probe(log, "r", A);
        // q removes itself from inside its own HandleNotification, while the Facade is delivering
        // the first notification.
        q.OnNote = m => F.RemoveMediator(m.MediatorName);
        foreach (Probe m in new[] { p, q, r }) F.RegisterMediator(m);
        log.Clear();
        F.SendNotification(A, 1);
        F.SendNotification(A, 2);
        F.RemoveMediator(p.MediatorName);
        F.RemoveMediator(r.MediatorName);
        // r still gets the first notification after q removed itself during delivery, and q gets
        // nothing from the second.
        Assert.Equal(new[] { "p 9101 1", "q 9101 1", "q removed", "r 9101 1", "p 9101 2", "r 9101 2", "p removed", "r removed" }, log);
    }

    [Fact]
    public void OnlyListedInterestsReachAMediatorFromOnRegisterToOnRemove()
    {
        List<string> log = new List<string>();
        Probe p = new Probe(log, "p", A, B);
        Probe other = new Probe(log, "other", C);
        // GameMediator sends from its OnRegister (the race start) what it listens to itself.
        p.Registered = m => F.SendNotification(A, "from OnRegister");
        F.RegisterMediator(other);
        F.RegisterMediator(p);
        F.SendNotification(B, "b");
        F.SendNotification(C, "c");
        F.RemoveMediator(p.MediatorName);
        // A notification sent after removal does not reach the mediator: there is no late entry in
        // the log.
        F.SendNotification(A, "late");
        F.RemoveMediator(other.MediatorName);
        Assert.Equal(new[] { "other registered", "p registered", "p 9101 from OnRegister", "p 9102 b", "other 9103 c", "p removed", "other removed" }, log);
    }

    [Fact]
    public void CommandRunsAsANewInstancePerNotificationUntilRemoved()
    {
        List<string> log = new List<string>();
        Probe p = new Probe(log, "p", C);
        F.RegisterMediator(p);
        Count.Runs.Clear();
        F.RegisterCommand(C, typeof(Count));
        F.SendNotification(C, "one");
        F.SendNotification(C, "two");
        F.RemoveCommand(C);
        F.SendNotification(C, "three");
        F.RegisterCommand(C, typeof(Count));   // registered again: once per notification again
        F.SendNotification(C, "four");
        F.RemoveCommand(C);
        F.RemoveMediator(p.MediatorName);
        Assert.Equal(new object[] { "one", "two", "four" }, Count.Runs.ConvertAll(r => r.Item2));
        // The two runs come from different Count objects: a new instance is made for each
        // notification.
        Assert.NotSame(Count.Runs[0].Item1, Count.Runs[1].Item1);
        // Removing the command leaves the mediator on the same name listening.
        Assert.Equal(new[] { "p registered", "p 9103 one", "p 9103 two", "p 9103 three", "p 9103 four", "p removed" }, log);
    }
}
