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
    public static extern string ProbeGpus();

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
    internal static double timeoutSeconds(int seconds, bool exact)
    {
      return exact ? (double) seconds : TimeSpan.FromSeconds(seconds).TotalSeconds;
    }

    /// <summary>
    /// Walks the /proc/cpuinfo lines, keeping the last model name and clock (MHz) it sees.
    /// </summary>
    internal static Tuple<string, int> parseCpuInfo(FSharpRef<string> model, FSharpRef<int> mhz, FSharpList<string> lines)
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
    internal static FSharpOption<LspciDevice> tryFindLspciDevice(FSharpFunc<string, FSharpOption<LspciDevice>> parser, string response)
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
      internal string _vendor;
      internal string _device;

      public LspciDevice(string vendor, string device)
      {
        this._vendor = vendor;
        this._device = device;
      }

      [CompilationMapping(SourceConstructFlags.Field, 0)]
      public string vendor => _vendor;

      [CompilationMapping(SourceConstructFlags.Field, 1)]
      public string device => _device;
    }

    /// <summary>
    /// Parses one `lspci -mm` line (slot "class" "vendor" "device" ...) and keeps it when the class
    /// is a VGA or 3D controller.
    /// </summary>
    [Serializable]
    internal sealed class LspciParser : FSharpFunc<string, FSharpOption<LspciDevice>>
    {
      internal static readonly LspciParser Instance = new LspciParser();

      public override FSharpOption<LspciDevice> Invoke(string line)
      {
        MatchCollection quoted = Regex.Matches(line, "\"([^\"]*)\"");
        if (quoted.Count >= 3 && (quoted[0].Groups[1].Value.Contains("VGA") || quoted[0].Groups[1].Value.Contains("3D")))
          return FSharpOption<LspciDevice>.Some(new LspciDevice(quoted[1].Groups[1].Value, quoted[2].Groups[1].Value));
        return null;
      }
    }

    public static InfoTypes.SystemInfo getSystemInfo => SystemInfoCollector.CollectedSystemInfo;
    internal static double TimeoutSeconds => SystemInfoCollector.TimeoutSeconds;
    internal static string CpuModelName { get => SystemInfoCollector.CpuModelName; set => SystemInfoCollector.CpuModelName = value; }
    internal static int CpuClockMhz { get => SystemInfoCollector.CpuClockMhz; set => SystemInfoCollector.CpuClockMhz = value; }
    internal static int TotalMemoryMb { get => SystemInfoCollector.TotalMemoryMb; set => SystemInfoCollector.TotalMemoryMb = value; }
    internal static InfoTypes.VkGpuInfo GpuInfo => SystemInfoCollector.GpuInfo;
    internal static int GpuMemoryMb => SystemInfoCollector.GpuMemoryMb;
    internal static string GpuName => SystemInfoCollector.GpuName;
    internal static string OsName { get => SystemInfoCollector.OsName; set => SystemInfoCollector.OsName = value; }
    internal static FSharpOption<string> OsVersion { get => SystemInfoCollector.OsVersion; set => SystemInfoCollector.OsVersion = value; }
    internal static string RootDiskName => SystemInfoCollector.RootDiskName;
    internal static bool RootDiskRemovable => SystemInfoCollector.RootDiskRemovable;
    internal static string StorageType => SystemInfoCollector.StorageType;
    internal static InfoTypes.Diagnostics DiagnosticsInfo { get => SystemInfoCollector.DiagnosticsInfo; set => SystemInfoCollector.DiagnosticsInfo = value; }
    internal static FSharpOption<string> Bios { get => SystemInfoCollector.Bios; set => SystemInfoCollector.Bios = value; }
    internal static FSharpOption<string> BiosDate { get => SystemInfoCollector.BiosDate; set => SystemInfoCollector.BiosDate = value; }
    internal static FSharpOption<string> Model { get => SystemInfoCollector.Model; set => SystemInfoCollector.Model = value; }
    internal static InfoTypes.Architecture Architecture => SystemInfoCollector.Architecture;
    internal static InfoTypes.Platform Platform => SystemInfoCollector.Platform;
    internal static InfoTypes.SystemInfoReadable ReadableSystemInfo => SystemInfoCollector.ReadableSystemInfo;
    internal static int CpuFrequencyMhz => SystemInfoCollector.CpuFrequencyMhz;
    internal static int ProcessorCount => SystemInfoCollector.ProcessorCount;
    internal static FSharpOption<string> Motherboard => SystemInfoCollector.Motherboard;
  }
}
