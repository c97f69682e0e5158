using System.Collections;
using Microsoft.FSharp.Core;

namespace Renvato
{
  /// <summary>
  /// F# structural comparison, equality and hashing over the record fields of Result and
  /// SensorLog that their members leave to these helpers (the fields after the ones they check
  /// themselves).
  /// </summary>
  [CompilationMapping(SourceConstructFlags.Module)]
  internal static class RecordComparison
  {
    /// <summary>
    /// Result ordering after id and date: the remaining fields in declaration order.
    /// </summary>
    internal static int CompareRemainingFields(Result a, Result b, Unit _) => CompareRemainingFields(LanguagePrimitives.GenericComparer, a, b, _);

    /// <summary>
    /// The field order here sets the sort order. Keep it in step with the declaration order and
    /// with the equality and hash helpers below.
    /// </summary>
    internal static int CompareRemainingFields(IComparer comp, Result a, Result b, Unit _)
    {
      // With ordinal comparison, a null string sorts before any non-null string.
      int num = string.CompareOrdinal(a.checksumValue, b.checksumValue);
      if (num != 0) return num;
      num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, a.submittedFlag, b.submittedFlag);
      if (num != 0) return num;
      num = string.CompareOrdinal(a.sourceValue, b.sourceValue);
      if (num != 0) return num;
      num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, a.customNameOption, b.customNameOption);
      if (num != 0) return num;
      num = string.CompareOrdinal(a.appName, b.appName);
      if (num != 0) return num;
      num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, a.appVersion, b.appVersion);
      if (num != 0) return num;
      num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, a.groupResultData, b.groupResultData);
      if (num != 0) return num;
      num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, a.subResultItems, b.subResultItems);
      if (num != 0) return num;
      return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, a.systemInfo, b.systemInfo);
    }

    /// <summary>
    /// Result hash over every field, combined the F# record way (last field first).
    /// </summary>
    internal static int HashFields(IEqualityComparer comp, Result a, Unit _)
    {
      int num = 0;
      // Each step folds one more field into the running value, starting from the last field. Any
      // field that equality checks must also be hashed here, so that equal records always hash
      // alike.
      num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, a.systemInfo) + ((num << 6) + (num >> 2)));
      num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, a.subResultItems) + ((num << 6) + (num >> 2)));
      num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, a.groupResultData) + ((num << 6) + (num >> 2)));
      // appVersion is added as its own value, not hashed first.
      num = -1640531527 + (a.appVersion + ((num << 6) + (num >> 2)));
      // A null string hashes as 0, which matches string.Equals treating two nulls as equal.
      num = -1640531527 + ((a.appName?.GetHashCode() ?? 0) + ((num << 6) + (num >> 2)));
      num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, a.customNameOption) + ((num << 6) + (num >> 2)));
      num = -1640531527 + ((a.sourceValue?.GetHashCode() ?? 0) + ((num << 6) + (num >> 2)));
      // The flag counts as 1 or 0.
      num = -1640531527 + ((a.submittedFlag ? 1 : 0) + ((num << 6) + (num >> 2)));
      num = -1640531527 + ((a.checksumValue?.GetHashCode() ?? 0) + ((num << 6) + (num >> 2)));
      num = -1640531527 + (a.runDate.GetHashCode() + ((num << 6) + (num >> 2)));
      return -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, a.runId) + ((num << 6) + (num >> 2)));
    }

    /// <summary>
    /// Result equality with a comparer, after id, date and checksum.
    /// </summary>
    internal static bool EqualsRemainingFields(Result a, Result b, IEqualityComparer comp, Unit _)
    {
      // The checks stop at the first field that differs. Id, date and checksum are left to the
      // caller.
      return a.submittedFlag == b.submittedFlag
        && string.Equals(a.sourceValue, b.sourceValue)
        && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, a.customNameOption, b.customNameOption)
        && string.Equals(a.appName, b.appName)
        && a.appVersion == b.appVersion
        && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, a.groupResultData, b.groupResultData)
        && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, a.subResultItems, b.subResultItems)
        && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, a.systemInfo, b.systemInfo);
    }

    /// <summary>
    /// Result equality (ER semantics) after the id.
    /// </summary>
    internal static bool EqualsAfterId(Result a, Result b, Unit _)
    {
      // ER equality counts NaN as equal to NaN inside the nested values, so the relation stays
      // reflexive.
      return a.runDate.Equals(b.runDate)
        && string.Equals(a.checksumValue, b.checksumValue)
        && a.submittedFlag == b.submittedFlag
        && string.Equals(a.sourceValue, b.sourceValue)
        && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(a.customNameOption, b.customNameOption)
        && string.Equals(a.appName, b.appName)
        && a.appVersion == b.appVersion
        && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(a.groupResultData, b.groupResultData)
        && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(a.subResultItems, b.subResultItems)
        && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(a.systemInfo, b.systemInfo);
    }

    /// <summary>
    /// SensorLog ordering after the date: the eight readings in declaration order.
    /// </summary>
    internal static int CompareRemainingFields(SensorLog a, SensorLog b, Unit _)
    {
      // Ties on the date are broken by the readings in declaration order. The first reading that
      // differs decides.
      int num = a.cpuTempValue.CompareTo(b.cpuTempValue);
      if (num != 0) return num;
      num = a.cpuPowerValue.CompareTo(b.cpuPowerValue);
      if (num != 0) return num;
      num = a.cpuUsageValue.CompareTo(b.cpuUsageValue);
      if (num != 0) return num;
      num = a.gpuTempValue.CompareTo(b.gpuTempValue);
      if (num != 0) return num;
      num = a.gpuPowerValue.CompareTo(b.gpuPowerValue);
      if (num != 0) return num;
      num = a.gpuUsageValue.CompareTo(b.gpuUsageValue);
      if (num != 0) return num;
      num = a.batteryDesignValue.CompareTo(b.batteryDesignValue);
      if (num != 0) return num;
      return a.batteryFullValue.CompareTo(b.batteryFullValue);
    }

    internal static int HashFields(IEqualityComparer comp, SensorLog a, Unit _)
    {
      int num = 0;
      // Same folding as the Result hash: last reading first, each added as its own value, and the
      // date last.
      num = -1640531527 + (a.batteryFullValue + ((num << 6) + (num >> 2)));
      num = -1640531527 + (a.batteryDesignValue + ((num << 6) + (num >> 2)));
      num = -1640531527 + (a.gpuUsageValue + ((num << 6) + (num >> 2)));
      num = -1640531527 + (a.gpuPowerValue + ((num << 6) + (num >> 2)));
      num = -1640531527 + (a.gpuTempValue + ((num << 6) + (num >> 2)));
      num = -1640531527 + (a.cpuUsageValue + ((num << 6) + (num >> 2)));
      num = -1640531527 + (a.cpuPowerValue + ((num << 6) + (num >> 2)));
      num = -1640531527 + (a.cpuTempValue + ((num << 6) + (num >> 2)));
      return -1640531527 + (a.logDate.GetHashCode() + ((num << 6) + (num >> 2)));
    }

    /// <summary>
    /// SensorLog equality over every field; a null second record is unequal.
    /// </summary>
    internal static bool SensorLogEquals(SensorLog a, SensorLog b, Unit _)
    {
      // Only the second record is checked for null; the first must not be null.
      return b != null
        && a.logDate.Equals(b.logDate)
        && a.cpuTempValue == b.cpuTempValue
        && a.cpuPowerValue == b.cpuPowerValue
        && a.cpuUsageValue == b.cpuUsageValue
        && a.gpuTempValue == b.gpuTempValue
        && a.gpuPowerValue == b.gpuPowerValue
        && a.gpuUsageValue == b.gpuUsageValue
        && a.batteryDesignValue == b.batteryDesignValue
        && a.batteryFullValue == b.batteryFullValue;
    }
  }
}
