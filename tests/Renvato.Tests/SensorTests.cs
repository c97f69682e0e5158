using System;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using Renvato;
using Xunit;

namespace Renvato.Tests;

/// <summary>
/// sensors, stress and --logsensors through the program's entry.
/// </summary>
[Collection("cli")]
public class SensorTests
{
    public SensorTests()
    {
        // A fresh folder per test means LogSensorsStoresOneReading's Single sees only the row it
        // wrote.
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", Directory.CreateTempSubdirectory("renvato-sensors").FullName);
    }

    [Fact]
    public void SensorsPrintsTheCpuUsageInEachForm()
    {
        var human = Cli.Run("sensors").output;
        // The usage is the text after the first ": " on the one line that starts with the label.
        // Single fails if that line is missing or repeated.
        var usage = double.Parse(human.Split('\n').Single(l => l.StartsWith(StringCache.abe(-388430618) + ": ")).Split(": ")[1]);
        Assert.InRange(usage, 0, 100);

        var csv = Cli.Run("sensors", "-o", "csv").output.Trim().Split('\n');
        // The csv form is one header line and one data row. Without headers it is the row alone.
        Assert.Equal(2, csv.Length);
        Assert.Contains(StringCache.abe(-388430618), csv[0]);
        Assert.Single(Cli.Run("sensors", "-o", "csv", "--sensor-no-headers").output.Trim().Split('\n'));

        var json = JObject.Parse(Cli.Run("sensors", "-o", "json").output);
        Assert.InRange((double)json["cpuUsage"], 0, 100);
    }

    [Fact]
    public void StressRunsForItsDurationAndReportsAPass()
    {
        var started = DateTime.Now;
        var json = JObject.Parse(Cli.Run("stress", "-t", "cpu", "-d", "1", "-o", "json").output);
        // -d counts minutes. "1" must last at least a minute and report 600,000,000 ticks (60 s ×
        // 10,000,000).
        Assert.True(DateTime.Now - started >= TimeSpan.FromMinutes(1));
        Assert.True((bool)json["hasPassed"]);
        Assert.Equal(TimeSpan.FromMinutes(1).Ticks, (long)json["duration"]);
        Assert.True((double)json["maxTemp"] >= 0);

        // With -d 0 the text report carries 0 for its duration.
        var text = Cli.Run("stress", "-t", "cpu", "-d", "0").output.Trim();
        Assert.StartsWith(StringCache.abe(-388419204) + StringCache.abe(-388425171) + StringCache.abe(-388419223) + "0" + StringCache.abe(-388419261), text);
    }

    [Fact]
    public void LogSensorsStoresOneReading()
    {
        Cli.Run("--logsensors");
        var ctx = new RenvatoDbContext();
        var row = Assert.Single(ctx.sensorLog.ToList());
        Assert.InRange(row.cpuUsage, 0, 100);
        // The history query is a hidden string, so SQLite refuses it: the code's own error.
        Assert.True(SensorLogData.since(1, SensorLogData.LogResolution.Day, ctx).IsError);
    }
}
