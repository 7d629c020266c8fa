using System;
using System.Linq;
using NorvaDex.Patterns;

// Shared by the rule tests.
static class InProcess
{
    // The game's statics outlive Player.Boot: first unregister the mediators that earlier scenes
    // left in the Facade (mediator names are consecutive ints), then boot.
    public static void Boot()
    {
        for (int name = new Mediator().MediatorName; name > 0; name--) Facade.Instance.RemoveMediator(name);
        Player.Boot();
    }

    // Sets an environment variable while body runs, then restores it.
    public static void WithEnv(string name, string value, Action body)
    {
        string old = Environment.GetEnvironmentVariable(name);
        Environment.SetEnvironmentVariable(name, value);
        try { body(); }
        finally { Environment.SetEnvironmentVariable(name, old); }
    }
}

static class Steps
{
    // One player process; what each step (commands separated by ';') printed, step by step.
    public static string[] Run(string prefs, params string[] steps)
    {
        string output = global::Run.Player(prefs, string.Join(";", steps.Select((s, i) => s + ";where #" + i)));
        string[] parts = new string[steps.Length];
        int from = 0;
        for (int i = 0; i < steps.Length; i++)
        {
            string mark = "no object #" + i + "\n";
            int at = output.IndexOf(mark, from);
            parts[i] = at < 0 ? output.Substring(from) : output.Substring(from, at - from);
            from = at < 0 ? output.Length : at + mark.Length;
        }
        return parts;
    }
}
