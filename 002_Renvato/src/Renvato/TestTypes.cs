/*
 * Defines the records and unions that hold stress-test and benchmark results: a ten-case Group
 * tag, integer and optional group scores, sensor traces, per-test sub-results, a run record and a
 * submission summary. Each type gets structural equality, ordering and hashing, so values can be
 * sorted, deduplicated or used as keys. Comparisons walk fields in declaration order and stop at
 * the first non-zero result; hashes fold the same fields in reverse order through one shared
 * mixing step. The static helpers at the top hold most of the SensorResult and SubResult logic,
 * and the record methods call them after their null checks. The FSharpUnit alias keeps the F# unit
 * type apart from the nested TestTypes.Unit record.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using FSharpUnit = Microsoft.FSharp.Core.Unit;

namespace Renvato
{
  [CompilationMapping(SourceConstructFlags.Module)]
  public static partial class TestTypes
  {
    /// <summary>
    /// Orders two non-null SensorResult values by recording date, then test name, then duration,
    /// then pass flag, returning the first non-zero result. Null handling is done by
    /// SensorResult.CompareTo before it calls here, so both arguments must already be non-null.
    /// </summary>
    internal static int CompareSensorResults(TestTypes.SensorResult @this, TestTypes.SensorResult obj, FSharpUnit unitVar)
    {
      // DateTime.Compare looks only at the tick count, so two values with equal ticks but
      // different DateTimeKind tie here and the name decides.
      int num1 = DateTime.Compare(@this.recordedDate, obj.recordedDate);
      if (num1 != 0)
        return num1;
      // Ordinal comparison uses raw character codes, independent of culture: "Zeta" sorts before
      // "alpha" because 'Z' (90) is below 'a' (97). A null name sorts before any non-null name.
      int num2 = string.CompareOrdinal(@this.testName, obj.testName);
      if (num2 != 0)
        return num2;
      long ticks1 = @this.durationTicks;
      long ticks2 = obj.durationTicks;
      // Yields -1, 0 or 1 without subtracting, since the difference of two longs cast to int could
      // overflow or flip sign. Example: 5 vs 9 gives 0 - 1 = -1; 9 vs 5 gives 1 - 0 = 1; equal
      // ticks give 0.
      int num3 = (ticks1 > ticks2 ? 1 : 0) - (ticks1 < ticks2 ? 1 : 0);
      if (num3 != 0)
        return num3;
      // false counts as 0 and true as 1, so a failed run sorts before a passed one when date, name
      // and duration all tie.
      int num4 = (@this.passed ? 1 : 0) - (obj.passed ? 1 : 0);
      // Only reached when date, name, duration and pass flag all tie; the remaining fields are
      // compared by CompareSensorResultTail.
      return num4 != 0 ? num4 : TestTypes.CompareSensorResultTail(@this, obj, null);
    }

    /// <summary>
    /// Same ordering as CompareSensorResults for date, name, duration and pass flag; those four
    /// keys are compared directly, so comp can only affect the tie-break.
    /// </summary>
    internal static int CompareSensorResultsWith(IComparer comp, TestTypes.SensorResult @this, TestTypes.SensorResult objTemp, FSharpUnit unitVar)
    {
      int num1 = DateTime.Compare(@this.recordedDate, objTemp.recordedDate);
      if (num1 != 0)
        return num1;
      int num2 = string.CompareOrdinal(@this.testName, objTemp.testName);
      if (num2 != 0)
        return num2;
      long ticks1 = @this.durationTicks;
      long ticks2 = objTemp.durationTicks;
      // Same overflow-free sign trick as in CompareSensorResults.
      int num3 = (ticks1 > ticks2 ? 1 : 0) - (ticks1 < ticks2 ? 1 : 0);
      if (num3 != 0)
        return num3;
      int num4 = (@this.passed ? 1 : 0) - (objTemp.passed ? 1 : 0);
      // Same tie-break as the comparer-free version, but it passes comp on to CompareSensorResultTailWith.
      return num4 != 0 ? num4 : TestTypes.CompareSensorResultTailWith(comp, @this, objTemp, null);
    }

    /// <summary>
    /// Builds the hash from all seven SensorResult fields, starting with onBattery and finishing
    /// with recordedDate. Each step computes constant + (fieldHash + (hash &lt;&lt; 6) + (hash
    /// &gt;&gt; 2)), so earlier fields are shifted and mixed into the later ones; int overflow just
    /// wraps in the default unchecked context. Equal records under either Equals produce the same
    /// hash, because every compared field is included.
    /// </summary>
    internal static int HashSensorResult(IEqualityComparer comp, TestTypes.SensorResult @this, FSharpUnit unitVar)
    {
      int hash = 0;
      // Worked first step from hash 0: with onBattery true this is -1640531527 + (1 + 0 + 0) =
      // -1640531526; with false it is -1640531527.
      hash = -1640531527 + ((@this.onBattery ? 1 : 0) + ((hash << 6) + (hash >> 2)));
      // Doubles are hashed through the F# generic hasher with the comparer passed in, so comp
      // decides how the peak readings contribute.
      hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<double>(comp, @this.peakPower) + ((hash << 6) + (hash >> 2)));
      hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<double>(comp, @this.peakTemperature) + ((hash << 6) + (hash >> 2)));
      hash = -1640531527 + ((@this.passed ? 1 : 0) + ((hash << 6) + (hash >> 2)));
      long ticks = @this.durationTicks;
      // Folds the 64-bit tick count into 32 bits by XOR of its low and high halves, the same
      // folding Int64.GetHashCode uses. Example: ticks 0x1_0000_0003 give low 3 and high 1, so 3 ^
      // 1 = 2.
      hash = -1640531527 + (((int) ticks ^ (int) (ticks >> 32)) + ((hash << 6) + (hash >> 2)));
      string name = @this.testName;
      // A null name contributes 0 instead of throwing. On .NET Core and later, string hash codes
      // vary between processes, so these hashes should not be stored or compared across runs.
      int nameHash = name == null ? 0 : name.GetHashCode();
      hash = -1640531527 + (nameHash + ((hash << 6) + (hash >> 2)));
      hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<DateTime>(comp, @this.recordedDate) + ((hash << 6) + (hash >> 2)));
      return hash;
    }

    /// <summary>
    /// Field-by-field equality for two non-null SensorResult values, used by the single-argument
    /// Equals. It cuts out as soon as one field differs, checking cheap keys first. Peak
    /// temperature and power use a NaN-tolerant test, so a record holding NaN still equals itself
    /// and can be found again in a hash set.
    /// </summary>
    internal static bool EqualSensorResults(TestTypes.SensorResult @this, TestTypes.SensorResult obj, FSharpUnit unitVar)
    {
      // The static string.Equals compares ordinally and treats two null names as equal.
      if (!DateTime.Equals(@this.recordedDate, obj.recordedDate) || !string.Equals(@this.testName, obj.testName))
        return false;
      if (@this.durationTicks != obj.durationTicks || @this.passed != obj.passed)
        return false;
      double temperature1 = @this.peakTemperature;
      double temperature2 = obj.peakTemperature;
      // x != x holds only for NaN, so the test passes when the values are equal or both NaN.
      // Example: NaN vs NaN fails the first clause, passes the second, and continues; NaN vs 80.0
      // fails both and returns false.
      if (!(temperature1 == temperature2 || temperature1 != temperature1 && temperature2 != temperature2))
        return false;
      double power1 = @this.peakPower;
      double power2 = obj.peakPower;
      // Same NaN-tolerant test as for temperature.
      if (!(power1 == power2 || power1 != power1 && power2 != power2))
        return false;
      return @this.onBattery == obj.onBattery;
    }

    /// <summary>
    /// Finishes the SubResult ordering once the group tags have tied: key by ordinal, then value,
    /// then the SensorData list, then the optional extra text. Nested comparisons always go through
    /// the F# generic comparer here, whatever comparer the caller holds.
    /// </summary>
    internal static int CompareSubResults(TestTypes.SubResult @this, TestTypes.SubResult obj, FSharpUnit unitVar)
    {
      IComparer genericComparer = LanguagePrimitives.GenericComparer;
      int num1 = string.CompareOrdinal(@this.key, obj.key);
      if (num1 != 0)
        return num1;
      double value1 = @this.value;
      double value2 = obj.value;
      int num2;
      // The three ordinary branches cover every pair of non-NaN doubles; only when a NaN is
      // involved do all three fail and the generic comparison decides.
      if (value1 < value2)
        num2 = -1;
      else if (value1 > value2)
        num2 = 1;
      else if (value1 == value2)
        num2 = 0;
      else
        num2 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<double>(genericComparer, value1, value2);
      if (num2 != 0)
        return num2;
      // F# list comparison walks both lists element by element using SensorData's own ordering;
      // when one list is a prefix of the other, the shorter sorts first.
      int num3 = @this.sensorData.CompareTo((object) obj.sensorData, genericComparer);
      if (num3 != 0)
        return num3;
      // An F# option None is represented as null, so None sorts before any Some; two Some values
      // compare their strings.
      return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(LanguagePrimitives.GenericComparer, @this.extra, obj.extra);
    }

    /// <summary>
    /// Same key, value, sensor-list and extra ordering as CompareSubResults, but the caller's
    /// comparer is threaded into the NaN fallback, the SensorData list and the option comparison.
    /// </summary>
    internal static int CompareSubResultsWith(IComparer comp, TestTypes.SubResult @this, TestTypes.SubResult objTemp, FSharpUnit unitVar)
    {
      int num1 = string.CompareOrdinal(@this.key, objTemp.key);
      if (num1 != 0)
        return num1;
      double value1 = @this.value;
      double value2 = objTemp.value;
      int num2;
      if (value1 < value2)
        num2 = -1;
      else if (value1 > value2)
        num2 = 1;
      else if (value1 == value2)
        num2 = 0;
      else
        num2 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<double>(comp, value1, value2);
      if (num2 != 0)
        return num2;
      int num3 = @this.sensorData.CompareTo((object) objTemp.sensorData, comp);
      if (num3 != 0)
        return num3;
      return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(comp, @this.extra, objTemp.extra);
    }

    /// <summary>
    /// Closed set of ten test groups, each backed by one shared instance with a fixed tag from 0 to
    /// 9. The case properties hand out the cached instances, but the internal constructor can still
    /// create others within the assembly. For that reason equality, ordering and hashing look only
    /// at the tag, never at the reference.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public sealed class Group : IEquatable<TestTypes.Group>, IStructuralEquatable, IComparable<TestTypes.Group>, IComparable, IStructuralComparable
    {
      /// <summary>
      /// Case number 0 to 9, matching the Tags constants. It is the only state and drives the Is*
      /// tests, CompareTo, Equals and GetHashCode.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly int _tag;
      /// <summary>
      /// One preallocated instance per case, created in tag order when the type initializes; the
      /// public case properties below return these instead of allocating.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal static readonly TestTypes.Group _unique_Cpu = new TestTypes.Group(0);
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal static readonly TestTypes.Group _unique_Gpu = new TestTypes.Group(1);
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal static readonly TestTypes.Group _unique_Storage = new TestTypes.Group(2);
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal static readonly TestTypes.Group _unique_Memory = new TestTypes.Group(3);
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal static readonly TestTypes.Group _unique_All_No_Gpu = new TestTypes.Group(4);
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal static readonly TestTypes.Group _unique_All_Reduced_Gpu = new TestTypes.Group(5);
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal static readonly TestTypes.Group _unique_All_No_3d = new TestTypes.Group(6);
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal static readonly TestTypes.Group _unique_All = new TestTypes.Group(7);
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal static readonly TestTypes.Group _unique_Bottleneck = new TestTypes.Group(8);
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal static readonly TestTypes.Group _unique_Diagnostic = new TestTypes.Group(9);

      /// <summary>
      /// Case accessors and Is* tests come in pairs, each Is* property checking Tag against that
      /// case's number. Renumbering a case means changing its instance, its property, its test and
      /// its Tags constant together.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
      [DebuggerNonUserCode]
      public static TestTypes.Group Cpu => TestTypes.Group._unique_Cpu;

      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsCpu => this.Tag == 0;

      [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
      [DebuggerNonUserCode]
      public static TestTypes.Group Gpu => TestTypes.Group._unique_Gpu;

      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsGpu => this.Tag == 1;

      [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
      [DebuggerNonUserCode]
      public static TestTypes.Group Storage => TestTypes.Group._unique_Storage;

      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsStorage => this.Tag == 2;

      [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
      [DebuggerNonUserCode]
      public static TestTypes.Group Memory => TestTypes.Group._unique_Memory;

      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsMemory => this.Tag == 3;

      [CompilationMapping(SourceConstructFlags.UnionCase, 4)]
      [DebuggerNonUserCode]
      public static TestTypes.Group All_No_Gpu => TestTypes.Group._unique_All_No_Gpu;

      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsAll_No_Gpu => this.Tag == 4;

      [CompilationMapping(SourceConstructFlags.UnionCase, 5)]
      [DebuggerNonUserCode]
      public static TestTypes.Group All_Reduced_Gpu => TestTypes.Group._unique_All_Reduced_Gpu;

      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsAll_Reduced_Gpu => this.Tag == 5;

      [CompilationMapping(SourceConstructFlags.UnionCase, 6)]
      [DebuggerNonUserCode]
      public static TestTypes.Group All_No_3d => TestTypes.Group._unique_All_No_3d;

      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsAll_No_3d => this.Tag == 6;

      [CompilationMapping(SourceConstructFlags.UnionCase, 7)]
      [DebuggerNonUserCode]
      public static TestTypes.Group All => TestTypes.Group._unique_All;

      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsAll => this.Tag == 7;

      [CompilationMapping(SourceConstructFlags.UnionCase, 8)]
      [DebuggerNonUserCode]
      public static TestTypes.Group Bottleneck => TestTypes.Group._unique_Bottleneck;

      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsBottleneck => this.Tag == 8;

      [CompilationMapping(SourceConstructFlags.UnionCase, 9)]
      [DebuggerNonUserCode]
      public static TestTypes.Group Diagnostic => TestTypes.Group._unique_Diagnostic;

      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsDiagnostic => this.Tag == 9;

      /// <summary>
      /// Integer names for the case numbers, usable as constants in a switch over Group.Tag. They
      /// must stay in step with the numbers passed to the _unique_* instances.
      /// </summary>
      public static class Tags
      {
        public const int Cpu = 0;
        public const int Gpu = 1;
        public const int Storage = 2;
        public const int Memory = 3;
        public const int All_No_Gpu = 4;
        public const int All_Reduced_Gpu = 5;
        public const int All_No_3d = 6;
        public const int All = 7;
        public const int Bottleneck = 8;
        public const int Diagnostic = 9;
      }

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [DebuggerNonUserCode]
      [CompilerGenerated]
      public int Tag => this._tag;

      [CompilerGenerated]
      [DebuggerNonUserCode]
      internal Group(int _tag)
      {
        // The caller must pass a value from 0 to 9, since the Is* tests and Tags only know those
        // numbers.
        this._tag = _tag;
      }

      /// <summary>
      /// Supplies the debugger display text named in the DebuggerDisplay attribute, formatting this
      /// value with a format string read from StringCache under a key different from the one
      /// ToString uses.
      /// </summary>
      [CompilerGenerated]
      [SpecialName]
      [DebuggerNonUserCode]
      internal object __DebugDisplay() => ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<TestTypes.Group, string>>(new PrintfFormat<FSharpFunc<TestTypes.Group, string>, FSharpUnit, string, string, string>(StringCache.abe(-388427012))).Invoke(this);

      /// <summary>
      /// Formats through PrintFormatToString with the format string StringCache.abe returns for
      /// this key; the same key serves ToString for every record and union in this file.
      /// </summary>
      [CompilerGenerated]
      public override string ToString() => ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<TestTypes.Group, string>>(new PrintfFormat<FSharpFunc<TestTypes.Group, string>, FSharpUnit, string, string, TestTypes.Group>(StringCache.abe(-388430450))).Invoke(this);

      /// <summary>
      /// Null sorts before any instance and two nulls tie. Non-null values order by tag difference:
      /// Cpu (0) against Memory (3) gives -3, so only the sign carries meaning. With tags limited
      /// to 0 to 9 the subtraction cannot overflow.
      /// </summary>
      [CompilerGenerated]
      public int CompareTo(TestTypes.Group obj)
      {
        if (this != null)
        {
          if (obj != null)
          {
            int tag1 = this._tag;
            int tag2 = obj._tag;
            return tag1 != tag2 ? tag1 - tag2 : 0;
          }
          else
            return 1;
        }
        else
          return obj == null ? 0 : -1;
      }

      /// <summary>
      /// Casts straight to Group, so an argument of another type throws InvalidCastException; a
      /// null argument passes the cast and sorts first.
      /// </summary>
      [CompilerGenerated]
      public int CompareTo(object obj) => this.CompareTo((TestTypes.Group) obj);

      /// <summary>
      /// Orders by tag exactly like CompareTo(Group), with the same null rules and the same cast
      /// behaviour.
      /// </summary>
      [CompilerGenerated]
      public int CompareTo(object obj, IComparer comp)
      {
        TestTypes.Group group = (TestTypes.Group) obj;
        if (this != null)
        {
          if ((TestTypes.Group) obj != null)
          {
            int tag1 = this._tag;
            int tag2 = group._tag;
            return tag1 != tag2 ? tag1 - tag2 : 0;
          }
          else
            return 1;
        }
        else
          return (TestTypes.Group) obj == null ? 0 : -1;
      }

      /// <summary>
      /// The hash is the tag itself, so the ten cases hash to 0 through 9. A null instance hashes
      /// to 0, the same as Cpu.
      /// </summary>
      [CompilerGenerated]
      public int GetHashCode(IEqualityComparer comp) => this != null ? this._tag : 0;

      [CompilerGenerated]
      public sealed override int GetHashCode() => this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);

      /// <summary>
      /// Two groups are equal when their tags match, whichever instances carry them.
      /// </summary>
      [CompilerGenerated]
      public bool Equals(TestTypes.Group obj, IEqualityComparer comp)
      {
        if (this != null)
        {
          if (obj != null)
          {
            return this._tag == obj._tag;
          }
          else
            return false;
        }
        else
          return obj == null;
      }

      [CompilerGenerated]
      public bool Equals(object obj, IEqualityComparer comp)
      {
        // The pattern match fails for null and for any other type, so both give false instead of
        // throwing.
        if (!(obj is TestTypes.Group group))
          return false;
        return this.Equals(group, comp);
      }

      [CompilerGenerated]
      public bool Equals(TestTypes.Group obj)
      {
        // Same tag test as the comparer overload.
        if (this != null)
        {
          if (obj != null)
          {
            return this._tag == obj._tag;
          }
          else
            return false;
        }
        else
          return obj == null;
      }

      [CompilerGenerated]
      public sealed override bool Equals(object obj)
      {
        // Non-Group arguments and null give false.
        if (!(obj is TestTypes.Group group))
          return false;
        return this.Equals(group);
      }
    }

    /// <summary>
    /// Mutable holder for an overall score plus CPU, GPU, memory and storage scores. The CLIMutable
    /// attribute supplies the parameterless constructor and setters, so serializers can create an
    /// instance and fill it property by property; every score then starts at 0. Equals and
    /// GetHashCode read the current field values, so changing a score on an instance held in a hash
    /// set or used as a dictionary key makes it unfindable there.
    /// </summary>
    [Serializable]
    [CLIMutable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class GroupResults : IEquatable<TestTypes.GroupResults>, IStructuralEquatable, IComparable<TestTypes.GroupResults>, IComparable, IStructuralComparable
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [CompilerGenerated]
      internal int score;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [CompilerGenerated]
      internal int cpuScore;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [CompilerGenerated]
      internal int gpuScore;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [CompilerGenerated]
      internal int memoryScore;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [CompilerGenerated]
      internal int storageScore;

      /// <summary>
      /// Sets all five scores in the order they are compared and displayed.
      /// </summary>
      [CompilerGenerated]
      public GroupResults(
        int score,
        int cpuScore,
        int gpuScore,
        int memoryScore,
        int storageScore)
      {
        this.score = score;
        this.cpuScore = cpuScore;
        this.gpuScore = gpuScore;
        this.memoryScore = memoryScore;
        this.storageScore = storageScore;
      }

      /// <summary>
      /// Leaves every score at 0 until the setters run.
      /// </summary>
      public GroupResults()
      {
      }

      /// <summary>
      /// The Field index records each property's position in the record, giving the field order
      /// that F# reflection and printing follow.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.Field, 0)]
      public int Score
      {
        [DebuggerNonUserCode] get => this.score;
        [DebuggerNonUserCode] set => this.score = value;
      }

      [CompilationMapping(SourceConstructFlags.Field, 1)]
      public int CpuScore
      {
        [DebuggerNonUserCode] get => this.cpuScore;
        [DebuggerNonUserCode] set => this.cpuScore = value;
      }

      [CompilationMapping(SourceConstructFlags.Field, 2)]
      public int GpuScore
      {
        [DebuggerNonUserCode] get => this.gpuScore;
        [DebuggerNonUserCode] set => this.gpuScore = value;
      }

      [CompilationMapping(SourceConstructFlags.Field, 3)]
      public int MemoryScore
      {
        [DebuggerNonUserCode] get => this.memoryScore;
        [DebuggerNonUserCode] set => this.memoryScore = value;
      }

      [CompilationMapping(SourceConstructFlags.Field, 4)]
      public int StorageScore
      {
        [DebuggerNonUserCode] get => this.storageScore;
        [DebuggerNonUserCode] set => this.storageScore = value;
      }

      [CompilerGenerated]
      public override string ToString() => ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<TestTypes.GroupResults, string>>(new PrintfFormat<FSharpFunc<TestTypes.GroupResults, string>, FSharpUnit, string, string, TestTypes.GroupResults>(StringCache.abe(-388430450))).Invoke(this);

      [CompilerGenerated]
      public int CompareTo(TestTypes.GroupResults obj)
      {
        if (this != null)
        {
          if (obj != null)
          {
            // The overall score decides the order first; sub-scores only break ties through CompareGroupSubScores.
            int num1 = this.score;
            int num2 = obj.score;
            // Overflow-free sign of the score difference. Example: 1200 vs 900 gives 1 - 0 = 1, so
            // the higher overall score sorts later; only equal scores reach the sub-score
            // tie-break.
            int num5 = (num1 > num2 ? 1 : 0) - (num1 < num2 ? 1 : 0);
            return num5 != 0 ? num5 : TestTypes.CompareGroupSubScores(this, obj, null);
          }
          else
            return 1;
        }
        else
          return obj == null ? 0 : -1;
      }

      [CompilerGenerated]
      public int CompareTo(object obj) => this.CompareTo((TestTypes.GroupResults) obj);

      /// <summary>
      /// Casts obj to GroupResults, so a wrong type throws InvalidCastException. It orders exactly
      /// like CompareTo(GroupResults), with the same null rules.
      /// </summary>
      [CompilerGenerated]
      public int CompareTo(object obj, IComparer comp)
      {
        TestTypes.GroupResults groupResults = (TestTypes.GroupResults) obj;
        if (this != null)
        {
          if ((TestTypes.GroupResults) obj != null)
          {
            int num1 = this.score;
            int num2 = groupResults.score;
            int num5 = (num1 > num2 ? 1 : 0) - (num1 < num2 ? 1 : 0);
            // Tie-break for the comparer path goes through CompareGroupSubScores.
            return num5 != 0 ? num5 : TestTypes.CompareGroupSubScores(this, groupResults, null);
          }
          else
            return 1;
        }
        else
          return (TestTypes.GroupResults) obj == null ? 0 : -1;
      }

      /// <summary>
      /// Folds storage, memory, GPU, CPU and overall score in that order, adding each integer
      /// directly into the mix. Worked first step: from 0 with storageScore 100, hash1 =
      /// -1640531527 + (100 + 0 + 0) = -1640531427; each later step shifts this value and adds the
      /// next score.
      /// </summary>
      [CompilerGenerated]
      public int GetHashCode(IEqualityComparer comp)
      {
        if (this == null)
          return 0;
        int num = 0;
        int hash1 = -1640531527 + (this.storageScore + ((num << 6) + (num >> 2)));
        int hash2 = -1640531527 + (this.memoryScore + ((hash1 << 6) + (hash1 >> 2)));
        int hash3 = -1640531527 + (this.gpuScore + ((hash2 << 6) + (hash2 >> 2)));
        int hash4 = -1640531527 + (this.cpuScore + ((hash3 << 6) + (hash3 >> 2)));
        return -1640531527 + (this.score + ((hash4 << 6) + (hash4 >> 2)));
      }

      [CompilerGenerated]
      public sealed override int GetHashCode() => this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);

      /// <summary>
      /// All five scores must match, checked from the overall score down and stopping at the first
      /// difference. A null receiver equals only a null argument.
      /// </summary>
      [CompilerGenerated]
      public bool Equals(TestTypes.GroupResults obj, IEqualityComparer comp)
      {
        if (this != null)
        {
          if (obj != null)
          {
            if (this.score == obj.score)
            {
              if (this.cpuScore == obj.cpuScore)
              {
                if (this.gpuScore == obj.gpuScore)
                {
                  if (this.memoryScore == obj.memoryScore)
                    return this.storageScore == obj.storageScore;
                  else
                    return false;
                }
                else
                  return false;
              }
              else
                return false;
            }
            else
              return false;
          }
          else
            return false;
        }
        else
          return obj == null;
      }

      [CompilerGenerated]
      public bool Equals(object obj, IEqualityComparer comp)
      {
        // Non-GroupResults arguments and null give false.
        if (!(obj is TestTypes.GroupResults groupResults))
          return false;
        return this.Equals(groupResults, comp);
      }

      [CompilerGenerated]
      public bool Equals(TestTypes.GroupResults obj)
      {
        // Plain integer equality, so the result matches the comparer overload for every pair.
        if (this != null)
        {
          if (obj != null)
          {
            if (this.score == obj.score)
            {
              if (this.cpuScore == obj.cpuScore)
              {
                if (this.gpuScore == obj.gpuScore)
                {
                  if (this.memoryScore == obj.memoryScore)
                    return this.storageScore == obj.storageScore;
                  else
                    return false;
                }
                else
                  return false;
              }
              else
                return false;
            }
            else
              return false;
          }
          else
            return false;
        }
        else
          return obj == null;
      }

      [CompilerGenerated]
      public sealed override bool Equals(object obj)
      {
        if (!(obj is TestTypes.GroupResults groupResults))
          return false;
        return this.Equals(groupResults);
      }
    }

    /// <summary>
    /// One sensor trace: an F# list of double readings, a double interval and a sensor name string.
    /// Like GroupResults it is CLIMutable, so it can be created empty and filled through setters,
    /// and its equality and hash follow whatever the fields hold at the moment.
    /// </summary>
    [Serializable]
    [CLIMutable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class SensorData : IEquatable<TestTypes.SensorData>, IStructuralEquatable, IComparable<TestTypes.SensorData>, IComparable, IStructuralComparable
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [CompilerGenerated]
      internal FSharpList<double> readings;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [CompilerGenerated]
      internal double interval;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [CompilerGenerated]
      internal string sensor;

      /// <summary>
      /// Stores the list reference as given; F# lists are immutable, so later changes can only come
      /// through the setters.
      /// </summary>
      [CompilerGenerated]
      public SensorData(
        FSharpList<double> readings,
        double interval,
        string sensor)
      {
        this.readings = readings;
        this.interval = interval;
        this.sensor = sensor;
      }

      public SensorData()
      {
      }

      [CompilationMapping(SourceConstructFlags.Field, 0)]
      public FSharpList<double> Readings
      {
        [DebuggerNonUserCode] get => this.readings;
        [DebuggerNonUserCode] set => this.readings = value;
      }

      [CompilationMapping(SourceConstructFlags.Field, 1)]
      public double Interval
      {
        [DebuggerNonUserCode] get => this.interval;
        [DebuggerNonUserCode] set => this.interval = value;
      }

      [CompilationMapping(SourceConstructFlags.Field, 2)]
      public string Sensor
      {
        [DebuggerNonUserCode] get => this.sensor;
        [DebuggerNonUserCode] set => this.sensor = value;
      }

      [CompilerGenerated]
      public override string ToString() => ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<TestTypes.SensorData, string>>(new PrintfFormat<FSharpFunc<TestTypes.SensorData, string>, FSharpUnit, string, string, TestTypes.SensorData>(StringCache.abe(-388430450))).Invoke(this);

      /// <summary>
      /// Orders by readings, then interval, then sensor name, stopping at the first difference. A
      /// null argument makes the receiver sort after it, and a null receiver sorts first.
      /// </summary>
      [CompilerGenerated]
      public int CompareTo(TestTypes.SensorData obj)
      {
        if (this != null)
        {
          if (obj != null)
          {
            IComparer genericComparer1 = LanguagePrimitives.GenericComparer;
            // The readings lists are compared element by element; a list that is a prefix of the
            // other sorts first.
            int num = this.readings.CompareTo((object) obj.readings, genericComparer1);
            if (num != 0)
              return num;
            IComparer genericComparer2 = LanguagePrimitives.GenericComparer;
            double interval1 = this.interval;
            double interval2 = obj.interval;
            int num1;
            // The three ordinary branches cover all non-NaN intervals; a NaN on either side falls
            // through to the generic comparison.
            if (interval1 < interval2)
              num1 = -1;
            else if (interval1 > interval2)
              num1 = 1;
            else if (interval1 == interval2)
              num1 = 0;
            else
              num1 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<double>(genericComparer2, interval1, interval2);
            if (num1 != 0)
              return num1;
            // Ordinal name comparison, with null sorting before any name.
            return string.CompareOrdinal(this.sensor, obj.sensor);
          }
          else
            return 1;
        }
        else
          return obj == null ? 0 : -1;
      }

      [CompilerGenerated]
      public int CompareTo(object obj) => this.CompareTo((TestTypes.SensorData) obj);

      /// <summary>
      /// Same ordering as CompareTo(SensorData), but the caller's comparer is passed to the
      /// readings comparison and the NaN fallback.
      /// </summary>
      [CompilerGenerated]
      public int CompareTo(object obj, IComparer comp)
      {
        TestTypes.SensorData sensorData = (TestTypes.SensorData) obj;
        if (this != null)
        {
          if ((TestTypes.SensorData) obj != null)
          {
            int num1 = this.readings.CompareTo((object) sensorData.readings, comp);
            if (num1 != 0)
              return num1;
            double interval1 = this.interval;
            double interval2 = sensorData.interval;
            int num2;
            if (interval1 < interval2)
              num2 = -1;
            else if (interval1 > interval2)
              num2 = 1;
            else if (interval1 == interval2)
              num2 = 0;
            else
              num2 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<double>(comp, interval1, interval2);
            return num2 != 0 ? num2 : string.CompareOrdinal(this.sensor, sensorData.sensor);
          }
          else
            return 1;
        }
        else
          return (TestTypes.SensorData) obj == null ? 0 : -1;
      }

      /// <summary>
      /// Folds sensor name, interval and readings in that order, the reverse of the comparison
      /// order. A null name adds 0; the readings list contributes its own structural hash computed
      /// with comp.
      /// </summary>
      [CompilerGenerated]
      public int GetHashCode(IEqualityComparer comp)
      {
        if (this == null)
          return 0;
        int num1 = 0;
        string sensor = this.sensor;
        int num3 = sensor == null ? 0 : sensor.GetHashCode();
        int num4 = -1640531527 + (num3 + ((num1 << 6) + (num1 >> 2)));
        int hash1 = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<double>(comp, this.interval) + ((num4 << 6) + (num4 >> 2)));
        return -1640531527 + (this.readings.GetHashCode(comp) + ((hash1 << 6) + (hash1 >> 2)));
      }

      [CompilerGenerated]
      public sealed override int GetHashCode() => this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);

      /// <summary>
      /// Requires equal readings lists (compared with comp), an equal interval and an equal name.
      /// The interval uses plain ==, under which a NaN interval never equals anything, another NaN
      /// included.
      /// </summary>
      [CompilerGenerated]
      public bool Equals(TestTypes.SensorData obj, IEqualityComparer comp)
      {
        if (this != null)
        {
          if (obj != null)
          {
            bool flag = this.readings.Equals((object) obj.readings, comp);
            if (flag)
              flag = this.interval == obj.interval;
            return flag && string.Equals(this.sensor, obj.sensor);
          }
          else
            return false;
        }
        else
          return obj == null;
      }

      [CompilerGenerated]
      public bool Equals(object obj, IEqualityComparer comp)
      {
        if (!(obj is TestTypes.SensorData sensorData))
          return false;
        return this.Equals(sensorData, comp);
      }

      /// <summary>
      /// F# ER equality compares the lists element by element and treats NaN readings as equal, and
      /// the interval test below follows the same NaN rule. This keeps an instance equal to itself
      /// even when it holds NaN.
      /// </summary>
      [CompilerGenerated]
      public bool Equals(TestTypes.SensorData obj)
      {
        if (this != null)
        {
          if (obj != null)
          {
            bool flag = LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpList<double>>(this.readings, obj.readings);
            if (flag)
            {
              double interval = this.interval;
              double num = obj.interval;
              // x != x is true only for NaN, so two NaN intervals count as equal here.
              flag = interval == num || interval != interval && num != num;
            }
            return flag && string.Equals(this.sensor, obj.sensor);
          }
          else
            return false;
        }
        else
          return obj == null;
      }

      [CompilerGenerated]
      public sealed override bool Equals(object obj)
      {
        if (!(obj is TestTypes.SensorData sensorData))
          return false;
        return this.Equals(sensorData);
      }
    }

    /// <summary>
    /// Immutable record of one test run: a DateTime, a test name, a duration held as a long, a pass
    /// flag, peak temperature, peak power and a battery flag. The public read-only properties keep
    /// the constructor parameter names, while the backing fields have their own names. Ordering,
    /// hashing and single-argument equality are delegated to the static helpers at the top of
    /// TestTypes.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class SensorResult : IEquatable<TestTypes.SensorResult>, IStructuralEquatable, IComparable<TestTypes.SensorResult>, IComparable, IStructuralComparable
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [CompilerGenerated]
      internal DateTime recordedDate;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [CompilerGenerated]
      internal string testName;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [CompilerGenerated]
      internal long durationTicks;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [CompilerGenerated]
      internal bool passed;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [CompilerGenerated]
      internal double peakTemperature;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [CompilerGenerated]
      internal double peakPower;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [CompilerGenerated]
      internal bool onBattery;

      /// <summary>
      /// Maps each parameter to its differently named backing field. Only this constructor sets the
      /// fields, and nothing changes them afterwards.
      /// </summary>
      [CompilerGenerated]
      public SensorResult(
        DateTime date,
        string stressTest,
        long duration,
        bool hasPassed,
        double maxTemp,
        double maxPower,
        bool isOnBattery)
      {
        this.recordedDate = date;
        this.testName = stressTest;
        this.durationTicks = duration;
        this.passed = hasPassed;
        this.peakTemperature = maxTemp;
        this.peakPower = maxPower;
        this.onBattery = isOnBattery;
      }

      /// <summary>
      /// Field indexes 0 to 6 fix the record order that reflection-based printing follows.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.Field, 0)]
      public DateTime date
      {
        [DebuggerNonUserCode] get => this.recordedDate;
      }

      [CompilationMapping(SourceConstructFlags.Field, 1)]
      public string stressTest
      {
        [DebuggerNonUserCode] get => this.testName;
      }

      [CompilationMapping(SourceConstructFlags.Field, 2)]
      public long duration
      {
        [DebuggerNonUserCode] get => this.durationTicks;
      }

      [CompilationMapping(SourceConstructFlags.Field, 3)]
      public bool hasPassed
      {
        [DebuggerNonUserCode] get => this.passed;
      }

      [CompilationMapping(SourceConstructFlags.Field, 4)]
      public double maxTemp
      {
        [DebuggerNonUserCode] get => this.peakTemperature;
      }

      [CompilationMapping(SourceConstructFlags.Field, 5)]
      public double maxPower
      {
        [DebuggerNonUserCode] get => this.peakPower;
      }

      [CompilationMapping(SourceConstructFlags.Field, 6)]
      public bool isOnBattery
      {
        [DebuggerNonUserCode] get => this.onBattery;
      }

      [CompilerGenerated]
      public override string ToString() => ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<TestTypes.SensorResult, string>>(new PrintfFormat<FSharpFunc<TestTypes.SensorResult, string>, FSharpUnit, string, string, TestTypes.SensorResult>(StringCache.abe(-388430450))).Invoke(this);

      /// <summary>
      /// Handles the null cases and leaves the field ordering to CompareSensorResults. Null sorts
      /// before any instance and two nulls tie.
      /// </summary>
      [CompilerGenerated]
      public int CompareTo(TestTypes.SensorResult obj)
      {
        if (this != null)
        {
          if (obj != null)
            return TestTypes.CompareSensorResults(this, obj, null);
          else
            return 1;
        }
        else
          return obj == null ? 0 : -1;
      }

      /// <summary>
      /// The cast throws InvalidCastException for an argument of another type.
      /// </summary>
      [CompilerGenerated]
      public int CompareTo(object obj) => this.CompareTo((TestTypes.SensorResult) obj);

      /// <summary>
      /// Same null handling as CompareTo(SensorResult), but the caller's comparer goes on to
      /// CompareSensorResultsWith.
      /// </summary>
      [CompilerGenerated]
      public int CompareTo(object obj, IComparer comp)
      {
        TestTypes.SensorResult sensorResult = (TestTypes.SensorResult) obj;
        if (this != null)
        {
          if ((TestTypes.SensorResult) obj != null)
            return TestTypes.CompareSensorResultsWith(comp, this, sensorResult, null);
          else
            return 1;
        }
        else
          return (TestTypes.SensorResult) obj == null ? 0 : -1;
      }

      /// <summary>
      /// A null receiver hashes to 0; otherwise all seven fields are mixed by HashSensorResult
      /// using comp.
      /// </summary>
      [CompilerGenerated]
      public int GetHashCode(IEqualityComparer comp) => this != null ? TestTypes.HashSensorResult(comp, this, null) : 0;

      [CompilerGenerated]
      public sealed override int GetHashCode() => this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);

      /// <summary>
      /// Checks all seven fields in declaration order, stopping at the first mismatch. Peak
      /// temperature and power use plain ==, so a NaN reading never matches here, itself included.
      /// </summary>
      [CompilerGenerated]
      public bool Equals(TestTypes.SensorResult obj, IEqualityComparer comp)
      {
        if (this != null)
        {
          if (obj != null)
          {
            bool flag = DateTime.Equals(this.recordedDate, obj.recordedDate);
            if (flag)
              flag = string.Equals(this.testName, obj.testName);
            if (flag)
              flag = this.durationTicks == obj.durationTicks;
            if (flag)
              flag = this.passed == obj.passed;
            if (flag)
              flag = this.peakTemperature == obj.peakTemperature;
            if (flag)
              flag = this.peakPower == obj.peakPower;
            if (flag)
              flag = this.onBattery == obj.onBattery;
            return flag;
          }
          else
            return false;
        }
        else
          return obj == null;
      }

      [CompilerGenerated]
      public bool Equals(object obj, IEqualityComparer comp)
      {
        if (!(obj is TestTypes.SensorResult sensorResult))
          return false;
        return this.Equals(sensorResult, comp);
      }

      /// <summary>
      /// A null argument gives false; otherwise EqualSensorResults decides, treating two NaN peak
      /// readings as equal.
      /// </summary>
      [CompilerGenerated]
      public bool Equals(TestTypes.SensorResult obj)
      {
        if (this != null)
          return obj != null && TestTypes.EqualSensorResults(this, obj, null);
        else
          return obj == null;
      }

      [CompilerGenerated]
      public sealed override bool Equals(object obj)
      {
        // Non-SensorResult arguments and null give false.
        if (!(obj is TestTypes.SensorResult sensorResult))
          return false;
        return this.Equals(sensorResult);
      }
    }

    /// <summary>
    /// Immutable submission summary: system info from InfoTypes, a DateTime, an optional submission
    /// URL, a SimpleScores and an array of SimpleSubResult. Comparison, equality and hashing go
    /// down into each nested value, so their cost grows with the number of sub-results.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class SimpleResult : IEquatable<TestTypes.SimpleResult>, IStructuralEquatable, IComparable<TestTypes.SimpleResult>, IComparable, IStructuralComparable
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [CompilerGenerated]
      internal InfoTypes.SimpleSystemInfo systemInfo;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [CompilerGenerated]
      internal DateTime submittedDate;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [CompilerGenerated]
      internal FSharpOption<string> submissionUrl;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [CompilerGenerated]
      internal TestTypes.SimpleScores scores;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [CompilerGenerated]
      internal TestTypes.SimpleSubResult[] testResults;

      [CompilerGenerated]
      public SimpleResult(
        InfoTypes.SimpleSystemInfo systemInfo,
        DateTime date,
        FSharpOption<string> submissionUrl,
        TestTypes.SimpleScores scores,
        TestTypes.SimpleSubResult[] testResults)
      {
        this.systemInfo = systemInfo;
        this.submittedDate = date;
        this.submissionUrl = submissionUrl;
        this.scores = scores;
        this.testResults = testResults;
      }

      [CompilationMapping(SourceConstructFlags.Field, 0)]
      public InfoTypes.SimpleSystemInfo SystemInfo
      {
        [DebuggerNonUserCode] get => this.systemInfo;
      }

      [CompilationMapping(SourceConstructFlags.Field, 1)]
      public DateTime Date
      {
        [DebuggerNonUserCode] get => this.submittedDate;
      }

      [CompilationMapping(SourceConstructFlags.Field, 2)]
      public FSharpOption<string> SubmissionUrl
      {
        [DebuggerNonUserCode] get => this.submissionUrl;
      }

      [CompilationMapping(SourceConstructFlags.Field, 3)]
      public TestTypes.SimpleScores Scores
      {
        [DebuggerNonUserCode] get => this.scores;
      }

      [CompilationMapping(SourceConstructFlags.Field, 4)]
      public TestTypes.SimpleSubResult[] TestResults
      {
        [DebuggerNonUserCode] get => this.testResults;
      }

      [CompilerGenerated]
      public override string ToString() => ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<TestTypes.SimpleResult, string>>(new PrintfFormat<FSharpFunc<TestTypes.SimpleResult, string>, FSharpUnit, string, string, TestTypes.SimpleResult>(StringCache.abe(-388430450))).Invoke(this);

      /// <summary>
      /// Orders by system info, then date, then URL, then scores, then the sub-result array,
      /// stopping at the first difference. A None URL is null and sorts before any Some value.
      /// </summary>
      [CompilerGenerated]
      public int CompareTo(TestTypes.SimpleResult obj)
      {
        if (this != null)
        {
          if (obj != null)
          {
            IComparer genericComparer1 = LanguagePrimitives.GenericComparer;
            int num = this.systemInfo.CompareTo((object) obj.systemInfo, genericComparer1);
            if (num != 0)
              return num;
            int num1 = DateTime.Compare(this.submittedDate, obj.submittedDate);
            if (num1 != 0)
              return num1;
            int num2 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(LanguagePrimitives.GenericComparer, this.submissionUrl, obj.submissionUrl);
            if (num2 != 0)
              return num2;
            IComparer genericComparer4 = LanguagePrimitives.GenericComparer;
            int num3 = this.scores.CompareTo((object) obj.scores, genericComparer4);
            // The sub-result array is compared by F# generic comparison, which uses
            // SimpleSubResult's own ordering for the elements.
            return num3 != 0 ? num3 : LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<TestTypes.SimpleSubResult[]>(LanguagePrimitives.GenericComparer, this.testResults, obj.testResults);
          }
          else
            return 1;
        }
        else
          return obj == null ? 0 : -1;
      }

      [CompilerGenerated]
      public int CompareTo(object obj) => this.CompareTo((TestTypes.SimpleResult) obj);

      /// <summary>
      /// Same key order as CompareTo(SimpleResult), but the caller's comparer is passed to the
      /// system info, URL, scores and array comparisons.
      /// </summary>
      [CompilerGenerated]
      public int CompareTo(object obj, IComparer comp)
      {
        TestTypes.SimpleResult simpleResult = (TestTypes.SimpleResult) obj;
        if (this != null)
        {
          if ((TestTypes.SimpleResult) obj != null)
          {
            int num1 = this.systemInfo.CompareTo((object) simpleResult.systemInfo, comp);
            if (num1 != 0)
              return num1;
            int num2 = DateTime.Compare(this.submittedDate, simpleResult.submittedDate);
            if (num2 != 0)
              return num2;
            int comparisonWithComparerIntrinsic = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(comp, this.submissionUrl, simpleResult.submissionUrl);
            if (comparisonWithComparerIntrinsic != 0)
              return comparisonWithComparerIntrinsic;
            int num3 = this.scores.CompareTo((object) simpleResult.scores, comp);
            return num3 != 0 ? num3 : LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<TestTypes.SimpleSubResult[]>(comp, this.testResults, simpleResult.testResults);
          }
          else
            return 1;
        }
        else
          return (TestTypes.SimpleResult) obj == null ? 0 : -1;
      }

      /// <summary>
      /// Folds the sub-result array, scores, URL, date and system info in that order, the reverse
      /// of the comparison order. The array and the option are hashed structurally through comp.
      /// </summary>
      [CompilerGenerated]
      public int GetHashCode(IEqualityComparer comp)
      {
        if (this == null)
          return 0;
        int num = 0;
        int hash1 = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<TestTypes.SimpleSubResult[]>(comp, this.testResults) + ((num << 6) + (num >> 2)));
        int hash2 = -1640531527 + (this.scores.GetHashCode(comp) + ((hash1 << 6) + (hash1 >> 2)));
        int hash3 = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<string>>(comp, this.submissionUrl) + ((hash2 << 6) + (hash2 >> 2)));
        int hash4 = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<DateTime>(comp, this.submittedDate) + ((hash3 << 6) + (hash3 >> 2)));
        return -1640531527 + (this.systemInfo.GetHashCode(comp) + ((hash4 << 6) + (hash4 >> 2)));
      }

      [CompilerGenerated]
      public sealed override int GetHashCode() => this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);

      /// <summary>
      /// Compares system info, date, URL, scores and the sub-result array in turn, each through
      /// comp, and gives false at the first mismatch.
      /// </summary>
      [CompilerGenerated]
      public bool Equals(TestTypes.SimpleResult obj, IEqualityComparer comp)
      {
        if (this != null)
        {
          if (obj != null)
          {
            bool flag1 = this.systemInfo.Equals((object) obj.systemInfo, comp);
            if (flag1 && flag1)
              flag1 = DateTime.Equals(this.submittedDate, obj.submittedDate);
            if (flag1)
              flag1 = LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<string>>(comp, this.submissionUrl, obj.submissionUrl);
            bool flag2 = flag1 && flag1;
            if (flag2)
            {
              flag2 = this.scores.Equals((object) obj.scores, comp);
            }
            return flag2 && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<TestTypes.SimpleSubResult[]>(comp, this.testResults, obj.testResults);
          }
          else
            return false;
        }
        else
          return obj == null;
      }

      [CompilerGenerated]
      public bool Equals(object obj, IEqualityComparer comp)
      {
        if (!(obj is TestTypes.SimpleResult simpleResult))
          return false;
        return this.Equals(simpleResult, comp);
      }

      /// <summary>
      /// Same field order as the comparer overload. The URL and the array go through ER equality,
      /// under which nested NaN values count as equal.
      /// </summary>
      [CompilerGenerated]
      public bool Equals(TestTypes.SimpleResult obj)
      {
        if (this != null)
        {
          if (obj != null)
          {
            bool flag = this.systemInfo.Equals(obj.systemInfo);
            if (flag)
              flag = DateTime.Equals(this.submittedDate, obj.submittedDate);
            if (flag)
              flag = LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<string>>(this.submissionUrl, obj.submissionUrl);
            return flag && this.scores.Equals(obj.scores) && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<TestTypes.SimpleSubResult[]>(this.testResults, obj.testResults);
          }
          else
            return false;
        }
        else
          return obj == null;
      }

      [CompilerGenerated]
      public sealed override bool Equals(object obj)
      {
        if (!(obj is TestTypes.SimpleResult simpleResult))
          return false;
        return this.Equals(simpleResult);
      }
    }

    /// <summary>
    /// Immutable set of five optional integer scores, each of which may be None. Ordering is
    /// delegated to CompareSimpleScores and CompareSimpleScoresWith, while equality and hashing
    /// over the five options are done here.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class SimpleScores : IEquatable<TestTypes.SimpleScores>, IStructuralEquatable, IComparable<TestTypes.SimpleScores>, IComparable, IStructuralComparable
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [CompilerGenerated]
      internal FSharpOption<int> score;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [CompilerGenerated]
      internal FSharpOption<int> cpuScore;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [CompilerGenerated]
      internal FSharpOption<int> gpuScore;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [CompilerGenerated]
      internal FSharpOption<int> memoryScore;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [CompilerGenerated]
      internal FSharpOption<int> storageScore;

      [CompilerGenerated]
      public SimpleScores(
        FSharpOption<int> score,
        FSharpOption<int> cpuScore,
        FSharpOption<int> gpuScore,
        FSharpOption<int> memoryScore,
        FSharpOption<int> storageScore)
      {
        this.score = score;
        this.cpuScore = cpuScore;
        this.gpuScore = gpuScore;
        this.memoryScore = memoryScore;
        this.storageScore = storageScore;
      }

      [CompilationMapping(SourceConstructFlags.Field, 0)]
      public FSharpOption<int> Score
      {
        [DebuggerNonUserCode] get => this.score;
      }

      [CompilationMapping(SourceConstructFlags.Field, 1)]
      public FSharpOption<int> CpuScore
      {
        [DebuggerNonUserCode] get => this.cpuScore;
      }

      [CompilationMapping(SourceConstructFlags.Field, 2)]
      public FSharpOption<int> GpuScore
      {
        [DebuggerNonUserCode] get => this.gpuScore;
      }

      [CompilationMapping(SourceConstructFlags.Field, 3)]
      public FSharpOption<int> MemoryScore
      {
        [DebuggerNonUserCode] get => this.memoryScore;
      }

      [CompilationMapping(SourceConstructFlags.Field, 4)]
      public FSharpOption<int> StorageScore
      {
        [DebuggerNonUserCode] get => this.storageScore;
      }

      [CompilerGenerated]
      public override string ToString() => ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<TestTypes.SimpleScores, string>>(new PrintfFormat<FSharpFunc<TestTypes.SimpleScores, string>, FSharpUnit, string, string, TestTypes.SimpleScores>(StringCache.abe(-388430450))).Invoke(this);

      [CompilerGenerated]
      public int CompareTo(TestTypes.SimpleScores obj)
      {
        if (this != null)
        {
          // Field-wise ordering is delegated to CompareSimpleScoresWith or CompareSimpleScores.
          if (obj != null)
            return TestTypes.CompareSimpleScores(this, obj, null);
          else
            return 1;
        }
        else
          return obj == null ? 0 : -1;
      }

      [CompilerGenerated]
      public int CompareTo(object obj) => this.CompareTo((TestTypes.SimpleScores) obj);

      [CompilerGenerated]
      public int CompareTo(object obj, IComparer comp)
      {
        // The cast throws InvalidCastException for a wrong type; null passes and sorts first.
        TestTypes.SimpleScores simpleScores = (TestTypes.SimpleScores) obj;
        if (this != null)
        {
          if ((TestTypes.SimpleScores) obj != null)
            return TestTypes.CompareSimpleScoresWith(comp, this, simpleScores, null);
          else
            return 1;
        }
        else
          return (TestTypes.SimpleScores) obj == null ? 0 : -1;
      }

      /// <summary>
      /// Folds storage, memory, GPU, CPU and overall score in that order, each option hashed
      /// structurally through comp.
      /// </summary>
      [CompilerGenerated]
      public int GetHashCode(IEqualityComparer comp)
      {
        if (this == null)
          return 0;
        int num = 0;
        int hash1 = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<int>>(comp, this.storageScore) + ((num << 6) + (num >> 2)));
        int hash2 = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<int>>(comp, this.memoryScore) + ((hash1 << 6) + (hash1 >> 2)));
        int hash3 = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<int>>(comp, this.gpuScore) + ((hash2 << 6) + (hash2 >> 2)));
        int hash4 = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<int>>(comp, this.cpuScore) + ((hash3 << 6) + (hash3 >> 2)));
        return -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<int>>(comp, this.score) + ((hash4 << 6) + (hash4 >> 2)));
      }

      [CompilerGenerated]
      public sealed override int GetHashCode() => this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);

      /// <summary>
      /// The five options must match pairwise: two Nones are equal, and a None never equals a Some.
      /// The check stops at the first mismatch.
      /// </summary>
      [CompilerGenerated]
      public bool Equals(TestTypes.SimpleScores obj, IEqualityComparer comp)
      {
        if (this != null)
        {
          if (obj != null)
          {
            bool flag = LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<int>>(comp, this.score, obj.score);
            if (flag)
              flag = LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<int>>(comp, this.cpuScore, obj.cpuScore);
            if (flag)
              flag = LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<int>>(comp, this.gpuScore, obj.gpuScore);
            if (flag)
              flag = LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<int>>(comp, this.memoryScore, obj.memoryScore);
            return flag && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<int>>(comp, this.storageScore, obj.storageScore);
          }
          else
            return false;
        }
        else
          return obj == null;
      }

      [CompilerGenerated]
      public bool Equals(object obj, IEqualityComparer comp)
      {
        if (!(obj is TestTypes.SimpleScores simpleScores))
          return false;
        return this.Equals(simpleScores, comp);
      }

      /// <summary>
      /// Same pairwise test as the comparer overload, applied through ER equality on the integer
      /// options.
      /// </summary>
      [CompilerGenerated]
      public bool Equals(TestTypes.SimpleScores obj)
      {
        if (this != null)
        {
          if (obj != null)
          {
            bool flag = LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<int>>(this.score, obj.score);
            if (flag)
              flag = LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<int>>(this.cpuScore, obj.cpuScore);
            if (flag)
              flag = LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<int>>(this.gpuScore, obj.gpuScore);
            if (flag)
              flag = LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<int>>(this.memoryScore, obj.memoryScore);
            return flag && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<int>>(this.storageScore, obj.storageScore);
          }
          else
            return false;
        }
        else
          return obj == null;
      }

      [CompilerGenerated]
      public sealed override bool Equals(object obj)
      {
        if (!(obj is TestTypes.SimpleScores simpleScores))
          return false;
        return this.Equals(simpleScores);
      }
    }

    /// <summary>
    /// Immutable sub-result pairing a Group tag with a key string and a double value. Ordering is
    /// by group tag first, so sorting a list groups entries of the same Group together before keys
    /// and values are considered.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class SimpleSubResult : IEquatable<TestTypes.SimpleSubResult>, IStructuralEquatable, IComparable<TestTypes.SimpleSubResult>, IComparable, IStructuralComparable
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [CompilerGenerated]
      internal TestTypes.Group group;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [CompilerGenerated]
      internal string key;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [CompilerGenerated]
      internal double value;

      [CompilerGenerated]
      public SimpleSubResult(TestTypes.Group group, string key, double value)
      {
        this.group = group;
        this.key = key;
        this.value = value;
      }

      [CompilationMapping(SourceConstructFlags.Field, 0)]
      public TestTypes.Group Group
      {
        [DebuggerNonUserCode] get => this.group;
      }

      [CompilationMapping(SourceConstructFlags.Field, 1)]
      public string Key
      {
        [DebuggerNonUserCode] get => this.key;
      }

      [CompilationMapping(SourceConstructFlags.Field, 2)]
      public double Value
      {
        [DebuggerNonUserCode] get => this.value;
      }

      [CompilerGenerated]
      public override string ToString() => ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<TestTypes.SimpleSubResult, string>>(new PrintfFormat<FSharpFunc<TestTypes.SimpleSubResult, string>, FSharpUnit, string, string, TestTypes.SimpleSubResult>(StringCache.abe(-388430450))).Invoke(this);

      /// <summary>
      /// Orders by group tag, then key by ordinal, then value. Example: a Gpu entry (tag 1) sorts
      /// after every Cpu entry (tag 0), whatever their keys and values.
      /// </summary>
      [CompilerGenerated]
      public int CompareTo(TestTypes.SimpleSubResult obj)
      {
        if (this != null)
        {
          if (obj != null)
          {
            IComparer genericComparer1 = LanguagePrimitives.GenericComparer;
            int num = this.group.CompareTo((object) obj.group, genericComparer1);
            if (num != 0)
              return num;
            int num1 = string.CompareOrdinal(this.key, obj.key);
            if (num1 != 0)
              return num1;
            IComparer genericComparer3 = LanguagePrimitives.GenericComparer;
            double value1 = this.value;
            double value2 = obj.value;
            // The <, > and == tests settle every non-NaN pair; only a NaN reaches the generic
            // comparison on the last line.
            if (value1 < value2)
              return -1;
            if (value1 > value2)
              return 1;
            if (value1 == value2)
              return 0;
            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<double>(genericComparer3, value1, value2);
          }
          else
            return 1;
        }
        else
          return obj == null ? 0 : -1;
      }

      [CompilerGenerated]
      public int CompareTo(object obj) => this.CompareTo((TestTypes.SimpleSubResult) obj);

      /// <summary>
      /// Same ordering as CompareTo(SimpleSubResult), but the caller's comparer goes to the group
      /// comparison and the NaN fallback.
      /// </summary>
      [CompilerGenerated]
      public int CompareTo(object obj, IComparer comp)
      {
        TestTypes.SimpleSubResult simpleSubResult = (TestTypes.SimpleSubResult) obj;
        if (this != null)
        {
          if ((TestTypes.SimpleSubResult) obj != null)
          {
            int num = this.group.CompareTo((object) simpleSubResult.group, comp);
            if (num != 0)
              return num;
            int keyComparison = string.CompareOrdinal(this.key, simpleSubResult.key);
            if (keyComparison != 0)
              return keyComparison;
            double value1 = this.value;
            double value2 = simpleSubResult.value;
            if (value1 < value2)
              return -1;
            if (value1 > value2)
              return 1;
            if (value1 == value2)
              return 0;
            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<double>(comp, value1, value2);
          }
          else
            return 1;
        }
        else
          return (TestTypes.SimpleSubResult) obj == null ? 0 : -1;
      }

      /// <summary>
      /// Folds value, key and group in that order. A null key adds 0, and the group adds its tag.
      /// </summary>
      [CompilerGenerated]
      public int GetHashCode(IEqualityComparer comp)
      {
        if (this == null)
          return 0;
        int num1 = 0;
        int hash1 = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<double>(comp, this.value) + ((num1 << 6) + (num1 >> 2)));
        string key = this.key;
        int num3 = key == null ? 0 : key.GetHashCode();
        int hash2 = -1640531527 + (num3 + ((hash1 << 6) + (hash1 >> 2)));
        return -1640531527 + (this.group.GetHashCode(comp) + ((hash2 << 6) + (hash2 >> 2)));
      }

      [CompilerGenerated]
      public sealed override int GetHashCode() => this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);

      /// <summary>
      /// Requires the same group tag, an ordinally equal key and an equal value. The value uses
      /// plain ==, so a NaN value never matches here.
      /// </summary>
      [CompilerGenerated]
      public bool Equals(TestTypes.SimpleSubResult obj, IEqualityComparer comp)
      {
        if (this != null)
        {
          if (obj != null)
          {
            bool flag = this.group.Equals((object) obj.group, comp);
            if (flag)
              flag = string.Equals(this.key, obj.key);
            return flag && this.value == obj.value;
          }
          else
            return false;
        }
        else
          return obj == null;
      }

      [CompilerGenerated]
      public bool Equals(object obj, IEqualityComparer comp)
      {
        if (!(obj is TestTypes.SimpleSubResult simpleSubResult))
          return false;
        return this.Equals(simpleSubResult, comp);
      }

      /// <summary>
      /// Like the comparer overload, except that two NaN values count as equal, so an instance
      /// holding NaN still equals itself.
      /// </summary>
      [CompilerGenerated]
      public bool Equals(TestTypes.SimpleSubResult obj)
      {
        if (this != null)
        {
          if (obj != null)
          {
            bool flag = this.group.Equals(obj.group);
            if (flag)
              flag = string.Equals(this.key, obj.key);
            if (flag)
            {
              double value = this.value;
              double num = obj.value;
              // x != x is true only for NaN, which lets two NaN values pass the test.
              flag = value == num || value != value && num != num;
            }
            return flag;
          }
          else
            return false;
        }
        else
          return obj == null;
      }

      [CompilerGenerated]
      public sealed override bool Equals(object obj)
      {
        if (!(obj is TestTypes.SimpleSubResult simpleSubResult))
          return false;
        return this.Equals(simpleSubResult);
      }
    }

    /// <summary>
    /// Union with a single case, CpuStress, shared as one instance whose tag is always 0. Any two
    /// non-null StressGroup values are equal, compare as 0 and hash to 0; only null differs,
    /// sorting before an instance.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public sealed class StressGroup : IEquatable<TestTypes.StressGroup>, IStructuralEquatable, IComparable<TestTypes.StressGroup>, IComparable, IStructuralComparable
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal static readonly TestTypes.StressGroup _unique_CpuStress = new TestTypes.StressGroup();

      [DebuggerNonUserCode]
      internal StressGroup()
      {
      }

      [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
      [DebuggerNonUserCode]
      public static TestTypes.StressGroup CpuStress => TestTypes.StressGroup._unique_CpuStress;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [DebuggerNonUserCode]
      public int Tag => 0;

      [CompilerGenerated]
      [SpecialName]
      [DebuggerNonUserCode]
      internal object __DebugDisplay() => ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<TestTypes.StressGroup, string>>(new PrintfFormat<FSharpFunc<TestTypes.StressGroup, string>, FSharpUnit, string, string, string>(StringCache.abe(-388427012))).Invoke(this);

      [CompilerGenerated]
      public override string ToString() => ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<TestTypes.StressGroup, string>>(new PrintfFormat<FSharpFunc<TestTypes.StressGroup, string>, FSharpUnit, string, string, TestTypes.StressGroup>(StringCache.abe(-388430450))).Invoke(this);

      /// <summary>
      /// No fields exist to compare, so only nullness decides the order.
      /// </summary>
      [CompilerGenerated]
      public int CompareTo(TestTypes.StressGroup obj)
      {
        if (this != null)
          return obj != null ? 0 : 1;
        else
          return obj == null ? 0 : -1;
      }

      [CompilerGenerated]
      public int CompareTo(object obj) => this.CompareTo((TestTypes.StressGroup) obj);

      [CompilerGenerated]
      public int CompareTo(object obj, IComparer comp)
      {
        TestTypes.StressGroup stressGroup = (TestTypes.StressGroup) obj;
        if (this != null)
          return stressGroup != null ? 0 : 1;
        else
          return (TestTypes.StressGroup) obj == null ? 0 : -1;
      }

      /// <summary>
      /// Every StressGroup, null included, hashes to 0, which is consistent with all instances
      /// being equal.
      /// </summary>
      [CompilerGenerated]
      public int GetHashCode(IEqualityComparer comp) => this != null ? 0 : 0;

      [CompilerGenerated]
      public sealed override int GetHashCode() => this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);

      /// <summary>
      /// Any two non-null instances are equal; null equals only null.
      /// </summary>
      [CompilerGenerated]
      public bool Equals(TestTypes.StressGroup obj, IEqualityComparer comp)
      {
        if (this != null)
          return obj != null;
        else
          return obj == null;
      }

      [CompilerGenerated]
      public bool Equals(object obj, IEqualityComparer comp)
      {
        if (!(obj is TestTypes.StressGroup stressGroup))
          return false;
        return this.Equals(stressGroup, comp);
      }

      [CompilerGenerated]
      public bool Equals(TestTypes.StressGroup obj)
      {
        if (this != null)
          return obj != null;
        else
          return obj == null;
      }

      [CompilerGenerated]
      public sealed override bool Equals(object obj)
      {
        if (!(obj is TestTypes.StressGroup stressGroup))
          return false;
        return this.Equals(stressGroup);
      }
    }

    /// <summary>
    /// Mutable sub-result: a Group tag, a key, a double value, a list of SensorData traces and
    /// optional extra text. Being CLIMutable, it can be created empty and filled through setters,
    /// and its equality, ordering and hash follow the current field values.
    /// </summary>
    [Serializable]
    [CLIMutable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class SubResult : IEquatable<TestTypes.SubResult>, IStructuralEquatable, IComparable<TestTypes.SubResult>, IComparable, IStructuralComparable
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [CompilerGenerated]
      internal TestTypes.Group group;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [CompilerGenerated]
      internal string key;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [CompilerGenerated]
      internal double value;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [CompilerGenerated]
      internal FSharpList<TestTypes.SensorData> sensorData;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [CompilerGenerated]
      internal FSharpOption<string> extra;

      /// <summary>
      /// Stores the sensor list and option references as given.
      /// </summary>
      [CompilerGenerated]
      public SubResult(
        TestTypes.Group group,
        string key,
        double value,
        FSharpList<TestTypes.SensorData> sensorData,
        FSharpOption<string> extra)
      {
        this.group = group;
        this.key = key;
        this.value = value;
        this.sensorData = sensorData;
        this.extra = extra;
      }

      public SubResult()
      {
      }

      [CompilationMapping(SourceConstructFlags.Field, 0)]
      public TestTypes.Group Group
      {
        [DebuggerNonUserCode] get => this.group;
        [DebuggerNonUserCode] set => this.group = value;
      }

      [CompilationMapping(SourceConstructFlags.Field, 1)]
      public string Key
      {
        [DebuggerNonUserCode] get => this.key;
        [DebuggerNonUserCode] set => this.key = value;
      }

      [CompilationMapping(SourceConstructFlags.Field, 2)]
      public double Value
      {
        [DebuggerNonUserCode] get => this.value;
        [DebuggerNonUserCode] set => this.value = value;
      }

      [CompilationMapping(SourceConstructFlags.Field, 3)]
      public FSharpList<TestTypes.SensorData> SensorData
      {
        [DebuggerNonUserCode] get => this.sensorData;
        [DebuggerNonUserCode] set => this.sensorData = value;
      }

      [CompilationMapping(SourceConstructFlags.Field, 4)]
      public FSharpOption<string> Extra
      {
        [DebuggerNonUserCode] get => this.extra;
        [DebuggerNonUserCode] set => this.extra = value;
      }

      [CompilerGenerated]
      public override string ToString() => ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<TestTypes.SubResult, string>>(new PrintfFormat<FSharpFunc<TestTypes.SubResult, string>, FSharpUnit, string, string, TestTypes.SubResult>(StringCache.abe(-388430450))).Invoke(this);

      /// <summary>
      /// Compares group tags first, then leaves key, value, sensor list and extra text to
      /// CompareSubResults. Example: a Storage entry (tag 2) sorts before a Memory entry (tag 3)
      /// before any other field is read.
      /// </summary>
      [CompilerGenerated]
      public int CompareTo(TestTypes.SubResult obj)
      {
        if (this != null)
        {
          if (obj != null)
          {
            IComparer genericComparer = LanguagePrimitives.GenericComparer;
            int num = this.group.CompareTo((object) obj.group, genericComparer);
            return num != 0 ? num : TestTypes.CompareSubResults(this, obj, null);
          }
          else
            return 1;
        }
        else
          return obj == null ? 0 : -1;
      }

      [CompilerGenerated]
      public int CompareTo(object obj) => this.CompareTo((TestTypes.SubResult) obj);

      /// <summary>
      /// Same null rules and group-first ordering as CompareTo(SubResult), but the caller's
      /// comparer is passed to the group comparison and on to CompareSubResultsWith.
      /// </summary>
      [CompilerGenerated]
      public int CompareTo(object obj, IComparer comp)
      {
        TestTypes.SubResult subResult = (TestTypes.SubResult) obj;
        if (this != null)
        {
          if ((TestTypes.SubResult) obj != null)
          {
            int num = this.group.CompareTo((object) subResult.group, comp);
            return num != 0 ? num : TestTypes.CompareSubResultsWith(comp, this, subResult, null);
          }
          else
            return 1;
        }
        else
          return (TestTypes.SubResult) obj == null ? 0 : -1;
      }

      /// <summary>
      /// Folds extra, sensor list, value, key and group in that order, the reverse of the
      /// comparison order. The list and the option are hashed structurally through comp, and a null
      /// key adds 0.
      /// </summary>
      [CompilerGenerated]
      public int GetHashCode(IEqualityComparer comp)
      {
        if (this == null)
          return 0;
        int num1 = 0;
        int hash1 = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<string>>(comp, this.extra) + ((num1 << 6) + (num1 >> 2)));
        int hash2 = -1640531527 + (this.sensorData.GetHashCode(comp) + ((hash1 << 6) + (hash1 >> 2)));
        int hash3 = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<double>(comp, this.value) + ((hash2 << 6) + (hash2 >> 2)));
        string key = this.key;
        int num3 = key == null ? 0 : key.GetHashCode();
        int hash4 = -1640531527 + (num3 + ((hash3 << 6) + (hash3 >> 2)));
        return -1640531527 + (this.group.GetHashCode(comp) + ((hash4 << 6) + (hash4 >> 2)));
      }

      [CompilerGenerated]
      public sealed override int GetHashCode() => this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);

      /// <summary>
      /// Checks group, key and value first, then the sensor list through comp, then the optional
      /// text. The value uses plain ==, so a NaN value never matches under this overload.
      /// </summary>
      [CompilerGenerated]
      public bool Equals(TestTypes.SubResult obj, IEqualityComparer comp)
      {
        if (this != null)
        {
          if (obj != null)
          {
            bool flag1 = this.group.Equals((object) obj.group, comp);
            if (flag1)
              flag1 = string.Equals(this.key, obj.key);
            if (flag1)
              flag1 = this.value == obj.value;
            bool flag2 = flag1 && flag1;
            if (flag2)
            {
              flag2 = this.sensorData.Equals((object) obj.sensorData, comp);
            }
            return flag2 && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<string>>(comp, this.extra, obj.extra);
          }
          else
            return false;
        }
        else
          return obj == null;
      }

      [CompilerGenerated]
      public bool Equals(object obj, IEqualityComparer comp)
      {
        if (!(obj is TestTypes.SubResult subResult))
          return false;
        return this.Equals(subResult, comp);
      }

      /// <summary>
      /// Same field order as the comparer overload, with NaN-tolerant value equality. The sensor
      /// list and option go through ER equality, so nested NaN readings also count as equal.
      /// </summary>
      [CompilerGenerated]
      public bool Equals(TestTypes.SubResult obj)
      {
        if (this != null)
        {
          if (obj != null)
          {
            bool flag = this.group.Equals(obj.group);
            if (flag)
              flag = string.Equals(this.key, obj.key);
            if (flag)
            {
              double value = this.value;
              double num = obj.value;
              // x != x holds only for NaN, so two NaN values pass.
              flag = value == num || value != value && num != num;
            }
            return flag && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpList<TestTypes.SensorData>>(this.sensorData, obj.sensorData) && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<string>>(this.extra, obj.extra);
          }
          else
            return false;
        }
        else
          return obj == null;
      }

      [CompilerGenerated]
      public sealed override bool Equals(object obj)
      {
        if (!(obj is TestTypes.SubResult subResult))
          return false;
        return this.Equals(subResult);
      }
    }

    /// <summary>
    /// Immutable entry pairing a Group tag with a key and an integer duration; the duration2 field
    /// backs the Duration property. Its name clashes with F#'s unit type, which is why that type
    /// appears here as FSharpUnit.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class Unit : IEquatable<TestTypes.Unit>, IStructuralEquatable, IComparable<TestTypes.Unit>, IComparable, IStructuralComparable
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [CompilerGenerated]
      internal TestTypes.Group group;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [CompilerGenerated]
      internal string key;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [CompilerGenerated]
      internal int duration2;

      /// <summary>
      /// The duration parameter is stored in duration2.
      /// </summary>
      [CompilerGenerated]
      public Unit(TestTypes.Group group, string key, int duration)
      {
        this.group = group;
        this.key = key;
        this.duration2 = duration;
      }

      [CompilationMapping(SourceConstructFlags.Field, 0)]
      public TestTypes.Group Group
      {
        [DebuggerNonUserCode] get => this.group;
      }

      [CompilationMapping(SourceConstructFlags.Field, 1)]
      public string Key
      {
        [DebuggerNonUserCode] get => this.key;
      }

      [CompilationMapping(SourceConstructFlags.Field, 2)]
      public int Duration
      {
        [DebuggerNonUserCode] get => this.duration2;
      }

      [CompilerGenerated]
      public override string ToString() => ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<TestTypes.Unit, string>>(new PrintfFormat<FSharpFunc<TestTypes.Unit, string>, FSharpUnit, string, string, TestTypes.Unit>(StringCache.abe(-388430450))).Invoke(this);

      /// <summary>
      /// Orders by group tag, then key by ordinal, then duration, stopping at the first difference.
      /// </summary>
      [CompilerGenerated]
      public int CompareTo(TestTypes.Unit obj)
      {
        if (this != null)
        {
          if (obj != null)
          {
            IComparer genericComparer1 = LanguagePrimitives.GenericComparer;
            int num1 = this.group.CompareTo((object) obj.group, genericComparer1);
            if (num1 != 0)
              return num1;
            int num2 = string.CompareOrdinal(this.key, obj.key);
            if (num2 != 0)
              return num2;
            int num3 = this.duration2;
            int num4 = obj.duration2;
            // Overflow-free sign of the duration difference. Example: 30 vs 45 gives 0 - 1 = -1.
            return (num3 > num4 ? 1 : 0) - (num3 < num4 ? 1 : 0);
          }
          else
            return 1;
        }
        else
          return obj == null ? 0 : -1;
      }

      [CompilerGenerated]
      public int CompareTo(object obj) => this.CompareTo((TestTypes.Unit) obj);

      /// <summary>
      /// Same ordering as CompareTo(Unit); the caller's comparer goes only to the group comparison.
      /// </summary>
      [CompilerGenerated]
      public int CompareTo(object obj, IComparer comp)
      {
        TestTypes.Unit unit = (TestTypes.Unit) obj;
        if (this != null)
        {
          if ((TestTypes.Unit) obj != null)
          {
            int num1 = this.group.CompareTo((object) unit.group, comp);
            if (num1 != 0)
              return num1;
            int num2 = string.CompareOrdinal(this.key, unit.key);
            if (num2 != 0)
              return num2;
            int num3 = this.duration2;
            int num4 = unit.duration2;
            return (num3 > num4 ? 1 : 0) - (num3 < num4 ? 1 : 0);
          }
          else
            return 1;
        }
        else
          return (TestTypes.Unit) obj == null ? 0 : -1;
      }

      /// <summary>
      /// Folds duration, key and group in that order. The integer duration is added directly, a
      /// null key adds 0, and the group adds its tag.
      /// </summary>
      [CompilerGenerated]
      public int GetHashCode(IEqualityComparer comp)
      {
        if (this == null)
          return 0;
        int num1 = 0;
        int hash1 = -1640531527 + (this.duration2 + ((num1 << 6) + (num1 >> 2)));
        string key = this.key;
        int num3 = key == null ? 0 : key.GetHashCode();
        int hash2 = -1640531527 + (num3 + ((hash1 << 6) + (hash1 >> 2)));
        return -1640531527 + (this.group.GetHashCode(comp) + ((hash2 << 6) + (hash2 >> 2)));
      }

      [CompilerGenerated]
      public sealed override int GetHashCode() => this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);

      /// <summary>
      /// Requires the same group tag, an ordinally equal key and the same duration; with no
      /// floating-point fields, both Equals overloads agree for every pair.
      /// </summary>
      [CompilerGenerated]
      public bool Equals(TestTypes.Unit obj, IEqualityComparer comp)
      {
        if (this != null)
        {
          if (obj != null)
          {
            bool flag = this.group.Equals((object) obj.group, comp);
            if (flag)
              flag = string.Equals(this.key, obj.key);
            return flag && this.duration2 == obj.duration2;
          }
          else
            return false;
        }
        else
          return obj == null;
      }

      [CompilerGenerated]
      public bool Equals(object obj, IEqualityComparer comp)
      {
        if (!(obj is TestTypes.Unit unit))
          return false;
        return this.Equals(unit, comp);
      }

      [CompilerGenerated]
      public bool Equals(TestTypes.Unit obj)
      {
        if (this != null)
        {
          if (obj != null)
          {
            bool flag = this.group.Equals(obj.group);
            if (flag)
              flag = string.Equals(this.key, obj.key);
            return flag && this.duration2 == obj.duration2;
          }
          else
            return false;
        }
        else
          return obj == null;
      }

      [CompilerGenerated]
      public sealed override bool Equals(object obj)
      {
        // Non-Unit arguments and null give false.
        if (!(obj is TestTypes.Unit unit))
          return false;
        return this.Equals(unit);
      }
    }
  }
}
