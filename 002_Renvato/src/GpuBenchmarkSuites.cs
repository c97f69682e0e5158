/// <summary>
/// Holds four fixed GPU test lists, built once in the static constructor. The full run has three
/// units, the quick run has the first two, and two single-unit lists hold the first and the third.
/// Each Unit pairs Group.Gpu with a cached name and an integer, and the same name gets a smaller
/// integer in the shorter lists.
/// </summary>
internal static class GpuBenchmarkSuites {
    /// <summary>
    /// A mutable flag that other code can switch at runtime; it starts as false.
    /// </summary>
    internal static bool ShouldUseOpenCL = false;

    static GpuBenchmarkSuites() {
        // Cons prepends, so the nested calls keep the written order, with integers 25, 15 and 30.
        GpuBenchmarks = Microsoft.FSharp.Collections.FSharpList<Renvato.TestTypes.Unit>.Cons(new Renvato.TestTypes.Unit(Renvato.TestTypes.Group.Gpu, StringCache.abe(-388431855), 25), Microsoft.FSharp.Collections.FSharpList<Renvato.TestTypes.Unit>.Cons(new Renvato.TestTypes.Unit(Renvato.TestTypes.Group.Gpu, StringCache.abe(-388431837), 15), Microsoft.FSharp.Collections.FSharpList<Renvato.TestTypes.Unit>.Cons(new Renvato.TestTypes.Unit(Renvato.TestTypes.Group.Gpu, StringCache.abe(-388431812), 30), Microsoft.FSharp.Collections.FSharpList<Renvato.TestTypes.Unit>.Empty)));
        // Reuses the first two names with smaller integers: 10 instead of 25, and 5 instead of 15.
        GpuQuickBenchmarks = Microsoft.FSharp.Collections.FSharpList<Renvato.TestTypes.Unit>.Cons(new Renvato.TestTypes.Unit(Renvato.TestTypes.Group.Gpu, StringCache.abe(-388431855), 10), Microsoft.FSharp.Collections.FSharpList<Renvato.TestTypes.Unit>.Cons(new Renvato.TestTypes.Unit(Renvato.TestTypes.Group.Gpu, StringCache.abe(-388431837), 5), Microsoft.FSharp.Collections.FSharpList<Renvato.TestTypes.Unit>.Empty));
        GpuSingleBenchmark = Microsoft.FSharp.Collections.FSharpList<Renvato.TestTypes.Unit>.Cons(new Renvato.TestTypes.Unit(Renvato.TestTypes.Group.Gpu, StringCache.abe(-388431855), 10), Microsoft.FSharp.Collections.FSharpList<Renvato.TestTypes.Unit>.Empty);
        // Contains only the third unit, with the same integer (30) it has in the full list.
        GpuLongBenchmark = Microsoft.FSharp.Collections.FSharpList<Renvato.TestTypes.Unit>.Cons(new Renvato.TestTypes.Unit(Renvato.TestTypes.Group.Gpu, StringCache.abe(-388431812), 30), Microsoft.FSharp.Collections.FSharpList<Renvato.TestTypes.Unit>.Empty);
    }
    internal static readonly Microsoft.FSharp.Collections.FSharpList<Renvato.TestTypes.Unit> GpuBenchmarks, GpuQuickBenchmarks, GpuSingleBenchmark, GpuLongBenchmark;
}
