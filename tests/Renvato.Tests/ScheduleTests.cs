using System;
using Renvato;
using Xunit;

namespace Renvato.Tests;

/// <summary>
/// Scheduling on this machine's crontab, which each test leaves as it found it.
/// </summary>
[Collection("cli")]
public class ScheduleTests : IDisposable
{
    private readonly string[] before = Cron.entries();

    public void Dispose()
    {
        TaskSchedule.unscheduleTests();
        TaskSchedule.unscheduleSensors();
        Assert.Equal(before, Cron.entries());
    }

    [Fact]
    public void TheHiddenCronLinesAreRefusedAndNothingIsScheduled()
    {
        // The cron lines are hidden strings, which crontab can't read: the code's own error.
        Assert.Throws<TaskSchedule.PlatformException>(() => TaskSchedule.scheduleTests(7));
        Assert.Throws<TaskSchedule.PlatformException>(() => TaskSchedule.scheduleSensors(2));
        Assert.Null(TaskSchedule.getScheduledTest());
        Assert.Null(TaskSchedule.getScheduledSensors());
    }

    [Fact]
    public void KeyedEntriesAreReadBackAndRemoved()
    {
        Cron.install(TaskSchedule.cronScheduledTest, TaskSchedule.cronScheduledTestKey, "0 3 */7 * *");
        Cron.install(TaskSchedule.cronLogSensors, TaskSchedule.cronLogSensorsKey, "*/2 * * * *");
        Assert.Equal((short)7, TaskSchedule.getScheduledTest().Value);
        Assert.Equal(TimeSpan.FromMinutes(2), TaskSchedule.getScheduledSensors().Value);
        TaskSchedule.unscheduleTests();
        Assert.Null(TaskSchedule.getScheduledTest());
        Assert.NotNull(TaskSchedule.getScheduledSensors());
        TaskSchedule.unscheduleSensors();
        Assert.Null(TaskSchedule.getScheduledSensors());
    }
}
