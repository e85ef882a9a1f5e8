/*
 * Swaps Console.Out for a StringWriter during the action and restores it in finally, even when the
 * action throws.
 */
using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>What the stand-ins print while an action runs.</summary>
static class Output {
    public static string Of(Action action) {
        var previous = Console.Out;
        var writer = new StringWriter();
        Console.SetOut(writer);
        try { action(); } finally { Console.SetOut(previous); }
        return writer.ToString();
    }
}
