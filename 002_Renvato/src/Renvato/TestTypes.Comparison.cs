using System.Collections;
using Microsoft.FSharp.Core;
using FSharpUnit = Microsoft.FSharp.Core.Unit;

namespace Renvato
{
  public static partial class TestTypes
  {
    /// <summary>
    /// F# float ordering: NaN falls to the comparer, which orders it as F# does.
    /// </summary>
    internal static int CompareFloats(IComparer comp, double value1, double value2)
    {
      if (value1 < value2)
        return -1;
      if (value1 > value2)
        return 1;
      if (value1 == value2)
        return 0;
      return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<double>(comp, value1, value2);
    }

    /// <summary>
    /// SensorResult's fields after the pass flag: peak temperature, peak power, battery flag.
    /// </summary>
    internal static int CompareSensorResultTail(TestTypes.SensorResult @this, TestTypes.SensorResult obj, FSharpUnit unitVar)
    {
      return TestTypes.CompareSensorResultTailWith(LanguagePrimitives.GenericComparer, @this, obj, unitVar);
    }

    internal static int CompareSensorResultTailWith(IComparer comp, TestTypes.SensorResult @this, TestTypes.SensorResult objTemp, FSharpUnit unitVar)
    {
      int num1 = TestTypes.CompareFloats(comp, @this.peakTemperature, objTemp.peakTemperature);
      if (num1 != 0)
        return num1;
      int num2 = TestTypes.CompareFloats(comp, @this.peakPower, objTemp.peakPower);
      if (num2 != 0)
        return num2;
      return (@this.onBattery ? 1 : 0) - (objTemp.onBattery ? 1 : 0);
    }

    /// <summary>
    /// GroupResults' fields after the total score, in field order.
    /// </summary>
    internal static int CompareGroupSubScores(TestTypes.GroupResults @this, TestTypes.GroupResults obj, FSharpUnit unitVar)
    {
      int[] left = { @this.cpuScore, @this.gpuScore, @this.memoryScore, @this.storageScore };
      int[] right = { obj.cpuScore, obj.gpuScore, obj.memoryScore, obj.storageScore };
      for (int i = 0; i < left.Length; i++)
      {
        int num = (left[i] > right[i] ? 1 : 0) - (left[i] < right[i] ? 1 : 0);
        if (num != 0)
          return num;
      }
      return 0;
    }

    /// <summary>
    /// SimpleScores in field order; an absent score (None) sorts before any present one.
    /// </summary>
    internal static int CompareSimpleScores(TestTypes.SimpleScores @this, TestTypes.SimpleScores obj, FSharpUnit unitVar)
    {
      return TestTypes.CompareSimpleScoresWith(LanguagePrimitives.GenericComparer, @this, obj, unitVar);
    }

    internal static int CompareSimpleScoresWith(IComparer comp, TestTypes.SimpleScores @this, TestTypes.SimpleScores objTemp, FSharpUnit unitVar)
    {
      FSharpOption<int>[] left = { @this.score, @this.cpuScore, @this.gpuScore, @this.memoryScore, @this.storageScore };
      FSharpOption<int>[] right = { objTemp.score, objTemp.cpuScore, objTemp.gpuScore, objTemp.memoryScore, objTemp.storageScore };
      for (int i = 0; i < left.Length; i++)
      {
        int num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<int>>(comp, left[i], right[i]);
        if (num != 0)
          return num;
      }
      return 0;
    }
  }
}
