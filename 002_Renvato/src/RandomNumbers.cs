/*
 * Holds shared random-string state, set up once in a static constructor: an alphabet size, a
 * single Random instance and a function from int to string that callers use through RandomStr.
 */
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using System;

static class RandomNumbers
{
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly FSharpFunc<int, string> RandomStr;

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly int AlphabetSize;

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly global::System.Random Generator;

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static int InitTrigger;
    static RandomNumbers()
    {
        // Fixed alphabet size, set before the generator and the formatter so both can depend on it.
        AlphabetSize = 37;
        // One Random is created with no explicit seed, so the sequences it gives differ between
        // runs, and every user of the class draws from the same instance.
        Generator = new global::System.Random();
        // RandomStr holds a single shared function object rather than a new one per caller.
        RandomStr = global::Renvato.PartService.RandomStringFunction.Instance;
    }
}
