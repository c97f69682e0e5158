using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using BraveBex;
using GrpcDotNetNamedPipes;
using Microsoft.FSharp.Core;

namespace Renvato.Sensors
{
  /// <summary>
  /// The separate sensor service on Windows, asked over gRPC on a named pipe. The client and the
  /// pipe options live in the NamedPipeRpcClient holder.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.Module)]
  public static class L2Service
  {
    public static NamedPipeChannelOptions PipeChannelOptions => NamedPipeRpcClient.PipeOptions;

    public static RenvatoRpc.RenvatoRpcClient client => NamedPipeRpcClient.RpcClient;

    /// <summary>
    /// One reading from the service, or None when it does not answer within a second.
    /// </summary>
    public static FSharpOption<SensorReply> getSensors()
    {
      try
      {
        return FSharpOption<SensorReply>.Some(client.GetSensors(new Google.Protobuf.WellKnownTypes.Empty(), new Grpc.Core.CallOptions(null, DateTime.UtcNow.AddSeconds(1.0))));
      }
      catch (Exception)
      {
        return null;
      }
    }

    /// <summary>
    /// The GPUs the service sees (what Windows.Gpu.detect takes), or None.
    /// </summary>
    public static FSharpOption<DeviceReply> getDevices()
    {
      try
      {
        return FSharpOption<DeviceReply>.Some(client.GetDevices(new Google.Protobuf.WellKnownTypes.Empty(), new Grpc.Core.CallOptions(null, DateTime.UtcNow.AddSeconds(1.0))));
      }
      catch (Exception)
      {
        return null;
      }
    }
  }

  /// <summary>
  /// Live sensor readings of this machine: the sensor service on Windows, the helper's JSON on
  /// macOS, and what the kernel exposes on Linux. A value the machine does not give stays 0.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.Module)]
  public static class Service
  {
    /// <summary>The last /proc/stat totals (all, idle), so usage covers the time since the last reading.</summary>
    internal static long[] lastCpuTimes;

    /// <summary>The last RAPL energy (µJ) and the time it was read.</summary>
    internal static Tuple<long, DateTime> lastEnergy;

    public static bool isAvailable()
    {
      if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
      {
        return L2Service.getSensors() != null;
      }

      if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX))
      {
        return Mac.SensorReadings != null;
      }

      return RuntimeInformation.IsOSPlatform(OSPlatform.Linux) && File.Exists("/proc/stat");
    }

    public static InfoTypes.Sensors getSensors()
    {
      bool onBattery = Power.getPowerSource().IsBattery;
      if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
      {
        FSharpOption<SensorReply> reply = L2Service.getSensors();
        SensorReply x = reply != null ? reply.Value : ProtoDescriptors.SensorReply;
        return new InfoTypes.Sensors(x.CpuTemp, x.CpuPower, x.CpuUsage, x.CpuFreq, null, x.GpuTemp, x.GpuPower, x.GpuUsage, onBattery, x.BatteryDesignCapacity, x.BatteryFullCapacity, 0);
      }

      if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX))
      {
        return Mac.SensorReadings != null ? Mac.SensorReadings.Value : new InfoTypes.Sensors(0.0, 0.0, 0.0, 0.0, null, 0.0, 0.0, 0.0, onBattery, 0, 0, 0);
      }

      double cpuTemp = 0.0, gpuTemp = 0.0, gpuPower = 0.0;
      foreach (string dir in sysDirs("/sys/class/hwmon"))
      {
        string name = readSys(dir, "name");
        if (name == "coretemp" || name == "k10temp" || name == "zenpower" || name == "cpu_thermal" || name == "soc_thermal")
        {
          cpuTemp = readNumber(dir, "temp1_input") / 1000.0;
        }
        else if (name == "amdgpu")
        {
          gpuTemp = readNumber(dir, "temp1_input") / 1000.0;
          gpuPower = readNumber(dir, "power1_average") / 1000000.0;
        }
      }

      if (cpuTemp == 0.0)
      {
        string zone = sysDirs("/sys/class/thermal").FirstOrDefault(z => readSys(z, "type").Contains("x86_pkg_temp") || readSys(z, "type").Contains("cpu"));
        cpuTemp = zone != null ? readNumber(zone, "temp") / 1000.0 : 0.0;
      }

      string[] cpuFreqDirs = Directory.Exists("/sys/devices/system/cpu") ? Directory.GetDirectories("/sys/devices/system/cpu", "cpu*").Select(d => Path.Combine(d, "cpufreq")).Where(Directory.Exists).ToArray() : new string[0];
      double cpuFrequency = cpuFreqDirs.Length > 0 ? cpuFreqDirs.Average(d => readNumber(d, "scaling_cur_freq")) / 1000.0 : 0.0;
      FSharpOption<int> cpuFreqMax = cpuFreqDirs.Length > 0 ? FSharpOption<int>.Some((int)(cpuFreqDirs.Max(d => readNumber(d, "cpuinfo_max_freq")) / 1000.0)) : null;
      string gpuCard = sysDirs("/sys/class/drm").FirstOrDefault(c => File.Exists(Path.Combine(c, "device", "gpu_busy_percent")));
      double gpuUsage = gpuCard != null ? readNumber(Path.Combine(gpuCard, "device"), "gpu_busy_percent") : 0.0;

      string battery = sysDirs("/sys/class/power_supply").FirstOrDefault(b => readSys(b, "type") == "Battery");
      int batteryDesign = 0, batteryFull = 0, batteryCycles = 0;
      if (battery != null)
      {
        // energy_* is in µWh and charge_* in µAh; both are given in thousandths (mWh, mAh).
        string unit = File.Exists(Path.Combine(battery, "energy_full")) ? "energy" : "charge";
        batteryDesign = (int)(readNumber(battery, unit + "_full_design") / 1000.0);
        batteryFull = (int)(readNumber(battery, unit + "_full") / 1000.0);
        batteryCycles = (int)readNumber(battery, "cycle_count");
      }

      return new InfoTypes.Sensors(cpuTemp, linuxCpuPower(), linuxCpuUsage(), cpuFrequency, cpuFreqMax, gpuTemp, gpuPower, gpuUsage, onBattery, batteryDesign, batteryFull, batteryCycles);
    }

    /// <summary>
    /// Busy share of all CPUs in percent from /proc/stat, since the last reading; the first reading
    /// measures over 100 ms.
    /// </summary>
    internal static double linuxCpuUsage()
    {
      long[] now = readCpuTimes();
      long[] last = lastCpuTimes;
      if (last == null)
      {
        Thread.Sleep(100);
        last = now;
        now = readCpuTimes();
      }

      lastCpuTimes = now;
      long total = now[0] - last[0];
      return total > 0 ? Math.Round(100.0 * (total - (now[1] - last[1])) / total, 1) : 0.0;
    }

    /// <summary>
    /// The first line of /proc/stat: user nice system idle iowait irq softirq steal. Returns the
    /// sum and idle + iowait.
    /// </summary>
    internal static long[] readCpuTimes()
    {
      long[] values = File.ReadLines("/proc/stat").First().Split(' ', StringSplitOptions.RemoveEmptyEntries).Skip(1).Take(8).Select(long.Parse).ToArray();
      return new long[] { values.Sum(), values[3] + values[4] };
    }

    /// <summary>
    /// Package power in watts from the RAPL energy counter, since the last reading; 0 when the
    /// counter is absent or not readable.
    /// </summary>
    internal static double linuxCpuPower()
    {
      string rapl = "/sys/class/powercap/intel-rapl:0";
      long energy = (long)readNumber(rapl, "energy_uj");
      if (energy == 0L)
      {
        return 0.0;
      }

      Tuple<long, DateTime> last = lastEnergy;
      if (last == null)
      {
        last = new Tuple<long, DateTime>(energy, DateTime.UtcNow);
        Thread.Sleep(100);
        energy = (long)readNumber(rapl, "energy_uj");
      }

      DateTime now = DateTime.UtcNow;
      lastEnergy = new Tuple<long, DateTime>(energy, now);
      double seconds = (now - last.Item2).TotalSeconds;
      return seconds > 0.0 && energy >= last.Item1 ? Math.Round((energy - last.Item1) / 1000000.0 / seconds, 1) : 0.0;
    }

    internal static string[] sysDirs(string path)
    {
      return Directory.Exists(path) ? Directory.GetFileSystemEntries(path) : new string[0];
    }

    internal static string readSys(string dir, string file)
    {
      try
      {
        return File.ReadAllText(Path.Combine(dir, file)).Trim();
      }
      catch (Exception)
      {
        return "";
      }
    }

    internal static double readNumber(string dir, string file)
    {
      double value;
      return double.TryParse(readSys(dir, file), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out value) ? value : 0.0;
    }
  }
}
