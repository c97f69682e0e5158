/*
 * Runs GPU benchmark sub-tests and packages each outcome as a TestTypes.SubResult in Group.Gpu.
 * runTestUnit dispatches a unit's key to one of three runners. run3dTest launches a
 * platform-specific executable, takes one prefixed line of its standard output as JSON frame
 * timings and averages their milliseconds. runComputeTest probes a native library, then scores
 * through OpenCL. runMemoryTest scores two OpenCL transfers. Each runner brackets its work with
 * SensorTask.start and SensorTask.stop to attach sensor readings, and turns failures of that work
 * into a score of -1. shouldUseOpenCL is written by the compute runner and read by the memory
 * runner, so the order of calls matters.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime;
using System.Resources;
using System.Collections;
using System.Linq;
using System.Threading.Tasks;
using CliWrap.Buffered;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Renvato;

[CompilationMapping(SourceConstructFlags.Module)]
public static partial class GpuTest
  {
    /// <summary>
    /// Cdecl P/Invoke into the native library. runComputeTest calls it with 1 and treats a negative
    /// return, or any exception such as the library failing to load, as an unusable native path.
    /// </summary>
    [DllImport("nb.dll", EntryPoint = "b1", CallingConvention = CallingConvention.Cdecl)]
    public static extern int NativeComputeTest([In] int iterations);
    /// <summary>
    /// Backed by GpuBenchmarkSuites.ShouldUseOpenCL, so setting this flag also changes that shared
    /// value; runComputeTest sets it and runMemoryTest reads it, so the compute test must run
    /// first.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Value)]
    public static bool shouldUseOpenCL
    {
        [DebuggerNonUserCode]
        get
        {
            return GpuBenchmarkSuites.ShouldUseOpenCL;
        }
        [DebuggerNonUserCode]
        set
        {
            GpuBenchmarkSuites.ShouldUseOpenCL = value;
        }
    }
    public static TestTypes.SubResult[] run3dTest()
    {
        // Sensors start before the system lookup and the process launch, so the sampled window
        // covers the whole run. They are stopped only when the result is built after the
        // try/catch.
        System.Tuple<System.Threading.Tasks.Task<FSharpList<InfoTypes.Sensors>>, System.Threading.CancellationTokenSource> mainSensorTask = SensorTask.start();
        System.Threading.CancellationTokenSource cancellationTokenSource = new System.Threading.CancellationTokenSource();
        // The token cancels the external run after 120 seconds. The cancellation surfaces as an
        // exception from GetResult, and the catch below turns it into a score of -1.
        cancellationTokenSource.CancelAfter(TimeSpan.FromSeconds(120.0));
        InfoTypes.SystemInfo systemInfo = SystemInfo.get();
        // The argument always carries a random seven-character string; a third suffix is added
        // only when neither of the two substrings appears in the GPU part string.
        string text = (!systemInfo.partStrings.gpu.Contains(StringCache.abe(-388421706)) && !systemInfo.partStrings.gpu.Contains(StringCache.abe(-388421683)))
            ? string.Concat(new object[] { StringCache.abe(-388421678), PartService.randomStr.Invoke(7) })
            : string.Concat(new object[] { StringCache.abe(-388421678), PartService.randomStr.Invoke(7), StringCache.abe(-388421661) });
        // Windows is checked first, then macOS. Any other platform gets the third path. All three
        // paths are relative to the application's base directory.
        string fileName = (!RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
            ? ((!RuntimeInformation.IsOSPlatform(OSPlatform.OSX))
                ? (AppDomain.CurrentDomain.BaseDirectory + StringCache.abe(-388421826))
                : (AppDomain.CurrentDomain.BaseDirectory + StringCache.abe(-388421862)))
            : (AppDomain.CurrentDomain.BaseDirectory + StringCache.abe(-388421642));
        // Stays null, which is F# None, unless a matching output line is found. It is handed to
        // SubResult as the raw timing payload.
        FSharpOption<string> output = null;
        double memberScore;
        try
        {
            // Because validation is None, a non-zero exit code does not throw and the output is
            // still parsed. The call blocks synchronously on the async run. Splitting on '\n'
            // alone leaves a trailing '\r' on lines that end in "\r\n".
            string[] array = CliWrap.Cli.Wrap(fileName)
                                  .WithArguments(text)
                                  .WithValidation(CliWrap.CommandResultValidation.None)
                                  .ExecuteBufferedAsync(cancellationTokenSource.Token)
                                  .Task
                                  .GetAwaiter()
                                  .GetResult()
                                  .StandardOutput
                                  .Split('\n');
            // Only the first line accepted by StartsWithFilter is used, and later matches are
            // ignored. The result is None when no line matches.
            FSharpOption<string> text2 = ArrayModule.TryFind<string>(StartsWithFilter.Instance, array);

            if (text2 != null)
            {
                string text3 = text2.Value;
                // output is set before parsing, so a parse failure below still reports this raw
                // text alongside a score of -1. A matched line shorter than nine characters makes
                // Substring throw, which also ends in -1.
                output = FSharpOption<string>.Some(text3.Substring(9));
                // The same nine-character cut is wrapped between two cached strings and
                // deserialised with a default JsonConfig into FrameTimingsObj. Its single field
                // holds the list of timings.
                FrameTimingsObj frameTimingsObj = FSharp.Json.Json.deserializeEx<FrameTimingsObj>(FSharp.Json.JsonConfig.create(null, null, null, null, null, null), StringCache.abe(-388421809) + text3.Substring(9) + StringCache.abe(-388421795));
                FSharpList<GpuTest.FrameTimings> timings = frameTimingsObj.TimingItems;

                // A null TailOrNull means the F# list is empty. Throwing here sends control to the
                // catch, giving -1 and ruling out a division by zero below.
                if (timings.TailOrNull == null)
                {
                    throw new ArgumentException(LanguagePrimitives.ErrorStrings.InputSequenceEmptyString,
                        StringCache.abe(-388430784));
                }

                // Walks the list by hand, summing Millis into num and counting items into num2.
                // For t values 16.0, 17.0 and 18.5 this gives num = 51.5 and num2 = 3.
                double num = 0.0;
                int num2 = 0;
                FSharpList<GpuTest.FrameTimings> source = timings;
                FSharpList<GpuTest.FrameTimings> tailOrNull = source.TailOrNull;

                while (tailOrNull != null)
                {
                    GpuTest.FrameTimings headOrDefault = source.HeadOrDefault;
                    num += headOrDefault.Millis;
                    num2++;
                    source = tailOrNull;
                    tailOrNull = source.TailOrNull;
                }

                // Math.Round to two decimals uses the default to-even midpoint rule. Continuing
                // the example, 51.5 / 3 = 17.1666… becomes 17.17.
                memberScore = Math.Round(num / (double)num2, 2);
            }
            else
            {
                // -1 marks a run whose output had no timings line.
                memberScore = -1.0;
            }
        }
        catch (Exception)
        {
            memberScore = -1;
        }

        // SensorTask.stop runs here, after the try/catch, so it is reached on the success path and
        // on caught failures alike. The first cached key also matches the key runTestUnit uses to
        // pick this test.
        return new[]
        {
            new TestTypes.SubResult(TestTypes.Group.Gpu, StringCache.abe(-388431812), memberScore,
                        SensorTask.stop(mainSensorTask.Item1, mainSensorTask.Item2), output)
        };
    }
    /// <summary>
    /// Tries the native path first and falls back to openClComputeScore(true) when it is unusable; any failure
    /// gives score -1 with no sensor data.
    /// </summary>
    public static TestTypes.SubResult[] runComputeTest()
    {
        try
        {
            int num;

            try
            {
                // The native return value only chooses the path. On the non-OpenCL branch it is
                // overwritten by the OpenCL call below and never reported.
                num = NativeComputeTest(1);
            }
            catch (Exception)
            {
                num = -1;
            }

            // The fallback is chosen only on Windows; elsewhere a failed probe still runs
            // openClComputeScore(false).
            shouldUseOpenCL = ((num < 0) && RuntimeInformation.IsOSPlatform(OSPlatform.Windows));

            // On this branch the reduced OpenCL run happens directly, and no retry follows.
            if (shouldUseOpenCL)
            {
                System.Tuple<System.Threading.Tasks.Task<FSharpList<InfoTypes.Sensors>>, System.Threading.CancellationTokenSource> tuple = SensorTask.start();
                System.Threading.Tasks.Task<FSharpList<InfoTypes.Sensors>> item = tuple.Item1;
                System.Threading.CancellationTokenSource item2 = tuple.Item2;
                int num2;
                FSharpList<TestTypes.SensorData> openClSensorData;
                // The finally stops sensors even if scoring throws. The exception then reaches the
                // outer catch, which returns -1 with an empty sensor list and drops these
                // readings.
                try { num2 = openClComputeScore(true); }
                finally { openClSensorData = SensorTask.stop(item, item2); }

                return new[]
                {
                    new TestTypes.SubResult(TestTypes.Group.Gpu, StringCache.abe(-388431855), num2,
                                            openClSensorData, null)
                };
            }

            System.Tuple<System.Threading.Tasks.Task<FSharpList<InfoTypes.Sensors>>, System.Threading.CancellationTokenSource> tuple2 = SensorTask.start();
            System.Threading.Tasks.Task<FSharpList<InfoTypes.Sensors>> item3 = tuple2.Item1;
            System.Threading.CancellationTokenSource item4 = tuple2.Item2;

            // Sensors are stopped before a possible retry, so the readings cover only the first
            // attempt, not the openClComputeScore(true) rerun.
            FSharpList<TestTypes.SensorData> sensorData;
            try { num = openClComputeScore(false); }
            finally { sensorData = SensorTask.stop(item3, item4); }

            // A result of 0, or -1 on Windows, triggers one retry with openClComputeScore(true); the retry's
            // value is reported even if it is also 0 or -1.
            if (num == 0 || (num == -1 && RuntimeInformation.IsOSPlatform(OSPlatform.Windows)))
            {
                // This retry runs outside any sensor window.
                num = openClComputeScore(true);
            }

            return new[]
            {
                new TestTypes.SubResult(TestTypes.Group.Gpu, StringCache.abe(-388431855),
                                        num, sensorData, null)
            };
        }
        catch (Exception)
        {
            // Any exception, including one from SensorTask.start or SensorTask.stop, ends up here
            // as -1 with no sensor data.
            return new[]
            {
                new TestTypes.SubResult(TestTypes.Group.Gpu, StringCache.abe(-388431855), -1,
                                        ListModule.Empty<TestTypes.SensorData>(), null)
            };
        }
    }
    /// <summary>
    /// Returns two sub-results in a fixed order, each scored by openClMemoryScore with false and then true; both
    /// share one sensor list.
    /// </summary>
    public static TestTypes.SubResult[] runMemoryTest()
    {
        try
        {
            // This flag is true only when runComputeTest on Windows found the native probe
            // unusable. Memory scoring is then skipped, and both entries report -1 with no
            // sensors.
            if (shouldUseOpenCL)
            {
                return new[]
                {
                    new TestTypes.SubResult(TestTypes.Group.Gpu, StringCache.abe(-388425085), -1,
                        ListModule.Empty<TestTypes.SensorData>(), null),
                    new TestTypes.SubResult(TestTypes.Group.Gpu, StringCache.abe(-388424836), -1,
                        ListModule.Empty<TestTypes.SensorData>(), null)
                };
            }

            System.Tuple<System.Threading.Tasks.Task<FSharpList<InfoTypes.Sensors>>, System.Threading.CancellationTokenSource> tuple = SensorTask.start();
            System.Threading.Tasks.Task<FSharpList<InfoTypes.Sensors>> item = tuple.Item1;
            System.Threading.CancellationTokenSource item2 = tuple.Item2;
            int num, num2;
            FSharpList<TestTypes.SensorData> fSharpList;
            // Both transfers share one sensor window. If the first throws, the second never runs;
            // the finally still stops the sensors, and the outer catch returns -1 for both.
            try { num = openClMemoryScore(false); num2 = openClMemoryScore(true); }
            finally { fSharpList = SensorTask.stop(item, item2); }

            // Both sub-results hold the same list reference.
            return new[]
            {
                new TestTypes.SubResult(TestTypes.Group.Gpu, StringCache.abe(-388425085), num, fSharpList,
                                        null),
                new TestTypes.SubResult(TestTypes.Group.Gpu, StringCache.abe(-388424836), num2, fSharpList,
                                        null)
            };
        }
        catch (Exception)
        {
            return new[]
            {
                new TestTypes.SubResult(TestTypes.Group.Gpu, StringCache.abe(-388425085), -1,
                                        ListModule.Empty<TestTypes.SensorData>(), null),
                new TestTypes.SubResult(TestTypes.Group.Gpu, StringCache.abe(-388424836), -1,
                                        ListModule.Empty<TestTypes.SensorData>(), null)
            };
        }
    }
    /// <summary>
    /// GPU compute figure through OpenCL, in thousands of kernel work items a second; true asks for
    /// the smaller retry run. -1 when there is no OpenCL device.
    /// </summary>
    public static int openClComputeScore(bool reduced)
    {
        // 262144 is 2^18 and 16384 is 2^14, so the reduced run asks for one sixteenth of the full
        // size.
        return OpenClSetup.RunKernel(reduced ? 16384u : 262144u);
    }
    /// <summary>
    /// GPU memory figure through OpenCL in MB/s: false copies to the device, true reads back. -1
    /// when there is no OpenCL device.
    /// </summary>
    public static int openClMemoryScore(bool read)
    {
        // The flag is passed straight to RunTransfer. runMemoryTest calls this once with false and
        // once with true.
        return OpenClSetup.RunTransfer(read);
    }
    /// <summary>
    /// Compares unit.key against three cached keys with ordinal, case-sensitive string.Equals. A
    /// key matching none of them throws ArgumentException with the key appended, and nothing here
    /// catches it.
    /// </summary>
    public static TestTypes.SubResult[] runTestUnit(TestTypes.Unit unit)
    {
        string code = unit.key;
        if (string.Equals(code, StringCache.abe(-388431812)))
        {
            return run3dTest();
        }

        if (string.Equals(code, StringCache.abe(-388431855)))
        {
            return runComputeTest();
        }

        if (string.Equals(code, StringCache.abe(-388431837)))
        {
            return runMemoryTest();
        }

        throw new ArgumentException(StringCache.abe(-388421946) + code);
    }
    /// <summary>
    /// These four lists are read from GpuBenchmarkSuites on every get, and nothing here caches
    /// them.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Value)]
    public static FSharpList<TestTypes.Unit> testUnits
    {
        [DebuggerNonUserCode]
        get
        {
            return GpuBenchmarkSuites.GpuBenchmarks;
        }
    }
    [CompilationMapping(SourceConstructFlags.Value)]
    public static FSharpList<TestTypes.Unit> testUnitsNo3d
    {
        [DebuggerNonUserCode]
        get
        {
            return GpuBenchmarkSuites.GpuQuickBenchmarks;
        }
    }
    [CompilationMapping(SourceConstructFlags.Value)]
    public static FSharpList<TestTypes.Unit> testUnitsReduced
    {
        [DebuggerNonUserCode]
        get
        {
            return GpuBenchmarkSuites.GpuSingleBenchmark;
        }
    }
    [CompilationMapping(SourceConstructFlags.Value)]
    public static FSharpList<TestTypes.Unit> bottleneckTestUnits
    {
        [DebuggerNonUserCode]
        get
        {
            return GpuBenchmarkSuites.GpuLongBenchmark;
        }
    }
    /// <summary>
    /// A record for one frame-timing entry. The JSON names t, n and b map to its three properties,
    /// which are backed by the internal fields. Ordering and equality look at Millis first, then
    /// FrameTotal, then SampleTotal.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class FrameTimings : IEquatable<GpuTest.FrameTimings>, System.Collections.IStructuralEquatable, IComparable<GpuTest.FrameTimings>, System.IComparable, System.Collections.IStructuralComparable
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly double Millis;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly int FrameTotal;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly int SampleTotal;

        /// <summary>
        /// DynamicDependency keeps the fields and properties when the app is trimmed, so the
        /// reflection-based JSON reader can still find them.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(GpuTest.FrameTimings))]
        public FrameTimings(double t, int n, int b)
        {
            this.Millis = t;
            this.FrameTotal = n;
            this.SampleTotal = b;
        }
        [CompilationMapping(SourceConstructFlags.Field, 0)]
        [FSharp.Json.JsonField("t")]
        public double Milliseconds
        {
            [DebuggerNonUserCode]
            get
            {
                return this.Millis;
            }
        }
        [CompilationMapping(SourceConstructFlags.Field, 1)]
        [FSharp.Json.JsonField("n")]
        public int Frames
        {
            [DebuggerNonUserCode]
            get
            {
                return this.FrameTotal;
            }
        }
        [CompilationMapping(SourceConstructFlags.Field, 2)]
        [FSharp.Json.JsonField("b")]
        public int Samples
        {
            [DebuggerNonUserCode]
            get
            {
                return this.SampleTotal;
            }
        }
        public override string ToString()
        {
            // Formats through F# printf with a cached format string applied to this record.
            return Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<GpuTest.FrameTimings, string>>(new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<GpuTest.FrameTimings, string>, Microsoft.FSharp.Core.Unit, string, string, GpuTest.FrameTimings>(StringCache.abe(-388430450))).Invoke(this);
        }
        /// <summary>
        /// A null record sorts before a non-null one, and two nulls compare equal.
        /// </summary>
        public int CompareTo(GpuTest.FrameTimings obj)
        {
            if ((object)this != null)
            {
                if ((object)obj != null)
                {
                    System.Collections.IComparer genericComparer = LanguagePrimitives.GenericComparer;
                    double val = this.Millis;
                    double val2 = obj.Millis;
                    int num;

                    if (val < val2)
                    {
                        num = -1;
                    }
                    else if (val > val2)
                    {
                        num = 1;
                    }
                    else if (val == val2)
                    {
                        num = 0;
                    }
                    else
                    {
                        // Reached only when at least one Millis is NaN, since every ordered pair
                        // is settled by the three checks above. The generic comparer then decides.
                        num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<double>(genericComparer, val, val2);
                    }

                    int num2 = num;

                    if (num2 < 0)
                    {
                        return num2;
                    }

                    if (num2 > 0)
                    {
                        return num2;
                    }

                    genericComparer = LanguagePrimitives.GenericComparer;
                    int num3 = this.FrameTotal;
                    int num4 = obj.FrameTotal;
                    // (a > b) - (a < b) yields -1, 0 or 1 without subtracting, so it cannot
                    // overflow. For FrameTotal 5 against 7 it gives 0 - 1 = -1.
                    int num5 = ((num3 > num4) ? 1 : 0) - ((num3 < num4) ? 1 : 0);

                    if (num5 < 0)
                    {
                        return num5;
                    }

                    if (num5 > 0)
                    {
                        return num5;
                    }

                    genericComparer = LanguagePrimitives.GenericComparer;
                    num3 = this.SampleTotal;
                    num4 = obj.SampleTotal;
                    return ((num3 > num4) ? 1 : 0) - ((num3 < num4) ? 1 : 0);
                }

                return 1;
            }

            if ((object)obj != null)
            {
                return -1;
            }

            return 0;
        }
        public int CompareTo(object obj)
        {
            // A non-FrameTimings argument makes the cast throw InvalidCastException. A null
            // argument passes through as null and compares as 1.
            return CompareTo((GpuTest.FrameTimings)obj);
        }
        /// <summary>
        /// Uses the same field order as CompareTo(FrameTimings), but a NaN Millis is ordered by the
        /// caller's comparer instead of the generic one.
        /// </summary>
        public int CompareTo(object obj, System.Collections.IComparer comp)
        {
            int num;
            int num2;
            int num3;
            double val;
            double val2;
            int num4;
            GpuTest.FrameTimings obj2 = (GpuTest.FrameTimings)obj;

            if ((object)this != null)
            {
                if ((object)(GpuTest.FrameTimings)obj != null)
                {
                    val = this.Millis;
                    val2 = obj2.Millis;
                    int num5;

                    if (val < val2)
                    {
                        num5 = -1;
                    }
                    else if (val > val2)
                    {
                        num5 = 1;
                    }
                    else if (val == val2)
                    {
                        num5 = 0;
                    }
                    else
                    {
                        num5 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<double>(comp, val, val2);
                    }

                    num4 = num5;

                    if (num4 < 0)
                    {
                        return num4;
                    }

                    if (num4 > 0)
                    {
                        return num4;
                    }

                    num = this.FrameTotal;
                    num2 = obj2.FrameTotal;
                    num3 = ((num > num2) ? 1 : 0) - ((num < num2) ? 1 : 0);

                    if (num3 < 0)
                    {
                        return num3;
                    }

                    if (num3 > 0)
                    {
                        return num3;
                    }

                    num = this.SampleTotal;
                    num2 = obj2.SampleTotal;
                    return ((num > num2) ? 1 : 0) - ((num < num2) ? 1 : 0);
                }

                return 1;
            }

            if ((object)(GpuTest.FrameTimings)obj != null)
            {
                return -1;
            }

            return 0;
        }
        public int GetHashCode(System.Collections.IEqualityComparer comp)
        {
            if ((object)this != null)
            {
                int num = 0;
                // Starts from 0 and folds in SampleTotal, then FrameTotal, then the comparer's
                // hash of Millis. Each step adds the constant and the previous value shifted left
                // 6 and right 2. With SampleTotal 3 the first step gives -1640531527 + 3 =
                // -1640531524.
                num = -1640531527 + (this.SampleTotal + ((num << 6) + (num >> 2)));
                num = -1640531527 + (this.FrameTotal + ((num << 6) + (num >> 2)));
                return -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<double>(comp, this.Millis) + ((num << 6) + (num >> 2)));
            }

            return 0;
        }
        public override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }
        /// <summary>
        /// Uses == on Millis, so a NaN is never equal here. The comparer argument is not consulted
        /// for any field.
        /// </summary>
        public bool Equals(GpuTest.FrameTimings obj, System.Collections.IEqualityComparer comp)
        {
            if ((object)this != null)
            {
                if ((object)obj != null)
                {
                    if (this.Millis == obj.Millis)
                    {
                        if (this.FrameTotal == obj.FrameTotal)
                        {
                            return this.SampleTotal == obj.SampleTotal;
                        }

                        return false;
                    }

                    return false;
                }

                return false;
            }

            return (object)obj == null;
        }
        /// <summary>
        /// Returns false for null or for any object that is not a FrameTimings.
        /// </summary>
        public bool Equals(object obj, System.Collections.IEqualityComparer comp)
        {
            GpuTest.FrameTimings other = obj as GpuTest.FrameTimings;

            if ((object)other != null)
            {
                return Equals(other, comp);
            }

            return false;
        }
        public bool Equals(GpuTest.FrameTimings obj)
        {
            if ((object)this != null)
            {
                if ((object)obj != null)
                {
                    double val = this.Millis;
                    double val2 = obj.Millis;
                    bool num;

                    if (val == val2)
                    {
                        num = true;
                    }
                    else
                    {
                        // val != val holds only for NaN, so here two NaN values count as equal,
                        // unlike the comparer overload above.
                        if (val != val)
                        {
                            num = !(val2 == val2);
                        }
                        else
                        {
                            num = false;
                        }
                    }

                    if (num)
                    {
                        if (this.FrameTotal == obj.FrameTotal)
                        {
                            return this.SampleTotal == obj.SampleTotal;
                        }

                        return false;
                    }

                    return false;
                }

                return false;
            }

            return (object)obj == null;
        }
        public override bool Equals(object obj)
        {
            GpuTest.FrameTimings other = obj as GpuTest.FrameTimings;

            if ((object)other != null)
            {
                return Equals(other);
            }

            return false;
        }
    }
    /// <summary>
    /// Top-level JSON shape for run3dTest. Its one field carries no JsonField attribute, so its
    /// JSON key comes from the property name.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class FrameTimingsObj : IEquatable<GpuTest.FrameTimingsObj>, System.Collections.IStructuralEquatable, IComparable<GpuTest.FrameTimingsObj>, System.IComparable, System.Collections.IStructuralComparable
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly FSharpList<GpuTest.FrameTimings> TimingItems;

        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(GpuTest.FrameTimingsObj))]
        public FrameTimingsObj(FSharpList<GpuTest.FrameTimings> timings)
        {
            this.TimingItems = timings;
        }
        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public FSharpList<GpuTest.FrameTimings> timings
        {
            [DebuggerNonUserCode]
            get
            {
                return this.TimingItems;
            }
        }
        public override string ToString()
        {
            return Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<GpuTest.FrameTimingsObj, string>>(new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<GpuTest.FrameTimingsObj, string>, Microsoft.FSharp.Core.Unit, string, string, GpuTest.FrameTimingsObj>(StringCache.abe(-388430450))).Invoke(this);
        }
        public int CompareTo(GpuTest.FrameTimingsObj obj)
        {
            if ((object)this != null)
            {
                if ((object)obj != null)
                {
                    System.Collections.IComparer genericComparer = LanguagePrimitives.GenericComparer;
                    FSharpList<GpuTest.FrameTimings> left = this.TimingItems;
                    FSharpList<GpuTest.FrameTimings> right = obj.TimingItems;
                    // Delegates to the F# list's structural comparison, which walks both lists
                    // element by element using FrameTimings ordering.
                    return ((System.Collections.IStructuralComparable)left).CompareTo(right, genericComparer);
                }

                return 1;
            }

            if ((object)obj != null)
            {
                return -1;
            }

            return 0;
        }
        public int CompareTo(object obj)
        {
            return CompareTo((GpuTest.FrameTimingsObj)obj);
        }
        public int CompareTo(object obj, System.Collections.IComparer comp)
        {
            GpuTest.FrameTimingsObj orig = (GpuTest.FrameTimingsObj)obj;

            if ((object)this != null)
            {
                if ((object)(GpuTest.FrameTimingsObj)obj != null)
                {
                    FSharpList<GpuTest.FrameTimings> left = this.TimingItems;
                    FSharpList<GpuTest.FrameTimings> right = orig.TimingItems;
                    return ((System.Collections.IStructuralComparable)left).CompareTo(right, comp);
                }

                return 1;
            }

            if ((object)(GpuTest.FrameTimingsObj)obj != null)
            {
                return -1;
            }

            return 0;
        }
        public int GetHashCode(System.Collections.IEqualityComparer comp)
        {
            if ((object)this != null)
            {
                int num = 0;
                // Applies the same mixing step as FrameTimings, over the list's structural hash
                // alone.
                num = -1640531527 + (((System.Collections.IStructuralEquatable)this.TimingItems).GetHashCode(comp) + ((num << 6) + (num >> 2)));
                return num;
            }

            return 0;
        }
        public override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }
        public bool Equals(GpuTest.FrameTimingsObj obj, System.Collections.IEqualityComparer comp)
        {
            if ((object)this != null)
            {
                if ((object)obj != null)
                {
                    FSharpList<GpuTest.FrameTimings> left = this.TimingItems;
                    FSharpList<GpuTest.FrameTimings> right = obj.TimingItems;
                    return ((System.Collections.IStructuralEquatable)left).Equals(right, comp);
                }

                return false;
            }

            return (object)obj == null;
        }
        public bool Equals(object obj, System.Collections.IEqualityComparer comp)
        {
            GpuTest.FrameTimingsObj point2 = obj as GpuTest.FrameTimingsObj;

            if ((object)point2 != null)
            {
                return Equals(point2, comp);
            }

            return false;
        }
        public bool Equals(GpuTest.FrameTimingsObj obj)
        {
            if ((object)this != null)
            {
                if ((object)obj != null)
                {
                    // Generic ER equality over the lists, so NaN Millis values compare equal, as
                    // in FrameTimings.Equals(FrameTimings).
                    return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpList<GpuTest.FrameTimings>>(this.TimingItems, obj.TimingItems);
                }

                return false;
            }

            return (object)obj == null;
        }
        public override bool Equals(object obj)
        {
            GpuTest.FrameTimingsObj other = obj as GpuTest.FrameTimingsObj;

            if ((object)other != null)
            {
                return Equals(other);
            }

            return false;
        }
    }
    /// <summary>
    /// An F# function object used as the predicate for ArrayModule.TryFind in run3dTest. The single
    /// Instance is reused for every search.
    /// </summary>
    [Serializable]
    internal sealed class StartsWithFilter : FSharpFunc<string, bool>
    {
        [DebuggerNonUserCode]
        internal StartsWithFilter() { }
        internal static readonly GpuTest.StartsWithFilter Instance = new GpuTest.StartsWithFilter();
        public override bool Invoke(string x)
        {
            // StartsWith(string) without a StringComparison argument compares using the current
            // culture.
            return x.StartsWith(StringCache.abe(-388421722));
        }
    }

}
