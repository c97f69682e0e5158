/*
 * Installs, queries and removes two recurring jobs, a scheduled test and sensor logging. It uses
 * Windows Task Scheduler on Windows and cron entries on other systems. Each public method checks
 * the OS first: on Windows it hands off to Windows.TaskSchedule or to TaskService, and elsewhere
 * to Cron. Cron calls name their entry by a key, so install, query and uninstall must all use the
 * same key for a job. The nested exception carries one string and compares and hashes by it, like
 * the one in SystemInfo.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using Microsoft.FSharp.Core;
using Microsoft.Win32.TaskScheduler;
using static Microsoft.FSharp.Core.LanguagePrimitives;

namespace Renvato {
  public static class TaskSchedule {
    [CompilationMapping(SourceConstructFlags.Value)]
    public static string cronLogSensors => PathConfig.ConfigPath;
    [System.Diagnostics.DebuggerNonUserCode]
    public static string cronLogSensorsKey => StringCache.abe(-388418667);

    [CompilationMapping(SourceConstructFlags.Value)]
    public static string cronScheduledTest => PathConfig.DataPath;
    [System.Diagnostics.DebuggerNonUserCode]
    public static string cronScheduledTestKey => StringCache.abe(-388418630);

    /// <summary>
    /// Outside Windows, the day frequency is read back from the cron entry stored under
    /// cronScheduledTestKey.
    /// </summary>
    public static FSharpOption<short> getScheduledTest() {
      if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
        return Windows.TaskSchedule.getScheduledTest();
      return Cron.getDayFrequency(cronScheduledTestKey);
    }

    public static FSharpOption<TimeSpan> getScheduledSensors() {
      if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
        return Windows.TaskSchedule.getScheduledSensors();
      // Outside Windows the real interval is not read back. An installed entry is reported as a
      // fixed two minutes, and a missing one as null, which is F# None.
      if (Cron.isInstalled(cronLogSensorsKey))
        return FSharpOption<TimeSpan>.Some(TimeSpan.FromMinutes(2));
      return null;
    }

    public static void scheduleTests(int interval) {
      if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows)) {
        Windows.TaskSchedule.scheduleTests(interval);
        return;
      }

      // The interval is written into the job's command text through the %P() slot after the fixed
      // prefix.
      Cron.install(cronScheduledTest, cronScheduledTestKey,
        PrintfModule.PrintFormatToStringThen(
          new PrintfFormat<string, Unit, string, string, int>(StringCache.abe(-388418614) + "%P()",
            new object[] { interval }, null)));
    }

    public static void scheduleSensors(int interval) {
      if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows)) {
        Windows.TaskSchedule.scheduleSensors(interval);
        return;
      }

      // Uses the config path, the sensor key and a fixed command text.
      Cron.install(cronLogSensors, cronLogSensorsKey, StringCache.abe(-388418596));
    }

    public static void unscheduleTests() {
      if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows)) {
        // Removal goes straight to the Task Scheduler root folder by task name, not through
        // Windows.TaskSchedule.
        TaskService.Instance.RootFolder.DeleteTask(StringCache.abe(-388418590), true);
        return;
      }

      // Cron removal needs only the key, matching the one used by scheduleTests.
      Cron.uninstall(cronScheduledTestKey);
    }

    public static void unscheduleSensors() {
      if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows)) {
        TaskService.Instance.RootFolder.DeleteTask(StringCache.abe(-388418814), true);
        return;
      }

      Cron.uninstall(cronLogSensorsKey);
    }

    [Serializable]
    [CompilationMapping(SourceConstructFlags.Exception)]
    public class PlatformException : Exception, IStructuralEquatable {
      /// <summary>
      /// Payload exposed as Data0, and the only value that equality and hashing use.
      /// </summary>
      internal string taskDetail;

      public PlatformException(string data0) {
        taskDetail = data0;
      }

      public PlatformException() : this(null) {
      }

      protected PlatformException(
        global::System.Runtime.Serialization.SerializationInfo info,
        global::System.Runtime.Serialization.StreamingContext context) : base(info, context) {
      }

      [CompilationMapping(SourceConstructFlags.Field, 0)]
      public string Data0 => taskDetail;

      /// <summary>
      /// The message is the fixed prefix followed by this exception rendered through %A.
      /// </summary>
      public override string Message =>
        ExtraTopLevelOperators.PrintFormatToString(
          new
            PrintfFormat<FSharpFunc<PlatformException, string>, Unit, string, string, PlatformException>(StringCache.abe(
              -388430450) + "%A")).Invoke(this);

      public int GetHashCode(IEqualityComparer comp) {
        if (this != null) {
          var hash = 0;
          // Starting from 0, this reduces to -1640531527 plus the string's hash, or -1640531527
          // alone when the detail is null.
          hash = -1640531527 + ((Data0 == null ? 0 : Data0.GetHashCode()) + ((hash << 6) + (hash >> 2)));
          return hash;
        }
        return 0;
      }

      public override int GetHashCode() {
        return GetHashCode(GenericEqualityComparer);
      }

      /// <summary>
      /// Equal only to another PlatformException whose Data0 matches by ordinal comparison. Null or
      /// other exception types give false, and the comparer is ignored.
      /// </summary>
      public bool Equals(global::System.Exception obj, IEqualityComparer comp) {
        if (this != null)
          if (obj != null)
            if (obj is PlatformException)
              return global::System.String.Equals(this.Data0, (obj as PlatformException).Data0);
            else
              return false;
          else
            return false;
        else
          return !(obj != null);
      }

      /// <summary>
      /// Objects that are not exceptions cast to null and therefore compare unequal.
      /// </summary>
      public bool Equals(object obj, IEqualityComparer comp) {
        return Equals(obj as global::System.Exception, comp);
      }

      public bool Equals(global::System.Exception obj) {
        if (this != null)
          if (obj != null)
            if (obj is PlatformException)
              return global::System.String.Equals(this.Data0, (obj as PlatformException).Data0);
            else
              return false;
          else
            return false;
        else
          return !(obj != null);
      }

      public override bool Equals(object obj) {
        return Equals(obj as global::System.Exception);
      }
    }
  }
}
