/*
 * Estimates the CPU's current clock frequency on Windows. It puts the processor under a short
 * artificial load and takes two snapshots of per-processor performance-state hit counters through
 * NtQuerySystemInformation about 50 ms apart. It then weights each state's hit growth by that
 * state's percentage of a known frequency. The structs mirror the returned buffer: a distribution
 * header with a processor count and an offset, then one states record per processor holding
 * hit/percent pairs, read out with CopyStructFromPtr. A small generic tree with a flatten function
 * sits alongside.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

namespace Renvato.Windows;

public static class ClockFrequency
{
    [DllImport("ntdll.dll")]
    public static extern NtStatus NtQuerySystemInformation(int InfoClass, IntPtr Info, uint Size, ref uint outLength);

    public enum NtStatus : uint
    {
        Success = 0x00000000,
        InfoLengthMismatch = 0xC0000004
    }

    /// <summary>
    /// Explicit offsets overlay LowPart and HighPart on the low and high 32 bits of QuadPart, as
    /// laid out on little-endian Windows.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 8)]
    public struct LargeInteger
    {
        [FieldOffset(0)]
        public long QuadPart;
        [FieldOffset(0)]
        internal uint lowWord;
        [FieldOffset(4)]
        internal int highWord;

        public uint LowPart => lowWord;
        public int HighPart => highWord;
    }

    public struct ProcPerfHits
    {
        internal LargeInteger hitData;
        internal uint percent;

        public LargeInteger Hits => hitData;
        public uint PercentFrequency => percent;
    }

    public struct ProcPerfDist
    {
        internal uint procCount;
        // To the Result from Buffer's offset.
        internal uint dataOffset;

        public uint ProcessorCount => procCount;
        public uint Offset0 => dataOffset;
    }

    public struct ProcPerfStates
    {
        // Processor Number.
        internal uint processorIndex;
        internal uint stateTotal;
        /// <summary>
        /// Only two hit/percent pairs are marshalled per record, which is why a StateCount other
        /// than 2 marks the estimate as unusable.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public ProcPerfHits[] States;

        public uint ProcessorNumber => processorIndex;
        public uint StateCount => stateTotal;
    }

    public abstract class Tree<T>
    {
        internal Tree()
        {
        }

        public class Leaf : Tree<T>
        {
            public Leaf(T item)
            {
                Item = item;
            }

            public T Item { get; }
        }

        public class Branch : Tree<T>
        {
            public Branch(FSharpList<Tree<T>> item)
            {
                Item = item;
            }

            public FSharpList<Tree<T>> Item { get; }
        }
    }

    /// <summary>
    /// Works depth-first, left to right: a branch maps flatten over its children and concatenates
    /// the lists, and a leaf becomes a one-item list.
    /// </summary>
    public static FSharpList<T> flatten<T>(Tree<T> l)
    {
        if (l is Tree<T>.Branch branch)
            return ListModule.Concat(ListModule.Map(FSharpFunc<Tree<T>, FSharpList<T>>.FromConverter(flatten<T>), branch.Item));

        var leaf = (Tree<T>.Leaf)l;
        return FSharpList<T>.Cons(leaf.Item, FSharpList<T>.Empty);
    }

    public static T CopyStructFromPtr<T>(IntPtr ptr)
    {
        var targetType = typeof(T);
        // Non-generic types are marshalled as they are, while a generic T is passed to
        // PtrToStructure as its open generic definition.
        var targetGeneric = targetType.IsGenericType
            ? targetType.GetGenericTypeDefinition()
            : targetType;

        return (T)Marshal.PtrToStructure(ptr, targetGeneric);
    }

    public static double EstimateCpuFrequency(int cpuProcessorCount, double knownFrequency)
    {
        try
        {
            var currentDistPtr = Marshal.AllocHGlobal(64 * 1024);
            var error = false;
            uint returnLength = 0;

            // Load the CPU for a while
            var cancel = new CancellationTokenSource();

            // The load starts before the first snapshot, with a 50 ms wait so the counters reflect
            // a busy processor.
            var job = PartService.runDummyLoad(cancel.Token);
            FSharpAsync.Start(job, null);
            Thread.Sleep(50);
            // A failed query flags the result as unusable, like a state-count mismatch below.
            error |= NtQuerySystemInformation(100 // ProcessorPerformanceDistribution
                                     , currentDistPtr
                                     , (uint)(64 * 1024)
                                     , ref returnLength) != NtStatus.Success;
            Thread.Sleep(50);
            // This buffer receives the later snapshot, so every difference below is the second
            // reading minus the first.
            var prevDistPtr = Marshal.AllocHGlobal(64 * 1024);
            error |= NtQuerySystemInformation(100 // ProcessorPerformanceDistribution
                                     , prevDistPtr
                                     , (uint)(64 * 1024)
                                     , ref returnLength) != NtStatus.Success;
            // The header is read from the later buffer, and its offset is used to locate records
            // in both snapshots.
            var dist = CopyStructFromPtr<ProcPerfDist>(prevDistPtr);
            cancel.Cancel();

            List<long[]> IntervalDist(IntPtr distPtr, ProcPerfDist currentDist, int i)
            {
                var ptrs = distPtr.ToInt64() + currentDist.Offset0;

                // Record i starts at Offset0 plus i times the marshalled size of ProcPerfStates.
                var currentStates = CopyStructFromPtr<ProcPerfStates>(new IntPtr(ptrs + (long)Marshal.SizeOf(typeof(ProcPerfStates)) * i));

                if (currentStates.StateCount != 2u)
                    error = true;

                if (currentStates.States == null)
                    throw new ArgumentNullException();

                return currentStates.States
                    .Select(e => new[] { e.Hits.QuadPart, (long)e.PercentFrequency })
                    .ToList();
            }

            // A negative count is clamped to zero, but an empty range makes Aggregate throw, which
            // the catch turns into 0.0.
            var processors = Enumerable.Range(0, Math.Max(cpuProcessorCount, 0)).ToList();

            // Concatenating in processor order keeps both lists aligned pair by pair for the Zip
            // calls.
            var intervalld1 = processors
                .Select(i => IntervalDist(currentDistPtr, dist, i))
                .Aggregate((list1, list2) => list1.Concat(list2).ToList());

            var intervalld2 = processors
                .Select(i => IntervalDist(prevDistPtr, dist, i))
                .Aggregate((list1, list2) => list1.Concat(list2).ToList());

            var interval = intervalld1.Zip(intervalld2, (x, y) => y[0] - x[0]);
            var totalDifference = interval.Sum();

            // Each hit difference is weighted by the state's percent from the first snapshot.
            var intervalAccumulated = intervalld1.Zip(intervalld2, (x, y) => (y[0] - x[0]) * x[1]);
            var acc = intervalAccumulated.Sum();

            // We don't want to leak memory
            Marshal.FreeHGlobal(prevDistPtr);
            Marshal.FreeHGlobal(currentDistPtr);

            // Any failed query or unexpected state count returns knownFrequency unchanged.
            if (error)
                return knownFrequency;

            // For example, hit differences of 30 at 100% and 10 at 50% give acc 3500 and total 40,
            // so 3500/40/100 × 3000 = 2625. If no hits grew, both sums are 0 and the division
            // yields NaN.
            return (double)acc / (double)totalDifference / 100.0 * knownFrequency; // map the actual CPU load to its corresponding frequency
        }
        catch (Exception)
        {
            // Any exception, such as a record with null States or an empty processor range, yields
            // 0.0.
            return 0.0;
        }
    }
}
