using System;
using System.IO;
using System.Linq;
using Renvato;
using Xunit;

namespace Renvato.Tests;

/// <summary>
/// info in its four forms, read from this machine.
/// </summary>
[Collection("cli")]
public class InfoTests
{
    /// <summary>
    /// This is the first word of the "model name" value. It is empty when /proc/cpuinfo has no such
    /// line, and then the Contains check passes on any text.
    /// </summary>
    private static string CpuModel() =>
        File.ReadLines("/proc/cpuinfo").FirstOrDefault(l => l.StartsWith("model name"))?.Split(':', 2)[1].Trim().Split(' ')[0] ?? "";

    /// <summary>
    /// First throws when PRETTY_NAME is missing, so these tests need a Linux with /etc/os-release.
    /// </summary>
    private static string OsName() =>
        File.ReadLines("/etc/os-release").First(l => l.StartsWith("PRETTY_NAME=")).Split('=', 2)[1].Trim('"');

    [Fact]
    public void JsonShowsThisMachinesCpuThreadsMemoryAndOs()
    {
        var (_, output) = Cli.Run("info", "-o", "json");
        var json = Newtonsoft.Json.Linq.JObject.Parse(output);
        Assert.Contains(CpuModel(), (string)json["cpu"]);
        Assert.Equal(Environment.ProcessorCount, (int)json["cpuProcessorCount"]);
        Assert.True((int)json["memorySize"] > 0);
        Assert.Equal(OsName(), (string)json["os"]);
    }

    [Fact]
    public void CsvHasHeadersUnlessNoHeadersIsGiven()
    {
        var withHeaders = Cli.Run("info", "-o", "csv").output.Trim();
        var bare = Cli.Run("info", "-o", "csv", "--no-headers").output.Trim();
        Assert.Contains(OsName(), bare);
        Assert.Contains(Environment.ProcessorCount.ToString(), bare);
        Assert.StartsWith(StringCache.abe(-388421906) + StringCache.abe(-388431556), withHeaders);
        // The form with headers is the header text followed by the same row the bare form prints.
        Assert.EndsWith(bare, withHeaders);
    }

    [Fact]
    public void HumanFormShowsTheOsName()
    {
        var (code, output) = Cli.Run("info");
        Assert.Equal(0, code);
        Assert.Contains(OsName(), output);
        // The label must be followed by a digit from 1 to 9.
        Assert.Matches(System.Text.RegularExpressions.Regex.Escape(StringCache.abe(-388423428)) + @"[1-9]", output);
    }
}
