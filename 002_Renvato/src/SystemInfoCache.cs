/// <summary>
/// Collects a one-time description of a Mac's hardware and software in a static constructor and
/// stores it in static fields, ending in the SystemSnapshot record. A GPU probe and a system-report
/// command supply JSON that is deserialized into GPU entries and into a record of hardware,
/// display, storage, memory and software arrays. Most values then take the first or last entry of
/// one array and pull out one optional field, falling back to a fixed label, zero, an empty string
/// or None. A helper executable next to the application supplies sensor JSON for CPU frequency and
/// battery figures. A Diagnostics report is built, rebuilt with battery data and rebuilt again with
/// the power plan, and only the last version goes into the snapshot. Values are computed once, in
/// the order the constructor runs, and later steps read fields set by earlier ones.
/// </summary>
internal static class SystemInfoCache
{
    /// <summary>
    /// The assembled result, written last, after every value it draws on has been set.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly static Renvato.InfoTypes.SystemInfo SystemSnapshot;
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly static Renvato.InfoTypes.VkGpuInfo[] GpuInfos;
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly static string CommandOutput;
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly static FSharp.Json.JsonConfig JsonSettings;
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly static Renvato.Mac.ObjectRecord HardwareRecord;
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly static string ModelName;
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly static Microsoft.FSharp.Core.FSharpOption<Renvato.Mac.spHardwareDataType> FirstHardware;
    /// <summary>
    /// Zero marks an unknown count: there is no hardware entry, no processor text, or text that
    /// fails to parse.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly static int ProcessorCoreCount;
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly static Microsoft.FSharp.Core.FSharpOption<Renvato.Mac.spHardwareDataType> PrimaryHardware;
    /// <summary>
    /// Left writable because the constructor first stores the reported display model and may then
    /// overwrite it with a core-count suffix.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static string GpuName;
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly static Microsoft.FSharp.Core.FSharpOption<Renvato.Mac.spDisplaysDataType> LastDisplay;
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly static Microsoft.FSharp.Core.FSharpOption<string> GpuCores;
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly static Microsoft.FSharp.Core.FSharpOption<Renvato.Mac.spDisplaysDataType> GpuCoresDisplay;
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly static Microsoft.FSharp.Core.FSharpOption<string> ProcessorName;
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly static Microsoft.FSharp.Core.FSharpOption<Renvato.Mac.spHardwareDataType> ChipHardware;
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly static Microsoft.FSharp.Core.FSharpOption<string> MachineSerial;
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly static Microsoft.FSharp.Core.FSharpOption<Renvato.Mac.spHardwareDataType> HardwareSummary;
    /// <summary>
    /// Writable because it is assigned three times: first without battery data, then with battery
    /// data when both capacities are known, then with the performance plan. Only the last value
    /// reaches SystemSnapshot.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static Microsoft.FSharp.Core.FSharpOption<Renvato.InfoTypes.Diagnostics> DiagnosticsReport;
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly static Microsoft.FSharp.Core.FSharpOption<string> PerformancePlan;
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly static Microsoft.FSharp.Core.FSharpOption<string> FileSystem;
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly static string SerializedGpuInfos;
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly static string BootDriveName;
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly static Renvato.Mac.spStorageDataType[] BootVolumes;
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly static string StorageMedium;
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly static Renvato.Mac.spStorageDataType[] BootVolumesForMedium;
    /// <summary>
    /// Zero when the memory text is missing or its first token fails to parse. The snapshot gets it
    /// both raw and through PartService.formatMemory.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly static int MemorySizeMb;
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly static Microsoft.FSharp.Core.FSharpOption<Renvato.Mac.spHardwareDataType> MemoryHardware;
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly static Microsoft.FSharp.Core.FSharpOption<string> MemoryType;
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly static Microsoft.FSharp.Core.FSharpOption<Renvato.Mac.spMemoryDataType> MemoryData;
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly static string SoftwareVersion;
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly static Microsoft.FSharp.Core.FSharpOption<Renvato.Mac.spSoftwareDataType> SoftwareData;
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly static System.Text.RegularExpressions.Regex PatternMatcher;
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly static System.Text.RegularExpressions.Match PatternMatch;
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly static string OsName;
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly static Microsoft.FSharp.Core.FSharpOption<string> OsVersion;
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly static Microsoft.FSharp.Core.FSharpOption<Renvato.InfoTypes.Sensors> SensorReadings;
    /// <summary>
    /// Zero when sensor readings are absent or lack a maximum frequency; CpuFrequencyGhz is derived
    /// from it, so zero there gives "0".
    /// </summary>
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly static int MaxCpuFrequencyMhz;
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly static int BatteryDesignCapacity;
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly static int BatteryFullCapacity;
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly static int BatteryCycles;
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly static Microsoft.FSharp.Core.FSharpOption<Renvato.InfoTypes.Diagnostics> DiagnosticsWithBattery;
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly static Renvato.InfoTypes.Architecture CpuArchitecture;
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly static string CpuFrequencyGhz;
    /// <summary>
    /// Writable because it first holds the cleaned model name and is then replaced by the processor
    /// label built from it.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static string CleanedPartName;
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static int InitTrigger;
    /// <summary>
    /// Runs once, on first access to the class. Steps outside try blocks, such as the system-report
    /// command and its parsing, let any exception escape; the runtime then reports a
    /// TypeInitializationException on this and every later access.
    /// </summary>
    static SystemInfoCache()
    {
        try
        {
            string gpuJson;
            // The probe's JSON is read as an array of GPU entries. Any failure, in the probe or in
            // parsing, goes to the catch below, so no exception from this step leaves the
            // constructor.
            gpuJson = Renvato.Mac.ProbeGpus();
            GpuInfos = FSharp.Json.Json.deserializeEx<Renvato.InfoTypes.VkGpuInfo[]>(FSharp.Json.JsonConfig.create(default(Microsoft.FSharp.Core.FSharpOption<bool>), default(Microsoft.FSharp.Core.FSharpOption<FSharp.Json.SerializeNone>), default(Microsoft.FSharp.Core.FSharpOption<FSharp.Json.DeserializeOption>), default(Microsoft.FSharp.Core.FSharpOption<Microsoft.FSharp.Core.FSharpFunc<string, string>>), Microsoft.FSharp.Core.FSharpOption<bool>.Some(true), default(Microsoft.FSharp.Core.FSharpOption<FSharp.Json.EnumMode>)), gpuJson);
        }
        catch (System.Exception)
        {
            Renvato.InfoTypes.VkGpuInfo fallbackGpu;
            // On any failure GpuInfos holds exactly one entry made from an empty name and fixed
            // values, so the serialization step further down still has an array to write.
            fallbackGpu = new Renvato.InfoTypes.VkGpuInfo(string.Empty, null, 0L, 4, 0);
            GpuInfos = new Renvato.InfoTypes.VkGpuInfo[] { fallbackGpu };
        };
        // The command's text output is kept and parsed into the hardware record two lines below;
        // every array lookup that follows reads from that record.
        CommandOutput = Renvato.ProcessHelper.run(StringCache.abe(-388431139), StringCache.abe(-388431129));
        // Same options as the GPU parse: every argument is left at its default except the fifth,
        // which is set to true.
        JsonSettings = FSharp.Json.JsonConfig.create(default(Microsoft.FSharp.Core.FSharpOption<bool>), default(Microsoft.FSharp.Core.FSharpOption<FSharp.Json.SerializeNone>), default(Microsoft.FSharp.Core.FSharpOption<FSharp.Json.DeserializeOption>), default(Microsoft.FSharp.Core.FSharpOption<Microsoft.FSharp.Core.FSharpFunc<string, string>>), Microsoft.FSharp.Core.FSharpOption<bool>.Some(true), default(Microsoft.FSharp.Core.FSharpOption<FSharp.Json.EnumMode>));
        HardwareRecord = FSharp.Json.Json.deserializeEx<Renvato.Mac.ObjectRecord>(Renvato.Mac.JsonSettings, Renvato.Mac.CommandOutput);
        // TryHead yields None for an empty array, and None is null when seen from C#, which is why
        // each option below is tested with != null. The first hardware entry is fetched again the
        // same way for each later value that needs it.
        FirstHardware = Microsoft.FSharp.Collections.ArrayModule.TryHead<Renvato.Mac.spHardwareDataType>(Renvato.Mac.HardwareRecord.hardware);
        string modelName;
        // Model name prefers machineName, then machineModel, then a fixed fallback string, so ModelName is never
        // null.
        if (Renvato.Mac.FirstHardware != null)
        {
            Microsoft.FSharp.Core.FSharpOption<Renvato.Mac.spHardwareDataType> hardware;
            hardware = Renvato.Mac.FirstHardware;
            if (hardware.Value.machineName != null)
            {
                modelName = hardware.Value.machineName.Value;
            }
            else
            {
                if (hardware.Value.machineModel != null)
                {
                    modelName = hardware.Value.machineModel.Value;
                }
                else
                {
                    modelName = StringCache.abe(-388431660);
                }
            };
        }
        else
        {
            modelName = StringCache.abe(-388431660);
        };
        ModelName = modelName;
        PrimaryHardware = Microsoft.FSharp.Collections.ArrayModule.TryHead<Renvato.Mac.spHardwareDataType>(Renvato.Mac.HardwareRecord.hardware);
        int coreCount;
        if (Renvato.Mac.PrimaryHardware != null)
        {
            Microsoft.FSharp.Core.FSharpOption<Renvato.Mac.spHardwareDataType> hardware;
            hardware = Renvato.Mac.PrimaryHardware;
            if (hardware.Value.numberProcessors != null)
            {
                string coreText;
                coreText = hardware.Value.numberProcessors.Value;
                try
                {
                    Microsoft.FSharp.Collections.FSharpList<string> parts;
                    // For text starting with the cached prefix, the last space-separated token is
                    // split on ':' and its first piece is parsed; a text ending in "8:4" gives 8.
                    // Any other text is parsed whole, so "10" gives 10.
                    if (coreText.StartsWith(StringCache.abe(-388431265)))
                    {
                        parts = YoLo.String.split(':', Microsoft.FSharp.Collections.ListModule.Last<string>(YoLo.String.split(' ', coreText)));
                        coreCount = Microsoft.FSharp.Core.LanguagePrimitives.ParseInt32(parts.Head);
                    }
                    else
                    {
                        coreCount = Microsoft.FSharp.Core.LanguagePrimitives.ParseInt32(coreText);
                    };
                }
                catch (System.Exception)
                {
                    // A split or parse error gives 0 instead of stopping initialization.
                    coreCount = 0;
                };
            }
            else
            {
                coreCount = 0;
            };
        }
        else
        {
            coreCount = 0;
        };
        ProcessorCoreCount = coreCount;
        // The GPU name and core count come from the last display entry, not the first.
        LastDisplay = Microsoft.FSharp.Collections.ArrayModule.TryLast<Renvato.Mac.spDisplaysDataType>(Renvato.Mac.HardwareRecord.displays);
        string gpuName;
        if (Renvato.Mac.LastDisplay != null)
        {
            Microsoft.FSharp.Core.FSharpOption<Renvato.Mac.spDisplaysDataType> display;
            display = Renvato.Mac.LastDisplay;
            if (display.Value.model != null)
            {
                gpuName = display.Value.model.Value;
            }
            else
            {
                // An absent model gives an empty string, unlike the fixed label that ModelName
                // falls back to.
                gpuName = "";
            };
        }
        else
        {
            gpuName = "";
        };
        GpuName = gpuName;
        // This reads the same last display entry as GpuName, so the name and the core count
        // describe one display.
        GpuCoresDisplay = Microsoft.FSharp.Collections.ArrayModule.TryLast<Renvato.Mac.spDisplaysDataType>(Renvato.Mac.HardwareRecord.displays);
        Microsoft.FSharp.Core.FSharpOption<string> cores;
        if (Renvato.Mac.GpuCoresDisplay != null)
        {
            Microsoft.FSharp.Core.FSharpOption<Renvato.Mac.spDisplaysDataType> display;
            display = Renvato.Mac.GpuCoresDisplay;
            if (display.Value.cores != null)
            {
                cores = Microsoft.FSharp.Core.FSharpOption<string>.Some(display.Value.cores.Value);
            }
            else
            {
                cores = default(Microsoft.FSharp.Core.FSharpOption<string>);
            };
        }
        else
        {
            cores = default(Microsoft.FSharp.Core.FSharpOption<string>);
        };
        GpuCores = cores;
        // A core-count suffix is appended to the graphics name only when a core count is known and
        // the name contains the marker text; otherwise the name is left as reported.
        if (Renvato.Mac.GpuCores != null)
        {
            if (Renvato.Mac.GpuName.Contains(StringCache.abe(-388431253)))
            {
                // Joins the name, a cached text, the core count and a second cached text with no
                // separators, so a count of "10" sits between the two cached texts.
                Renvato.Mac.GpuName = string.Concat(Renvato.Mac.GpuName, StringCache.abe(-388431259), Renvato.Mac.GpuCores.Value, StringCache.abe(-388431246));
            };
        };
        ChipHardware = Microsoft.FSharp.Collections.ArrayModule.TryHead<Renvato.Mac.spHardwareDataType>(Renvato.Mac.HardwareRecord.hardware);
        Microsoft.FSharp.Core.FSharpOption<string> processorName;
        if (Renvato.Mac.ChipHardware != null)
        {
            Microsoft.FSharp.Core.FSharpOption<Renvato.Mac.spHardwareDataType> hardware;
            hardware = Renvato.Mac.ChipHardware;
            if (hardware.Value.chipType != null)
            {
                // The chip type becomes the processor name; it stays None when absent and is later
                // put in the report's model field.
                processorName = Microsoft.FSharp.Core.FSharpOption<string>.Some(hardware.Value.chipType.Value);
            }
            else
            {
                processorName = default(Microsoft.FSharp.Core.FSharpOption<string>);
            };
        }
        else
        {
            processorName = default(Microsoft.FSharp.Core.FSharpOption<string>);
        };
        ProcessorName = processorName;
        HardwareSummary = Microsoft.FSharp.Collections.ArrayModule.TryHead<Renvato.Mac.spHardwareDataType>(Renvato.Mac.HardwareRecord.hardware);
        Microsoft.FSharp.Core.FSharpOption<string> serial;
        if (Renvato.Mac.HardwareSummary != null)
        {
            Microsoft.FSharp.Core.FSharpOption<Renvato.Mac.spHardwareDataType> hardware;
            hardware = Renvato.Mac.HardwareSummary;
            if (hardware.Value.serialNumber != null)
            {
                // The serial number is kept as an option and is later placed in the report's
                // modelInternal field.
                serial = Microsoft.FSharp.Core.FSharpOption<string>.Some(hardware.Value.serialNumber.Value);
            }
            else
            {
                serial = default(Microsoft.FSharp.Core.FSharpOption<string>);
            };
        }
        else
        {
            serial = default(Microsoft.FSharp.Core.FSharpOption<string>);
        };
        MachineSerial = serial;
        // Both values are always None here; they are passed to the first Diagnostics report as its
        // performance plan and file system.
        PerformancePlan = default(Microsoft.FSharp.Core.FSharpOption<string>);
        FileSystem = default(Microsoft.FSharp.Core.FSharpOption<string>);
        // The GPU list, probed or the single fallback entry, is written with Newtonsoft.Json as
        // compact JSON and travels inside the report as its GPU list.
        SerializedGpuInfos = Newtonsoft.Json.JsonConvert.SerializeObject(Renvato.Mac.GpuInfos, Newtonsoft.Json.Formatting.None, Renvato.Extensions.SerializerSettings);
        // By the parameter order used later in this constructor, the arguments fill
        // performancePlan, gpuDriver, fileSystem, bios, biosDate, kind, gpuList, model,
        // modelInternal and battery. So the chip name goes into model, the serial into
        // modelInternal, and battery starts as None.
        DiagnosticsReport = Microsoft.FSharp.Core.FSharpOption<Renvato.InfoTypes.Diagnostics>.Some(new Renvato.InfoTypes.Diagnostics(Renvato.Mac.PerformancePlan, default(Microsoft.FSharp.Core.FSharpOption<string>), Renvato.Mac.FileSystem, default(Microsoft.FSharp.Core.FSharpOption<string>), default(Microsoft.FSharp.Core.FSharpOption<string>), default(Microsoft.FSharp.Core.FSharpOption<string>), Microsoft.FSharp.Core.FSharpOption<string>.Some(Renvato.Mac.SerializedGpuInfos), Renvato.Mac.ProcessorName, Renvato.Mac.MachineSerial, default(Microsoft.FSharp.Core.FSharpOption<Renvato.InfoTypes.BatteryInfo>)));
        // Storage is filtered twice, by two predicates that both keep the volume mounted at "/" (the
        // boot drive), so the two sets hold the same volumes.
        BootVolumes = Microsoft.FSharp.Collections.ArrayModule.Filter<Renvato.Mac.spStorageDataType>(Renvato.Mac.BootVolumeFilter.Instance, Renvato.Mac.HardwareRecord.storage);
        string bootDrive;
        if (Renvato.Mac.BootVolumes != null)
        {
            // A boot drive name is taken only when exactly one boot volume matched; zero or
            // several matches give the fallback label.
            if (Renvato.Mac.BootVolumes.Length == 1)
            {
                Renvato.Mac.spStorageDataType storage;
                storage = Renvato.Mac.BootVolumes[0];
                Microsoft.FSharp.Core.FSharpOption<Renvato.Mac.physicalDrive> drive;
                drive = storage.drive;
                if (drive != null)
                {
                    Renvato.Mac.physicalDrive physical;
                    physical = drive.Value;
                    if (physical.deviceName != null)
                    {
                        string value;
                        value = physical.deviceName.Value;
                        // One cached substring of the device name is replaced by another before
                        // the name is stored.
                        bootDrive = value.Replace(StringCache.abe(-388428401), StringCache.abe(-388428389));
                    }
                    else
                    {
                        bootDrive = StringCache.abe(-388431660);
                    };
                }
                else
                {
                    bootDrive = StringCache.abe(-388431660);
                };
            }
            else
            {
                bootDrive = StringCache.abe(-388431660);
            };
        }
        else
        {
            bootDrive = StringCache.abe(-388431660);
        };
        BootDriveName = bootDrive;
        BootVolumesForMedium = Microsoft.FSharp.Collections.ArrayModule.Filter<Renvato.Mac.spStorageDataType>(Renvato.Mac.BootVolumeForMediumFilter.Instance, Renvato.Mac.HardwareRecord.storage);
        string medium;
        if (Renvato.Mac.BootVolumesForMedium != null)
        {
            // The medium is the matched location only for exactly one boot volume whose
            // location equals the first value; every other case, including missing data, gives the
            // second value.
            if (Renvato.Mac.BootVolumesForMedium.Length == 1)
            {
                Renvato.Mac.spStorageDataType storage;
                storage = Renvato.Mac.BootVolumesForMedium[0];
                Microsoft.FSharp.Core.FSharpOption<Renvato.Mac.physicalDrive> drive;
                drive = storage.drive;
                if (drive != null)
                {
                    Renvato.Mac.physicalDrive physical;
                    physical = drive.Value;
                    Microsoft.FSharp.Core.FSharpOption<string> location;
                    location = physical.mediumType;
                    if (location != null)
                    {
                        string value;
                        value = location.Value;
                        // string.Equals is an ordinal, case-sensitive comparison, so only a value
                        // identical to the first cached text is kept.
                        if (string.Equals(value, StringCache.abe(-388431044)))
                        {
                            medium = StringCache.abe(-388431044);
                        }
                        else
                        {
                            medium = StringCache.abe(-388431030);
                        };
                    }
                    else
                    {
                        medium = StringCache.abe(-388431030);
                    };
                }
                else
                {
                    medium = StringCache.abe(-388431030);
                };
            }
            else
            {
                medium = StringCache.abe(-388431030);
            };
        }
        else
        {
            medium = StringCache.abe(-388431030);
        };
        StorageMedium = medium;
        MemoryHardware = Microsoft.FSharp.Collections.ArrayModule.TryHead<Renvato.Mac.spHardwareDataType>(Renvato.Mac.HardwareRecord.hardware);
        int memorySize;
        if (Renvato.Mac.MemoryHardware != null)
        {
            Microsoft.FSharp.Core.FSharpOption<Renvato.Mac.spHardwareDataType> hardware;
            hardware = Renvato.Mac.MemoryHardware;
            if (hardware.Value.physicalMemory != null)
            {
                string memoryText;
                memoryText = hardware.Value.physicalMemory.Value;
                try
                {
                    Microsoft.FSharp.Collections.FSharpList<string> parts;
                    parts = YoLo.String.split(' ', memoryText);
                    // The first space-separated token is parsed and multiplied by 1024; a leading
                    // "16" gives 16 * 1024 = 16384.
                    memorySize = Microsoft.FSharp.Core.LanguagePrimitives.ParseInt32(parts.Head) * 1024;
                }
                catch (System.Exception)
                {
                    // Empty or non-numeric text makes the parse throw, which gives 0 here.
                    memorySize = 0;
                };
            }
            else
            {
                memorySize = 0;
            };
        }
        else
        {
            memorySize = 0;
        };
        MemorySizeMb = memorySize;
        MemoryData = Microsoft.FSharp.Collections.ArrayModule.TryHead<Renvato.Mac.spMemoryDataType>(Renvato.Mac.HardwareRecord.memory);
        Microsoft.FSharp.Core.FSharpOption<string> memoryType;
        if (Renvato.Mac.MemoryData != null)
        {
            Microsoft.FSharp.Core.FSharpOption<Renvato.Mac.spMemoryDataType> memory;
            memory = Renvato.Mac.MemoryData;
            // The type is taken from the top-level dimmType if present, otherwise from the first
            // module in items; a missing items array or an empty one gives None.
            if (memory.Value.dimmType != null)
            {
                memoryType = Microsoft.FSharp.Core.FSharpOption<string>.Some(memory.Value.dimmType.Value);
            }
            else
            {
                if (memory.Value.items != null)
                {
                    Renvato.Mac.memoryModule[] modules;
                    modules = memory.Value.items.Value;
                    Microsoft.FSharp.Core.FSharpOption<Renvato.Mac.memoryModule> firstModule;
                    firstModule = Microsoft.FSharp.Collections.ArrayModule.TryHead<Renvato.Mac.memoryModule>(modules);
                    if (firstModule != null)
                    {
                        if (firstModule.Value.dimmType != null)
                        {
                            memoryType = Microsoft.FSharp.Core.FSharpOption<string>.Some(firstModule.Value.dimmType.Value);
                        }
                        else
                        {
                            memoryType = default(Microsoft.FSharp.Core.FSharpOption<string>);
                        };
                    }
                    else
                    {
                        memoryType = default(Microsoft.FSharp.Core.FSharpOption<string>);
                    };
                }
                else
                {
                    memoryType = default(Microsoft.FSharp.Core.FSharpOption<string>);
                }
            };
        }
        else
        {
            memoryType = default(Microsoft.FSharp.Core.FSharpOption<string>);
        };
        MemoryType = memoryType;
        SoftwareData = Microsoft.FSharp.Collections.ArrayModule.TryHead<Renvato.Mac.spSoftwareDataType>(Renvato.Mac.HardwareRecord.software);
        string softwareVersion;
        if (Renvato.Mac.SoftwareData != null)
        {
            Microsoft.FSharp.Core.FSharpOption<Renvato.Mac.spSoftwareDataType> software;
            software = Renvato.Mac.SoftwareData;
            if (software.Value.osVersion != null)
            {
                // The OS version string feeds the pattern match below; the fixed label used when
                // it is absent is matched the same way.
                softwareVersion = software.Value.osVersion.Value;
            }
            else
            {
                softwareVersion = StringCache.abe(-388431660);
            };
        }
        else
        {
            softwareVersion = StringCache.abe(-388431660);
        };
        SoftwareVersion = softwareVersion;
        // Multiline only changes how the ^ and $ anchors in the pattern behave, making them match
        // at each line break of the version text.
        PatternMatcher = new System.Text.RegularExpressions.Regex(StringCache.abe(-388428393), System.Text.RegularExpressions.RegexOptions.Multiline);
        // Group 1 of the match becomes the OS name with a fixed prefix, and group 2 the OS
        // version; a failed match leaves them empty and unset rather than throwing.
        PatternMatch = Renvato.Mac.PatternMatcher.Match(Renvato.Mac.SoftwareVersion);
        string osName;
        if (Renvato.Mac.PatternMatch.Groups[1].Success)
        {
            System.Text.RegularExpressions.Group group;
            group = Renvato.Mac.PatternMatch.Groups[1];
            // The OS name is a cached prefix followed by the text captured in group 1.
            osName = string.Concat(StringCache.abe(-388428327), group.Value);
        }
        else
        {
            osName = "";
        };
        OsName = osName;
        Microsoft.FSharp.Core.FSharpOption<string> osVersion;
        if (Renvato.Mac.PatternMatch.Groups[2].Success)
        {
            System.Text.RegularExpressions.Group group;
            group = Renvato.Mac.PatternMatch.Groups[2];
            osVersion = Microsoft.FSharp.Core.FSharpOption<string>.Some(group.Value);
        }
        else
        {
            osVersion = default(Microsoft.FSharp.Core.FSharpOption<string>);
        };
        OsVersion = osVersion;
        Microsoft.FSharp.Core.FSharpOption<Renvato.InfoTypes.Sensors> sensors;
        try
        {
            System.Threading.CancellationTokenSource cancellation;
            cancellation = new System.Threading.CancellationTokenSource();
            // The token cancels after two seconds, so a helper that hangs makes the command throw;
            // the catch below then leaves the sensors as None.
            cancellation.CancelAfter(System.TimeSpan.FromSeconds(2));
            Microsoft.FSharp.Control.FSharpAsync<CliWrap.Buffered.BufferedCommandResult> execution;
            // The helper path is the application base directory with a cached file name appended,
            // so the helper must sit there. Validation is off, so a non-zero exit code does not
            // throw and whatever reached standard output is still parsed.
            execution = Microsoft.FSharp.Control.FSharpAsync.AwaitTask<CliWrap.Buffered.BufferedCommandResult>(CliWrap.Buffered.BufferedCommandExtensions.ExecuteBufferedAsync(CliWrap.Cli.Wrap(string.Concat(System.AppDomain.CurrentDomain.BaseDirectory, StringCache.abe(-388428310))).WithArguments(StringCache.abe(-388428315)).WithValidation(CliWrap.CommandResultValidation.None), cancellation.Token).Task);
            CliWrap.Buffered.BufferedCommandResult result;
            // RunSynchronously blocks the static constructor until the helper exits or the timeout
            // fires, so first access to this class can wait up to about two seconds at this step.
            result = Microsoft.FSharp.Control.FSharpAsync.RunSynchronously<CliWrap.Buffered.BufferedCommandResult>(execution, default(Microsoft.FSharp.Core.FSharpOption<int>), default(Microsoft.FSharp.Core.FSharpOption<System.Threading.CancellationToken>));
            FSharp.Json.JsonConfig config;
            config = FSharp.Json.JsonConfig.create(default(Microsoft.FSharp.Core.FSharpOption<bool>), default(Microsoft.FSharp.Core.FSharpOption<FSharp.Json.SerializeNone>), default(Microsoft.FSharp.Core.FSharpOption<FSharp.Json.DeserializeOption>), default(Microsoft.FSharp.Core.FSharpOption<Microsoft.FSharp.Core.FSharpFunc<string, string>>), Microsoft.FSharp.Core.FSharpOption<bool>.Some(true), default(Microsoft.FSharp.Core.FSharpOption<FSharp.Json.EnumMode>));
            // Output that is empty or is not valid sensor JSON throws and is caught, giving None.
            sensors = Microsoft.FSharp.Core.FSharpOption<Renvato.InfoTypes.Sensors>.Some(FSharp.Json.Json.deserializeEx<Renvato.InfoTypes.Sensors>(config, result.StandardOutput));
        }
        catch (System.Exception)
        {
            sensors = default(Microsoft.FSharp.Core.FSharpOption<Renvato.InfoTypes.Sensors>);
        };
        SensorReadings = sensors;
        try
        {
            int maxFrequency;
            // cpuFreqMax is optional inside the readings; 0 is used when it or the readings are
            // missing.
            if (Renvato.Mac.SensorReadings != null)
            {
                Renvato.InfoTypes.Sensors readings;
                readings = Renvato.Mac.SensorReadings.Value;
                Microsoft.FSharp.Core.FSharpOption<int> frequency;
                frequency = readings.cpuFreqMax;
                if (frequency != null)
                {
                    maxFrequency = frequency.Value;
                }
                else
                {
                    maxFrequency = 0;
                }
            }
            else
            {
                maxFrequency = 0;
            };
            MaxCpuFrequencyMhz = maxFrequency;
        }
        catch (System.Exception)
        {
            MaxCpuFrequencyMhz = 0;
        };
        try
        {
            // Each battery figure has its own try block, so a failure reading one leaves the
            // others intact; absent readings give 0.
            BatteryDesignCapacity = Renvato.Mac.SensorReadings != null ? Renvato.Mac.SensorReadings.Value.batteryDesignCapacity : 0;
        }
        catch (System.Exception)
        {
            BatteryDesignCapacity = 0;
        };
        try
        {
            BatteryFullCapacity = Renvato.Mac.SensorReadings != null ? Renvato.Mac.SensorReadings.Value.batteryFullCapacity : 0;
        }
        catch (System.Exception)
        {
            BatteryFullCapacity = 0;
        };
        try
        {
            BatteryCycles = Renvato.Mac.SensorReadings != null ? Renvato.Mac.SensorReadings.Value.batteryCycles : 0;
        }
        catch (System.Exception)
        {
            BatteryCycles = 0;
        };
        Microsoft.FSharp.Core.FSharpOption<Renvato.InfoTypes.Diagnostics> withBattery;
        // Battery data is attached only when both capacities are positive, which also keeps the
        // health division below from dividing by zero. In every other case the report passes
        // through unchanged.
        if (Renvato.Mac.BatteryDesignCapacity > 0)
        {
            if (Renvato.Mac.BatteryFullCapacity > 0)
            {
                Microsoft.FSharp.Core.FSharpOption<Renvato.InfoTypes.Diagnostics> report = Renvato.Mac.DiagnosticsReport;
                if (report == null)
                {
                    withBattery = default(Microsoft.FSharp.Core.FSharpOption<Renvato.InfoTypes.Diagnostics>);
                }
                else
                {
                    Renvato.InfoTypes.Diagnostics d;
                    d = report.Value;
                    Renvato.InfoTypes.BatteryInfo battery;
                    // Health is the full capacity as a truncated integer percent of the design
                    // capacity: full 4500 and design 5000 give 450000 / 5000 = 90. A full capacity
                    // above design gives more than 100.
                    battery = new Renvato.InfoTypes.BatteryInfo(Renvato.Mac.BatteryFullCapacity * 100 / Renvato.Mac.BatteryDesignCapacity, Renvato.Mac.BatteryDesignCapacity, Renvato.Mac.BatteryFullCapacity, Renvato.Mac.BatteryCycles);
                    Microsoft.FSharp.Core.FSharpOption<Renvato.InfoTypes.BatteryInfo> os;
                    os = Microsoft.FSharp.Core.FSharpOption<Renvato.InfoTypes.BatteryInfo>.Some(battery);
                    // Every other field is copied from the earlier report, so only battery
                    // changes.
                    withBattery = Microsoft.FSharp.Core.FSharpOption<Renvato.InfoTypes.Diagnostics>.Some(new Renvato.InfoTypes.Diagnostics(d.performancePlan, d.gpuDriver, d.fileSystem, d.bios, d.biosDate, d.kind, d.gpuList, d.model, d.modelInternal, os));
                }
            }
            else
            {
                withBattery = Renvato.Mac.DiagnosticsReport;
            };
        }
        else
        {
            withBattery = Renvato.Mac.DiagnosticsReport;
        };
        // The battery step writes back into Mac.DiagnosticsReport before DiagnosticsWithBattery is read, so
        // DiagnosticsWithBattery sees the battery-updated report rather than the one built earlier.
        Renvato.Mac.DiagnosticsReport = withBattery;
        DiagnosticsWithBattery = Renvato.Mac.DiagnosticsReport;
        Microsoft.FSharp.Core.FSharpOption<Renvato.InfoTypes.Diagnostics> withPlan;
        if (Renvato.Mac.DiagnosticsWithBattery != null)
        {
            Microsoft.FSharp.Core.FSharpOption<Renvato.InfoTypes.Diagnostics> current;
            current = Renvato.Mac.DiagnosticsWithBattery;
            Renvato.InfoTypes.Diagnostics d;
            d = current.Value;
            // Power.getPerformancePlan replaces the performancePlan that was None; every other
            // field, battery included, is kept.
            withPlan = Microsoft.FSharp.Core.FSharpOption<Renvato.InfoTypes.Diagnostics>.Some(new Renvato.InfoTypes.Diagnostics(Renvato.Power.getPerformancePlan(), d.gpuDriver, d.fileSystem, d.bios, d.biosDate, d.kind, d.gpuList, d.model, d.modelInternal, d.battery));
        }
        else
        {
            withPlan = default(Microsoft.FSharp.Core.FSharpOption<Renvato.InfoTypes.Diagnostics>);
        };
        // Mac.DiagnosticsReport is overwritten again with the power-plan copy after DiagnosticsWithBattery was taken,
        // so DiagnosticsWithBattery holds the report with battery but without the performance plan,
        // while Mac.DiagnosticsReport ends with both. If Mac.DiagnosticsWithBattery is empty the report becomes empty here.
        Renvato.Mac.DiagnosticsReport = withPlan;
        CpuArchitecture = Renvato.Mac.getArchitecture();
        double frequencyGhz;
        // Megahertz to gigahertz, rounded to two decimals: 3228 gives 3.228, rounded to 3.23.
        // ToString uses the current culture, so the decimal separator follows the system locale. A
        // frequency of 0 gives "0".
        frequencyGhz = System.Math.Round(Renvato.Mac.MaxCpuFrequencyMhz / 1000.0, 2);
        CpuFrequencyGhz = frequencyGhz.ToString();
        // The model name is cleaned here; the GPU name gets the same cleaning only when the
        // snapshot is built.
        CleanedPartName = Renvato.PartService.cleanPartString(Renvato.Mac.ModelName);
        string processorLabel;
        // Tests the same cached text that decided the GPU core-count suffix.
        if (Renvato.Mac.CleanedPartName.StartsWith(StringCache.abe(-388431253)))
        {
            Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<int, string>> format;
            // The format is a cached text followed by two %O slots, filled in order with the
            // cleaned name and Environment.ProcessorCount, with nothing between them.
            // ProcessorCount is the logical processor count the runtime sees, not the
            // ProcessorCoreCount parsed above.
            format = Microsoft.FSharp.Core.PrintfModule.PrintFormatToStringThen<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<int, string>>>(new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<int, string>>, Microsoft.FSharp.Core.Unit, string, string, System.Tuple<string, int>>(StringCache.abe(-388428302) + "%O%O"));
            processorLabel = Microsoft.FSharp.Core.FSharpFunc<string, int>.InvokeFast<string>(new Renvato.Mac.CurriedFormatAdapter(format), Renvato.Mac.CleanedPartName, System.Environment.ProcessorCount);
        }
        else
        {
            // Names that do not start with that text are used unchanged.
            processorLabel = Renvato.Mac.CleanedPartName;
        };
        Renvato.Mac.CleanedPartName = processorLabel;
        // Gathers the values set above: architecture, Platform.Mac, and a flag for whether the
        // base directory starts with a cached prefix. It also takes the readable strings
        // (processor label, GHz text, cleaned GPU name, formatted memory, boot drive), OS name and
        // version, frequency, core count, memory size and type, storage medium, PartService's
        // network adapter and the final Diagnostics report. The other arguments are fixed as
        // false, None or 0.
        SystemSnapshot = new Renvato.InfoTypes.SystemInfo(Renvato.Mac.CpuArchitecture, Renvato.InfoTypes.Platform.Mac, false, System.AppDomain.CurrentDomain.BaseDirectory.StartsWith(StringCache.abe(-388428543)), new Renvato.InfoTypes.SystemInfoReadable(Renvato.Mac.CleanedPartName, Renvato.Mac.CpuFrequencyGhz, Renvato.PartService.cleanPartString(Renvato.Mac.GpuName), Renvato.PartService.formatMemory(Renvato.Mac.MemorySizeMb), Renvato.Mac.BootDriveName), Renvato.Mac.OsName, Renvato.Mac.OsVersion, Renvato.Mac.MaxCpuFrequencyMhz, Renvato.Mac.ProcessorCoreCount, default(Microsoft.FSharp.Core.FSharpOption<string>), Renvato.Mac.MemorySizeMb, Renvato.Mac.MemoryType, Renvato.Mac.StorageMedium, 0, 0, Renvato.PartService.getNetworkAdapter(), Renvato.Mac.DiagnosticsReport);
    }
}
