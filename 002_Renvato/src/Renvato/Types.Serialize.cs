/*
 * Defines five immutable record types, one of which is a single-path export record, and gives each
 * of them equality, hashing, ordering and text formatting over all its fields. Each type keeps its
 * constructor arguments in internal fields and exposes them through read-only properties; none of
 * the members shown here change a field after construction. Ordering walks the fields in
 * declaration order and stops at the first non-zero result. Hashing folds the same fields in
 * reverse order with a shift-and-add mix. InfoResponse and TestRequest hand their ordering to
 * static helpers at the end of the module: one helper of each pair uses F#'s generic comparer and
 * the other uses a comparer the caller supplies.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Renvato;

/// <summary>
/// Static holder for the nested record types and the comparison helpers, so outside code names the
/// types as ServerTypes.ExportRequest, ServerTypes.LogRequest and so on.
/// </summary>
[CompilationMapping(SourceConstructFlags.Module)]
public static class ServerTypes
{
  /// <summary>
  /// Record holding a single path string. Equality, hashing and ordering all work on that one
  /// string and are ordinal and case-sensitive, so "A.txt" and "a.txt" are different values.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.RecordType)]
  [Serializable]
  public sealed class ExportRequest :
    IEquatable<ExportRequest>,
    IStructuralEquatable,
    IComparable<ExportRequest>,
    IComparable,
    IStructuralComparable
  {
    /// <summary>
    /// Backing field for path, and it may hold null. Two null paths are equal, a null path sorts
    /// before any non-null path under CompareOrdinal, and a null path hashes as zero before mixing.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal String pathValue;

    /// <summary>
    /// Marks the public and non-public fields and properties as needed, so trimming keeps them. The
    /// reflection-based %+A formatter in ToString reads them.
    /// </summary>
    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ExportRequest))]
    public ExportRequest(String path) {
      this.pathValue = path;
    }

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public String path {
      [DebuggerNonUserCode]
      get { return this.pathValue; }
    }

    /// <summary>
    /// Formats the record with F# %+A structured formatting, which prints the record with its field
    /// name and value; the result is meant for display and diagnostics.
    /// </summary>
    public override String ToString() {
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ExportRequest, String>>(new PrintfFormat<FSharpFunc<ExportRequest, String>, Unit, String, String, ExportRequest>("%+A")).Invoke(this);
    }

    /// <summary>
    /// Orders by path with string.CompareOrdinal, which compares character codes rather than
    /// culture rules. For example, "B" sorts before "a" because 66 is less than 97. Only the sign
    /// of the result is meaningful, and a null argument record sorts below this one.
    /// </summary>
    public Int32 CompareTo(ExportRequest obj) {
      if (this != null) {
        if (obj != null) {
          return string.CompareOrdinal(this.pathValue, obj.pathValue);
        }
        else return 1;
      }
      else return (obj != null) ? -1 : 0;
    }

    /// <summary>
    /// Non-generic entry point. The cast throws InvalidCastException when obj is not an
    /// ExportRequest, while a null obj passes the cast and yields 1.
    /// </summary>
    public Int32 CompareTo(Object obj) {
      return this.CompareTo((ExportRequest)obj);
    }

    /// <summary>
    /// The comparer is not consulted: the path is always compared ordinally, so a custom IComparer
    /// passed here cannot change this type's order.
    /// </summary>
    public Int32 CompareTo(Object obj, IComparer comp) {
      ExportRequest x = (ExportRequest)obj;
      if (this != null) {
        if ((ExportRequest)obj != null) {
          return string.CompareOrdinal(this.pathValue, x.pathValue);
        }
        else return 1;
      }
      else return ((ExportRequest)obj != null) ? -1 : 0;
    }

    /// <summary>
    /// The mix of the starting zero contributes nothing, so the result is just the fixed constant
    /// plus the path's string hash. For a null path it is exactly -1640531527. comp is ignored. On
    /// modern .NET, string hash codes can differ between process runs, so these values should not
    /// be stored or compared across runs.
    /// </summary>
    public Int32 GetHashCode(IEqualityComparer comp) {
      if (this != null) {
        Int32 num = 0;
        Int32 num2 = -1640531527;
        String str = this.pathValue;
        Int32 stringHash;
        if (str == null) {
          stringHash = 0;
        }
        else {
          stringHash = str.GetHashCode();
        }
        num = num2 + (stringHash + ((num << 6) + (num >> 2)));
        return num;
      }
      return 0;
    }

    /// <summary>
    /// Routes the plain override through the structural overload with F#'s generic equality
    /// comparer, so both overloads return the same value and stay consistent with Equals.
    /// </summary>
    public sealed override Int32 GetHashCode() {
      return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// Ordinal, case-sensitive string equality, with comp unused. Two records with null paths are
    /// equal, which matches their identical hash of the bare constant.
    /// </summary>
    public Boolean Equals(ExportRequest obj, IEqualityComparer comp) {
      if (this != null) {
        if (obj != null) {
          return string.Equals(this.pathValue, obj.pathValue);
        }
        else return false;
      }
      else return obj == null;
    }

    /// <summary>
    /// Returns false for null or for any object that is not an ExportRequest before the typed
    /// overload runs.
    /// </summary>
    public Boolean Equals(Object obj, IEqualityComparer comp) {
      ExportRequest other2 = obj as ExportRequest;
      return other2 != null && this.Equals(other2, comp);
    }

    /// <summary>
    /// Gives the same result as the comparer overload, since neither overload needs a comparer for
    /// a plain string.
    /// </summary>
    public Boolean Equals(ExportRequest obj) {
      if (this != null) {
        if (obj != null) {
          return string.Equals(this.pathValue, obj.pathValue);
        }
        else return false;
      }
      else return obj == null;
    }

    /// <summary>
    /// Override used by ordinary .NET collections. It applies the type test and then defers to the
    /// typed Equals.
    /// </summary>
    public sealed override Boolean Equals(Object obj) {
      ExportRequest other = obj as ExportRequest;
      return other != null && this.Equals(other);
    }
  }

  /// <summary>
  /// Record bundling a system-info value, a results array, optional email and license strings and
  /// an iid string. The array reference is stored as passed. A caller that still holds the array
  /// and changes its elements therefore also changes this record's equality, hash and ordering.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.RecordType)]
  [Serializable]
  public sealed class InfoResponse :
    IEquatable<InfoResponse>,
    IStructuralEquatable,
    IComparable<InfoResponse>,
    IComparable,
    IStructuralComparable
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal InfoTypes.SystemInfo systemInfoValue;

    /// <summary>
    /// Compared, equated and hashed structurally, element by element, through F# generic operations
    /// rather than by reference.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Result[] testResultsValue;

    /// <summary>
    /// Both None and Some are valid. Under F# generic comparison, None sorts before any Some value,
    /// and two Some values compare their strings.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpOption<String> emailValue;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpOption<String> licenseValue;

    /// <summary>
    /// Last field in the sort order. It is compared ordinally and hashed with string's own hash,
    /// and never goes through a supplied comparer.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal String iidValue;

    /// <summary>
    /// Stores each argument as given, with no checks and no copies.
    /// </summary>
    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(InfoResponse))]
    public InfoResponse(InfoTypes.SystemInfo systemInfo, Result[] testResults, FSharpOption<String> email, FSharpOption<String> license, String iid) {
      this.systemInfoValue = systemInfo;
      this.testResultsValue = testResults;
      this.emailValue = email;
      this.licenseValue = license;
      this.iidValue = iid;
    }

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public InfoTypes.SystemInfo systemInfo {
      [DebuggerNonUserCode]
      get { return this.systemInfoValue; }
    }

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public Result[] testResults {
      [DebuggerNonUserCode]
      get { return this.testResultsValue; }
    }

    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public FSharpOption<String> email {
      [DebuggerNonUserCode]
      get { return this.emailValue; }
    }

    [CompilationMapping(SourceConstructFlags.Field, 3)]
    public FSharpOption<String> license {
      [DebuggerNonUserCode]
      get { return this.licenseValue; }
    }

    [CompilationMapping(SourceConstructFlags.Field, 4)]
    public String iid {
      [DebuggerNonUserCode]
      get { return this.iidValue; }
    }

    /// <summary>
    /// Uses the same %+A structured formatting as the other records. Here it recurses into the
    /// nested system info, the results array and the option values.
    /// </summary>
    public override String ToString() {
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<InfoResponse, String>>(new PrintfFormat<FSharpFunc<InfoResponse, String>, Unit, String, String, InfoResponse>("%+A")).Invoke(this);
    }

    /// <summary>
    /// A null argument sorts below this record and returns 1. Otherwise the field-by-field ordering
    /// is delegated to CompareInfoResponses, which uses F#'s generic comparer, and null is passed
    /// for its Unit parameter.
    /// </summary>
    public Int32 CompareTo(InfoResponse obj) {
      if (this != null) {
        return (obj != null) ? ServerTypes.CompareInfoResponses(this, obj, null) : 1;
      }
      else return (obj != null) ? -1 : 0;
    }

    /// <summary>
    /// Throws InvalidCastException for an argument that is not an InfoResponse; null falls through
    /// to the typed overload.
    /// </summary>
    public Int32 CompareTo(Object obj) {
      return this.CompareTo((InfoResponse)obj);
    }

    /// <summary>
    /// Produces the same ordering as the typed overload, but the supplied comparer is passed into
    /// every field comparison except iid.
    /// </summary>
    public Int32 CompareTo(Object obj, IComparer comp) {
      InfoResponse x = (InfoResponse)obj;
      if (this != null) {
        return ((InfoResponse)obj != null) ? ServerTypes.CompareInfoResponsesWithComparer(comp, this, x, null) : 1;
      }
      else return ((InfoResponse)obj != null) ? -1 : 0;
    }

    /// <summary>
    /// Folds the fields in reverse declaration order: iid, license, email, testResults, then
    /// systemInfo. Each step adds the constant, the field's hash, and the previous value shifted
    /// left by 6 plus shifted right by 2. Because the first step starts from zero, after iid the
    /// value is just the constant plus iid's hash. Changing the step order changes every resulting
    /// hash.
    /// </summary>
    public Int32 GetHashCode(IEqualityComparer comp) {
      if (this != null) {
        Int32 num = 0;
        Int32 num2 = -1640531527;
        String str = this.iidValue;
        Int32 stringHash;
        if (str == null) {
          stringHash = 0;
        }
        else {
          stringHash = str.GetHashCode();
        }
        num = num2 + (stringHash + ((num << 6) + (num >> 2)));
        // F# generic hashing with comp handles None, which is represented as null, without calling
        // a member on it.
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<String>>(comp, this.licenseValue) + ((num << 6) + (num >> 2)));
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<String>>(comp, this.emailValue) + ((num << 6) + (num >> 2)));
        // Arrays are hashed structurally. Two distinct arrays with equal elements therefore hash
        // alike, which matches the structural array check in Equals.
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Result[]>(comp, this.testResultsValue) + ((num << 6) + (num >> 2)));
        num = -1640531527 + (this.systemInfoValue.GetHashCode(comp) + ((num << 6) + (num >> 2)));
        return num;
      }
      return 0;
    }

    /// <summary>
    /// Passes F#'s generic equality comparer, so this override and the structural overload return
    /// the same value.
    /// </summary>
    public sealed override Int32 GetHashCode() {
      return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// Checks the fields in declaration order and returns false at the first mismatch. True
    /// requires all five fields to match, with iid compared ordinally.
    /// </summary>
    public Boolean Equals(InfoResponse obj, IEqualityComparer comp) {
      if (this != null) {
        if (obj != null) {
          if (this.systemInfoValue.Equals(obj.systemInfoValue, comp)) {
            if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Result[]>(comp, this.testResultsValue, obj.testResultsValue)) {
              if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<String>>(comp, this.emailValue, obj.emailValue)) {
                if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<String>>(comp, this.licenseValue, obj.licenseValue)) {
                  return string.Equals(this.iidValue, obj.iidValue);
                }
                else return false;
              }
              else return false;
            }
            else return false;
          }
          else return false;
        }
        else return false;
      }
      else return obj == null;
    }

    /// <summary>
    /// Returns false for null or for an object of another type; otherwise it forwards comp to the
    /// typed overload.
    /// </summary>
    public Boolean Equals(Object obj, IEqualityComparer comp) {
      InfoResponse other2 = obj as InfoResponse;
      return other2 != null && this.Equals(other2, comp);
    }

    /// <summary>
    /// Follows the same chain as the comparer overload, but uses the ER form of F# generic
    /// equality. Under that form, a floating-point NaN inside a field counts as equal to itself,
    /// which keeps Equals reflexive for use as a dictionary key.
    /// </summary>
    public Boolean Equals(InfoResponse obj) {
      if (this != null) {
        if (obj != null) {
          if (this.systemInfoValue.Equals(obj.systemInfoValue)) {
            if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Result[]>(this.testResultsValue, obj.testResultsValue)) {
              if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<String>>(this.emailValue, obj.emailValue)) {
                if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<String>>(this.licenseValue, obj.licenseValue)) {
                  return string.Equals(this.iidValue, obj.iidValue);
                }
                else return false;
              }
              else return false;
            }
            else return false;
          }
          else return false;
        }
        else return false;
      }
      else return obj == null;
    }

    /// <summary>
    /// Override used by .NET collections; it returns false for null or for other types.
    /// </summary>
    public sealed override Boolean Equals(Object obj) {
      InfoResponse other = obj as InfoResponse;
      return other != null && this.Equals(other);
    }
  }

  /// <summary>
  /// Record of a resolution value and a day count. Ordering, equality and hashing all use the
  /// integer form of the resolution together with days.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.RecordType)]
  [Serializable]
  public sealed class LogRequest :
    IEquatable<LogRequest>,
    IStructuralEquatable,
    IComparable<LogRequest>,
    IComparable,
    IStructuralComparable
  {
    /// <summary>
    /// Treated as an integer-backed value: ordering and hashing cast it to Int32, and equality uses
    /// ==.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal SensorLogData.LogResolution resolutionValue;

    /// <summary>
    /// Any Int32 is accepted here, including zero and negative values; no range is enforced by
    /// these members.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Int32 daysValue;

    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(LogRequest))]
    public LogRequest(SensorLogData.LogResolution resolution, Int32 days) {
      this.resolutionValue = resolution;
      this.daysValue = days;
    }

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public SensorLogData.LogResolution resolution {
      [DebuggerNonUserCode]
      get { return this.resolutionValue; }
    }

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public Int32 days {
      [DebuggerNonUserCode]
      get { return this.daysValue; }
    }

    public override String ToString() {
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<LogRequest, String>>(new PrintfFormat<FSharpFunc<LogRequest, String>, Unit, String, String, LogRequest>("%+A")).Invoke(this);
    }

    /// <summary>
    /// Lexicographic order on (resolution, days), built from sign arithmetic: (a &gt; b ? 1 : 0) -
    /// (a &lt; b ? 1 : 0) yields 1, 0 or -1. For example, equal resolutions with days 7 and 30 give
    /// 0 on the first step and -1 on the second, so the 7-day record sorts first.
    /// </summary>
    public Int32 CompareTo(LogRequest obj) {
      if (this != null) {
        if (obj != null) {
          IComparer gc = LanguagePrimitives.GenericComparer;
          Int32 num = ((Int32)this.resolutionValue > (Int32)obj.resolutionValue ? 1 : 0) - ((Int32)this.resolutionValue < (Int32)obj.resolutionValue ? 1 : 0);
          if (num < 0) {
            return num;
          }
          if (num > 0) {
            return num;
          }
          gc = LanguagePrimitives.GenericComparer;
          Int32 num2 = this.daysValue;
          Int32 num3 = obj.daysValue;
          // The conditional operator binds more loosely than subtraction, so this reads as num2 >
          // num3 ? 1 : (0 - (num2 < num3 ? 1 : 0)). It still returns 1, -1 or 0.
          return (num2 > num3) ? 1 : 0 - ((num2 < num3) ? 1 : 0);
        }
        else return 1;
      }
      else return (obj != null) ? -1 : 0;
    }

    public Int32 CompareTo(Object obj) {
      return this.CompareTo((LogRequest)obj);
    }

    /// <summary>
    /// comp is ignored; both fields are compared as plain integers whatever comparer is supplied.
    /// </summary>
    public Int32 CompareTo(Object obj, IComparer comp) {
      LogRequest other = (LogRequest)obj;
      if (this != null) {
        if ((LogRequest)obj != null) {
          Int32 num = ((Int32)this.resolutionValue > (Int32)other.resolutionValue ? 1 : 0) - ((Int32)this.resolutionValue < (Int32)other.resolutionValue ? 1 : 0);
          if (num < 0) {
            return num;
          }
          if (num > 0) {
            return num;
          }
          Int32 num2 = this.daysValue;
          Int32 num3 = other.daysValue;
          return (num2 > num3) ? 1 : 0 - ((num2 < num3) ? 1 : 0);
        }
        else return 1;
      }
      else return ((LogRequest)obj != null) ? -1 : 0;
    }

    /// <summary>
    /// Hashes days first and then folds in the integer resolution. From zero, the first step gives
    /// the constant plus days, for example -1640531527 + 7 = -1640531520 for a 7-day record. The
    /// resolution step then mixes that value again.
    /// </summary>
    public Int32 GetHashCode(IEqualityComparer comp) {
      if (this != null) {
        Int32 num = 0;
        num = -1640531527 + (this.daysValue + ((num << 6) + (num >> 2)));
        num = -1640531527 + ((Int32)this.resolutionValue + ((num << 6) + (num >> 2)));
        return num;
      }
      return 0;
    }

    public sealed override Int32 GetHashCode() {
      return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// Plain value equality on both fields. comp plays no part, so this overload and the typed
    /// overload always agree.
    /// </summary>
    public Boolean Equals(LogRequest obj, IEqualityComparer comp) {
      if (this != null) {
        if (obj != null) {
          if (this.resolutionValue == obj.resolutionValue) {
            return this.daysValue == obj.daysValue;
          }
          else return false;
        }
        else return false;
      }
      else return obj == null;
    }

    public Boolean Equals(Object obj, IEqualityComparer comp) {
      LogRequest other2 = obj as LogRequest;
      return other2 != null && this.Equals(other2, comp);
    }

    public Boolean Equals(LogRequest obj) {
      if (this != null) {
        if (obj != null) {
          if (this.resolutionValue == obj.resolutionValue) {
            return this.daysValue == obj.daysValue;
          }
          else return false;
        }
        else return false;
      }
      else return obj == null;
    }

    public sealed override Boolean Equals(Object obj) {
      LogRequest other = obj as LogRequest;
      return other != null && this.Equals(other);
    }
  }

  /// <summary>
  /// Record wrapping a single CommandTypes.StressTypes value. Its comparison, hashing and equality
  /// all forward to that value's own structural members, so that type's rules decide the results
  /// here.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.RecordType)]
  [Serializable]
  public sealed class StressRequest :
    IEquatable<StressRequest>,
    IStructuralEquatable,
    IComparable<StressRequest>,
    IComparable,
    IStructuralComparable
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal CommandTypes.StressTypes testGroupValue;

    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(StressRequest))]
    public StressRequest(CommandTypes.StressTypes testGroup) {
      this.testGroupValue = testGroup;
    }

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public CommandTypes.StressTypes testGroup {
      [DebuggerNonUserCode]
      get { return this.testGroupValue; }
    }

    public override String ToString() {
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<StressRequest, String>>(new PrintfFormat<FSharpFunc<StressRequest, String>, Unit, String, String, StressRequest>("%+A")).Invoke(this);
    }

    /// <summary>
    /// Delegates to the wrapped value's structural CompareTo with F#'s generic comparer; a null
    /// argument record returns 1.
    /// </summary>
    public Int32 CompareTo(StressRequest obj) {
      if (this != null) {
        if (obj != null) {
          IComparer gc = LanguagePrimitives.GenericComparer;
          return this.testGroupValue.CompareTo((object)obj.testGroupValue, gc);
        }
        else return 1;
      }
      else return (obj != null) ? -1 : 0;
    }

    public Int32 CompareTo(Object obj) {
      return this.CompareTo((StressRequest)obj);
    }

    /// <summary>
    /// Unlike the typed overload, this passes the caller's comparer through to the wrapped value.
    /// </summary>
    public Int32 CompareTo(Object obj, IComparer comp) {
      StressRequest other = (StressRequest)obj;
      if (this != null) {
        if ((StressRequest)obj != null) {
          return this.testGroupValue.CompareTo((object)other.testGroupValue, comp);
        }
        else return 1;
      }
      else return ((StressRequest)obj != null) ? -1 : 0;
    }

    /// <summary>
    /// One fold step from zero: the result is the constant plus the wrapped value's structural hash
    /// under comp.
    /// </summary>
    public Int32 GetHashCode(IEqualityComparer comp) {
      if (this != null) {
        Int32 num = 0;
        num = -1640531527 + (this.testGroupValue.GetHashCode(comp) + ((num << 6) + (num >> 2)));
        return num;
      }
      return 0;
    }

    public sealed override Int32 GetHashCode() {
      return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// Forwards comp to the wrapped value's structural Equals; the plain overload below calls its
    /// ordinary Equals instead.
    /// </summary>
    public Boolean Equals(StressRequest obj, IEqualityComparer comp) {
      if (this != null) {
        if (obj != null) {
          return this.testGroupValue.Equals(obj.testGroupValue, comp);
        }
        else return false;
      }
      else return obj == null;
    }

    public Boolean Equals(Object obj, IEqualityComparer comp) {
      StressRequest other2 = obj as StressRequest;
      return other2 != null && this.Equals(other2, comp);
    }

    public Boolean Equals(StressRequest obj) {
      if (this != null) {
        if (obj != null) {
          return this.testGroupValue.Equals(obj.testGroupValue);
        }
        else return false;
      }
      else return obj == null;
    }

    public sealed override Boolean Equals(Object obj) {
      StressRequest other = obj as StressRequest;
      return other != null && this.Equals(other);
    }
  }

  /// <summary>
  /// Record of a test group, a submit flag and three optional strings: path, customName and
  /// sourceId. Ordering follows that declaration order through CompareTestRequests and
  /// CompareTestRequestsWithComparer.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.RecordType)]
  [Serializable]
  public sealed class TestRequest :
    IEquatable<TestRequest>,
    IStructuralEquatable,
    IComparable<TestRequest>,
    IComparable,
    IStructuralComparable
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal TestTypes.Group testGroupValue;
    
    /// <summary>
    /// In ordering, false sorts before true, because the flags become 0 and 1 and are subtracted.
    /// In hashing, the flag contributes 0 or 1.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal bool shouldSubmitValue;
    
    /// <summary>
    /// Both None and Some are accepted. In ordering, None sorts before any Some, and two Some
    /// values compare their strings.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpOption<string> pathValue;
    
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpOption<string> customNameValue;
    
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpOption<string> sourceIdValue;

    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(TestRequest))]
    public TestRequest(TestTypes.Group testGroup, bool shouldSubmit, FSharpOption<string> path, FSharpOption<string> customName, FSharpOption<string> sourceId) {
      this.testGroupValue = testGroup;
      this.shouldSubmitValue = shouldSubmit;
      this.pathValue = path;
      this.customNameValue = customName;
      this.sourceIdValue = sourceId;
    }

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public TestTypes.Group testGroup {
      [DebuggerNonUserCode]
      get {
        return this.testGroupValue;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public bool shouldSubmit {
      [DebuggerNonUserCode]
      get {
        return this.shouldSubmitValue;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public FSharpOption<string> path {
      [DebuggerNonUserCode]
      get {
        return this.pathValue;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 3)]
    public FSharpOption<string> customName {
      [DebuggerNonUserCode]
      get {
        return this.customNameValue;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 4)]
    public FSharpOption<string> sourceId {
      [DebuggerNonUserCode]
      get {
        return this.sourceIdValue;
      }
    }

    public override string ToString() {
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<TestRequest, string>>(new PrintfFormat<FSharpFunc<TestRequest, string>, Unit, string, string, TestRequest>("%+A")).Invoke(this);
    }

    /// <summary>
    /// A null argument sorts below this record and returns 1. Otherwise the work is delegated to
    /// CompareTestRequests, with null passed for its Unit parameter.
    /// </summary>
    public int CompareTo(TestRequest obj) {
      if (this != null) {
        return (obj != null) ? ServerTypes.CompareTestRequests(this, obj, null) : 1;
      }
      else return (obj != null) ? -1 : 0;
    }

    public int CompareTo(object obj) {
      return this.CompareTo((TestRequest)obj);
    }

    /// <summary>
    /// Passes the caller's comparer to CompareTestRequestsWithComparer, so it reaches the group
    /// value and all three option fields.
    /// </summary>
    public int CompareTo(object obj, IComparer comp) {
      TestRequest other = (TestRequest)obj;
      if (this != null) {
        return ((TestRequest)obj != null) ? ServerTypes.CompareTestRequestsWithComparer(comp, this, other, null) : 1;
      }
      else return ((TestRequest)obj != null) ? -1 : 0;
    }

    /// <summary>
    /// Folds sourceId, customName, path, the flag as 0 or 1, and finally the group's structural
    /// hash, in reverse declaration order. With sourceId None, which F# generic hashing treats as
    /// 0, the first step leaves exactly -1640531527.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp) {
      if (this != null) {
        int hashCode = 0;
        hashCode = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<string>>(comp, this.sourceIdValue) + ((hashCode << 6) + (hashCode >> 2)));
        hashCode = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<string>>(comp, this.customNameValue) + ((hashCode << 6) + (hashCode >> 2)));
        hashCode = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<string>>(comp, this.pathValue) + ((hashCode << 6) + (hashCode >> 2)));
        hashCode = -1640531527 + ((this.shouldSubmitValue ? 1 : 0) + ((hashCode << 6) + (hashCode >> 2)));
        hashCode = -1640531527 + (this.testGroupValue.GetHashCode(comp) + ((hashCode << 6) + (hashCode >> 2)));
        return hashCode;
      }
      return 0;
    }

    public sealed override int GetHashCode() {
      return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// Equal only when all five fields match. They are checked in declaration order, and the check
    /// stops at the first difference.
    /// </summary>
    public bool Equals(TestRequest obj, IEqualityComparer comp) {
      if (this != null) {
        if (obj != null) {
          if (this.testGroupValue.Equals(obj.testGroupValue, comp)) {
            if (this.shouldSubmitValue == obj.shouldSubmitValue) {
              if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<string>>(comp, this.pathValue, obj.pathValue)) {
                if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<string>>(comp, this.customNameValue, obj.customNameValue)) {
                  return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<string>>(comp, this.sourceIdValue, obj.sourceIdValue);
                }
                else return false;
              }
              else return false;
            }
            else return false;
          }
          else return false;
        }
        else return false;
      }
      else return obj == null;
    }

    public bool Equals(object obj, IEqualityComparer comp) {
      TestRequest other2 = obj as TestRequest;
      return other2 != null && this.Equals(other2, comp);
    }

    /// <summary>
    /// Same chain as the comparer overload, but it uses the group's ordinary Equals and the ER form
    /// of F# generic equality for the options.
    /// </summary>
    public bool Equals(TestRequest obj) {
      if (this != null) {
        if (obj != null) {
          if (this.testGroupValue.Equals(obj.testGroupValue)) {
            if (this.shouldSubmitValue == obj.shouldSubmitValue) {
              if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<string>>(this.pathValue, obj.pathValue)) {
                if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<string>>(this.customNameValue, obj.customNameValue)) {
                  return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<string>>(this.sourceIdValue, obj.sourceIdValue);
                }
                else return false;
              }
              else return false;
            }
            else return false;
          }
          else return false;
        }
        else return false;
      }
      else return obj == null;
    }

    public sealed override bool Equals(object obj) {
      TestRequest other = obj as TestRequest;
      return other != null && this.Equals(other);
    }
  }

  /// <summary>
  /// Lexicographic comparison behind the typed CompareTo: test group, submit flag, path,
  /// customName, then sourceId, returning the first non-zero step. Every step uses F#'s generic
  /// comparer. The fields are read directly, so callers must rule out null records first, as
  /// CompareTo does.
  /// </summary>
  internal static int CompareTestRequests(TestRequest @this, TestRequest obj, Unit unitVar) {
    int num;
    IComparer gc = LanguagePrimitives.GenericComparer;
    num = @this.testGroupValue.CompareTo((object)obj.testGroupValue, gc);
    if (num < 0) {
      return num;
    }
    if (num > 0) {
      return num;
    }
    // Flag difference: false against true gives 0 - 1 = -1, so when the groups match, a record
    // with shouldSubmit false sorts first.
    Int32 num2 = (@this.shouldSubmitValue ? 1 : 0) - (obj.shouldSubmitValue ? 1 : 0);
    if (num2 < 0) {
      return num2;
    }
    if (num2 > 0) {
      return num2;
    }
    // Option comparison: None against Some gives a negative result. Two Some values compare their
    // strings under F# generic comparison, which is ordinal for strings.
    Int32 num3 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(LanguagePrimitives.GenericComparer, @this.pathValue, obj.pathValue);
    if (num3 < 0) {
      return num3;
    }
    if (num3 > 0) {
      return num3;
    }
    Int32 num4 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(LanguagePrimitives.GenericComparer, @this.customNameValue, obj.customNameValue);
    if (num4 < 0) {
      return num4;
    }
    if (num4 > 0) {
      return num4;
    }
    return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(LanguagePrimitives.GenericComparer, @this.sourceIdValue, obj.sourceIdValue);
  }

  /// <summary>
  /// Same order as CompareTestRequests, but every step, including the group, uses the comparer the
  /// caller supplied. A custom comparer can therefore change the result for any of these fields.
  /// </summary>
  internal static int CompareTestRequestsWithComparer(IComparer comp, TestRequest @this, TestRequest objTemp, Unit unitVar) {
    int num;
    num = @this.testGroupValue.CompareTo((object)objTemp.testGroupValue, comp);
    if (num < 0) {
      return num;
    }
    if (num > 0) {
      return num;
    }
    Int32 num2 = (@this.shouldSubmitValue ? 1 : 0) - (objTemp.shouldSubmitValue ? 1 : 0);
    if (num2 < 0) {
      return num2;
    }
    if (num2 > 0) {
      return num2;
    }
    Int32 num3 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(comp, @this.pathValue, objTemp.pathValue);
    if (num3 < 0) {
      return num3;
    }
    if (num3 > 0) {
      return num3;
    }
    Int32 num4 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(comp, @this.customNameValue, objTemp.customNameValue);
    if (num4 < 0) {
      return num4;
    }
    if (num4 > 0) {
      return num4;
    }
    return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(comp, @this.sourceIdValue, objTemp.sourceIdValue);
  }

  /// <summary>
  /// Field-by-field order for InfoResponse: system info, results array, email, license, then iid.
  /// The first non-zero step decides, and callers must have ruled out null records.
  /// </summary>
  internal static int CompareInfoResponses(InfoResponse @this, InfoResponse obj, Unit unitVar) {
    int num;
    IComparer gc = LanguagePrimitives.GenericComparer;
    num = @this.systemInfoValue.CompareTo((object)obj.systemInfoValue, gc);
    if (num < 0) {
      return num;
    }
    if (num > 0) {
      return num;
    }
    // F# generic comparison of arrays compares lengths before elements. A one-element results
    // array therefore sorts before a two-element array, whatever their first elements hold.
    Int32 num2 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Result[]>(LanguagePrimitives.GenericComparer, @this.testResultsValue, obj.testResultsValue);
    if (num2 < 0) {
      return num2;
    }
    if (num2 > 0) {
      return num2;
    }
    Int32 num3 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(LanguagePrimitives.GenericComparer, @this.emailValue, obj.emailValue);
    if (num3 < 0) {
      return num3;
    }
    if (num3 > 0) {
      return num3;
    }
    Int32 num4 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(LanguagePrimitives.GenericComparer, @this.licenseValue, obj.licenseValue);
    if (num4 < 0) {
      return num4;
    }
    if (num4 > 0) {
      return num4;
    }
    // iid is compared ordinally whatever comparer is in use, which matches the ordinal equality
    // and string hash used for it elsewhere.
    return string.CompareOrdinal(@this.iidValue, obj.iidValue);
  }

  /// <summary>
  /// Comparer-aware variant used by the structural CompareTo. comp reaches every field except iid,
  /// in the same order as CompareInfoResponses.
  /// </summary>
  internal static int CompareInfoResponsesWithComparer(IComparer comp, InfoResponse @this, InfoResponse objTemp, Unit unitVar) {
    int num;
    num = @this.systemInfoValue.CompareTo((object)objTemp.systemInfoValue, comp);
    if (num < 0) {
      return num;
    }
    if (num > 0) {
      return num;
    }
    // Passing comp here lets it reach the elements of both arrays once their lengths match.
    Int32 num2 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Result[]>(comp, @this.testResultsValue, objTemp.testResultsValue);
    if (num2 < 0) {
      return num2;
    }
    if (num2 > 0) {
      return num2;
    }
    Int32 num3 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(comp, @this.emailValue, objTemp.emailValue);
    if (num3 < 0) {
      return num3;
    }
    if (num3 > 0) {
      return num3;
    }
    // Two None licenses compare as 0 and fall through to iid; None against Some is negative.
    Int32 num4 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(comp, @this.licenseValue, objTemp.licenseValue);
    if (num4 < 0) {
      return num4;
    }
    if (num4 > 0) {
      return num4;
    }
    // Final tie-break. The result is 0 only when the iid strings match ordinally, including when
    // both are null.
    return string.CompareOrdinal(@this.iidValue, objTemp.iidValue);
  }
}
