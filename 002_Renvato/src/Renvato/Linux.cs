using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Renvato
{
  /// <summary>
  /// The Linux system-information module; its values live in SystemInfoCollector.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.Module)]
  public static class Linux
  {
    /// <summary>
    /// The GPU probe of the native library: a JSON list of the GPUs it finds.
    /// </summary>
    [DllImport("nb.dll", EntryPoint = "c2", CallingConvention = CallingConvention.Cdecl)]
    public static extern string c2();

    /// <summary>
    /// The data directory under the local application-data folder (XDG_DATA_HOME on Linux),
    /// created when missing.
    /// </summary>
    public static string dataDirectory()
    {
      string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.DoNotVerify), "Renvato");
      Directory.CreateDirectory(path);
      return path;
    }

    /// <summary>
    /// A timeout in seconds; with the flag set the count is taken as given.
    /// </summary>
    internal static double b5(int seconds, bool exact)
    {
      return exact ? (double) seconds : TimeSpan.FromSeconds(seconds).TotalSeconds;
    }

    /// <summary>
    /// Walks the /proc/cpuinfo lines, keeping the last model name and clock (MHz) it sees.
    /// </summary>
    internal static Tuple<string, int> atm(FSharpRef<string> model, FSharpRef<int> mhz, FSharpList<string> lines)
    {
      while (lines.TailOrNull != null)
      {
        string[] parts = lines.HeadOrDefault.Split(':');
        if (parts.Length == 2)
        {
          string key = parts[0].Trim();
          if (key == "model name")
            model.contents = parts[1].Trim();
          else if (key == "cpu MHz")
            mhz.contents = (int) Math.Round(double.Parse(parts[1].Trim(), System.Globalization.CultureInfo.InvariantCulture));
        }
        lines = lines.TailOrNull;
      }
      return new Tuple<string, int>(model.contents, mhz.contents);
    }

    /// <summary>
    /// The first line of lspci output that the parser turns into a device.
    /// </summary>
    internal static FSharpOption<LspciDevice> atu(FSharpFunc<string, FSharpOption<LspciDevice>> parser, string response)
    {
      return ArrayModule.TryPick<string, LspciDevice>(parser, response.Split('\n'));
    }

    /// <summary>
    /// A display controller of `lspci -mm`: its vendor and device names.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class LspciDevice
    {
      internal string vendor;
      internal string device;

      public LspciDevice(string vendor, string device)
      {
        this.vendor = vendor;
        this.device = device;
      }

      [CompilationMapping(SourceConstructFlags.Field, 0)]
      public string auq => vendor;

      [CompilationMapping(SourceConstructFlags.Field, 1)]
      public string aur => device;
    }

    /// <summary>
    /// Parses one `lspci -mm` line (slot "class" "vendor" "device" ...) and keeps it when the class
    /// is a VGA or 3D controller.
    /// </summary>
    [Serializable]
    internal sealed class LspciParser : FSharpFunc<string, FSharpOption<LspciDevice>>
    {
      internal static readonly LspciParser aus = new LspciParser();

      public override FSharpOption<LspciDevice> Invoke(string line)
      {
        MatchCollection quoted = Regex.Matches(line, "\"([^\"]*)\"");
        if (quoted.Count >= 3 && (quoted[0].Groups[1].Value.Contains("VGA") || quoted[0].Groups[1].Value.Contains("3D")))
          return FSharpOption<LspciDevice>.Some(new LspciDevice(quoted[1].Groups[1].Value, quoted[2].Groups[1].Value));
        return null;
      }
    }

    public static InfoTypes.SystemInfo getSystemInfo => SystemInfoCollector.CollectedSystemInfo;
    internal static double bqc => SystemInfoCollector.TimeoutSeconds;
    internal static string bqd { get => SystemInfoCollector.CpuModelName; set => SystemInfoCollector.CpuModelName = value; }
    internal static int bqe { get => SystemInfoCollector.SocketCount; set => SystemInfoCollector.SocketCount = value; }
    internal static int bqf { get => SystemInfoCollector.TotalMemoryMb; set => SystemInfoCollector.TotalMemoryMb = value; }
    internal static InfoTypes.VkGpuInfo bqg => SystemInfoCollector.GpuInfo;
    internal static int bqh => SystemInfoCollector.GpuMemoryMb;
    internal static string bqi => SystemInfoCollector.GpuName;
    internal static string bqj { get => SystemInfoCollector.GpuDriver; set => SystemInfoCollector.GpuDriver = value; }
    internal static FSharpOption<string> bqk { get => SystemInfoCollector.GpuModel; set => SystemInfoCollector.GpuModel = value; }
    internal static string bql => SystemInfoCollector.RootDiskName;
    internal static bool bqm => SystemInfoCollector.RootDiskRemovable;
    internal static string bqn => SystemInfoCollector.BatteryStatus;
    internal static InfoTypes.Diagnostics bqo { get => SystemInfoCollector.DiagnosticsInfo; set => SystemInfoCollector.DiagnosticsInfo = value; }
    internal static FSharpOption<string> bqp { get => SystemInfoCollector.BoardName; set => SystemInfoCollector.BoardName = value; }
    internal static FSharpOption<string> bqq { get => SystemInfoCollector.BoardVersion; set => SystemInfoCollector.BoardVersion = value; }
    internal static FSharpOption<string> bqr { get => SystemInfoCollector.BiosVersion; set => SystemInfoCollector.BiosVersion = value; }
    internal static InfoTypes.Architecture bqs => SystemInfoCollector.Architecture;
    internal static InfoTypes.Platform bqt => SystemInfoCollector.Platform;
    internal static InfoTypes.SystemInfoReadable bqu => SystemInfoCollector.ReadableSystemInfo;
    internal static int bqv => SystemInfoCollector.CpuFrequencyMhz;
    internal static int bqw => SystemInfoCollector.ProcessorCount;
    internal static FSharpOption<string> bqx => SystemInfoCollector.ExtraDetails;
  }
}
