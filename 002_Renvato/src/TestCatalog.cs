/*
 * Builds a fixed two-item F# list of test units, both in the Memory group, each with a name taken
 * from StringCache and a number.
 */
using Microsoft.FSharp.Collections;
using Renvato;
using static Renvato.TestTypes;
using System;

static class TestCatalog
{
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly FSharpList<Unit> Units;

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static int InitTrigger;
    static TestCatalog()
    {
        // Cons nests right to left, so the unit with 10 is the head of the list and the unit with
        // 30 follows it.
        Units = FSharpList<Unit>.Cons(new Unit(global::Renvato.TestTypes.Group.Memory, StringCache.abe(-388428523), 10), FSharpList<Unit>.Cons(new Unit(global::Renvato.TestTypes.Group.Memory, StringCache.abe(-388428508), 30), FSharpList<Unit>.Empty));
    }
}
