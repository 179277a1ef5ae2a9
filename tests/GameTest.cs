// The base of every test: a fresh world (own PlayerPrefs and Play Games folders, stand-ins and statics reset).
// Seed PlayerPrefs in the test, then Boot(); Run(...) plays commands and returns what they printed.
using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
    static readonly TextWriter error = Console.Error;
    readonly string dir = Path.Combine(Path.GetTempPath(), "gametest-" + Guid.NewGuid().ToString("N"));

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Path.Combine(dir, "data"));
        Environment.SetEnvironmentVariable("PLAY_GAMES_DATA", Path.Combine(dir, "cloud"));
        Program.ResetWorld();
    }

    protected static void Boot() { Program.Boot(); }

    protected static string Run(params string[] lines)
    {
        TextWriter console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try { foreach (string line in lines) Commands.Run(line); }
        finally { Console.SetOut(console); }
        return output.ToString();
    }

    public void Dispose()
    {
        Console.SetError(error);
        if (Directory.Exists(dir)) Directory.Delete(dir, true);
    }
}
