using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using FSharp.Json;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Renvato
{
  /// <summary>
  /// The macOS system-information module: `system_profiler -json` read into records; its values
  /// live in SystemInfoCache.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.Module)]
  public static class Mac
  {
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class ObjectRecord
    {
      internal spDisplaysDataType[] _awv;
      internal spHardwareDataType[] _aww;
      internal spMemoryDataType[] _awx;
      internal spStorageDataType[] _awy;
      internal spSoftwareDataType[] _awz;

      public ObjectRecord(spDisplaysDataType[] awv, spHardwareDataType[] aww, spMemoryDataType[] awx, spStorageDataType[] awy, spSoftwareDataType[] awz)
      {
        _awv = awv;
        _aww = aww;
        _awx = awx;
        _awy = awy;
        _awz = awz;
      }

      [JsonField("SPDisplaysDataType")]
      [CompilationMapping(SourceConstructFlags.Field, 0)]
      public spDisplaysDataType[] awv => _awv;

      [JsonField("SPHardwareDataType")]
      [CompilationMapping(SourceConstructFlags.Field, 1)]
      public spHardwareDataType[] aww => _aww;

      [JsonField("SPMemoryDataType")]
      [CompilationMapping(SourceConstructFlags.Field, 2)]
      public spMemoryDataType[] awx => _awx;

      [JsonField("SPStorageDataType")]
      [CompilationMapping(SourceConstructFlags.Field, 3)]
      public spStorageDataType[] awy => _awy;

      [JsonField("SPSoftwareDataType")]
      [CompilationMapping(SourceConstructFlags.Field, 4)]
      public spSoftwareDataType[] awz => _awz;
    }

    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class memoryModule
    {
      internal FSharpOption<string> _axa;

      public memoryModule(FSharpOption<string> axa)
      {
        _axa = axa;
      }

      [JsonField("dimm_type")]
      [CompilationMapping(SourceConstructFlags.Field, 0)]
      public FSharpOption<string> axa => _axa;
    }

    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class physicalDrive
    {
      internal FSharpOption<string> _axb;
      internal FSharpOption<string> _axc;

      public physicalDrive(FSharpOption<string> axb, FSharpOption<string> axc)
      {
        _axb = axb;
        _axc = axc;
      }

      [JsonField("device_name")]
      [CompilationMapping(SourceConstructFlags.Field, 0)]
      public FSharpOption<string> axb => _axb;

      [JsonField("medium_type")]
      [CompilationMapping(SourceConstructFlags.Field, 1)]
      public FSharpOption<string> axc => _axc;
    }

    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class spDisplaysDataType
    {
      internal FSharpOption<string> _axd;
      internal FSharpOption<string> _axe;
      internal FSharpOption<string> _axf;

      public spDisplaysDataType(FSharpOption<string> axd, FSharpOption<string> axe, FSharpOption<string> axf)
      {
        _axd = axd;
        _axe = axe;
        _axf = axf;
      }

      [JsonField("sppci_model")]
      [CompilationMapping(SourceConstructFlags.Field, 0)]
      public FSharpOption<string> axd => _axd;

      [JsonField("sppci_vendor")]
      [CompilationMapping(SourceConstructFlags.Field, 1)]
      public FSharpOption<string> axe => _axe;

      [JsonField("sppci_cores")]
      [CompilationMapping(SourceConstructFlags.Field, 2)]
      public FSharpOption<string> axf => _axf;
    }

    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class spHardwareDataType
    {
      internal FSharpOption<string> _axg;
      internal FSharpOption<string> _axh;
      internal FSharpOption<string> _axi;
      internal FSharpOption<string> _axj;
      internal FSharpOption<string> _axk;
      internal FSharpOption<string> _axl;
      internal FSharpOption<string> _axm;

      public spHardwareDataType(FSharpOption<string> axg, FSharpOption<string> axh, FSharpOption<string> axi, FSharpOption<string> axj, FSharpOption<string> axk, FSharpOption<string> axl, FSharpOption<string> axm)
      {
        _axg = axg;
        _axh = axh;
        _axi = axi;
        _axj = axj;
        _axk = axk;
        _axl = axl;
        _axm = axm;
      }

      [JsonField("machine_name")]
      [CompilationMapping(SourceConstructFlags.Field, 0)]
      public FSharpOption<string> axg => _axg;

      [JsonField("machine_model")]
      [CompilationMapping(SourceConstructFlags.Field, 1)]
      public FSharpOption<string> axh => _axh;

      [JsonField("cpu_type")]
      [CompilationMapping(SourceConstructFlags.Field, 2)]
      public FSharpOption<string> axi => _axi;

      [JsonField("number_processors")]
      [CompilationMapping(SourceConstructFlags.Field, 3)]
      public FSharpOption<string> axj => _axj;

      [JsonField("physical_memory")]
      [CompilationMapping(SourceConstructFlags.Field, 4)]
      public FSharpOption<string> axk => _axk;

      [JsonField("serial_number")]
      [CompilationMapping(SourceConstructFlags.Field, 5)]
      public FSharpOption<string> axl => _axl;

      [JsonField("chip_type")]
      [CompilationMapping(SourceConstructFlags.Field, 6)]
      public FSharpOption<string> axm => _axm;
    }

    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class spMemoryDataType
    {
      internal FSharpOption<string> _axn;
      internal FSharpOption<memoryModule[]> _axo;

      public spMemoryDataType(FSharpOption<string> axn, FSharpOption<memoryModule[]> axo)
      {
        _axn = axn;
        _axo = axo;
      }

      [JsonField("dimm_type")]
      [CompilationMapping(SourceConstructFlags.Field, 0)]
      public FSharpOption<string> axn => _axn;

      [JsonField("_items")]
      [CompilationMapping(SourceConstructFlags.Field, 1)]
      public FSharpOption<memoryModule[]> axo => _axo;
    }

    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class spSoftwareDataType
    {
      internal FSharpOption<string> _axp;

      public spSoftwareDataType(FSharpOption<string> axp)
      {
        _axp = axp;
      }

      [JsonField("os_version")]
      [CompilationMapping(SourceConstructFlags.Field, 0)]
      public FSharpOption<string> axp => _axp;
    }

    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class spStorageDataType
    {
      internal FSharpOption<string> _axq;
      internal FSharpOption<physicalDrive> _axr;

      public spStorageDataType(FSharpOption<string> axq, FSharpOption<physicalDrive> axr)
      {
        _axq = axq;
        _axr = axr;
      }

      [JsonField("mount_point")]
      [CompilationMapping(SourceConstructFlags.Field, 0)]
      public FSharpOption<string> axq => _axq;

      [JsonField("physical_drive")]
      [CompilationMapping(SourceConstructFlags.Field, 1)]
      public FSharpOption<physicalDrive> axr => _axr;
    }

    /// <summary>
    /// The GPU probe of the native library: a JSON list of the GPUs it finds.
    /// </summary>
    [DllImport("nb.dll", EntryPoint = "c3", CallingConvention = CallingConvention.Cdecl)]
    public static extern string c3();

    /// <summary>
    /// The data directory under the local application-data folder, created when missing; the same
    /// folder as Linux's.
    /// </summary>
    public static string dataDirectory() => Linux.dataDirectory();

    /// <summary>
    /// Apple silicon for an Arm64 process; an x64 process is Rosetta when macOS reports it as
    /// translated, else X64.
    /// </summary>
    public static InfoTypes.Architecture getArchitecture()
    {
      if (RuntimeInformation.ProcessArchitecture == Architecture.Arm64)
        return InfoTypes.Architecture.AppleSilicon;
      try
      {
        if (ProcessHelper.run("sysctl", "-in sysctl.proc_translated").Trim() == "1")
          return InfoTypes.Architecture.Rosetta;
      }
      catch (Exception)
      {
      }
      return InfoTypes.Architecture.X64;
    }

    /// <summary>
    /// Keeps the volume mounted at "/" (the boot drive).
    /// </summary>
    [Serializable]
    internal sealed class kx : FSharpFunc<spStorageDataType, bool>
    {
      internal static readonly kx axs = new kx();

      public override bool Invoke(spStorageDataType storage)
      {
        return storage.axq != null && storage.axq.Value == "/";
      }
    }

    /// <summary>
    /// Keeps the volume mounted at "/", whose drive gives the storage medium.
    /// </summary>
    [Serializable]
    internal sealed class ky : FSharpFunc<spStorageDataType, bool>
    {
      internal static readonly ky axt = new ky();

      public override bool Invoke(spStorageDataType storage)
      {
        return storage.axq != null && storage.axq.Value == "/";
      }
    }

    /// <summary>
    /// Applies a curried two-argument format to both arguments.
    /// </summary>
    [Serializable]
    internal sealed class kv : OptimizedClosures.FSharpFunc<string, int, string>
    {
      public FSharpFunc<string, FSharpFunc<int, string>> format;

      internal kv(FSharpFunc<string, FSharpFunc<int, string>> format)
      {
        this.format = format;
      }

      public override string Invoke(string name, int count)
      {
        return FSharpFunc<string, int>.InvokeFast<string>(format, name, count);
      }
    }

    public static InfoTypes.SystemInfo getSystemInfo => SystemInfoCache.SystemSnapshot;
    internal static Renvato.InfoTypes.VkGpuInfo[] bqy => SystemInfoCache.GpuInfos;
    internal static string bqz => SystemInfoCache.CommandOutput;
    internal static JsonConfig bra => SystemInfoCache.JsonSettings;
    internal static ObjectRecord brb => SystemInfoCache.HardwareRecord;
    internal static string brc => SystemInfoCache.ModelName;
    internal static FSharpOption<spHardwareDataType> brd => SystemInfoCache.FirstHardware;
    internal static int bre => SystemInfoCache.ProcessorCoreCount;
    internal static FSharpOption<spHardwareDataType> brf => SystemInfoCache.PrimaryHardware;
    internal static string brg { get => SystemInfoCache.DisplayName; set => SystemInfoCache.DisplayName = value; }
    internal static FSharpOption<spDisplaysDataType> brh => SystemInfoCache.LastDisplay;
    internal static FSharpOption<string> bri => SystemInfoCache.GraphicsBus;
    internal static FSharpOption<spDisplaysDataType> brj => SystemInfoCache.PrimaryDisplay;
    internal static FSharpOption<string> brk => SystemInfoCache.ProcessorName;
    internal static FSharpOption<spHardwareDataType> brl => SystemInfoCache.HardwareModel;
    internal static FSharpOption<string> brm => SystemInfoCache.MachineSerial;
    internal static FSharpOption<spHardwareDataType> brn => SystemInfoCache.HardwareSummary;
    internal static FSharpOption<InfoTypes.Diagnostics> bro { get => SystemInfoCache.DiagnosticsReport; set => SystemInfoCache.DiagnosticsReport = value; }
    internal static FSharpOption<string> brp => SystemInfoCache.LegacyLabel;
    internal static FSharpOption<string> brq => SystemInfoCache.LegacyTag;
    internal static string brr => SystemInfoCache.SerializedHardware;
    internal static string brs => SystemInfoCache.BootDriveName;
    internal static spStorageDataType[] brt => SystemInfoCache.InternalStorage;
    internal static string bru => SystemInfoCache.StorageMedium;
    internal static spStorageDataType[] brv => SystemInfoCache.ExternalStorage;
    internal static int brw => SystemInfoCache.MemorySizeMb;
    internal static FSharpOption<spHardwareDataType> brx => SystemInfoCache.MemoryHardware;
    internal static FSharpOption<string> bry => SystemInfoCache.MemoryType;
    internal static FSharpOption<spMemoryDataType> brz => SystemInfoCache.MemoryData;
    internal static string bsa => SystemInfoCache.SoftwareVersion;
    internal static FSharpOption<spSoftwareDataType> bsb => SystemInfoCache.SoftwareData;
    internal static Regex bsc => SystemInfoCache.PatternMatcher;
    internal static Match bsd => SystemInfoCache.PatternMatch;
    internal static string bse => SystemInfoCache.ModelIdentifier;
    internal static FSharpOption<string> bsf => SystemInfoCache.ModelRevision;
    internal static FSharpOption<InfoTypes.Sensors> bsg => SystemInfoCache.SensorReadings;
    internal static int bsh => SystemInfoCache.TemperatureReading;
    internal static int bsi => SystemInfoCache.VoltageReading;
    internal static int bsj => SystemInfoCache.FanReading;
    internal static int bsk => SystemInfoCache.PowerReading;
    internal static FSharpOption<InfoTypes.Diagnostics> bsl => SystemInfoCache.FinalDiagnostics;
    internal static InfoTypes.Architecture bsm => SystemInfoCache.CpuArchitecture;
    internal static string bsn => SystemInfoCache.CpuFrequencyGhz;
    internal static string bso { get => SystemInfoCache.CleanedPartName; set => SystemInfoCache.CleanedPartName = value; }
    internal static int bsp { get => SystemInfoCache.PendingCount; set => SystemInfoCache.PendingCount = value; }
  }
}
