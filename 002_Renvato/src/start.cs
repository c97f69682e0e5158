/*
 * Holds process-wide singletons that are each created on first use of their class. These are two
 * config file paths, a keyed HMAC-SHA256 signer, the CPU test list, battery query constants, one
 * database context, and JSON settings with a serializer. The classes don't depend on each other;
 * each only reads members of other Renvato types.
 */
using System;
using System.Security.Cryptography;

internal static class PathConfig {
    /// <summary>
    /// BaseDirectory normally ends with a separator, so plain concatenation yields paths under the
    /// application's config folder.
    /// </summary>
    internal static readonly string ConfigPath = AppDomain.CurrentDomain.BaseDirectory + "config/BraveBex.Setup.json", DataPath = AppDomain.CurrentDomain.BaseDirectory + "config/BraveBex.User.json";
}

internal static class HmacSigner  {
    /// <summary>
    /// One shared HMAC instance keyed with the UTF-8 bytes of a cached string. A HashAlgorithm
    /// keeps internal state, so concurrent callers must not use it at the same time.
    /// </summary>
    internal static readonly HMACSHA256 Signer = new HMACSHA256(System.Text.Encoding.UTF8.GetBytes(StringCache.abe(-388431642)));
}

internal static class CpuBenchmarkSuite {
    static CpuBenchmarkSuite() {
        // Five CPU units in the written order, with integers 12, 6, 6, 6 and 14.
        CpuBenchmarks = Microsoft.FSharp.Collections.FSharpList<Renvato.TestTypes.Unit>.Cons(new Renvato.TestTypes.Unit(Renvato.TestTypes.Group.Cpu, StringCache.abe(-388431501), 12), Microsoft.FSharp.Collections.FSharpList<Renvato.TestTypes.Unit>.Cons(new Renvato.TestTypes.Unit(Renvato.TestTypes.Group.Cpu, StringCache.abe(-388431742), 6), Microsoft.FSharp.Collections.FSharpList<Renvato.TestTypes.Unit>.Cons(new Renvato.TestTypes.Unit(Renvato.TestTypes.Group.Cpu, StringCache.abe(-388431716), 6), Microsoft.FSharp.Collections.FSharpList<Renvato.TestTypes.Unit>.Cons(new Renvato.TestTypes.Unit(Renvato.TestTypes.Group.Cpu, StringCache.abe(-388431704), 6), Microsoft.FSharp.Collections.FSharpList<Renvato.TestTypes.Unit>.Cons(new Renvato.TestTypes.Unit(Renvato.TestTypes.Group.Cpu, StringCache.abe(-388431705), 14), Microsoft.FSharp.Collections.FSharpList<Renvato.TestTypes.Unit>.Empty)))));
    }

    internal static readonly Microsoft.FSharp.Collections.FSharpList<Renvato.TestTypes.Unit> CpuBenchmarks;
}

internal static class BatteryIoControl {
    static BatteryIoControl() {
        // The battery device class.
        GUID_DEVCLASS_BATTERY = new Guid(0x72631E54, 0x78A4, 0x11D0, 0xBC, 0xF7, 0x00, 0xAA, 0x00, 0xB7, 0xB3, 0x2A);
        IOCTL_BATTERY_QUERY_TAG = 0x294040;
        IOCTL_BATTERY_QUERY_INFORMATION = 0x294044;
        IOCTL_BATTERY_QUERY_STATUS = 0x29404C;
    }

    internal static readonly Guid GUID_DEVCLASS_BATTERY;
    internal static readonly int IOCTL_BATTERY_QUERY_TAG, IOCTL_BATTERY_QUERY_INFORMATION, IOCTL_BATTERY_QUERY_STATUS;
}

internal static class DatabaseHolder {
    static DatabaseHolder() {
        // One context for the whole process, created when DatabaseHolder is first touched.
        Database = new Renvato.RenvatoDbContext();
    }

    internal static readonly Renvato.RenvatoDbContext Database;
}

internal static class JsonSerializerHolder {
    static JsonSerializerHolder() {
        CompactJsonSettings = Microsoft.FSharpLu.Json.Compact.Strict.CompactStrictSettings.settings;
        // The serializer is built from Renvato.Extensions.SerializerSettings, not from
        // CompactJsonSettings, so the two can differ.
        Serializer = Newtonsoft.Json.JsonSerializer.Create(Renvato.Extensions.SerializerSettings);
    }

    internal static readonly Newtonsoft.Json.JsonSerializerSettings CompactJsonSettings;
    internal static readonly Newtonsoft.Json.JsonSerializer Serializer;
}
