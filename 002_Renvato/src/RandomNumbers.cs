using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using System;

static class RandomNumbers
{
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly FSharpFunc<int, string> NameFormatter;

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly int Modulus;

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly global::System.Random Generator;

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static int Counter;
    static RandomNumbers()
    {
        // Fixed modulus, set before the generator and the formatter so both can depend on it.
        Modulus = 37;
        // A single shared System.Random instance. Its methods are not safe for concurrent calls,
        // so callers on different threads must serialize their access.
        Generator = new global::System.Random();
        NameFormatter = global::Renvato.PartService.RandomStringFunction.Instance;
    }
}
