/*
 * Defines Result, the stored record of one test run, and ResultData, which reads and writes Result
 * rows through RenvatoDbContext.results. A Result holds the run's id, date, checksum, submission
 * flag, source, optional custom name with notes, app name and version, grouped and per-test
 * results, and system info. Each value sits in an internal field behind a public read-write
 * property, and with the parameterless constructor this lets the context build and fill instances;
 * id is the key. Equality and ordering compare runId first, then runDate, then the remaining
 * fields through RecordComparison. Each ResultData method that changes data calls SaveChanges
 * before it returns.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics.CodeAnalysis;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

namespace Renvato;

[Serializable]
[CLIMutable]
public sealed class Result : IEquatable<Result>, IStructuralEquatable, IComparable<Result>, IComparable, IStructuralComparable
{
  internal Guid runId;
  internal DateTime runDate;
  internal string checksumValue;
  internal bool submittedFlag;
  internal string sourceValue;
  /// <summary>
  /// Null means no custom name, which is F# None; setNotes reads the name from it.
  /// </summary>
  public FSharpOption<Notes> customNameOption;
  internal string appName;
  internal int appVersion;
  internal TestTypes.GroupResults groupResultData;
  internal TestTypes.SubResult[] subResultItems;
  internal InfoTypes.SystemInfo systemInfo;

  /// <summary>
  /// DynamicDependency keeps every field and property of Result when the app is trimmed, so members
  /// that are reached by reflection remain.
  /// </summary>
  [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields |
                     DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties,
    typeof(Result))]
  public Result(Guid id, DateTime date, string checksum, bool isSubmitted, string source,
    FSharpOption<Notes> customName, string renvatoApp, int renvatoVersion, TestTypes.GroupResults groupResults,
    TestTypes.SubResult[] testResults, InfoTypes.SystemInfo system)
  {
    runId = id;
    runDate = date;
    checksumValue = checksum;
    submittedFlag = isSubmitted;
    sourceValue = source;
    customNameOption = customName;
    appName = renvatoApp;
    appVersion = renvatoVersion;
    groupResultData = groupResults;
    subResultItems = testResults;
    systemInfo = system;
  }

  /// <summary>
  /// Leaves every field at its default: null references, an empty Guid, false and 0. It is for
  /// callers that fill the properties afterwards.
  /// </summary>
  public Result()
  {
  }

  /// <summary>
  /// Marks id as the primary key, so ResultData.getById, delete and setNotes all find rows by it.
  /// </summary>
  [Key]
  public Guid id { get => runId; set => runId = value; }

  public DateTime date { get => runDate; set => runDate = value; }

  public string checksum { get => checksumValue; set => checksumValue = value; }

  public bool isSubmitted { get => submittedFlag; set => submittedFlag = value; }

  public string source { get => sourceValue; set => sourceValue = value; }

  public FSharpOption<Notes> customName { get => customNameOption; set => customNameOption = value; }

  public string renvatoApp { get => appName; set => appName = value; }

  public int renvatoVersion { get => appVersion; set => appVersion = value; }

  public TestTypes.GroupResults groupResults { get => groupResultData; set => groupResultData = value; }

  public TestTypes.SubResult[] testResults { get => subResultItems; set => subResultItems = value; }

  public InfoTypes.SystemInfo system { get => systemInfo; set => systemInfo = value; }

  /// <summary>
  /// Formats the whole record through an F# printf format held in StringCache.
  /// </summary>
  public override string ToString()
  {
    return ExtraTopLevelOperators.PrintFormatToString(
      new PrintfFormat<FSharpFunc<Result, string>, Unit, string, string, Result>(
        StringCache.abe(-388430450)))
      .Invoke(this);
  }

  /// <summary>
  /// Orders by runId, then runDate, then RecordComparison.CompareRemainingFields. A null obj sorts
  /// first, so a non-null result compared against it gives 1.
  /// </summary>
  public int CompareTo(Result obj)
  {
    if (this != null)
    {
      if (obj != null)
      {
        int num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(LanguagePrimitives.GenericComparer,
          runId, obj.runId);
        if (num != 0)
        {
          return num;
        }

        int num2 = DateTime.Compare(runDate, obj.runDate);
        if (num2 != 0)
        {
          return num2;
        }

        return RecordComparison.CompareRemainingFields(this, obj, null);
      }

      return 1;
    }

    if (obj != null)
    {
      return -1;
    }

    return 0;
  }

  /// <summary>
  /// The cast throws InvalidCastException when obj is not a Result. A null obj passes through and
  /// compares as smaller.
  /// </summary>
  public int CompareTo(object obj)
  {
    return CompareTo((Result)obj);
  }

  /// <summary>
  /// Uses the same order as CompareTo(Result), but comp is used for the id and passed on for the
  /// remaining fields.
  /// </summary>
  public int CompareTo(object obj, IComparer comp)
  {
    var other = (Result)obj;
    if (this != null)
    {
      if (other != null)
      {
        int num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, runId, other.runId);
        if (num != 0)
        {
          return num;
        }

        int num2 = DateTime.Compare(runDate, other.runDate);
        if (num2 != 0)
        {
          return num2;
        }

        return RecordComparison.CompareRemainingFields(comp, this, other, null);
      }

      return 1;
    }

    if (other != null)
    {
      return -1;
    }

    return 0;
  }

  /// <summary>
  /// Hashes through RecordComparison.HashFields with the given comparer; the parameterless overload
  /// below passes the F# generic equality comparer.
  /// </summary>
  public int GetHashCode(IEqualityComparer comp)
  {
    if (this != null)
    {
      return RecordComparison.HashFields(comp, this, null);
    }

    return 0;
  }

  public override int GetHashCode()
  {
    return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
  }

  /// <summary>
  /// Checks runId, runDate and checksumValue first. Records that differ in any of these return
  /// false without EqualsRemainingFields being called.
  /// </summary>
  public bool Equals(Result obj, IEqualityComparer comp)
  {
    if (this is not null)
    {
      if (obj is not null)
      {
        if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, runId, obj.runId) && DateTime.Equals(runDate, obj.runDate) && string.Equals(checksumValue, obj.checksumValue))
        {
          return RecordComparison.EqualsRemainingFields(this, obj, comp, null);
        }

        return false;
      }

      return false;
    }

    return obj is null;
  }

  public bool Equals(object obj, IEqualityComparer comp)
  {
    return obj is Result obj2 && Equals(obj2, comp);
  }

  /// <summary>
  /// Compares runId with F# ER equality, then everything else through
  /// RecordComparison.EqualsAfterId.
  /// </summary>
  public bool Equals(Result obj)
  {
    if (this is not null)
    {
      if (obj is not null)
      {
        if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(runId, obj.runId))
        {
          return RecordComparison.EqualsAfterId(this, obj, null);
        }

        return false;
      }

      return false;
    }

    return obj is null;
  }

  /// <summary>
  /// Returns false for null or for any object that is not a Result.
  /// </summary>
  public override bool Equals(object obj)
  {
    return obj is Result obj2 && Equals(obj2);
  }
}

/// <summary>
/// The stored results: TestRunner saves each run, and the server's result routes read one by id,
/// delete it or set its notes.
/// </summary>
[CompilationMapping(SourceConstructFlags.Module)]
public static class ResultData
{
  public static void save(Result result, RenvatoDbContext ctx)
  {
    // Commits at once, and SaveChanges also writes any other pending changes tracked by ctx.
    ctx.results.Add(result);
    ctx.SaveChanges();
  }

  public static Result[] getAll(RenvatoDbContext ctx)
  {
    // Loads every stored result into an array.
    return System.Linq.Enumerable.ToArray(ctx.results);
  }

  /// <summary>
  /// None when no stored result has this id.
  /// </summary>
  public static FSharpOption<Result> getById(Guid id, RenvatoDbContext ctx)
  {
    // Find looks up by primary key and returns an entity already tracked by ctx without a query
    // when there is one.
    Result result = ctx.results.Find(id);
    // A null FSharpOption is F# None.
    return result == null ? null : FSharpOption<Result>.Some(result);
  }

  /// <summary>
  /// Returns the removed result, or an error when no stored result has this id.
  /// </summary>
  public static FSharpResult<Result, string> delete(Guid id, RenvatoDbContext ctx)
  {
    Result result = ctx.results.Find(id);
    if (result == null)
    {
      return FSharpResult<Result, string>.NewError("result not found");
    }

    // Remove only marks the row, and SaveChanges deletes it; the removed object is still returned
    // to the caller.
    ctx.results.Remove(result);
    ctx.SaveChanges();
    return FSharpResult<Result, string>.NewOk(result);
  }

  /// <summary>
  /// Replaces the notes of the result's custom name and keeps its name.
  /// </summary>
  public static FSharpResult<Result, string> setNotes(Guid id, string notes, RenvatoDbContext ctx)
  {
    Result result = ctx.results.Find(id);
    if (result == null)
    {
      return FSharpResult<Result, string>.NewError("result not found");
    }

    // Keeps the existing name when there is a custom name, and without one the name is None.
    // Example: Some(Notes(Some "Run A", Some "old")) with notes "new" becomes Some(Notes(Some "Run
    // A", Some "new")).
    FSharpOption<string> name = result.customNameOption == null ? null : result.customNameOption.Value.nameValue;
    // A new Notes object is assigned rather than the old one being edited. notes is always wrapped
    // in Some, even when it is empty.
    result.customName = FSharpOption<Notes>.Some(new Notes(name, FSharpOption<string>.Some(notes)));
    ctx.SaveChanges();
    return FSharpResult<Result, string>.NewOk(result);
  }
}
