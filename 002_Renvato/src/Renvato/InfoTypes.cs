using System;
using System.Collections;
using System.Diagnostics;
using System.Globalization;
using System.Net.NetworkInformation;
using Microsoft.FSharp.Core;

namespace Renvato
{
  /// <summary>
  /// The F# module Renvato.InfoTypes: the records and unions that describe the machine (system info,
  /// GPU, sensors, diagnostics). Argu, FSharp.Json and FSharpLu.Json read them by F# reflection, so each
  /// record carries RecordType/Field mappings and a constructor taking every field in order, and each
  /// union carries SumType/UnionCase mappings, Tag and a Tags class.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.Module)]
  public static class InfoTypes
  {
    /// <summary>
    /// Structural equality, hashing and ordering over a record's fields in order, through F#'s generic
    /// helpers: options compare None first, strings ordinally, nested records and unions through
    /// their own IStructuralComparable/IStructuralEquatable. Hash mixing is the F# record one.
    /// </summary>
    internal static class Structural
    {
      /// <summary>
      /// Both arrays must have the same length, which holds because both come from the same type's
      /// FieldValues. Order is lexicographic: the first unequal field decides, so reordering fields
      /// changes sort order.
      /// </summary>
      internal static int Compare(object[] x, object[] y, IComparer comp)
      {
        for (int i = 0; i < x.Length; i++)
        {
          // The comparer is passed through, so nested records and options are compared with the
          // caller's comparer, not the default one.
          int c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<object>(comp, x[i], y[i]);
          if (c != 0)
            return c;
        }
        return 0;
      }

      internal static int Hash(object[] x, IEqualityComparer comp)
      {
        int num = 0;
        // Fields are folded from last to first, each step mixing in the previous value with
        // shifts. For a single field with hash h the result is -1640531527 + h. Changing the field
        // order or the constant changes every hash.
        for (int i = x.Length - 1; i >= 0; i--)
          num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<object>(comp, x[i]) + ((num << 6) + (num >> 2)));
        return num;
      }

      internal static bool Equal(object[] x, object[] y, IEqualityComparer comp)
      {
        // Stops at the first unequal field; nested values use the comparer given, so a custom
        // comparer also governs inner records.
        for (int i = 0; i < x.Length; i++)
          if (!LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<object>(comp, x[i], y[i]))
            return false;
        return true;
      }

      /// <summary>
      /// Equality as the typed Equals uses it: NaN equals NaN, as in F#'s ER semantics.
      /// </summary>
      internal static bool EqualER(object[] x, object[] y)
      {
        // Used only by the typed Equals. Two Sensors readings that both hold NaN are equal here,
        // while the comparer-taking Equals follows whatever comparer it gets.
        for (int i = 0; i < x.Length; i++)
          if (!LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<object>(x[i], y[i]))
            return false;
        return true;
      }
    }

    /// <summary>
    /// An F# None is null, so it gives a null cell, which CsvCell writes as empty.
    /// </summary>
    private static object OptionValue<T>(FSharpOption<T> option) => option == null ? null : (object)option.Value;

    /// <summary>
    /// One CSV cell: empty for a missing value, true/false for a bool, invariant culture for numbers,
    /// the case name for a union; a cell holding a comma, quote or line break is quoted, inner quotes
    /// doubled.
    /// </summary>
    private static string CsvCell(object value)
    {
      // bool is matched before the general case because bool.ToString() gives "True"/"False".
      // Numbers use the invariant culture so 3.5 is written "3.5", never "3,5". Enums such as
      // NetworkInterfaceType are IFormattable and give their name. Union cases fall through to
      // ToString.
      string text = value switch
      {
        null => string.Empty,
        string s => s,
        bool b => b ? "true" : "false",
        IFormattable f => f.ToString(null, CultureInfo.InvariantCulture),
        _ => value.ToString(),
      };
      // Example: the text a"b,c becomes "a""b,c", so the comma stays inside one cell.
      if (text.IndexOfAny(new[] { ',', '"', '\r', '\n' }) >= 0)
        return "\"" + text.Replace("\"", "\"\"") + "\"";
      return text;
    }

    /// <summary>
    /// Processor architecture. Rosetta is x64 code running translated on Apple Silicon (TestRunner tells it
    /// apart from AppleSilicon).
    /// Every case is nullary: one shared instance each, and the tag alone gives equality, hash and
    /// order (declaration order).
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public sealed class Architecture : IEquatable<Architecture>, IStructuralEquatable, IComparable<Architecture>, IComparable, IStructuralComparable
    {
      /// <summary>
      /// These constants must equal the tags given to the shared instances, the UnionCase indices
      /// and the positions in the ToString array.
      /// </summary>
      public static class Tags
      {
        public const int AppleSilicon = 0;
        public const int X64 = 1;
        public const int Arm64 = 2;
        public const int Vm = 3;
        public const int Rosetta = 4;
      }

      /// <summary>
      /// The tag indexes ToString's name array. The constructor is internal, so only tags 0 to 4
      /// are created here.
      /// </summary>
      internal readonly int _tag;

      internal Architecture(int _tag)
      {
        this._tag = _tag;
      }

      /// <summary>
      /// Each instance's tag must equal the UnionCase index on its property, or F# reflection maps
      /// cases wrongly.
      /// </summary>
      internal static readonly Architecture _unique_AppleSilicon = new Architecture(0);
      internal static readonly Architecture _unique_X64 = new Architecture(1);
      internal static readonly Architecture _unique_Arm64 = new Architecture(2);
      internal static readonly Architecture _unique_Vm = new Architecture(3);
      internal static readonly Architecture _unique_Rosetta = new Architecture(4);

      public static Architecture AppleSilicon
      {
        [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
        get => _unique_AppleSilicon;
      }

      public bool IsAppleSilicon => _tag == 0;

      public static Architecture X64
      {
        [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
        get => _unique_X64;
      }

      public bool IsX64 => _tag == 1;

      public static Architecture Arm64
      {
        [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
        get => _unique_Arm64;
      }

      public bool IsArm64 => _tag == 2;

      public static Architecture Vm
      {
        [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
        get => _unique_Vm;
      }

      public bool IsVm => _tag == 3;

      public static Architecture Rosetta
      {
        [CompilationMapping(SourceConstructFlags.UnionCase, 4)]
        get => _unique_Rosetta;
      }

      public bool IsRosetta => _tag == 4;

      public int Tag => _tag;

      /// <summary>
      /// The case name, as F# prints a nullary union case.
      /// </summary>
      public override string ToString() => new[] { "AppleSilicon", "X64", "Arm64", "Vm", "Rosetta" }[_tag];

      /// <summary>
      /// A null argument sorts before any case. Otherwise order is declaration order, so
      /// AppleSilicon &lt; X64 &lt; Arm64 &lt; Vm &lt; Rosetta.
      /// </summary>
      public int CompareTo(Architecture obj) => obj == null ? 1 : _tag.CompareTo(obj._tag);

      /// <summary>
      /// A non-Architecture argument fails the cast with InvalidCastException; a null passes
      /// through as 1.
      /// </summary>
      public int CompareTo(object obj) => CompareTo((Architecture)obj);

      /// <summary>
      /// The comparer is unused because the tag alone decides order.
      /// </summary>
      public int CompareTo(object obj, IComparer comp) => CompareTo((Architecture)obj);

      /// <summary>
      /// The hash is the tag, matching equality by tag.
      /// </summary>
      public int GetHashCode(IEqualityComparer comp) => _tag;

      public override int GetHashCode() => _tag;

      public bool Equals(Architecture obj, IEqualityComparer comp) => obj != null && _tag == obj._tag;

      public bool Equals(object obj, IEqualityComparer comp) => obj is Architecture other && Equals(other, comp);

      public bool Equals(Architecture obj) => obj != null && _tag == obj._tag;

      public override bool Equals(object obj) => obj is Architecture other && Equals(other);
    }

    /// <summary>
    /// Operating system family the collector ran on.
    /// Every case is nullary: one shared instance each, and the tag alone gives equality, hash and
    /// order (declaration order).
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public sealed class Platform : IEquatable<Platform>, IStructuralEquatable, IComparable<Platform>, IComparable, IStructuralComparable
    {
      /// <summary>
      /// These constants must match the instances' tags, the UnionCase indices and the ToString
      /// array.
      /// </summary>
      public static class Tags
      {
        public const int Windows = 0;
        public const int Mac = 1;
        public const int Linux = 2;
      }

      internal readonly int _tag;

      internal Platform(int _tag)
      {
        this._tag = _tag;
      }

      internal static readonly Platform _unique_Windows = new Platform(0);
      internal static readonly Platform _unique_Mac = new Platform(1);
      internal static readonly Platform _unique_Linux = new Platform(2);

      public static Platform Windows
      {
        [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
        get => _unique_Windows;
      }

      public bool IsWindows => _tag == 0;

      public static Platform Mac
      {
        [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
        get => _unique_Mac;
      }

      public bool IsMac => _tag == 1;

      public static Platform Linux
      {
        [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
        get => _unique_Linux;
      }

      public bool IsLinux => _tag == 2;

      public int Tag => _tag;

      /// <summary>
      /// The case name, as F# prints a nullary union case.
      /// </summary>
      public override string ToString() => new[] { "Windows", "Mac", "Linux" }[_tag];

      /// <summary>
      /// Null sorts first; then Windows &lt; Mac &lt; Linux.
      /// </summary>
      public int CompareTo(Platform obj) => obj == null ? 1 : _tag.CompareTo(obj._tag);

      /// <summary>
      /// Other types throw InvalidCastException from the cast.
      /// </summary>
      public int CompareTo(object obj) => CompareTo((Platform)obj);

      public int CompareTo(object obj, IComparer comp) => CompareTo((Platform)obj);

      public int GetHashCode(IEqualityComparer comp) => _tag;

      public override int GetHashCode() => _tag;

      public bool Equals(Platform obj, IEqualityComparer comp) => obj != null && _tag == obj._tag;

      public bool Equals(object obj, IEqualityComparer comp) => obj is Platform other && Equals(other, comp);

      public bool Equals(Platform obj) => obj != null && _tag == obj._tag;

      public override bool Equals(object obj) => obj is Platform other && Equals(other);
    }

    /// <summary>
    /// Battery health attached to Diagnostics. health is fullChargeCapacity * 100 / designCapacity, truncated (the Mac collector
    /// computes it before building the record).
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class BatteryInfo : IEquatable<BatteryInfo>, IStructuralEquatable, IComparable<BatteryInfo>, IComparable, IStructuralComparable
    {
      /// <summary>
      /// Field order sets comparison order: health decides first, then designCapacity,
      /// fullChargeCapacity and cycleCount.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal int _health;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal int _designCapacity;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal int _fullChargeCapacity;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal int _cycleCount;

      /// <summary>
      /// health is not computed here; the caller passes it. Example: design 5000, full charge 4300
      /// gives 4300 * 100 / 5000 = 86.
      /// </summary>
      public BatteryInfo(int health, int designCapacity, int fullChargeCapacity, int cycleCount)
      {
        _health = health;
        _designCapacity = designCapacity;
        _fullChargeCapacity = fullChargeCapacity;
        _cycleCount = cycleCount;
      }

      [CompilationMapping(SourceConstructFlags.Field, 0)]
      public int health => _health;

      [CompilationMapping(SourceConstructFlags.Field, 1)]
      public int designCapacity => _designCapacity;

      [CompilationMapping(SourceConstructFlags.Field, 2)]
      public int fullChargeCapacity => _fullChargeCapacity;

      [CompilationMapping(SourceConstructFlags.Field, 3)]
      public int cycleCount => _cycleCount;


      /// <summary>
      /// The field values in record order, boxed, for the structural members below.
      /// </summary>
      internal object[] FieldValues() => new object[] { _health, _designCapacity, _fullChargeCapacity, _cycleCount };

      /// <summary>
      /// The typed CompareTo uses F#'s generic comparer; the IComparer overload uses the one given.
      /// </summary>
      public int CompareTo(BatteryInfo obj) => obj == null ? 1 : Structural.Compare(FieldValues(), obj.FieldValues(), LanguagePrimitives.GenericComparer);

      public int CompareTo(object obj) => CompareTo((BatteryInfo)obj);

      /// <summary>
      /// Null sorts first; an argument of another type throws InvalidCastException.
      /// </summary>
      public int CompareTo(object obj, IComparer comp) =>
        obj == null ? 1 : Structural.Compare(FieldValues(), ((BatteryInfo)obj).FieldValues(), comp);

      public int GetHashCode(IEqualityComparer comp) => Structural.Hash(FieldValues(), comp);

      /// <summary>
      /// Hashing uses the same generic comparer as equality, so equal records hash alike.
      /// </summary>
      public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

      public bool Equals(BatteryInfo obj, IEqualityComparer comp) => obj != null && Structural.Equal(FieldValues(), obj.FieldValues(), comp);

      public bool Equals(object obj, IEqualityComparer comp) => obj is BatteryInfo other && Equals(other, comp);

      /// <summary>
      /// The typed Equals uses ER equality; the comparer overload follows the comparer.
      /// </summary>
      public bool Equals(BatteryInfo obj) => obj != null && Structural.EqualER(FieldValues(), obj.FieldValues());

      public override bool Equals(object obj) => obj is BatteryInfo other && Equals(other);
    }

    /// <summary>
    /// The first matching network interface, as PartService.getNetworkAdapter reads it from System.Net.NetworkInformation:
    /// name, description, interface type and speed in bits per second.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class NetworkAdapter : IEquatable<NetworkAdapter>, IStructuralEquatable, IComparable<NetworkAdapter>, IComparable, IStructuralComparable
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal string _name;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal string _description;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal NetworkInterfaceType _interfaceType;
      /// <summary>
      /// long because speeds pass int's range: 10 Gbit/s is 10,000,000,000 bits per second.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal long _speed;

      /// <summary>
      /// The parameter order must stay the Field index order; F# reflection builds the record by
      /// position.
      /// </summary>
      public NetworkAdapter(string name, string description, NetworkInterfaceType interfaceType, long speed)
      {
        _name = name;
        _description = description;
        _interfaceType = interfaceType;
        _speed = speed;
      }

      [CompilationMapping(SourceConstructFlags.Field, 0)]
      public string name => _name;

      [CompilationMapping(SourceConstructFlags.Field, 1)]
      public string description => _description;

      [CompilationMapping(SourceConstructFlags.Field, 2)]
      public NetworkInterfaceType interfaceType => _interfaceType;

      [CompilationMapping(SourceConstructFlags.Field, 3)]
      public long speed => _speed;


      /// <summary>
      /// The field values in record order, boxed, for the structural members below.
      /// </summary>
      internal object[] FieldValues() => new object[] { _name, _description, _interfaceType, _speed };

      /// <summary>
      /// Field order decides: adapters sort by name first, then description, interface type and
      /// speed.
      /// </summary>
      public int CompareTo(NetworkAdapter obj) => obj == null ? 1 : Structural.Compare(FieldValues(), obj.FieldValues(), LanguagePrimitives.GenericComparer);

      public int CompareTo(object obj) => CompareTo((NetworkAdapter)obj);

      public int CompareTo(object obj, IComparer comp) =>
        obj == null ? 1 : Structural.Compare(FieldValues(), ((NetworkAdapter)obj).FieldValues(), comp);

      public int GetHashCode(IEqualityComparer comp) => Structural.Hash(FieldValues(), comp);

      public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

      public bool Equals(NetworkAdapter obj, IEqualityComparer comp) => obj != null && Structural.Equal(FieldValues(), obj.FieldValues(), comp);

      public bool Equals(object obj, IEqualityComparer comp) => obj is NetworkAdapter other && Equals(other, comp);

      public bool Equals(NetworkAdapter obj) => obj != null && Structural.EqualER(FieldValues(), obj.FieldValues());

      public override bool Equals(object obj) => obj is NetworkAdapter other && Equals(other);
    }

    /// <summary>
    /// Extra detail about the machine; every field is optional. The collectors rebuild it field by field (Linux fills bios,
    /// biosDate and model from files, macOS fills gpuList and the models, battery comes from the sensors).
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class Diagnostics : IEquatable<Diagnostics>, IStructuralEquatable, IComparable<Diagnostics>, IComparable, IStructuralComparable
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal FSharpOption<string> _performancePlan;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal FSharpOption<string> _gpuDriver;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal FSharpOption<string> _fileSystem;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal FSharpOption<string> _bios;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal FSharpOption<string> _biosDate;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal FSharpOption<string> _kind;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal FSharpOption<string> _gpuList;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal FSharpOption<string> _model;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal FSharpOption<string> _modelInternal;
      /// <summary>
      /// None when no battery reading was taken; ToCsv then leaves its four cells empty.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal FSharpOption<BatteryInfo> _battery;

      /// <summary>
      /// Ten options in Field index order; a caller that passes them by position depends on this
      /// order.
      /// </summary>
      public Diagnostics(
        FSharpOption<string> performancePlan,
        FSharpOption<string> gpuDriver,
        FSharpOption<string> fileSystem,
        FSharpOption<string> bios,
        FSharpOption<string> biosDate,
        FSharpOption<string> kind,
        FSharpOption<string> gpuList,
        FSharpOption<string> model,
        FSharpOption<string> modelInternal,
        FSharpOption<BatteryInfo> battery)
      {
        _performancePlan = performancePlan;
        _gpuDriver = gpuDriver;
        _fileSystem = fileSystem;
        _bios = bios;
        _biosDate = biosDate;
        _kind = kind;
        _gpuList = gpuList;
        _model = model;
        _modelInternal = modelInternal;
        _battery = battery;
      }

      [CompilationMapping(SourceConstructFlags.Field, 0)]
      public FSharpOption<string> performancePlan => _performancePlan;

      [CompilationMapping(SourceConstructFlags.Field, 1)]
      public FSharpOption<string> gpuDriver => _gpuDriver;

      [CompilationMapping(SourceConstructFlags.Field, 2)]
      public FSharpOption<string> fileSystem => _fileSystem;

      [CompilationMapping(SourceConstructFlags.Field, 3)]
      public FSharpOption<string> bios => _bios;

      [CompilationMapping(SourceConstructFlags.Field, 4)]
      public FSharpOption<string> biosDate => _biosDate;

      [CompilationMapping(SourceConstructFlags.Field, 5)]
      public FSharpOption<string> kind => _kind;

      [CompilationMapping(SourceConstructFlags.Field, 6)]
      public FSharpOption<string> gpuList => _gpuList;

      [CompilationMapping(SourceConstructFlags.Field, 7)]
      public FSharpOption<string> model => _model;

      [CompilationMapping(SourceConstructFlags.Field, 8)]
      public FSharpOption<string> modelInternal => _modelInternal;

      [CompilationMapping(SourceConstructFlags.Field, 9)]
      public FSharpOption<BatteryInfo> battery => _battery;


      /// <summary>
      /// The field values in record order, boxed, for the structural members below.
      /// </summary>
      internal object[] FieldValues() => new object[] { _performancePlan, _gpuDriver, _fileSystem, _bios, _biosDate, _kind, _gpuList, _model, _modelInternal, _battery };

      /// <summary>
      /// Options compare None before Some, so a record missing an early field sorts before one that
      /// has it, whatever the later fields hold.
      /// </summary>
      public int CompareTo(Diagnostics obj) => obj == null ? 1 : Structural.Compare(FieldValues(), obj.FieldValues(), LanguagePrimitives.GenericComparer);

      public int CompareTo(object obj) => CompareTo((Diagnostics)obj);

      public int CompareTo(object obj, IComparer comp) =>
        obj == null ? 1 : Structural.Compare(FieldValues(), ((Diagnostics)obj).FieldValues(), comp);

      public int GetHashCode(IEqualityComparer comp) => Structural.Hash(FieldValues(), comp);

      public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

      public bool Equals(Diagnostics obj, IEqualityComparer comp) => obj != null && Structural.Equal(FieldValues(), obj.FieldValues(), comp);

      public bool Equals(object obj, IEqualityComparer comp) => obj is Diagnostics other && Equals(other, comp);

      public bool Equals(Diagnostics obj) => obj != null && Structural.EqualER(FieldValues(), obj.FieldValues());

      public override bool Equals(object obj) => obj is Diagnostics other && Equals(other);
    }

    /// <summary>
    /// Human-readable part names: CPU name, CPU speed in GHz as text, GPU name, formatted memory size and the system
    /// drive's name.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class SystemInfoReadable : IEquatable<SystemInfoReadable>, IStructuralEquatable, IComparable<SystemInfoReadable>, IComparable, IStructuralComparable
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal string _cpu;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal string _cpuSpeed;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal string _gpu;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal string _memory;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal string _storage;

      /// <summary>
      /// All five are plain strings, not options; ToCsv still guards against the whole record being
      /// null.
      /// </summary>
      public SystemInfoReadable(string cpu, string cpuSpeed, string gpu, string memory, string storage)
      {
        _cpu = cpu;
        _cpuSpeed = cpuSpeed;
        _gpu = gpu;
        _memory = memory;
        _storage = storage;
      }

      [CompilationMapping(SourceConstructFlags.Field, 0)]
      public string cpu => _cpu;

      [CompilationMapping(SourceConstructFlags.Field, 1)]
      public string cpuSpeed => _cpuSpeed;

      [CompilationMapping(SourceConstructFlags.Field, 2)]
      public string gpu => _gpu;

      [CompilationMapping(SourceConstructFlags.Field, 3)]
      public string memory => _memory;

      [CompilationMapping(SourceConstructFlags.Field, 4)]
      public string storage => _storage;


      /// <summary>
      /// The field values in record order, boxed, for the structural members below.
      /// </summary>
      internal object[] FieldValues() => new object[] { _cpu, _cpuSpeed, _gpu, _memory, _storage };

      public int CompareTo(SystemInfoReadable obj) => obj == null ? 1 : Structural.Compare(FieldValues(), obj.FieldValues(), LanguagePrimitives.GenericComparer);

      public int CompareTo(object obj) => CompareTo((SystemInfoReadable)obj);

      public int CompareTo(object obj, IComparer comp) =>
        obj == null ? 1 : Structural.Compare(FieldValues(), ((SystemInfoReadable)obj).FieldValues(), comp);

      public int GetHashCode(IEqualityComparer comp) => Structural.Hash(FieldValues(), comp);

      public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

      public bool Equals(SystemInfoReadable obj, IEqualityComparer comp) => obj != null && Structural.Equal(FieldValues(), obj.FieldValues(), comp);

      public bool Equals(object obj, IEqualityComparer comp) => obj is SystemInfoReadable other && Equals(other, comp);

      public bool Equals(SystemInfoReadable obj) => obj != null && Structural.EqualER(FieldValues(), obj.FieldValues());

      public override bool Equals(object obj) => obj is SystemInfoReadable other && Equals(other);
    }

    /// <summary>
    /// The full system description that every platform collector builds (Linux.getSystemInfo, Mac.getSystemInfo,
    /// WindowsSystemInfo.getSystemInfo) and that a Result carries. Field order is the constructor order the collectors use.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class SystemInfo : IEquatable<SystemInfo>, IStructuralEquatable, IComparable<SystemInfo>, IComparable, IStructuralComparable
    {
      /// <summary>
      /// Field index order here is also the order of the top-level values in ToCsv; the two must
      /// change together.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal Architecture _architecture;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal Platform _platform;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal bool _isDomainJoined;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal bool _isInstalled;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal SystemInfoReadable _partStrings;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal string _os;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal FSharpOption<string> _osVersion;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal int _cpuClock;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal int _cpuProcessorCount;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal FSharpOption<string> _motherboard;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal int _memorySize;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal FSharpOption<string> _memoryType;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal string _storageType;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal int _gpuMemorySize;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal int _gpuCount;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal FSharpOption<NetworkAdapter> _networkAdapter;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal FSharpOption<Diagnostics> _diagnostics;

      /// <summary>
      /// The collectors call this with positional arguments, so inserting or reordering a parameter
      /// shifts every later value.
      /// </summary>
      public SystemInfo(
        Architecture architecture,
        Platform platform,
        bool isDomainJoined,
        bool isInstalled,
        SystemInfoReadable partStrings,
        string os,
        FSharpOption<string> osVersion,
        int cpuClock,
        int cpuProcessorCount,
        FSharpOption<string> motherboard,
        int memorySize,
        FSharpOption<string> memoryType,
        string storageType,
        int gpuMemorySize,
        int gpuCount,
        FSharpOption<NetworkAdapter> networkAdapter,
        FSharpOption<Diagnostics> diagnostics)
      {
        _architecture = architecture;
        _platform = platform;
        _isDomainJoined = isDomainJoined;
        _isInstalled = isInstalled;
        _partStrings = partStrings;
        _os = os;
        _osVersion = osVersion;
        _cpuClock = cpuClock;
        _cpuProcessorCount = cpuProcessorCount;
        _motherboard = motherboard;
        _memorySize = memorySize;
        _memoryType = memoryType;
        _storageType = storageType;
        _gpuMemorySize = gpuMemorySize;
        _gpuCount = gpuCount;
        _networkAdapter = networkAdapter;
        _diagnostics = diagnostics;
      }

      [CompilationMapping(SourceConstructFlags.Field, 0)]
      public Architecture architecture => _architecture;

      [CompilationMapping(SourceConstructFlags.Field, 1)]
      public Platform platform => _platform;

      [CompilationMapping(SourceConstructFlags.Field, 2)]
      public bool isDomainJoined => _isDomainJoined;

      [CompilationMapping(SourceConstructFlags.Field, 3)]
      public bool isInstalled => _isInstalled;

      [CompilationMapping(SourceConstructFlags.Field, 4)]
      public SystemInfoReadable partStrings => _partStrings;

      [CompilationMapping(SourceConstructFlags.Field, 5)]
      public string os => _os;

      [CompilationMapping(SourceConstructFlags.Field, 6)]
      public FSharpOption<string> osVersion => _osVersion;

      [CompilationMapping(SourceConstructFlags.Field, 7)]
      public int cpuClock => _cpuClock;

      [CompilationMapping(SourceConstructFlags.Field, 8)]
      public int cpuProcessorCount => _cpuProcessorCount;

      [CompilationMapping(SourceConstructFlags.Field, 9)]
      public FSharpOption<string> motherboard => _motherboard;

      [CompilationMapping(SourceConstructFlags.Field, 10)]
      public int memorySize => _memorySize;

      [CompilationMapping(SourceConstructFlags.Field, 11)]
      public FSharpOption<string> memoryType => _memoryType;

      [CompilationMapping(SourceConstructFlags.Field, 12)]
      public string storageType => _storageType;

      [CompilationMapping(SourceConstructFlags.Field, 13)]
      public int gpuMemorySize => _gpuMemorySize;

      [CompilationMapping(SourceConstructFlags.Field, 14)]
      public int gpuCount => _gpuCount;

      [CompilationMapping(SourceConstructFlags.Field, 15)]
      public FSharpOption<NetworkAdapter> networkAdapter => _networkAdapter;

      [CompilationMapping(SourceConstructFlags.Field, 16)]
      public FSharpOption<Diagnostics> diagnostics => _diagnostics;

      /// <summary>
      /// One CSV line of the values, without a line end: each field in record order; partStrings,
      /// networkAdapter and diagnostics (with its battery) are spread into their own fields, and a None
      /// gives empty cells, so the column count is always the same. InfoCommand puts the header
      /// line before it unless No_Headers is given.
      /// </summary>
      public string ToCsv()
      {
        // partStrings is not an option but can still be null; the ?. accesses below then give
        // empty cells.
        SystemInfoReadable parts = _partStrings;
        NetworkAdapter adapter = _networkAdapter == null ? null : _networkAdapter.Value;
        Diagnostics diag = _diagnostics == null ? null : _diagnostics.Value;
        // battery is null when there is no diagnostics record or it has no battery.
        BatteryInfo battery = diag == null || diag._battery == null ? null : diag._battery.Value;
        // The line always has 36 cells: 4 leading values, 5 part strings, 10 more top-level
        // values, 4 adapter, 9 diagnostics and 4 battery. A missing adapter's speed boxes to null,
        // giving an empty cell rather than 0.
        object[] cells =
        {
          _architecture, _platform, _isDomainJoined, _isInstalled,
          parts?._cpu, parts?._cpuSpeed, parts?._gpu, parts?._memory, parts?._storage,
          _os, OptionValue(_osVersion), _cpuClock, _cpuProcessorCount, OptionValue(_motherboard),
          _memorySize, OptionValue(_memoryType), _storageType, _gpuMemorySize, _gpuCount,
          adapter?._name, adapter?._description, adapter?._interfaceType, adapter?._speed,
          OptionValue(diag?._performancePlan), OptionValue(diag?._gpuDriver), OptionValue(diag?._fileSystem),
          OptionValue(diag?._bios), OptionValue(diag?._biosDate), OptionValue(diag?._kind),
          OptionValue(diag?._gpuList), OptionValue(diag?._model), OptionValue(diag?._modelInternal),
          battery?._health, battery?._designCapacity, battery?._fullChargeCapacity, battery?._cycleCount,
        };
        // Cells are joined with a bare comma and no spaces; quoting is left to CsvCell.
        return string.Join(",", Array.ConvertAll(cells, CsvCell));
      }


      /// <summary>
      /// The field values in record order, boxed, for the structural members below.
      /// </summary>
      internal object[] FieldValues() => new object[] { _architecture, _platform, _isDomainJoined, _isInstalled, _partStrings, _os, _osVersion, _cpuClock, _cpuProcessorCount, _motherboard, _memorySize, _memoryType, _storageType, _gpuMemorySize, _gpuCount, _networkAdapter, _diagnostics };

      /// <summary>
      /// Nested records, unions and options take part in the comparison through their own
      /// structural members.
      /// </summary>
      public int CompareTo(SystemInfo obj) => obj == null ? 1 : Structural.Compare(FieldValues(), obj.FieldValues(), LanguagePrimitives.GenericComparer);

      public int CompareTo(object obj) => CompareTo((SystemInfo)obj);

      public int CompareTo(object obj, IComparer comp) =>
        obj == null ? 1 : Structural.Compare(FieldValues(), ((SystemInfo)obj).FieldValues(), comp);

      public int GetHashCode(IEqualityComparer comp) => Structural.Hash(FieldValues(), comp);

      public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

      public bool Equals(SystemInfo obj, IEqualityComparer comp) => obj != null && Structural.Equal(FieldValues(), obj.FieldValues(), comp);

      public bool Equals(object obj, IEqualityComparer comp) => obj is SystemInfo other && Equals(other, comp);

      /// <summary>
      /// ER equality reaches into nested records too, since their own typed Equals is used.
      /// </summary>
      public bool Equals(SystemInfo obj) => obj != null && Structural.EqualER(FieldValues(), obj.FieldValues());

      public override bool Equals(object obj) => obj is SystemInfo other && Equals(other);
    }

    /// <summary>
    /// The flat summary that SystemInfo.getSimple builds from a SystemInfo: what `info --output json` prints and what a
    /// SimpleResult carries.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class SimpleSystemInfo : IEquatable<SimpleSystemInfo>, IStructuralEquatable, IComparable<SimpleSystemInfo>, IComparable, IStructuralComparable
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal Architecture _architecture;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal string _os;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal string _cpu;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal int _cpuClock;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal int _cpuProcessorCount;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal string _gpu;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal int _gpuMemorySize;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal int _memorySize;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal string _memoryType;
      /// <summary>
      /// The only optional field; the other strings are plain, so a missing value has to be given
      /// as a string.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal FSharpOption<NetworkAdapter> _networkAdapter;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal string _storage;

      /// <summary>
      /// Parameters follow the Field index order, which is also the order the JSON output lists the
      /// fields in.
      /// </summary>
      public SimpleSystemInfo(
        Architecture architecture,
        string os,
        string cpu,
        int cpuClock,
        int cpuProcessorCount,
        string gpu,
        int gpuMemorySize,
        int memorySize,
        string memoryType,
        FSharpOption<NetworkAdapter> networkAdapter,
        string storage)
      {
        _architecture = architecture;
        _os = os;
        _cpu = cpu;
        _cpuClock = cpuClock;
        _cpuProcessorCount = cpuProcessorCount;
        _gpu = gpu;
        _gpuMemorySize = gpuMemorySize;
        _memorySize = memorySize;
        _memoryType = memoryType;
        _networkAdapter = networkAdapter;
        _storage = storage;
      }

      [CompilationMapping(SourceConstructFlags.Field, 0)]
      public Architecture architecture => _architecture;

      [CompilationMapping(SourceConstructFlags.Field, 1)]
      public string os => _os;

      [CompilationMapping(SourceConstructFlags.Field, 2)]
      public string cpu => _cpu;

      [CompilationMapping(SourceConstructFlags.Field, 3)]
      public int cpuClock => _cpuClock;

      [CompilationMapping(SourceConstructFlags.Field, 4)]
      public int cpuProcessorCount => _cpuProcessorCount;

      [CompilationMapping(SourceConstructFlags.Field, 5)]
      public string gpu => _gpu;

      [CompilationMapping(SourceConstructFlags.Field, 6)]
      public int gpuMemorySize => _gpuMemorySize;

      [CompilationMapping(SourceConstructFlags.Field, 7)]
      public int memorySize => _memorySize;

      [CompilationMapping(SourceConstructFlags.Field, 8)]
      public string memoryType => _memoryType;

      [CompilationMapping(SourceConstructFlags.Field, 9)]
      public FSharpOption<NetworkAdapter> networkAdapter => _networkAdapter;

      [CompilationMapping(SourceConstructFlags.Field, 10)]
      public string storage => _storage;


      /// <summary>
      /// The field values in record order, boxed, for the structural members below.
      /// </summary>
      internal object[] FieldValues() => new object[] { _architecture, _os, _cpu, _cpuClock, _cpuProcessorCount, _gpu, _gpuMemorySize, _memorySize, _memoryType, _networkAdapter, _storage };

      public int CompareTo(SimpleSystemInfo obj) => obj == null ? 1 : Structural.Compare(FieldValues(), obj.FieldValues(), LanguagePrimitives.GenericComparer);

      public int CompareTo(object obj) => CompareTo((SimpleSystemInfo)obj);

      public int CompareTo(object obj, IComparer comp) =>
        obj == null ? 1 : Structural.Compare(FieldValues(), ((SimpleSystemInfo)obj).FieldValues(), comp);

      public int GetHashCode(IEqualityComparer comp) => Structural.Hash(FieldValues(), comp);

      public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

      public bool Equals(SimpleSystemInfo obj, IEqualityComparer comp) => obj != null && Structural.Equal(FieldValues(), obj.FieldValues(), comp);

      public bool Equals(object obj, IEqualityComparer comp) => obj is SimpleSystemInfo other && Equals(other, comp);

      public bool Equals(SimpleSystemInfo obj) => obj != null && Structural.EqualER(FieldValues(), obj.FieldValues());

      public override bool Equals(object obj) => obj is SimpleSystemInfo other && Equals(other);
    }

    /// <summary>
    /// One GPU as the native probe reports it in JSON (read with FSharp.Json): name, driver, memory in bytes, device type and
    /// vendor id. The collectors' fallback is ("", None, 0L, 4, 0).
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class VkGpuInfo : IEquatable<VkGpuInfo>, IStructuralEquatable, IComparable<VkGpuInfo>, IComparable, IStructuralComparable
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal string _name;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal FSharpOption<string> _driver;
      /// <summary>
      /// long because GPU memory in bytes passes int's range: 8 GiB is 8,589,934,592.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal long _memory;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal int _deviceType;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal int _vendorId;

      /// <summary>
      /// The parameter order must stay the Field index order, since FSharp.Json builds the record
      /// by position.
      /// </summary>
      public VkGpuInfo(string name, FSharpOption<string> driver, long memory, int deviceType, int vendorId)
      {
        _name = name;
        _driver = driver;
        _memory = memory;
        _deviceType = deviceType;
        _vendorId = vendorId;
      }

      [CompilationMapping(SourceConstructFlags.Field, 0)]
      public string name => _name;

      [CompilationMapping(SourceConstructFlags.Field, 1)]
      public FSharpOption<string> driver => _driver;

      [CompilationMapping(SourceConstructFlags.Field, 2)]
      public long memory => _memory;

      [CompilationMapping(SourceConstructFlags.Field, 3)]
      public int deviceType => _deviceType;

      [CompilationMapping(SourceConstructFlags.Field, 4)]
      public int vendorId => _vendorId;


      /// <summary>
      /// The field values in record order, boxed, for the structural members below.
      /// </summary>
      internal object[] FieldValues() => new object[] { _name, _driver, _memory, _deviceType, _vendorId };

      public int CompareTo(VkGpuInfo obj) => obj == null ? 1 : Structural.Compare(FieldValues(), obj.FieldValues(), LanguagePrimitives.GenericComparer);

      public int CompareTo(object obj) => CompareTo((VkGpuInfo)obj);

      public int CompareTo(object obj, IComparer comp) =>
        obj == null ? 1 : Structural.Compare(FieldValues(), ((VkGpuInfo)obj).FieldValues(), comp);

      public int GetHashCode(IEqualityComparer comp) => Structural.Hash(FieldValues(), comp);

      public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

      public bool Equals(VkGpuInfo obj, IEqualityComparer comp) => obj != null && Structural.Equal(FieldValues(), obj.FieldValues(), comp);

      public bool Equals(object obj, IEqualityComparer comp) => obj is VkGpuInfo other && Equals(other, comp);

      public bool Equals(VkGpuInfo obj) => obj != null && Structural.EqualER(FieldValues(), obj.FieldValues());

      public override bool Equals(object obj) => obj is VkGpuInfo other && Equals(other);
    }

    /// <summary>
    /// One sensor reading: CPU and GPU temperature, power and usage, CPU frequency, power source and battery capacities.
    /// The macOS helper's JSON is read into it with FSharp.Json, so optional values are options.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class Sensors : IEquatable<Sensors>, IStructuralEquatable, IComparable<Sensors>, IComparable, IStructuralComparable
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal double _cpuTemp;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal double _cpuPower;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal double _cpuUsage;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal double _cpuFrequency;
      /// <summary>
      /// The only option. FSharp.Json reads a missing or null value here as None, while the
      /// non-option fields must be present in the helper's JSON.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal FSharpOption<int> _cpuFreqMax;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal double _gpuTemp;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal double _gpuPower;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal double _gpuUsage;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal bool _isOnBattery;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal int _batteryDesignCapacity;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal int _batteryFullCapacity;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal int _batteryCycles;

      /// <summary>
      /// Parameters are in Field index order; FSharp.Json fills them by position.
      /// </summary>
      public Sensors(
        double cpuTemp,
        double cpuPower,
        double cpuUsage,
        double cpuFrequency,
        FSharpOption<int> cpuFreqMax,
        double gpuTemp,
        double gpuPower,
        double gpuUsage,
        bool isOnBattery,
        int batteryDesignCapacity,
        int batteryFullCapacity,
        int batteryCycles)
      {
        _cpuTemp = cpuTemp;
        _cpuPower = cpuPower;
        _cpuUsage = cpuUsage;
        _cpuFrequency = cpuFrequency;
        _cpuFreqMax = cpuFreqMax;
        _gpuTemp = gpuTemp;
        _gpuPower = gpuPower;
        _gpuUsage = gpuUsage;
        _isOnBattery = isOnBattery;
        _batteryDesignCapacity = batteryDesignCapacity;
        _batteryFullCapacity = batteryFullCapacity;
        _batteryCycles = batteryCycles;
      }

      [CompilationMapping(SourceConstructFlags.Field, 0)]
      public double cpuTemp => _cpuTemp;

      [CompilationMapping(SourceConstructFlags.Field, 1)]
      public double cpuPower => _cpuPower;

      [CompilationMapping(SourceConstructFlags.Field, 2)]
      public double cpuUsage => _cpuUsage;

      [CompilationMapping(SourceConstructFlags.Field, 3)]
      public double cpuFrequency => _cpuFrequency;

      [CompilationMapping(SourceConstructFlags.Field, 4)]
      public FSharpOption<int> cpuFreqMax => _cpuFreqMax;

      [CompilationMapping(SourceConstructFlags.Field, 5)]
      public double gpuTemp => _gpuTemp;

      [CompilationMapping(SourceConstructFlags.Field, 6)]
      public double gpuPower => _gpuPower;

      [CompilationMapping(SourceConstructFlags.Field, 7)]
      public double gpuUsage => _gpuUsage;

      [CompilationMapping(SourceConstructFlags.Field, 8)]
      public bool isOnBattery => _isOnBattery;

      [CompilationMapping(SourceConstructFlags.Field, 9)]
      public int batteryDesignCapacity => _batteryDesignCapacity;

      [CompilationMapping(SourceConstructFlags.Field, 10)]
      public int batteryFullCapacity => _batteryFullCapacity;

      [CompilationMapping(SourceConstructFlags.Field, 11)]
      public int batteryCycles => _batteryCycles;


      /// <summary>
      /// The field values in record order, boxed, for the structural members below.
      /// </summary>
      internal object[] FieldValues() => new object[] { _cpuTemp, _cpuPower, _cpuUsage, _cpuFrequency, _cpuFreqMax, _gpuTemp, _gpuPower, _gpuUsage, _isOnBattery, _batteryDesignCapacity, _batteryFullCapacity, _batteryCycles };

      public int CompareTo(Sensors obj) => obj == null ? 1 : Structural.Compare(FieldValues(), obj.FieldValues(), LanguagePrimitives.GenericComparer);

      public int CompareTo(object obj) => CompareTo((Sensors)obj);

      public int CompareTo(object obj, IComparer comp) =>
        obj == null ? 1 : Structural.Compare(FieldValues(), ((Sensors)obj).FieldValues(), comp);

      public int GetHashCode(IEqualityComparer comp) => Structural.Hash(FieldValues(), comp);

      public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

      public bool Equals(Sensors obj, IEqualityComparer comp) => obj != null && Structural.Equal(FieldValues(), obj.FieldValues(), comp);

      public bool Equals(object obj, IEqualityComparer comp) => obj is Sensors other && Equals(other, comp);

      /// <summary>
      /// ER equality makes two readings with NaN in the same field equal, so duplicate checks on
      /// readings are not defeated by NaN.
      /// </summary>
      public bool Equals(Sensors obj) => obj != null && Structural.EqualER(FieldValues(), obj.FieldValues());

      public override bool Equals(object obj) => obj is Sensors other && Equals(other);
    }
  }
}
