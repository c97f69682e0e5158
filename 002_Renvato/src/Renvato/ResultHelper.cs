using System;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Renvato;

[CompilationMapping(SourceConstructFlags.Module)]
public static class ResultHelper
{
    /// <summary>
    /// The value of the first sub-result with this key; 0 when none has it, so a group that was
    /// not run scores 0.
    /// </summary>
    public static double getSubResult(TestTypes.SubResult[] subResults, string key)
    {
        FSharpOption<TestTypes.SubResult> found = ArrayModule.TryFind(FuncConvert.FromFunc<TestTypes.SubResult, bool>(subResult => string.Equals(subResult.key, key)), subResults);
        return found == null ? 0.0 : found.Value.value;
    }

    public static double getResult(Result result, string key)
    {
        return getSubResult(result.subResultItems, key);
    }

    /// <summary>
    /// The 3D figure is a mean frame time in milliseconds; it is shown as frames a second, rounded
    /// to two places. A failed or missing run (0 or less) stays as it is.
    /// </summary>
    public static double getGraphicsValue(double value)
    {
        return value > 0.0 ? Math.Round(1000.0 / value, 2) : value;
    }
}
