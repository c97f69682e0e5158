using System;
using CliWrap;
using CliWrap.Buffered;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Renvato {
  /// <summary>
  /// The user's crontab, read with crontab -l and written back whole with crontab -. Each entry is
  /// "line cmd #key", so the key finds it again.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.Module)]
  public static class Cron {
    internal static BufferedCommandResult crontab(string arguments, string input) {
      return Cli.Wrap("crontab").WithArguments(arguments)
        .WithStandardInputPipe(PipeSource.FromString(input))
        .WithValidation(CommandResultValidation.None)
        .ExecuteBufferedAsync().Task.GetAwaiter().GetResult();
    }

    public static string marker(string key) => " #" + key;

    /// <summary>
    /// The crontab's lines; a user with no crontab has none.
    /// </summary>
    public static string[] entries() {
      var result = crontab("-l", string.Empty);
      return result.ExitCode == 0
        ? result.StandardOutput.Split('\n', StringSplitOptions.RemoveEmptyEntries)
        : new string[0];
    }

    internal static string[] without(string key, string[] lines) {
      return ArrayModule.Filter(FSharpFunc<string, bool>.FromConverter(l => !l.EndsWith(marker(key))), lines);
    }

    /// <summary>
    /// An empty crontab is removed, so the user is left with none, as before the first install.
    /// crontab's complaint (a line it cannot read) is raised as a PlatformException.
    /// </summary>
    internal static void write(string[] lines) {
      var result = lines.Length == 0
        ? crontab("-r", string.Empty)
        : crontab("-", string.Join("\n", lines) + "\n");
      if (result.ExitCode != 0)
        throw new TaskSchedule.PlatformException(result.StandardError.Trim());
    }

    public static bool isInstalled(string key) {
      return ArrayModule.Exists(FSharpFunc<string, bool>.FromConverter(l => l.EndsWith(marker(key))), entries());
    }

    /// <summary>
    /// Replaces the entry with this key, if any, by "line cmd #key".
    /// </summary>
    public static void install(string cmd, string key, string line) {
      write(ArrayModule.Append(without(key, entries()), new[] { line + " " + cmd + marker(key) }));
    }

    public static void uninstall(string key) {
      var lines = entries();
      var kept = without(key, lines);
      if (kept.Length != lines.Length)
        write(kept);
    }

    /// <summary>
    /// The day step of the keyed entry: its day-of-month field "*/n" gives n.
    /// </summary>
    public static FSharpOption<short> getDayFrequency(string key) {
      var entry = ArrayModule.TryFind(FSharpFunc<string, bool>.FromConverter(l => l.EndsWith(marker(key))), entries());
      if (entry == null)
        return null;
      var fields = entry.Value.Split(' ', StringSplitOptions.RemoveEmptyEntries);
      short days;
      if (fields.Length > 2 && short.TryParse(fields[2].Substring(fields[2].IndexOf('/') + 1), out days))
        return FSharpOption<short>.Some(days);
      return null;
    }
  }
}
