using System;
using System.IO;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the game through the host, as a user types commands, and gives back what it printed.
/// </summary>
public static class Game
{
    public const string ToLevel = "click PlayButton\nwait 33";

    public static string Play(params string[] commands)
    {
        return Output(() => Host.Run(new StringReader(string.Join("\n", commands))));
    }

    public static string Output(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    public static int Count(string output, string text)
    {
        return output.Split(text).Length - 1;
    }
}
