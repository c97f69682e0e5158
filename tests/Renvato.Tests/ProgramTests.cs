using System;
using System.IO;
using Renvato;
using Xunit;

namespace Renvato.Tests;

/// <summary>
/// Runs the program's entry with the given arguments, its console captured, in a data folder of
/// its own.
/// </summary>
public static class Cli
{
    /// <summary>
    /// Console.SetOut is process-wide, so runs are serialised here. The shared "cli" collection
    /// also keeps these classes from running in parallel.
    /// </summary>
    private static readonly object Gate = new object();

    public static (int code, string output) Run(params string[] args)
    {
        lock (Gate)
        {
            // Restored in finally, so a Main that throws does not leave later output going to this
            // writer.
            var previous = Console.Out;
            var writer = new StringWriter();
            Console.SetOut(writer);
            try
            {
                var code = Program.Main(args);
                return (code, writer.ToString());
            }
            finally
            {
                Console.SetOut(previous);
            }
        }
    }
}

[Collection("cli")]
public class ProgramTests
{
    [Fact]
    public void VersionPrintsTheVersionString()
    {
        var (code, output) = Cli.Run("--version");
        Assert.Equal(0, code);
        // This must change whenever the program's version string changes.
        Assert.Equal("5.5.0", output.Trim());
    }

    [Fact]
    public void HelpListsThePublicCommandsAndNoHiddenOne()
    {
        var (_, output) = Cli.Run("--help");
        foreach (var command in new[] { "test", "stress", "info", "sensors", "account" })
            Assert.Contains(command, output);
        foreach (var hidden in new[] { "--logsensors", "--uninstall", "--runexternal", "--server" })
            Assert.DoesNotContain(hidden, output);
    }

    [Fact]
    public void AnUnknownOptionAnswersWithTheParserError()
    {
        var (code, output) = Cli.Run("--no-such-option");
        Assert.NotEqual(0, code);
        Assert.Contains("--no-such-option", output);
    }

    [Fact]
    public void TestCpuParsesIntoTheCpuGroup()
    {
        // From C#, null stands for each optional argument left out, so the parser's defaults
        // apply.
        var results = Program.parser.ParseCommandLine(new[] { "test", "-t", "cpu" }, null, null, null);
        // Only the first parsed result is checked.
        var test = Assert.IsType<CommandTypes.CliArguments.Test>(results.GetAllResults(null).Head);
        var flag = Assert.IsType<CommandTypes.TestArgs.TestFlag>(test.Item.GetAllResults(null).Head);
        Assert.Equal(TestTypes.Group.Cpu, flag.test);
    }

    [Fact]
    public void HiddenShortFormsAreAccepted()
    {
        var results = Program.parser.ParseCommandLine(new[] { "--runexternal", "-vk" }, null, null, null);
        var external = Assert.IsType<CommandTypes.CliArguments.RunExternal>(results.GetAllResults(null).Head);
        Assert.True(external.Item.GetAllResults(null).Head.IsVK);
    }
}
