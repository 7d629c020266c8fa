using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;

// Runs the game as its user does: the player in a process of its own, with its own PlayerPrefs file,
// commands on standard input; what it printed comes back.
static class Run
{
    static readonly string Dir = AppContext.BaseDirectory;

    // The tests that run the game in this process keep their PlayerPrefs in a file of their own too.
    [ModuleInitializer]
    internal static void OwnPrefs()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS", NewPrefs());
    }

    public static string NewPrefs()
    {
        return Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".txt");
    }

    public static string Player(string prefs, string commands, string rankUrl = null)
    {
        ProcessStartInfo info = Start("player.dll");
        info.RedirectStandardInput = true;
        info.Environment["PLAYERPREFS"] = prefs;
        info.Environment["TALTETIX_RANK_URL"] = rankUrl;
        using (Process p = Process.Start(info))
        {
            p.StandardInput.Write(commands.Replace(";", "\n") + "\n");
            p.StandardInput.Close();
            string output = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            return output;
        }
    }

    public static ProcessStartInfo Start(string dll, string args = "")
    {
        ProcessStartInfo info = new ProcessStartInfo("dotnet", "\"" + Path.Combine(Dir, dll) + "\" " + args);
        info.RedirectStandardOutput = true;
        info.RedirectStandardError = true;
        info.WorkingDirectory = Path.GetTempPath();
        return info;
    }
}

// The rank server stand-in on a free loopback port, for the tests that need one.
sealed class RankServer : IDisposable
{
    readonly Process process;
    public readonly string Url;

    public RankServer()
    {
        TcpListener l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        Url = "http://127.0.0.1:" + ((IPEndPoint)l.LocalEndpoint).Port + "/";
        l.Stop();
        process = Process.Start(Run.Start("RankServer.dll", Url));
        process.StandardOutput.ReadLine();
    }

    public void Dispose()
    {
        process.Kill();
        process.WaitForExit();
    }
}
