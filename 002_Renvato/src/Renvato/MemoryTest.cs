/*
 * Runs two memory benchmarks and returns each as a one-element SubResult array in the Memory
 * group, with sensor readings covering the measured work. The transfer test times repeated native
 * copies between two unmanaged 32 MiB buffers and reports the best MB/s of 11 rounds. The latency
 * test calls the native block routine for 13 sizes and reports the largest value, with every
 * per-size value attached as JSON. runTestUnit picks a test by comparing the unit key with the
 * StringCache keys that also label the results.
 */
namespace Renvato;

using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Newtonsoft.Json;

public static class MemoryTest
{
    [DllImport("nb.dll", EntryPoint = "a1", CallingConvention = CallingConvention.Cdecl)]
    public static extern int CopyMemory(nint dst, nint src, int size);

    [DllImport("nb.dll", EntryPoint = "b6", CallingConvention = CallingConvention.Cdecl)]
    public static extern int TouchBlock(int sizeKb);

    public static TestTypes.SubResult[] runTransferTest()
    {
        try
        {
            Microsoft.FSharp.Control.FSharpAsync.RunSynchronously(Microsoft.FSharp.Control.FSharpAsync.Sleep(5000), null, null);
            var sensorTasks = SensorTask.start();

            // Both buffers hold 33,554,432 bytes; only this byte count enters the rate, not the
            // buffer contents.
            var bufSize = 32 * 1024 * 1024;
            var src = Marshal.AllocHGlobal(bufSize);
            var dst = Marshal.AllocHGlobal(bufSize);
            var r = 0.0;
            const int durationMs = 500;
            var sw = new Stopwatch();
            FSharpList<TestTypes.SensorData> x;
            try
            {
            // Eleven rounds are measured, and r keeps only the highest rate, so a slow round
            // lowers nothing.
            for (var i = 0; i < 11; i++)
            {
                var inner = 0;
                var y = 1;
                CopyMemory(dst, src, bufSize); //burn some first (power save etc)
                sw.Start();
                // Batches double (1, 2, 4, ...) and time is checked only between batches, so a
                // round can overrun 500 ms by up to one batch; inner ends equal to the number of
                // timed copies.
                while (sw.ElapsedMilliseconds < durationMs)
                {
                    inner += y;
                    for (var j = 0; j != y; j++) CopyMemory(dst, src, bufSize);
                    y *= 2;
                }

                sw.Stop();
                // Bytes per second divided by 1,000,000 gives decimal MB/s: 63 copies in 0.6 s
                // gives 33,554,432 × 63 / 0.6 / 1e6 ≈ 3523.2.
                var val = bufSize * (double)inner / sw.Elapsed.TotalSeconds / 1_000_000.0;
                if (val > r) r = val;
                // Resetting zeroes the stopwatch, so each round gets its own 500 ms window instead
                // of inheriting the previous elapsed time.
                sw.Reset();
            }
            }
            finally
            {
            Marshal.FreeHGlobal(src);
            Marshal.FreeHGlobal(dst);

            // Stopping the sensors in the finally block ends them even when a round throws, and it
            // ensures x is assigned before the return reads it.
            x = SensorTask.stop(sensorTasks.Item1, sensorTasks.Item2);
            }
            // The rate is rounded to a whole number, and null leaves the details option empty.
            return new[] { new TestTypes.SubResult(TestTypes.Group.Memory, StringCache.abe(-388428523), Math.Round(r, 0), x, null) };
        }
        catch (Exception ex)
        {
            // Any failure reports -1 with no sensor readings; one in the timed rounds releases the
            // buffers and the sensor tasks before it.
            return new[] { new TestTypes.SubResult(TestTypes.Group.Memory, StringCache.abe(-388428523), -1, FSharpList<TestTypes.SensorData>.Empty, null) };
        }
    }

    public static TestTypes.SubResult[] runLatencyTest()
    {
        // Thirteen sizes in KB, doubling from 32 up to 131072, are passed to TouchBlock in this
        // order.
        var sizesKb = FSharpList<int>.Cons(32,
            FSharpList<int>.Cons(64,
                FSharpList<int>.Cons(128,
                    FSharpList<int>.Cons(256,
                        FSharpList<int>.Cons(512,
                            FSharpList<int>.Cons(1024,
                                FSharpList<int>.Cons(2048,
                                    FSharpList<int>.Cons(4096,
                                        FSharpList<int>.Cons(8192,
                                            FSharpList<int>.Cons(16384,
                                                FSharpList<int>.Cons(32768,
                                                    FSharpList<int>.Cons(65536,
                                                        FSharpList<int>.Cons(131072,
                                                            FSharpList<int>.Empty)))))))))))));
        try
        {
            var sensorTasks = SensorTask.start();
            FSharpList<int> sizesKbList;
            FSharpList<TestTypes.SensorData> x;
            // Each size's return value keeps its position in the list, and the sensors stop
            // whether or not a call throws.
            try { sizesKbList = ListModule.Map(FuncConvert.FromFunc(new Func<int, int>(TouchBlock)), sizesKb); }
            finally { x = SensorTask.stop(sensorTasks.Item1, sensorTasks.Item2); }

            // If the result list were empty, this would throw into the catch below and produce a
            // -1 result.
            var list = sizesKbList.TailOrNull == null
                ? throw new ArgumentException(LanguagePrimitives.ErrorStrings.InputSequenceEmptyString, nameof(sizesKbList))
                : sizesKbList;

            // The empty F# list has a null TailOrNull, so the loop stops once rest reaches it, and
            // every element after the head is compared.
            var max = list.HeadOrDefault;
            var rest = list.TailOrNull;
            while (rest.TailOrNull != null)
            {
                if (rest.HeadOrDefault > max)
                    max = rest.HeadOrDefault;
                rest = rest.TailOrNull;
            }

            // The headline value is the maximum, and the details carry all per-size values as
            // compact JSON in sizesKb order.
            return new[]
            {
                new TestTypes.SubResult(TestTypes.Group.Memory,
                    StringCache.abe(-388428508), max, x, FSharpOption<string>.Some(JsonConvert.SerializeObject(sizesKbList, Formatting.None,
                        Extensions.SerializerSettings))),
            };
        }
        catch (Exception ex)
        {
            return new[] { new TestTypes.SubResult(TestTypes.Group.Memory, StringCache.abe(-388428508), -1, FSharpList<TestTypes.SensorData>.Empty, null) };
        }
    }

    public static TestTypes.SubResult[] runTestUnit(TestTypes.Unit unit)
    {
        // Keys are compared with ==, which is ordinal and case-sensitive; an unknown key throws,
        // and nothing here catches it.
        return unit.key switch
        {
            var k when k == StringCache.abe(-388428523) => runTransferTest(),

            var k when k == StringCache.abe(-388428508) => runLatencyTest(),

            _ => throw new ArgumentException($"Unknown test: {unit.key}")
        };
    }

    public static FSharpList<TestTypes.Unit> testUnits => TestCatalog.Units;
}
