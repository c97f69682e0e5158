using System;
using Microsoft.FSharp.Core;
using Microsoft.Win32.TaskScheduler;

namespace Renvato.Windows {
  /// <summary>
  /// The Windows branch of Renvato.TaskSchedule, on the Task Scheduler. The task names are the
  /// ones Renvato.TaskSchedule deletes, and the tasks run the same targets as the cron entries.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.Module)]
  public static class TaskSchedule {
    public static string scheduledTestTask => StringCache.abe(-388418590);

    public static string logSensorsTask => StringCache.abe(-388418814);

    /// <summary>
    /// The day interval of the test task's daily trigger; None when there is no such task.
    /// </summary>
    public static FSharpOption<short> getScheduledTest() {
      var task = TaskService.Instance.GetTask(scheduledTestTask);
      if (task != null)
        foreach (var trigger in task.Definition.Triggers)
          if (trigger is DailyTrigger daily)
            return FSharpOption<short>.Some(daily.DaysInterval);
      return null;
    }

    /// <summary>
    /// The repetition interval of the sensor task's trigger; None when there is no such task.
    /// </summary>
    public static FSharpOption<TimeSpan> getScheduledSensors() {
      var task = TaskService.Instance.GetTask(logSensorsTask);
      if (task != null)
        foreach (var trigger in task.Definition.Triggers)
          return FSharpOption<TimeSpan>.Some(trigger.Repetition.Interval);
      return null;
    }

    /// <summary>
    /// Registers (or replaces) the test task, run every interval days.
    /// </summary>
    public static void scheduleTests(int interval) {
      TaskService.Instance.AddTask(scheduledTestTask, new DailyTrigger((short) interval),
        new ExecAction(Renvato.TaskSchedule.cronScheduledTest));
    }

    /// <summary>
    /// Registers (or replaces) the sensor task, repeated every interval minutes from now on.
    /// </summary>
    public static void scheduleSensors(int interval) {
      var trigger = new TimeTrigger(DateTime.Now);
      trigger.Repetition.Interval = TimeSpan.FromMinutes(interval);
      TaskService.Instance.AddTask(logSensorsTask, trigger, new ExecAction(Renvato.TaskSchedule.cronLogSensors));
    }
  }
}
