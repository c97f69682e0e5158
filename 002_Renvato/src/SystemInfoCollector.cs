/*
 * Builds one SystemInfo snapshot of a Linux machine when the type is first used. It reads each
 * source in its own try block, so a failure leaves a default and the later steps still run. The
 * sources are /proc/cpuinfo, /proc/meminfo, a GPU probe with lspci as fallback, /etc/os-release,
 * the root-disk holder, three one-line files and an architecture command. Results are written
 * through Renvato.Linux and Renvato.DiskLinux members and read back from there, so the steps must
 * keep their order. The last statement packs everything into CollectedSystemInfo.
 */
using System;
using System.IO;
using FSharp.Json;

internal static class SystemInfoCollector {
    internal static readonly Renvato.InfoTypes.SystemInfo CollectedSystemInfo;
    internal static readonly double TimeoutSeconds;
    internal static string CpuModelName;
    internal static int CpuClockMhz;
    internal static int TotalMemoryMb;
    internal static readonly Renvato.InfoTypes.VkGpuInfo GpuInfo;
    internal static readonly int GpuMemoryMb;
    internal static readonly string GpuName;
    internal static string OsName;
    internal static Microsoft.FSharp.Core.FSharpOption<string> OsVersion;
    internal static readonly string RootDiskName;
    internal static readonly bool RootDiskRemovable;
    internal static readonly string StorageType;
    internal static Renvato.InfoTypes.Diagnostics DiagnosticsInfo;
    internal static Microsoft.FSharp.Core.FSharpOption<string> Bios;
    internal static Microsoft.FSharp.Core.FSharpOption<string> BiosDate;
    internal static Microsoft.FSharp.Core.FSharpOption<string> Model;
    internal static readonly Renvato.InfoTypes.Architecture Architecture;
    internal static readonly Renvato.InfoTypes.Platform Platform;
    internal static readonly Renvato.InfoTypes.SystemInfoReadable ReadableSystemInfo;
    internal static readonly int CpuFrequencyMhz;
    internal static readonly int ProcessorCount;
    internal static readonly Microsoft.FSharp.Core.FSharpOption<string> Motherboard;

    static SystemInfoCollector() {
        TimeoutSeconds = Renvato.Linux.timeoutSeconds(60, true);
        // Empty model and a clock of 1 MHz are the defaults used when /proc/cpuinfo cannot be read.
        CpuModelName = string.Empty;
        CpuClockMhz  = 1;
        try {
            var lines   = Microsoft.FSharp.Collections.ArrayModule.ToList(File.ReadAllLines("/proc/cpuinfo"));
            // The parser is seeded with an empty model and a clock of 0 and returns both as a
            // tuple.
            var cpuInfo = Renvato.Linux.parseCpuInfo(new Microsoft.FSharp.Core.FSharpRef<string>(string.Empty), new Microsoft.FSharp.Core.FSharpRef<int>(0), lines);
            var model   = cpuInfo.Item1;
            // An empty model is kept as is, and only a non-empty one goes through cleanPartString.
            if (string.Equals(model, string.Empty))
                Renvato.Linux.CpuModelName = string.Empty;
            else
                Renvato.Linux.CpuModelName = Renvato.PartService.cleanPartString(model);
            Renvato.Linux.CpuClockMhz = cpuInfo.Item2;
        } catch (Exception) {
        }

        TotalMemoryMb = 0;
        try {
            var meminfoLines = File.ReadAllLines("/proc/meminfo");
            for (var i = 0; i < meminfoLines.Length; i++) {
                var line  = meminfoLines[i];
                // A line that splits into anything other than two parts, such as one without a
                // colon, is skipped.
                var parts = line.Split(':');
                if (parts.Length != 2)
                    continue;

                string key = parts[0].Trim(), value = parts[1].Trim();
                if (key == "MemTotal" && value.EndsWith("kB")) {
                    // For "MemTotal:  16318412 kB" the value is "16318412 kB". Dropping the last
                    // three characters leaves 16318412, and integer division by 1024 gives 15935
                    // MB. A value too large for int throws, and the catch ends the whole scan.
                    var mem = int.Parse(value.Substring(0, value.Length - 3));
                    Renvato.Linux.TotalMemoryMb = mem / 1024;
                }
            }
        } catch (Exception) {
        }

        Renvato.InfoTypes.VkGpuInfo gpuInfo;
        try {
            var gpuJson = Renvato.Linux.ProbeGpus();
            gpuInfo = Json.deserializeEx<Renvato.InfoTypes.VkGpuInfo>(JsonConfig.create(null, null, null, null, Microsoft.FSharp.Core.FSharpOption<bool>.Some(true), null), gpuJson);
        } catch (Exception) {
            // Used when the probe throws or its JSON doesn't deserialize: empty name, no driver
            // and zero memory.
            gpuInfo = new Renvato.InfoTypes.VkGpuInfo(string.Empty, null, 0L, 4, 0);
        }
        GpuInfo = gpuInfo;

        if (Renvato.Linux.GpuInfo.memory > 0L) {
            // Converts bytes to MB, so 8589934592 gives 8192; zero or negative memory gives 0.
            GpuMemoryMb = (int) (Renvato.Linux.GpuInfo.memory / 1024L / 1024L);
        } else {
            GpuMemoryMb = 0;
        }

        string gpuName;
        // Without a name from the probe, the first device that lspci -mm lists and LspciParser
        // accepts is used instead.
        if (string.IsNullOrEmpty(Renvato.Linux.GpuInfo.name)) {
            try {
                var lspciResponse = Renvato.ProcessHelper.run("lspci", "-mm");
                var gpuDevice     = Renvato.Linux.tryFindLspciDevice(Renvato.Linux.LspciParser.Instance, lspciResponse);
                if (gpuDevice != null) {
                    var gpuStr = gpuDevice.Value;
                    string gpuV0;
                    // The vendor check ignores case. Three known vendor substrings map to short
                    // labels, and any other vendor is kept verbatim. The label is then joined to
                    // the device name.
                    if (gpuStr.vendor.ToLowerInvariant().Contains("nvidia")) {
                        gpuV0 = "NVIDIA";
                    } else if (gpuStr.vendor.ToLowerInvariant().Contains("advanced micro devices")) {
                        gpuV0 = "AMD";
                    } else if (gpuStr.vendor.ToLowerInvariant().Contains("intel corp")) {
                        gpuV0 = "Intel";
                    } else {
                        gpuV0 = gpuStr.vendor;
                    }

                    gpuName = Renvato.PartService.cleanPartString($"{gpuV0} {gpuStr.device}");
                } else {
                    gpuName = string.Empty;
                }
            } catch (Exception) {
                // Missing lspci, unreadable output, or no matching device all give an empty GPU
                // name.
                gpuName = string.Empty;
            }
        } else {
            gpuName = Renvato.PartService.cleanPartString(Renvato.Linux.GpuInfo.name);
        }
        GpuName = gpuName;

        OsName = string.Empty;
        OsVersion  = null;
        try {
            var lines = File.ReadAllLines("/etc/os-release");
            foreach (var line in lines) {
                // Lines whose value itself contains '=' split into more than two fields and are
                // skipped.
                var fields = line.Split('=');
                if (fields.Length != 2)
                    continue;

                var key   = fields[0].Trim();
                // Trim('"') strips quote characters only at the two ends, so VERSION="12 (x)"
                // gives "12 (x)". Whitespace inside the quotes stays.
                var value = fields[1].Trim('"');
                // PRETTY_NAME sets the OS name, VERSION sets the version, and every other key is
                // skipped. If a key repeats, its last occurrence wins.
                if (key != "PRETTY_NAME") {
                    if (key != "VERSION")
                        continue;
                } else {
                    Renvato.Linux.OsName = value;
                    continue;
                }

                Renvato.Linux.OsVersion = Microsoft.FSharp.Core.FSharpOption<string>.Some(value);
            }
        } catch (Exception) {
        }

        RootDiskName      = Renvato.DiskLinux.getRootDisk.Item1;
        RootDiskRemovable = Renvato.DiskLinux.getRootDisk.Item2;
        StorageType       = Renvato.Linux.RootDiskRemovable ? StringCache.abe(-388431030) : StringCache.abe(-388431044);
        // Starts with only the GPU driver set. The three blocks below each fill in one more field
        // if their file can be read.
        DiagnosticsInfo   = new Renvato.InfoTypes.Diagnostics(null, Renvato.Linux.GpuInfo.driver, null, null, null, null, null, null, null, null);

        Bios = null;
        try {
            // Only the first line is kept; an empty file throws IndexOutOfRangeException and
            // leaves Bios as None.
            Renvato.Linux.Bios = Microsoft.FSharp.Core.FSharpOption<string>.Some(File.ReadAllLines(StringCache.abe(-388431040))[0]);
        } catch (Exception) {
        }
        if (Renvato.Linux.Bios != null) {
            var diagnostics = Renvato.Linux.DiagnosticsInfo;
            // Diagnostics is rebuilt with every field copied and only bios replaced, so the
            // positional order has to match its constructor.
            Renvato.Linux.DiagnosticsInfo = new Renvato.InfoTypes.Diagnostics(diagnostics.performancePlan, diagnostics.gpuDriver, diagnostics.fileSystem, Renvato.Linux.Bios, diagnostics.biosDate, diagnostics.kind, diagnostics.gpuList, diagnostics.model, diagnostics.modelInternal, diagnostics.battery);
        }

        BiosDate = null;
        try {
            Renvato.Linux.BiosDate = Microsoft.FSharp.Core.FSharpOption<string>.Some(File.ReadAllLines(StringCache.abe(-388431003))[0]);
        } catch (Exception) {
        }
        if (Renvato.Linux.BiosDate != null) {
            var diagnostics = Renvato.Linux.DiagnosticsInfo;
            // Same copy as above, with biosDate in the fifth position replaced.
            Renvato.Linux.DiagnosticsInfo = new Renvato.InfoTypes.Diagnostics(diagnostics.performancePlan, diagnostics.gpuDriver, diagnostics.fileSystem, diagnostics.bios, Renvato.Linux.BiosDate, diagnostics.kind, diagnostics.gpuList, diagnostics.model, diagnostics.modelInternal, diagnostics.battery);
        }

        Model = null;
        try {
            Renvato.Linux.Model = Microsoft.FSharp.Core.FSharpOption<string>.Some(File.ReadAllLines(StringCache.abe(-388431205))[0]);
        } catch (Exception) {
        }
        if (Renvato.Linux.Model != null) {
            var diagnostics = Renvato.Linux.DiagnosticsInfo;
            // Same copy again, with model in the eighth position replaced.
            Renvato.Linux.DiagnosticsInfo = new Renvato.InfoTypes.Diagnostics(diagnostics.performancePlan, diagnostics.gpuDriver, diagnostics.fileSystem, diagnostics.bios, diagnostics.biosDate, diagnostics.kind, diagnostics.gpuList, Renvato.Linux.Model, diagnostics.modelInternal, diagnostics.battery);
        }

        Renvato.InfoTypes.Architecture architecture;
        try {
            var machine = Renvato.ProcessHelper.run(StringCache.abe(-388431170), StringCache.abe(-388431158));
            // Output containing the cached marker means Arm64. Anything else, or a failed command,
            // falls back to X64.
            if (machine.Contains(StringCache.abe(-388431165)))
                architecture = Renvato.InfoTypes.Architecture.Arm64;
            else
                architecture = Renvato.InfoTypes.Architecture.X64;
        } catch (Exception) {
            architecture = Renvato.InfoTypes.Architecture.X64;
        }
        Architecture = architecture;
        Platform     = Renvato.InfoTypes.Platform.Linux;

        var cpuModel     = Renvato.Linux.CpuModelName;
        var cpuFrequency = Renvato.Linux.CpuClockMhz;
        // MHz to GHz rounded to two places: 3600 gives 3.6. The default clock of 1 rounds to 0.
        var cpuSpeed     = Math.Round(cpuFrequency / 1000d, 2);
        ReadableSystemInfo = new Renvato.InfoTypes.SystemInfoReadable(cpuModel, cpuSpeed.ToString(), Renvato.Linux.GpuName, Renvato.PartService.formatMemory(Renvato.Linux.TotalMemoryMb), Renvato.Linux.RootDiskName);
        CpuFrequencyMhz = Renvato.Linux.CpuClockMhz;
        ProcessorCount  = Environment.ProcessorCount;
        Motherboard     = null;

        // 1 when a GPU name was found by either route, otherwise 0.
        var gpuFound = string.Equals(Renvato.Linux.GpuName, string.Empty) ? 0 : 1;
        CollectedSystemInfo = new Renvato.InfoTypes.SystemInfo(
            Renvato.Linux.Architecture, Renvato.Linux.Platform, false, true,
            Renvato.Linux.ReadableSystemInfo, Renvato.Linux.OsName, Renvato.Linux.OsVersion, Renvato.Linux.CpuFrequencyMhz, Renvato.Linux.ProcessorCount, Renvato.Linux.Motherboard,
            Renvato.Linux.TotalMemoryMb, null, Renvato.Linux.StorageType, Renvato.Linux.GpuMemoryMb, gpuFound, Renvato.PartService.getNetworkAdapter(),
            Microsoft.FSharp.Core.FSharpOption<Renvato.InfoTypes.Diagnostics>.Some(Renvato.Linux.DiagnosticsInfo));
    }
}
