/*
 * Reports facts about the host machine. Installed physical memory comes straight from the Win32
 * GlobalMemoryStatusEx call through the MEMORYSTATUSEX struct, and nearly every other property
 * reads or writes state held in SystemInfoHolder, so a value set here is what later readers of
 * either class see. A few pure helpers map a numeric system-type code to a label, treat blank or
 * listed placeholder strings as missing, and keep the first space-separated token of a date
 * string. Small singleton function objects give F# list and CIM code typed callbacks that pull
 * string tuples out of a CimInstance through readCimProperty.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.DirectoryServices.ActiveDirectory;
using System.Runtime.InteropServices;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Microsoft.Management.Infrastructure;
using static Renvato.Windows.Mmi;

namespace Renvato;

/// <summary>
/// Marked as an F# module, so F# callers see these static members as module-level values and
/// functions; the properties hold no state of their own and forward each access to
/// SystemInfoHolder.
/// </summary>
[CompilationMapping(SourceConstructFlags.Module)]
public static class WindowsSystemInfo
{
    /// <summary>
    /// Fills the caller's MEMORYSTATUSEX in place and returns false on failure; SetLastError keeps
    /// the Win32 error code available through Marshal.GetLastWin32Error after a false return.
    /// </summary>
    [DllImport("kernel32.dll", EntryPoint = "GlobalMemoryStatusEx", SetLastError = true)]
    public static extern bool GlobalMemoryStatusEx(ref WindowsSystemInfo.MEMORYSTATUSEX lpBuffer);

    /// <summary>
    /// Returns installed physical memory in whole MiB, or None, which F# represents as null, when
    /// the call fails or throws.
    /// </summary>
    public static unsafe FSharpOption<int> getSystemMemorySize()
    {
        MEMORYSTATUSEX statex = default;
        FSharpOption<int> result;
        try
        {
            // The native call rejects the buffer unless dwLength holds the struct size first; with
            // two uint fields and seven ulong fields that size is 4 + 4 + 7 × 8 = 64 bytes.
            statex.dwLength = (uint)sizeof(MEMORYSTATUSEX);
            // Bytes are divided twice by 1024 as doubles and then truncated to int, so 17179869184
            // bytes becomes 16384, and 17180000000 bytes (16384.12 MiB) also becomes 16384.
            if (GlobalMemoryStatusEx(ref statex))
                result = FSharpOption<int>.Some((int)(statex.TotalPhysBytes / 1024.0 / 1024.0));
            else
                result = null;
        }
        catch (Exception)
        {
            // Any exception, including a failed native load, is turned into None, so callers only
            // ever see a value or None.
            result = null;
        }

        return result;
    }

    /// <summary>
    /// These read-only values forward to SystemInfoHolder on every access; whether the holder
    /// computes them once or each time is decided there.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Value)]
    public static InfoTypes.Architecture architecture => SystemInfoHolder.Architecture;

    [CompilationMapping(SourceConstructFlags.Value)]
    public static FSharpOption<string> getInstallPath => SystemInfoHolder.InstallPath;

    [CompilationMapping(SourceConstructFlags.Value)]
    public static string dataDirectory => SystemInfoHolder.DataDirectory;

    [CompilationMapping(SourceConstructFlags.Value)]
    public static FSharpOption<Domain> getDomain => SystemInfoHolder.OptionalDomain;

    /// <summary>
    /// Maps a system-type code to a display string: 1 and 2 each have their own string, and 3, 4, 5
    /// and 7 share a third.
    /// </summary>
    public static FSharpOption<string> getPCSystemTypeString(int pcSystemType)
    {
        switch (pcSystemType)
        {
            case 1:
                return FSharpOption<string>.Some(StringCache.abe(-388416587));
            case 2:
                return FSharpOption<string>.Some(StringCache.abe(-388416569));
            case 3:
            case 4:
            case 5:
            case 7:
                return FSharpOption<string>.Some(StringCache.abe(-388416560));
            // Codes 0, 6, 8, negative numbers and anything else give None, so callers must treat
            // an unknown code as absent rather than as an error.
            default:
                return null;
        }
    }

    /// <summary>
    /// Decides whether a WMI string carries no real information, so callers can drop it instead of
    /// showing it.
    /// </summary>
    internal static bool isDefaultWmiValue(string value)
    {
        // The twelve placeholder strings are rebuilt as a new F# list on every call; the check
        // depends only on membership, not on their order.
        FSharpList<string> fsharpList = FSharpList<string>.Cons(StringCache.abe(-388416531),
            FSharpList<string>.Cons(StringCache.abe(-388416754),
                FSharpList<string>.Cons(StringCache.abe(-388416748),
                    FSharpList<string>.Cons(StringCache.abe(-388416712),
                        FSharpList<string>.Cons(StringCache.abe(-388416704),
                            FSharpList<string>.Cons(StringCache.abe(-388416658),
                                FSharpList<string>.Cons(StringCache.abe(-388416668),
                                    FSharpList<string>.Cons(StringCache.abe(-388416887),
                                        FSharpList<string>.Cons(StringCache.abe(-388416892),
                                            FSharpList<string>.Cons(StringCache.abe(-388431660),
                                                FSharpList<string>.Cons(StringCache.abe(-388416856),
                                                    FSharpList<string>.Cons(StringCache.abe(-388416845),
                                                        FSharpList<string>.Empty))))))))))));
        // Null, empty or whitespace-only input counts as default before the list is searched,
        // which also keeps the CaseInsensitiveMatcher from ever holding null. Otherwise Exists
        // stops at the first ordinal, case-insensitive match, so "abc" matches a listed "ABC"
        // regardless of culture.
        return string.IsNullOrWhiteSpace(value) || ListModule.Exists(new CaseInsensitiveMatcher(value),
            fsharpList);
    }

    /// <summary>
    /// Keeps only the text before the first space of a date string, for example "abc def" gives
    /// Some "abc".
    /// </summary>
    internal static FSharpOption<string> parseWmiBiosDate(string dateStr)
    {
        FSharpOption<string> result;
        try
        {
            // Split on a non-null string always returns at least one element, so the else branch
            // is not reached for real input. An empty string gives Some "", and a leading space,
            // as in " x", also gives Some "" because the first token is empty.
            string[] array = dateStr.Split(' ', StringSplitOptions.None);
            if (array.Length > 0)
                result = FSharpOption<string>.Some(array[0]);
            else
                result = null;
        }
        catch (Exception)
        {
            // A null dateStr throws on Split and ends up here, so null input returns None.
            result = null;
        }

        return result;
    }

    [CompilationMapping(SourceConstructFlags.Value)]
    public static InfoTypes.SystemInfo getSystemInfo => SystemInfoHolder.SystemInfo;

    /// <summary>
    /// Settable members write straight through to SystemInfoHolder, so a value assigned here
    /// replaces the holder's value for every later reader.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Value)]
    internal static string SystemManufacturer
    {
        get => SystemInfoHolder.SystemManufacturer;
        set => SystemInfoHolder.SystemManufacturer = value;
    }

    [CompilationMapping(SourceConstructFlags.Value)]
    internal static string SystemModel
    {
        get => SystemInfoHolder.SystemModel;
        set => SystemInfoHolder.SystemModel = value;
    }

    [CompilationMapping(SourceConstructFlags.Value)]
    internal static int CpuCoreCount
    {
        get => SystemInfoHolder.CpuCoreCount;
        set => SystemInfoHolder.CpuCoreCount = value;
    }

    [CompilationMapping(SourceConstructFlags.Value)]
    internal static FSharpOption<string> BiosSerial
    {
        get => SystemInfoHolder.BiosSerial;
        set => SystemInfoHolder.BiosSerial = value;
    }

    [CompilationMapping(SourceConstructFlags.Value)]
    internal static int ProcessorCount
    {
        get => SystemInfoHolder.ProcessorCount;
        set => SystemInfoHolder.ProcessorCount = value;
    }

    [CompilationMapping(SourceConstructFlags.Value)]
    internal static string[] DiskModels
    {
        get => SystemInfoHolder.DiskModels;
        set => SystemInfoHolder.DiskModels = value;
    }

    [CompilationMapping(SourceConstructFlags.Value)]
    internal static InfoTypes.Diagnostics DiagnosticsSnapshot
    {
        get => SystemInfoHolder.Diagnostics;
        set => SystemInfoHolder.Diagnostics = value;
    }

    [CompilationMapping(SourceConstructFlags.Value)]
    internal static FSharpList<string>[] ProcessorLists => SystemInfoHolder.ProcessorLists;

    [CompilationMapping(SourceConstructFlags.Value)]
    internal static FSharpOption<Renvato.Windows.Battery.BattInfo> BatteryInfo => SystemInfoHolder.OptionalBattery;

    [CompilationMapping(SourceConstructFlags.Value)]
    internal static FSharpList<string>[] MemoryModuleLists => SystemInfoHolder.MemoryModuleLists;

    [CompilationMapping(SourceConstructFlags.Value)]
    internal static int MemoryModuleCount => SystemInfoHolder.MemoryModuleCount;

    [CompilationMapping(SourceConstructFlags.Value)]
    internal static string OsName => SystemInfoHolder.OsName;

    [CompilationMapping(SourceConstructFlags.Value)]
    internal static int GpuCount => SystemInfoHolder.GpuCount;

    [CompilationMapping(SourceConstructFlags.Value)]
    internal static FSharpList<string>[] DriveLists => SystemInfoHolder.DriveLists;

    [CompilationMapping(SourceConstructFlags.Value)]
    internal static double CpuClockSpeed => SystemInfoHolder.CpuClockSpeed;

    [CompilationMapping(SourceConstructFlags.Value)]
    internal static FSharpList<string>[] OperatingSystemLists => SystemInfoHolder.OperatingSystemLists;

    [CompilationMapping(SourceConstructFlags.Value)]
    internal static double TotalDiskSize
    {
        get => SystemInfoHolder.TotalDiskSize;
        set => SystemInfoHolder.TotalDiskSize = value;
    }

    [CompilationMapping(SourceConstructFlags.Value)]
    internal static int GpuMemorySize
    {
        get => SystemInfoHolder.GpuMemorySize;
        set => SystemInfoHolder.GpuMemorySize = value;
    }

    [CompilationMapping(SourceConstructFlags.Value)]
    internal static FSharpOption<string> OptionalBiosDate => SystemInfoHolder.OptionalBiosDate;

    [CompilationMapping(SourceConstructFlags.Value)]
    internal static string OsVersion => SystemInfoHolder.OsVersion;

    [CompilationMapping(SourceConstructFlags.Value)]
    internal static FSharpOption<DiskDetector.Models.DriveInfoExtended> PrimaryDrive => SystemInfoHolder.OptionalDrive;

    [CompilationMapping(SourceConstructFlags.Value)]
    internal static string StorageName => SystemInfoHolder.DriveText;

    [CompilationMapping(SourceConstructFlags.Value)]
    internal static FSharpOption<Renvato.Windows.Battery.BattInfo> BatteryInfoFallback => SystemInfoHolder.OptionalBatteryInfo;

    [CompilationMapping(SourceConstructFlags.Value)]
    internal static string BatteryPowerState => SystemInfoHolder.BatteryText;

    [CompilationMapping(SourceConstructFlags.Value)]
    internal static InfoTypes.Diagnostics DiagnosticsPrimary => SystemInfoHolder.DiagnosticsA;

    [CompilationMapping(SourceConstructFlags.Value)]
    internal static InfoTypes.Diagnostics DiagnosticsSecondary => SystemInfoHolder.DiagnosticsB;

    [CompilationMapping(SourceConstructFlags.Value)]
    internal static string StorageType => SystemInfoHolder.StorageType;

    [CompilationMapping(SourceConstructFlags.Value)]
    internal static FSharpOption<InfoTypes.Diagnostics> OptionalDiagnostics => SystemInfoHolder.OptionalDiagnostics;

    [CompilationMapping(SourceConstructFlags.Value)]
    internal static InfoTypes.Platform HostPlatform => SystemInfoHolder.PlatformKind;

    [CompilationMapping(SourceConstructFlags.Value)]
    internal static bool IsDomainJoined => SystemInfoHolder.IsDomainJoined;

    [CompilationMapping(SourceConstructFlags.Value)]
    internal static bool IsInstalled => SystemInfoHolder.IsInstalled;

    [CompilationMapping(SourceConstructFlags.Value)]
    internal static InfoTypes.SystemInfoReadable ReadableSystemInfo => SystemInfoHolder.ReadableSystemInfo;

    [CompilationMapping(SourceConstructFlags.Value)]
    internal static FSharpOption<string> Motherboard => SystemInfoHolder.Motherboard;

    /// <summary>
    /// Mirrors the native MEMORYSTATUSEX by field order. The native call writes each field by
    /// position, so the nine fields must keep this sequence and types, and no further instance
    /// fields may be added.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.ObjectType)]
    public struct MEMORYSTATUSEX : IEquatable<MEMORYSTATUSEX>, IStructuralEquatable,
        IComparable<MEMORYSTATUSEX>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// Must be set to the struct size before the struct is passed to GlobalMemoryStatusEx, as
        /// getSystemMemorySize does.
        /// </summary>
        public uint dwLength;
        internal uint MemoryLoadPercent;
        /// <summary>
        /// Total physical memory in bytes; getSystemMemorySize reads this field to produce its MiB
        /// figure.
        /// </summary>
        internal ulong TotalPhysBytes;
        internal ulong AvailPhysBytes;
        internal ulong TotalPageFileBytes;
        internal ulong AvailPageFileBytes;
        internal ulong TotalVirtualBytes;
        internal ulong AvailVirtualBytes;
        internal ulong AvailExtendedVirtualBytes;

        /// <summary>
        /// Each read-only property exposes one internal field under its native name; the numbers 1
        /// to 8 record the field order for F# tooling.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public readonly uint dwMemoryLoad
        {
            [DebuggerNonUserCode] get => MemoryLoadPercent;
        }

        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public readonly ulong ullTotalPhys
        {
            [DebuggerNonUserCode] get => TotalPhysBytes;
        }

        [CompilationMapping(SourceConstructFlags.Field, 3)]
        public readonly ulong ullAvailPhys
        {
            [DebuggerNonUserCode] get => AvailPhysBytes;
        }

        [CompilationMapping(SourceConstructFlags.Field, 4)]
        public readonly ulong ullTotalPageFile
        {
            [DebuggerNonUserCode] get => TotalPageFileBytes;
        }

        [CompilationMapping(SourceConstructFlags.Field, 5)]
        public readonly ulong ullAvailPageFile
        {
            [DebuggerNonUserCode] get => AvailPageFileBytes;
        }

        [CompilationMapping(SourceConstructFlags.Field, 6)]
        public readonly ulong ullTotalVirtual
        {
            [DebuggerNonUserCode] get => TotalVirtualBytes;
        }

        [CompilationMapping(SourceConstructFlags.Field, 7)]
        public readonly ulong ullAvailVirtual
        {
            [DebuggerNonUserCode] get => AvailVirtualBytes;
        }

        [CompilationMapping(SourceConstructFlags.Field, 8)]
        public readonly ulong ullAvailExtendedVirtual
        {
            [DebuggerNonUserCode] get => AvailExtendedVirtualBytes;
        }

        /// <summary>
        /// Orders structs field by field in declaration order, starting with dwLength, and returns
        /// at the first difference. Two structs that differ only in AvailPhysBytes are therefore
        /// ordered by that field alone, while a smaller dwLength wins over every later field.
        /// </summary>
        public int CompareTo(MEMORYSTATUSEX obj)
        {
            int num1 = dwLength < obj.dwLength ? -1 : dwLength > obj.dwLength ? 1 : 0;
            if (num1 != 0)
                return num1;
            int num2 = MemoryLoadPercent < obj.MemoryLoadPercent ? -1 : MemoryLoadPercent > obj.MemoryLoadPercent ? 1 : 0;
            if (num2 != 0)
                return num2;
            int num3 = TotalPhysBytes < obj.TotalPhysBytes ? -1 : TotalPhysBytes > obj.TotalPhysBytes ? 1 : 0;
            if (num3 != 0)
                return num3;
            int num4 = AvailPhysBytes < obj.AvailPhysBytes ? -1 : AvailPhysBytes > obj.AvailPhysBytes ? 1 : 0;
            if (num4 != 0)
                return num4;
            int num5 = TotalPageFileBytes < obj.TotalPageFileBytes ? -1 : TotalPageFileBytes > obj.TotalPageFileBytes ? 1 : 0;
            if (num5 != 0)
                return num5;
            int num6 = AvailPageFileBytes < obj.AvailPageFileBytes ? -1 : AvailPageFileBytes > obj.AvailPageFileBytes ? 1 : 0;
            if (num6 != 0)
                return num6;
            int num7 = TotalVirtualBytes < obj.TotalVirtualBytes ? -1 : TotalVirtualBytes > obj.TotalVirtualBytes ? 1 : 0;
            if (num7 != 0)
                return num7;
            int num8 = AvailVirtualBytes < obj.AvailVirtualBytes ? -1 : AvailVirtualBytes > obj.AvailVirtualBytes ? 1 : 0;
            if (num8 != 0)
                return num8;
            return AvailExtendedVirtualBytes < obj.AvailExtendedVirtualBytes ? -1
                : AvailExtendedVirtualBytes > obj.AvailExtendedVirtualBytes ? 1 : 0;
        }

        /// <summary>
        /// Unboxes before comparing, so an argument of another type throws InvalidCastException and
        /// null throws NullReferenceException.
        /// </summary>
        public int CompareTo(object obj)
        {
            return CompareTo((MEMORYSTATUSEX)obj);
        }

        /// <summary>
        /// Applies the same field order as the typed CompareTo and ignores the supplied comparer;
        /// it unboxes the same way, so the same exceptions apply.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            MEMORYSTATUSEX memorystatusex = (MEMORYSTATUSEX)obj;
            uint num1 = dwLength;
            uint num2 = memorystatusex.dwLength;
            int num3 = num1 < num2 ? -1 : num1 > num2 ? 1 : 0;
            if (num3 != 0)
                return num3;
            uint num4 = MemoryLoadPercent;
            uint num5 = memorystatusex.MemoryLoadPercent;
            int num6 = num4 < num5 ? -1 : num4 > num5 ? 1 : 0;
            if (num6 != 0)
                return num6;
            ulong num7 = TotalPhysBytes;
            ulong num8 = memorystatusex.TotalPhysBytes;
            int num9 = num7 < num8 ? -1 : num7 > num8 ? 1 : 0;
            if (num9 != 0)
                return num9;
            ulong num10 = AvailPhysBytes;
            ulong num11 = memorystatusex.AvailPhysBytes;
            int num12 = num10 < num11 ? -1 : num10 > num11 ? 1 : 0;
            if (num12 != 0)
                return num12;
            ulong num13 = TotalPageFileBytes;
            ulong num14 = memorystatusex.TotalPageFileBytes;
            int num15 = num13 < num14 ? -1 : num13 > num14 ? 1 : 0;
            if (num15 != 0)
                return num15;
            ulong num16 = AvailPageFileBytes;
            ulong num17 = memorystatusex.AvailPageFileBytes;
            int num18 = num16 < num17 ? -1 : num16 > num17 ? 1 : 0;
            if (num18 != 0)
                return num18;
            ulong num19 = TotalVirtualBytes;
            ulong num20 = memorystatusex.TotalVirtualBytes;
            int num21 = num19 < num20 ? -1 : num19 > num20 ? 1 : 0;
            if (num21 != 0)
                return num21;
            ulong num22 = AvailVirtualBytes;
            ulong num23 = memorystatusex.AvailVirtualBytes;
            int num24 = num22 < num23 ? -1 : num22 > num23 ? 1 : 0;
            if (num24 != 0)
                return num24;
            ulong num25 = AvailExtendedVirtualBytes;
            ulong num26 = memorystatusex.AvailExtendedVirtualBytes;
            return num25 < num26 ? -1 : num25 > num26 ? 1 : 0;
        }

        /// <summary>
        /// Folds all nine fields into one hash in reverse declaration order and ignores the
        /// supplied comparer. Because every field takes part, structs that are equal under Equals
        /// always hash equally.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            int num = 0;
            // Starting from 0, the first step gives -1640531527 +
            // FoldWords(AvailExtendedVirtualBytes). Each later step adds the next field plus the
            // running value shifted left by 6 and right by 2, with int arithmetic wrapping on
            // overflow.
            num = -1640531527 + (FoldWords(AvailExtendedVirtualBytes) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (FoldWords(AvailVirtualBytes) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (FoldWords(TotalVirtualBytes) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (FoldWords(AvailPageFileBytes) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (FoldWords(TotalPageFileBytes) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (FoldWords(AvailPhysBytes) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (FoldWords(TotalPhysBytes) + ((num << 6) + (num >> 2)));
            num = -1640531527 + ((int)MemoryLoadPercent + ((num << 6) + (num >> 2)));
            // The two uint fields are cast to int unchanged rather than folded, since they already
            // fit in 32 bits.
            num = -1640531527 + ((int)dwLength + ((num << 6) + (num >> 2)));
            return num;
        }

        /// <summary>
        /// Reduces a 64-bit value to 32 bits by XOR-ing its low and high halves, so
        /// 0x0000000100000002 gives 1 ^ 2 = 3.
        /// </summary>
        private static int FoldWords(ulong value)
        {
            return (int)value ^ (int)(value >> 32);
        }

        /// <summary>
        /// Delegates to the comparer overload, whose result does not depend on the comparer passed.
        /// </summary>
        public override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// True only when all nine fields match exactly; the comparer argument is not used.
        /// </summary>
        public bool Equals(MEMORYSTATUSEX obj, IEqualityComparer comp)
        {
            return dwLength == obj.dwLength
                   && MemoryLoadPercent == obj.MemoryLoadPercent
                   && TotalPhysBytes == obj.TotalPhysBytes
                   && AvailPhysBytes == obj.AvailPhysBytes
                   && TotalPageFileBytes == obj.TotalPageFileBytes
                   && AvailPageFileBytes == obj.AvailPageFileBytes
                   && TotalVirtualBytes == obj.TotalVirtualBytes
                   && AvailVirtualBytes == obj.AvailVirtualBytes
                   && AvailExtendedVirtualBytes == obj.AvailExtendedVirtualBytes;
        }

        /// <summary>
        /// Returns false for null or for any object that is not a MEMORYSTATUSEX, rather than
        /// throwing.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp)
        {
            return obj is MEMORYSTATUSEX a && Equals(a, comp);
        }

        public bool Equals(MEMORYSTATUSEX obj)
        {
            return dwLength == obj.dwLength
                   && MemoryLoadPercent == obj.MemoryLoadPercent
                   && TotalPhysBytes == obj.TotalPhysBytes
                   && AvailPhysBytes == obj.AvailPhysBytes
                   && TotalPageFileBytes == obj.TotalPageFileBytes
                   && AvailPageFileBytes == obj.AvailPageFileBytes
                   && TotalVirtualBytes == obj.TotalVirtualBytes
                   && AvailVirtualBytes == obj.AvailVirtualBytes
                   && AvailExtendedVirtualBytes == obj.AvailExtendedVirtualBytes;
        }

        /// <summary>
        /// Returns false for null or for other types, and otherwise uses the typed field-by-field
        /// Equals.
        /// </summary>
        public override bool Equals(object obj)
        {
            return obj is MEMORYSTATUSEX b && Equals(b);
        }
    }

    /// <summary>
    /// F# function object that turns one CimInstance into a pair of strings read through
    /// readCimProperty.
    /// </summary>
    [Serializable]
    internal sealed class SystemIdentityPairReader : FSharpFunc<CimInstance, Tuple<string, string>>
    {
        [DebuggerNonUserCode]
        internal SystemIdentityPairReader()
        {
        }

        /// <summary>
        /// The class holds no fields, so this single shared instance can be reused freely across
        /// calls and threads.
        /// </summary>
        internal static readonly SystemIdentityPairReader Instance = new();

        public override Tuple<string, string> Invoke(CimInstance x)
        {
            // Both reads pass string.Empty as the first argument to readCimProperty; the first
            // property name is the same one CimFivePropertyReader reads second.
            return new Tuple<string, string>(readCimProperty(string.Empty, x, StringCache.abe(-388417486)),
                readCimProperty(string.Empty, x, StringCache.abe(-388417471)));
        }
    }

    /// <summary>
    /// Same shape as SystemIdentityPairReader, but it reads a different pair of property names from
    /// the instance.
    /// </summary>
    [Serializable]
    internal sealed class BiosPairReader : FSharpFunc<CimInstance, Tuple<string, string>>
    {
        [DebuggerNonUserCode]
        internal BiosPairReader()
        {
        }

        internal static readonly BiosPairReader Instance = new();

        public override Tuple<string, string> Invoke(CimInstance x)
        {
            return new Tuple<string, string>(readCimProperty(string.Empty, x, StringCache.abe(-388417453)),
                readCimProperty(string.Empty, x, StringCache.abe(-388417413)));
        }
    }

    /// <summary>
    /// Predicate for F# list functions that is true for a None option; it tests for null because F#
    /// represents None as null.
    /// </summary>
    [Serializable]
    internal sealed class NoneOptionPredicate : FSharpFunc<FSharpOption<string>, bool>
    {
        [DebuggerNonUserCode]
        internal NoneOptionPredicate()
        {
        }

        internal static readonly NoneOptionPredicate Instance = new();

        public override bool Invoke(FSharpOption<string> a)
        {
            return a is null;
        }
    }

    /// <summary>
    /// Closure for ListModule.Exists that compares each list item with the captured value.
    /// </summary>
    [Serializable]
    internal sealed class CaseInsensitiveMatcher : FSharpFunc<string, bool>
    {
        /// <summary>
        /// Set once by the constructor; a null here would make Invoke throw, which is why
        /// isDefaultWmiValue rules out null before it builds a matcher.
        /// </summary>
        public string value;

        [DebuggerNonUserCode]
        internal CaseInsensitiveMatcher(string value)
        {
            this.value = value;
        }

        public override bool Invoke(string d)
        {
            // Ordinal, case-insensitive comparison, so the result does not depend on the current
            // culture, and a null d simply returns false.
            return value.Equals(d, StringComparison.OrdinalIgnoreCase);
        }
    }

    /// <summary>
    /// Stateless function object that reads five CIM properties from one instance into a 5-tuple,
    /// in the order listed.
    /// </summary>
    [Serializable]
    internal sealed class CimFivePropertyReader
        : FSharpFunc<CimInstance, Tuple<string, string, string, string, string>>
    {
        [DebuggerNonUserCode]
        internal CimFivePropertyReader()
        {
        }

        internal static readonly CimFivePropertyReader Instance = new();

        public override Tuple<string, string, string, string, string> Invoke(CimInstance x)
        {
            // The first four reads pass string.Empty as the first argument to readCimProperty;
            // only the fifth read passes another cached string in that position.
            return new Tuple<string, string, string, string, string>(
                readCimProperty(string.Empty, x, StringCache.abe(-388428704)),
                readCimProperty(string.Empty, x, StringCache.abe(-388417486)),
                readCimProperty(string.Empty, x, StringCache.abe(-388416631)),
                readCimProperty(string.Empty, x, StringCache.abe(-388416612)),
                readCimProperty(StringCache.abe(-388426472), x, StringCache.abe(-388416602)));
        }
    }
}
