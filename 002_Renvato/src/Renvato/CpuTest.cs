using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Threading;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Renvato;

[CompilationMapping(SourceConstructFlags.Module)]
public static class CpuTest
{
    /// <summary>
    /// Keeps each workload's last value reachable so the loops are not optimised away.
    /// </summary>
    internal static long sink;

    /// <summary>
    /// Runs round over and over on each of the threads until seconds have passed and gives the work
    /// done, summed over the threads, per second.
    /// </summary>
    internal static double measure(int threads, int seconds, Func<int, long> round)
    {
        Stopwatch clock = Stopwatch.StartNew();
        long[] counts = new long[threads];
        Thread[] workers = new Thread[threads];
        for (int t = 0; t < threads; t++)
        {
            int index = t;
            workers[t] = new Thread(() =>
            {
                while (clock.Elapsed.TotalSeconds < seconds) counts[index] += round(index);
            });
            workers[t].Start();
        }
        foreach (Thread worker in workers) worker.Join();
        return ArrayModule.Sum<long>(counts) / clock.Elapsed.TotalSeconds;
    }

    /// <summary>
    /// Integer work: one million xorshift steps a round.
    /// </summary>
    internal static long integerRound(int seed)
    {
        ulong x = (ulong)seed * 2654435761UL + 88172645463325252UL;
        for (int i = 0; i < 1000000; i++)
        {
            x ^= x << 13;
            x ^= x >> 7;
            x ^= x << 17;
        }
        Volatile.Write(ref sink, (long)x);
        return 1000000;
    }

    /// <summary>
    /// Hashing work: SHA-256 of 1 MB a round, counted in bytes.
    /// </summary>
    internal static long hashRound(int seed)
    {
        byte[] data = new byte[1 << 20];
        new Random(seed).NextBytes(data);
        byte[] hash = SHA256.HashData(data);
        for (int i = 0; i < 15; i++) hash = SHA256.HashData(data);
        Volatile.Write(ref sink, hash[0]);
        return 16L << 20;
    }

    /// <summary>
    /// Floating-point work: a 64 by 64 Mandelbrot grid, counted in iterations.
    /// </summary>
    internal static long floatRound(int seed)
    {
        long iterations = 0;
        for (int py = 0; py < 64; py++)
        {
            for (int px = 0; px < 64; px++)
            {
                double cr = -2.0 + px * 2.5 / 64, ci = -1.25 + py * 2.5 / 64, zr = 0.0, zi = 0.0;
                int n = 0;
                while (n < 256 && zr * zr + zi * zi <= 4.0)
                {
                    double t = zr * zr - zi * zi + cr;
                    zi = 2.0 * zr * zi + ci;
                    zr = t;
                    n++;
                }
                iterations += n;
            }
        }
        return iterations;
    }

    /// <summary>
    /// Compression work: Deflate of 1 MB of text-like data a round, counted in bytes.
    /// </summary>
    internal static long compressRound(int seed)
    {
        var random = new Random(seed);
        byte[] data = new byte[1 << 20];
        for (int i = 0; i < data.Length; i++) data[i] = (byte)(97 + random.Next(16) * random.Next(2));
        using (var output = new MemoryStream())
        {
            using (var deflate = new DeflateStream(output, CompressionLevel.Optimal, true)) deflate.Write(data, 0, data.Length);
            Volatile.Write(ref sink, output.Length);
        }
        return data.Length;
    }

    /// <summary>
    /// Matrix work: a 128 by 128 double matrix product, counted in floating-point operations.
    /// </summary>
    internal static long matrixRound(int seed)
    {
        const int n = 128;
        double[] a = new double[n * n], b = new double[n * n], c = new double[n * n];
        for (int i = 0; i < a.Length; i++) { a[i] = (i + seed) % 7; b[i] = i % 5; }
        for (int i = 0; i < n; i++)
            for (int k = 0; k < n; k++)
            {
                double aik = a[i * n + k];
                for (int j = 0; j < n; j++) c[i * n + j] += aik * b[k * n + j];
            }
        Volatile.Write(ref sink, (long)c[n + 1]);
        return 2L * n * n * n;
    }

    /// <summary>
    /// Runs one CPU unit for its duration in seconds on the test's threads (-c, else every
    /// processor). The three large figures are work a second; compression is MB/s and the matrix
    /// product MFLOPS. Any failure reports -1 with no sensor readings.
    /// </summary>
    public static TestTypes.SubResult[] runTestUnit(TestTypes.Unit unit)
    {
        FSharpOption<int> threadsOption = State.store.GetState().Test.Threads;
        int threads = threadsOption != null && threadsOption.Value > 0 ? threadsOption.Value : Environment.ProcessorCount;
        string key = unit.key;
        Func<int, long> round;
        double scale;
        if (string.Equals(key, StringCache.abe(-388431704))) { round = integerRound; scale = 1.0; }
        else if (string.Equals(key, StringCache.abe(-388431716))) { round = hashRound; scale = 1.0; }
        else if (string.Equals(key, StringCache.abe(-388431742))) { round = floatRound; scale = 1.0; }
        else if (string.Equals(key, StringCache.abe(-388431501))) { round = compressRound; scale = 1.0 / 1000000.0; }
        else if (string.Equals(key, StringCache.abe(-388431705))) { round = matrixRound; scale = 1.0 / 1000000.0; }
        else throw new ArgumentException($"Unknown test: {key}");

        try
        {
            var sensorTasks = SensorTask.start();
            double value = Math.Round(measure(threads, unit.duration2, round) * scale, 0);
            var sensorData = SensorTask.stop(sensorTasks.Item1, sensorTasks.Item2);
            return new[] { new TestTypes.SubResult(TestTypes.Group.Cpu, key, value, sensorData, null) };
        }
        catch (Exception)
        {
            return new[] { new TestTypes.SubResult(TestTypes.Group.Cpu, key, -1, FSharpList<TestTypes.SensorData>.Empty, null) };
        }
    }

    public static FSharpList<TestTypes.Unit> testUnits => CpuBenchmarkSuite.CpuBenchmarks;
}
