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
    /// <summary>
    /// The top-level sections of system_profiler's JSON. These arrays are not options, so every
    /// section has to be present for FSharp.Json to deserialize the record.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class ObjectRecord
    {
      internal spDisplaysDataType[] _displays;
      internal spHardwareDataType[] _hardware;
      internal spMemoryDataType[] _memory;
      internal spStorageDataType[] _storage;
      internal spSoftwareDataType[] _software;

      public ObjectRecord(spDisplaysDataType[] displays, spHardwareDataType[] hardware, spMemoryDataType[] memory, spStorageDataType[] storage, spSoftwareDataType[] software)
      {
        _displays = displays;
        _hardware = hardware;
        _memory = memory;
        _storage = storage;
        _software = software;
      }

      /// <summary>
      /// JsonField maps each property to its section key, which is capitalized, unlike the record
      /// type names.
      /// </summary>
      [JsonField("SPDisplaysDataType")]
      [CompilationMapping(SourceConstructFlags.Field, 0)]
      public spDisplaysDataType[] displays => _displays;

      [JsonField("SPHardwareDataType")]
      [CompilationMapping(SourceConstructFlags.Field, 1)]
      public spHardwareDataType[] hardware => _hardware;

      [JsonField("SPMemoryDataType")]
      [CompilationMapping(SourceConstructFlags.Field, 2)]
      public spMemoryDataType[] memory => _memory;

      [JsonField("SPStorageDataType")]
      [CompilationMapping(SourceConstructFlags.Field, 3)]
      public spStorageDataType[] storage => _storage;

      [JsonField("SPSoftwareDataType")]
      [CompilationMapping(SourceConstructFlags.Field, 4)]
      public spSoftwareDataType[] software => _software;
    }

    /// <summary>
    /// One memory module from a memory section's _items list.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class memoryModule
    {
      internal FSharpOption<string> _dimmType;

      public memoryModule(FSharpOption<string> dimmType)
      {
        _dimmType = dimmType;
      }

      /// <summary>
      /// The same key as the section-level dimm_type in spMemoryDataType, read here per module.
      /// </summary>
      [JsonField("dimm_type")]
      [CompilationMapping(SourceConstructFlags.Field, 0)]
      public FSharpOption<string> dimmType => _dimmType;
    }

    /// <summary>
    /// The drive behind a storage volume. Either name may be missing from the JSON and is then
    /// None.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class physicalDrive
    {
      internal FSharpOption<string> _deviceName;
      internal FSharpOption<string> _mediumType;

      public physicalDrive(FSharpOption<string> deviceName, FSharpOption<string> mediumType)
      {
        _deviceName = deviceName;
        _mediumType = mediumType;
      }

      [JsonField("device_name")]
      [CompilationMapping(SourceConstructFlags.Field, 0)]
      public FSharpOption<string> deviceName => _deviceName;

      [JsonField("medium_type")]
      [CompilationMapping(SourceConstructFlags.Field, 1)]
      public FSharpOption<string> mediumType => _mediumType;
    }

    /// <summary>
    /// One display or GPU entry. Cores stay as the reported text, not a number.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class spDisplaysDataType
    {
      internal FSharpOption<string> _model;
      internal FSharpOption<string> _vendor;
      internal FSharpOption<string> _cores;

      public spDisplaysDataType(FSharpOption<string> model, FSharpOption<string> vendor, FSharpOption<string> cores)
      {
        _model = model;
        _vendor = vendor;
        _cores = cores;
      }

      [JsonField("sppci_model")]
      [CompilationMapping(SourceConstructFlags.Field, 0)]
      public FSharpOption<string> model => _model;

      [JsonField("sppci_vendor")]
      [CompilationMapping(SourceConstructFlags.Field, 1)]
      public FSharpOption<string> vendor => _vendor;

      [JsonField("sppci_cores")]
      [CompilationMapping(SourceConstructFlags.Field, 2)]
      public FSharpOption<string> cores => _cores;
    }

    /// <summary>
    /// The hardware overview. Every value is kept as the reported string, so counts and memory size
    /// must be parsed where they are used. Any key may be missing and is then None.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class spHardwareDataType
    {
      internal FSharpOption<string> _machineName;
      internal FSharpOption<string> _machineModel;
      internal FSharpOption<string> _cpuType;
      internal FSharpOption<string> _numberProcessors;
      internal FSharpOption<string> _physicalMemory;
      internal FSharpOption<string> _serialNumber;
      internal FSharpOption<string> _chipType;

      public spHardwareDataType(FSharpOption<string> machineName, FSharpOption<string> machineModel, FSharpOption<string> cpuType, FSharpOption<string> numberProcessors, FSharpOption<string> physicalMemory, FSharpOption<string> serialNumber, FSharpOption<string> chipType)
      {
        _machineName = machineName;
        _machineModel = machineModel;
        _cpuType = cpuType;
        _numberProcessors = numberProcessors;
        _physicalMemory = physicalMemory;
        _serialNumber = serialNumber;
        _chipType = chipType;
      }

      [JsonField("machine_name")]
      [CompilationMapping(SourceConstructFlags.Field, 0)]
      public FSharpOption<string> machineName => _machineName;

      [JsonField("machine_model")]
      [CompilationMapping(SourceConstructFlags.Field, 1)]
      public FSharpOption<string> machineModel => _machineModel;

      [JsonField("cpu_type")]
      [CompilationMapping(SourceConstructFlags.Field, 2)]
      public FSharpOption<string> cpuType => _cpuType;

      [JsonField("number_processors")]
      [CompilationMapping(SourceConstructFlags.Field, 3)]
      public FSharpOption<string> numberProcessors => _numberProcessors;

      [JsonField("physical_memory")]
      [CompilationMapping(SourceConstructFlags.Field, 4)]
      public FSharpOption<string> physicalMemory => _physicalMemory;

      [JsonField("serial_number")]
      [CompilationMapping(SourceConstructFlags.Field, 5)]
      public FSharpOption<string> serialNumber => _serialNumber;

      [JsonField("chip_type")]
      [CompilationMapping(SourceConstructFlags.Field, 6)]
      public FSharpOption<string> chipType => _chipType;
    }

    /// <summary>
    /// The memory section: a dimm_type of its own plus the per-module list, either of which may be
    /// absent.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class spMemoryDataType
    {
      internal FSharpOption<string> _dimmType;
      internal FSharpOption<memoryModule[]> _items;

      public spMemoryDataType(FSharpOption<string> dimmType, FSharpOption<memoryModule[]> items)
      {
        _dimmType = dimmType;
        _items = items;
      }

      [JsonField("dimm_type")]
      [CompilationMapping(SourceConstructFlags.Field, 0)]
      public FSharpOption<string> dimmType => _dimmType;

      /// <summary>
      /// The leading underscore is part of system_profiler's key for nested lists.
      /// </summary>
      [JsonField("_items")]
      [CompilationMapping(SourceConstructFlags.Field, 1)]
      public FSharpOption<memoryModule[]> items => _items;
    }

    /// <summary>
    /// The software section; only the OS version is read.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class spSoftwareDataType
    {
      internal FSharpOption<string> _osVersion;

      public spSoftwareDataType(FSharpOption<string> osVersion)
      {
        _osVersion = osVersion;
      }

      [JsonField("os_version")]
      [CompilationMapping(SourceConstructFlags.Field, 0)]
      public FSharpOption<string> osVersion => _osVersion;
    }

    /// <summary>
    /// One mounted volume, with its mount point and the physical drive under it.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class spStorageDataType
    {
      internal FSharpOption<string> _mountPoint;
      internal FSharpOption<physicalDrive> _drive;

      public spStorageDataType(FSharpOption<string> mountPoint, FSharpOption<physicalDrive> drive)
      {
        _mountPoint = mountPoint;
        _drive = drive;
      }

      [JsonField("mount_point")]
      [CompilationMapping(SourceConstructFlags.Field, 0)]
      public FSharpOption<string> mountPoint => _mountPoint;

      /// <summary>
      /// BootVolumeFilter looks only at mountPoint, so a "/" volume can still come back with no
      /// drive.
      /// </summary>
      [JsonField("physical_drive")]
      [CompilationMapping(SourceConstructFlags.Field, 1)]
      public FSharpOption<physicalDrive> drive => _drive;
    }

    /// <summary>
    /// The GPU probe of the native library: a JSON list of the GPUs it finds.
    /// </summary>
    [DllImport("nb.dll", EntryPoint = "c3", CallingConvention = CallingConvention.Cdecl)]
    public static extern string ProbeGpus();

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
      // An Arm64 process can only be running on Apple silicon, so sysctl is not needed.
      if (RuntimeInformation.ProcessArchitecture == Architecture.Arm64)
        return InfoTypes.Architecture.AppleSilicon;
      // Any exception from running sysctl is swallowed, and the answer falls back to X64.
      try
      {
        // sysctl.proc_translated is 1 for a process running under Rosetta and 0 for a native one.
        // With -i, sysctl prints nothing for an unknown name, as on Intel Macs, so those fall
        // through to X64. With -n it prints the bare value, which is why it can be compared to
        // "1".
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
    internal sealed class BootVolumeFilter : FSharpFunc<spStorageDataType, bool>
    {
      /// <summary>
      /// Stateless, so one shared instance serves every call.
      /// </summary>
      internal static readonly BootVolumeFilter Instance = new BootVolumeFilter();

      public override bool Invoke(spStorageDataType storage)
      {
        // mountPoint is None (null) when the key is absent, so it is tested before Value is read.
        // Only an exact "/" matches.
        return storage.mountPoint != null && storage.mountPoint.Value == "/";
      }
    }

    /// <summary>
    /// Keeps the volume mounted at "/", whose drive gives the storage medium.
    /// </summary>
    [Serializable]
    internal sealed class BootVolumeForMediumFilter : FSharpFunc<spStorageDataType, bool>
    {
      internal static readonly BootVolumeForMediumFilter Instance = new BootVolumeForMediumFilter();

      public override bool Invoke(spStorageDataType storage)
      {
        // Same test as BootVolumeFilter; the two back separate values, BootVolumes and
        // BootVolumesForMedium.
        return storage.mountPoint != null && storage.mountPoint.Value == "/";
      }
    }

    /// <summary>
    /// Applies a curried two-argument format to both arguments.
    /// </summary>
    [Serializable]
    internal sealed class CurriedFormatAdapter : OptimizedClosures.FSharpFunc<string, int, string>
    {
      public FSharpFunc<string, FSharpFunc<int, string>> format;

      internal CurriedFormatAdapter(FSharpFunc<string, FSharpFunc<int, string>> format)
      {
        this.format = format;
      }

      public override string Invoke(string name, int count)
      {
        // InvokeFast passes both arguments in one call when format is an optimized two-argument
        // closure, and applies them one at a time otherwise.
        return FSharpFunc<string, int>.InvokeFast<string>(format, name, count);
      }
    }

    /// <summary>
    /// These forward to SystemInfoCache, which holds the values; the setters write through to it.
    /// </summary>
    public static InfoTypes.SystemInfo getSystemInfo => SystemInfoCache.SystemSnapshot;
    internal static Renvato.InfoTypes.VkGpuInfo[] GpuInfos => SystemInfoCache.GpuInfos;
    internal static string CommandOutput => SystemInfoCache.CommandOutput;
    internal static JsonConfig JsonSettings => SystemInfoCache.JsonSettings;
    internal static ObjectRecord HardwareRecord => SystemInfoCache.HardwareRecord;
    internal static string ModelName => SystemInfoCache.ModelName;
    internal static FSharpOption<spHardwareDataType> FirstHardware => SystemInfoCache.FirstHardware;
    internal static int ProcessorCoreCount => SystemInfoCache.ProcessorCoreCount;
    internal static FSharpOption<spHardwareDataType> PrimaryHardware => SystemInfoCache.PrimaryHardware;
    internal static string GpuName { get => SystemInfoCache.GpuName; set => SystemInfoCache.GpuName = value; }
    internal static FSharpOption<spDisplaysDataType> LastDisplay => SystemInfoCache.LastDisplay;
    internal static FSharpOption<string> GpuCores => SystemInfoCache.GpuCores;
    internal static FSharpOption<spDisplaysDataType> GpuCoresDisplay => SystemInfoCache.GpuCoresDisplay;
    internal static FSharpOption<string> ProcessorName => SystemInfoCache.ProcessorName;
    internal static FSharpOption<spHardwareDataType> ChipHardware => SystemInfoCache.ChipHardware;
    internal static FSharpOption<string> MachineSerial => SystemInfoCache.MachineSerial;
    internal static FSharpOption<spHardwareDataType> HardwareSummary => SystemInfoCache.HardwareSummary;
    internal static FSharpOption<InfoTypes.Diagnostics> DiagnosticsReport { get => SystemInfoCache.DiagnosticsReport; set => SystemInfoCache.DiagnosticsReport = value; }
    internal static FSharpOption<string> PerformancePlan => SystemInfoCache.PerformancePlan;
    internal static FSharpOption<string> FileSystem => SystemInfoCache.FileSystem;
    internal static string SerializedGpuInfos => SystemInfoCache.SerializedGpuInfos;
    internal static string BootDriveName => SystemInfoCache.BootDriveName;
    internal static spStorageDataType[] BootVolumes => SystemInfoCache.BootVolumes;
    internal static string StorageMedium => SystemInfoCache.StorageMedium;
    internal static spStorageDataType[] BootVolumesForMedium => SystemInfoCache.BootVolumesForMedium;
    internal static int MemorySizeMb => SystemInfoCache.MemorySizeMb;
    internal static FSharpOption<spHardwareDataType> MemoryHardware => SystemInfoCache.MemoryHardware;
    internal static FSharpOption<string> MemoryType => SystemInfoCache.MemoryType;
    internal static FSharpOption<spMemoryDataType> MemoryData => SystemInfoCache.MemoryData;
    internal static string SoftwareVersion => SystemInfoCache.SoftwareVersion;
    internal static FSharpOption<spSoftwareDataType> SoftwareData => SystemInfoCache.SoftwareData;
    internal static Regex PatternMatcher => SystemInfoCache.PatternMatcher;
    internal static Match PatternMatch => SystemInfoCache.PatternMatch;
    internal static string OsName => SystemInfoCache.OsName;
    internal static FSharpOption<string> OsVersion => SystemInfoCache.OsVersion;
    internal static FSharpOption<InfoTypes.Sensors> SensorReadings => SystemInfoCache.SensorReadings;
    internal static int MaxCpuFrequencyMhz => SystemInfoCache.MaxCpuFrequencyMhz;
    internal static int BatteryDesignCapacity => SystemInfoCache.BatteryDesignCapacity;
    internal static int BatteryFullCapacity => SystemInfoCache.BatteryFullCapacity;
    internal static int BatteryCycles => SystemInfoCache.BatteryCycles;
    internal static FSharpOption<InfoTypes.Diagnostics> DiagnosticsWithBattery => SystemInfoCache.DiagnosticsWithBattery;
    internal static InfoTypes.Architecture CpuArchitecture => SystemInfoCache.CpuArchitecture;
    internal static string CpuFrequencyGhz => SystemInfoCache.CpuFrequencyGhz;
    internal static string CleanedPartName { get => SystemInfoCache.CleanedPartName; set => SystemInfoCache.CleanedPartName = value; }
    internal static int InitTrigger { get => SystemInfoCache.InitTrigger; set => SystemInfoCache.InitTrigger = value; }
  }
}
