using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using Renvato;
using Xunit;

namespace Renvato.Tests;

/// <summary>
/// The test command through the program's entry, one run for each group, console captured and
/// the data folder pointed at a folder of each test's own.
/// </summary>
[Collection("cli")]
public class TestCommandTests
{
    private static (int code, string output) Run(params string[] args)
    {
        // Each run gets a new data folder, so saved results do not pile up between tests.
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", Directory.CreateTempSubdirectory().FullName);
        return Cli.Run(args);
    }

    /// <summary>
    /// Parsing starts at the first '{', so any text printed before the JSON is skipped. This relies
    /// on that text holding no '{'.
    /// </summary>
    private static JObject Json(string output) => JObject.Parse(output.Substring(output.IndexOf('{')));

    /// <summary>
    /// Single throws when the key is missing or appears twice among TestResults.
    /// </summary>
    private static double Figure(JObject json, int id) =>
        (double)json["TestResults"].Single(r => (string)r["Key"] == StringCache.abe(id))["Value"];

    /// <summary>
    /// A missing score is a null token, and the int? cast turns it into null rather than throwing.
    /// </summary>
    private static int? Score(JObject json, string name) => (int?)json["Scores"][name];

    /// <summary>
    /// Only the first match counts. A missing label leaves an empty group, and int.Parse then
    /// throws.
    /// </summary>
    private static int HumanScore(string output, string label) =>
        int.Parse(Regex.Match(output, label + @": (-?\d+)").Groups[1].Value);

    private static readonly int[] CpuKeys = { -388431501, -388431742, -388431716, -388431704, -388431705 };
    private static readonly int[] GpuKeys = { -388431855, -388425085, -388424836, -388431812 };
    private static readonly int[] StorageKeys = { -388425072, -388425030, -388425009, -388424995 };

    [Fact]
    public void CpuRunScoresTheFiveWorkloadsItMeasured()
    {
        var (code, output) = Run("test", "-t", "cpu", "-o", "json", "-c", "2");
        var json = Json(output);
        Assert.Equal(0, code);
        foreach (var key in CpuKeys) Assert.True(Figure(json, key) > 0, key.ToString());
        Assert.True(Score(json, "CpuScore") > 0);
        // Only the cpu group ran, so the total Score equals CpuScore.
        Assert.Equal(Score(json, "CpuScore"), Score(json, "Score"));
        Assert.Null(Score(json, "GpuScore"));
        Assert.Null(Score(json, "MemoryScore"));
        Assert.Null(Score(json, "StorageScore"));
    }

    [Fact]
    public void GpuRunEndsWithTheNoGpuFigures()
    {
        var (code, output) = Run("test", "-t", "gpu", "-o", "json");
        var json = Json(output);
        Assert.Equal(0, code);
        // With no GPU run, every GPU figure is -1 and no score is given at all.
        foreach (var key in GpuKeys) Assert.Equal(-1.0, Figure(json, key));
        Assert.Empty((JObject)json["Scores"]);
    }

    [Fact]
    public void MemoryRunScoresTheTransferItMeasured()
    {
        var (code, output) = Run("test", "-t", "memory", "-o", "json");
        var json = Json(output);
        Assert.Equal(0, code);
        Assert.True(Figure(json, -388428523) > 0);
        Assert.True(Figure(json, -388428508) > 0);
        Assert.True(Score(json, "MemoryScore") > 0);
        Assert.Null(Score(json, "CpuScore"));
    }

    [Fact]
    public void StorageRunAtAFolderScoresTheDiskAndCleansUp()
    {
        var folder = Directory.CreateTempSubdirectory().FullName;
        var (code, output) = Run("test", "-t", "storage", "-p", folder, "-o", "json");
        var json = Json(output);
        Assert.Equal(0, code);
        foreach (var key in StorageKeys) Assert.True(Figure(json, key) > 0, key.ToString());
        Assert.True(Score(json, "StorageScore") > 0);
        // The storage run must leave the folder it was given empty.
        Assert.Empty(Directory.GetFileSystemEntries(folder));
    }

    [Fact]
    public void StorageRunAtAFolderThatIsNotWritableSkipsTheRuns()
    {
        // A path that cannot be written still exits with 0, with every storage figure at 0.
        var (code, output) = Run("test", "-t", "storage", "-p", "/nonexistent/renvato", "-o", "json");
        var json = Json(output);
        Assert.Equal(0, code);
        foreach (var key in StorageKeys) Assert.Equal(0.0, Figure(json, key));
        Assert.Empty((JObject)json["Scores"]);
        // The store still holds this run's result, and each of its test results carries the Extra
        // value "False".
        Assert.All(State.store.GetState().Test.Result.Value.testResults, r => Assert.Equal("False", r.Extra.Value));
    }

    [Fact]
    public void CsvOutputWithAndWithoutHeadersIsTheExportRow()
    {
        var (code, withHeaders) = Run("test", "-t", "memory", "-o", "csv");
        // Read straight after the run, because the next Run replaces the state.
        var result = State.store.GetState().Test.Result.Value;
        Assert.Equal(0, code);
        Assert.StartsWith(StringCache.abe(-388424881) + StringCache.abe(-388425725) + result.runDate, withHeaders);
        Assert.True(result.groupResultData.memoryScore > 0);
        Assert.Contains(result.systemInfo.os + result.systemInfo.cpuClock, withHeaders);
        Assert.Contains(result.groupResultData.memoryScore.ToString(), withHeaders);
        var (_, noHeaders) = Run("test", "-t", "storage", "-p", "/nonexistent/renvato", "-o", "csv", "--no-headers");
        // Without headers the run date follows the first token directly.
        Assert.StartsWith(StringCache.abe(-388424881) + State.store.GetState().Test.Result.Value.runDate, noHeaders);
    }

    [Fact]
    public void AllNoGpuRunPrintsTheScoresSavesAndSubmits()
    {
        var folder = Directory.CreateTempSubdirectory().FullName;
        var api = RenvatoApiStandIn.ApiStandIn.Start();
        // Set only around the run and cleared before the asserts, so no other test sends to this
        // server after it stops.
        Environment.SetEnvironmentVariable("RENVATO_API_URL", api.BaseAddress);
        var (code, output) = Run("test", "-t", "all_no_gpu", "-p", folder, "--submit");
        Environment.SetEnvironmentVariable("RENVATO_API_URL", null);
        api.Stop();
        Assert.Equal(0, code);
        Assert.True(HumanScore(output, "CPU Score") > 0);
        Assert.True(HumanScore(output, "Memory Score") > 0);
        Assert.True(HumanScore(output, "Disk Score") > 0);
        Assert.Equal(0, HumanScore(output, "GPU Score"));
        // The GPU score is 0, so the total is the sum of the other three. For example, 10 + 20 +
        // 30 gives 60.
        Assert.Equal(HumanScore(output, "CPU Score") + HumanScore(output, "Memory Score") + HumanScore(output, "Disk Score"), HumanScore(output, "Total Score"));
        var result = State.store.GetState().Test.Result.Value;
        Assert.Equal(StringCache.abe(-388416286), result.source);
        Assert.False(string.IsNullOrEmpty(result.checksum));
        Assert.NotNull(ResultData.getById(result.id, new RenvatoDbContext()));
        // Exactly one result reached the API, and its body names this result's id.
        Assert.Contains(result.id.ToString(), Assert.Single(api.Results));
    }

    [Theory]
    [InlineData("all")]
    [InlineData("all_reduced_gpu")]
    [InlineData("all_no_3d")]
    public void CombinedRunsScoreCpuAndDiskAndTheGpuFailureValue(string group)
    {
        var folder = Directory.CreateTempSubdirectory().FullName;
        var (code, output) = Run("test", "-t", group, "-p", folder, "-o", "json");
        var json = Json(output);
        Assert.Equal(0, code);
        // The first GPU figure is -1 in every combined group.
        Assert.Equal(-1.0, Figure(json, -388431855));
        Assert.True(Score(json, "CpuScore") > 0);
        Assert.True(Score(json, "StorageScore") > 0);
        Assert.Null(Score(json, "GpuScore"));
    }
}
