/*
 * Runs a disk throughput benchmark and a timed stress command, and keeps a single persisted
 * identifier. runStorageTest times four managed passes, random read, random write, sequential read
 * and sequential write, against one shared test file through managedStorageTest. On Windows it
 * repeats all four through the native entry point when a sequential figure comes out below 1.
 * Store is an identifier record whose equality, hashing and ordering depend on that string alone,
 * and StoreData creates its one row on first use. StressCommand.run polls a native probe while a
 * sensor task samples, then reports the highest readings as JSON or as text.
 */
using System;
using System.Collections;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using Argu;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Quotations;
using Microsoft.FSharp.Reflection;

namespace Renvato
{
    public static partial class StorageTest
    {
        /// <summary>
        /// Takes the same three arguments as managedStorageTest, and its return values replace the
        /// managed figures in runStorageTest.
        /// </summary>
        [DllImport("nb.dll", EntryPoint = "c1", CallingConvention = CallingConvention.Cdecl)]
        public static extern int NativeStorageTest(bool isSequential, bool isWriteTest, string path);

        public static TestTypes.SubResult[] runStorageTest()
        {
            try
            {
                // An unset F# option is null here, so the system temp folder is used when no test
                // path is configured.
                FSharpOption<string> configuredPath = State.store.GetState().Test.Path;
                string path = configuredPath != null ? configuredPath.Value : Path.GetTempPath();
                int randomRead = 0;
                int randomWrite = 0;
                int sequentialRead = 0;
                int sequentialWrite = 0;
                bool usedNative = false;

                // When the folder is not writable all four figures stay 0 and are still returned
                // with a "False" tag; -1 only comes from an exception.
                if (isPathWritable(path))
                {
                    // Random read runs first, so on a fresh folder this pass creates the 256 MB
                    // file before its timer starts, and the later passes reuse that file.
                    randomRead = managedStorageTest(false, false, path);
                    // A one-second pause separates every pair of passes.
                    FSharpAsync.RunSynchronously(FSharpAsync.Sleep(1000), null, null);
                    randomWrite = managedStorageTest(false, true, path);
                    FSharpAsync.RunSynchronously(FSharpAsync.Sleep(1000), null, null);
                    sequentialRead = managedStorageTest(true, false, path);
                    FSharpAsync.RunSynchronously(FSharpAsync.Sleep(1000), null, null);
                    sequentialWrite = managedStorageTest(true, true, path);
                    // The test file is removed after the managed passes, so the native passes
                    // start without it and it is removed again afterwards.
                    File.Delete(path + StringCache.abe(-388419326));

                    // The native run replaces all four managed figures, not only the sequential
                    // one that came out as 0.
                    if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows) && (sequentialRead < 1 || sequentialWrite < 1))
                    {
                        usedNative = true;
                        randomRead = NativeStorageTest(false, false, path);
                        FSharpAsync.RunSynchronously(FSharpAsync.Sleep(1000), null, null);
                        randomWrite = NativeStorageTest(false, true, path);
                        FSharpAsync.RunSynchronously(FSharpAsync.Sleep(1000), null, null);
                        sequentialRead = NativeStorageTest(true, false, path);
                        FSharpAsync.RunSynchronously(FSharpAsync.Sleep(1000), null, null);
                        sequentialWrite = NativeStorageTest(true, true, path);
                        File.Delete(path + StringCache.abe(-388419326));
                    }
                }

                // Holds "True" or "False" from bool.ToString, and the same option is shared by all
                // four entries.
                FSharpOption<string> nativeTag = FSharpOption<string>.Some(usedNative.ToString());
                // Entries are always in this order: sequential write, sequential read, random
                // write, random read.
                return new TestTypes.SubResult[]
                {
                    new TestTypes.SubResult(TestTypes.Group.Storage, StringCache.abe(-388425072), sequentialWrite, FSharpList<TestTypes.SensorData>.Empty, nativeTag),
                    new TestTypes.SubResult(TestTypes.Group.Storage, StringCache.abe(-388425030), sequentialRead, FSharpList<TestTypes.SensorData>.Empty, nativeTag),
                    new TestTypes.SubResult(TestTypes.Group.Storage, StringCache.abe(-388425009), randomWrite, FSharpList<TestTypes.SensorData>.Empty, nativeTag),
                    new TestTypes.SubResult(TestTypes.Group.Storage, StringCache.abe(-388424995), randomRead, FSharpList<TestTypes.SensorData>.Empty, nativeTag)
                };
            }
            catch (Exception)
            {
                // Any exception, including one from the native calls or the file deletion, gives
                // -1 for all four entries and no tag.
                return new TestTypes.SubResult[]
                {
                    new TestTypes.SubResult(TestTypes.Group.Storage, StringCache.abe(-388425072), -1, FSharpList<TestTypes.SensorData>.Empty, FSharpOption<string>.None),
                    new TestTypes.SubResult(TestTypes.Group.Storage, StringCache.abe(-388425030), -1, FSharpList<TestTypes.SensorData>.Empty, FSharpOption<string>.None),
                    new TestTypes.SubResult(TestTypes.Group.Storage, StringCache.abe(-388425009), -1, FSharpList<TestTypes.SensorData>.Empty, FSharpOption<string>.None),
                    new TestTypes.SubResult(TestTypes.Group.Storage, StringCache.abe(-388424995), -1, FSharpList<TestTypes.SensorData>.Empty, FSharpOption<string>.None)
                };
            }
        }

        /// <summary>
        /// A folder is writable when a file can be made in it and removed again.
        /// </summary>
        public static bool isPathWritable(string path)
        {
            try
            {
                // A random name keeps the probe from touching the benchmark file.
                string probe = Path.Combine(path, Path.GetRandomFileName());
                File.WriteAllBytes(probe, new byte[1]);
                File.Delete(probe);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Times one pass over the 256 MB test file in the folder and gives MB/s: sequential passes
        /// move 1 MB blocks in order, random passes 4 KB blocks at random offsets. A write pass
        /// ends with a flush to the disk; a read pass makes the file first when it is missing.
        /// </summary>
        public static int managedStorageTest(bool isSequential, bool isWriteTest, string path)
        {
            // 256 × 1024 × 1024 = 268,435,456 bytes.
            const long fileSize = 256L * 1024 * 1024;
            string file = path + StringCache.abe(-388419326);
            int blockSize = isSequential ? 1024 * 1024 : 4096;
            // Sequential: 268,435,456 / 1,048,576 = 256 blocks, covering the whole file once.
            // Random: a fixed 16,384 × 4096 = 67,108,864 bytes, a quarter of the file.
            int blocks = isSequential ? (int)(fileSize / blockSize) : 16384;
            byte[] block = new byte[blockSize];
            // One random block is filled once and reused for every block of both the file creation
            // and the write pass.
            new Random().NextBytes(block);
            // A missing or short file is rebuilt in full before the stopwatch starts, so the
            // creation is never counted in the read figure.
            if (!isWriteTest && (!File.Exists(file) || new FileInfo(file).Length < fileSize))
            {
                using (FileStream create = new FileStream(file, FileMode.Create, FileAccess.Write))
                {
                    for (long written = 0; written < fileSize; written += blockSize) create.Write(block, 0, blockSize);
                }
            }
            Random random = new Random();
            Stopwatch stopwatch = Stopwatch.StartNew();
            // The buffer size equals the block size, and FileShare.None keeps other handles off
            // the file during the pass.
            using (FileStream stream = new FileStream(file, isWriteTest ? FileMode.OpenOrCreate : FileMode.Open, isWriteTest ? FileAccess.Write : FileAccess.Read, FileShare.None, blockSize, FileOptions.None))
            {
                for (int i = 0; i < blocks; i++)
                {
                    // NextInt64(65,536) × 4096 gives a block-aligned offset from 0 to 268,431,360,
                    // so every 4 KB transfer stays inside the file; offsets can repeat.
                    if (!isSequential) stream.Position = random.NextInt64(fileSize / blockSize) * blockSize;
                    if (isWriteTest) stream.Write(block, 0, blockSize);
                    else stream.ReadExactly(block, 0, blockSize);
                }
                // Flush(true) runs before the stopwatch stops, so the write figure includes the
                // time taken to push data to the device.
                if (isWriteTest) stream.Flush(true);
            }
            stopwatch.Stop();
            // Uses decimal megabytes. Example: 256 sequential blocks (268,435,456 bytes) in 2.0 s
            // gives 134.2, which rounds to 134; a random pass of 67,108,864 bytes in 4.0 s gives
            // 16.8, which rounds to 17.
            return (int)Math.Round((double)blocks * blockSize / 1000000.0 / stopwatch.Elapsed.TotalSeconds, 0);
        }

        public static TestTypes.SubResult[] runTestUnit(TestTypes.Unit unit)
        {
            string key = unit.key;
            // Only this one key is recognised.
            if (string.Equals(key, StringCache.abe(-388429025)))
            {
                return runStorageTest();
            }
            // Any other key throws, with the key appended to the message.
            throw new ArgumentException(StringCache.abe(-388419288) + key);
        }

        public static FSharpList<TestTypes.Unit> testUnits
        {
            get { return UnitCatalog.Units; }
        }
    }

    /// <summary>
    /// Equality, hashing and ordering all depend only on identifier.
    /// </summary>
    [Serializable]
    public sealed class Store : IEquatable<Store>, IStructuralEquatable, IComparable<Store>, IComparable, IStructuralComparable
    {
        internal string identifier;

        public Store(string iid)
        {
            identifier = iid;
        }

        /// <summary>
        /// Leaves identifier null until iid is set.
        /// </summary>
        public Store()
        {
        }

        /// <summary>
        /// Marks iid as the entity key for DataAnnotations-aware mapping, such as the stores set
        /// used by StoreData.
        /// </summary>
        [Key]
        public string iid
        {
            get { return identifier; }
            set { identifier = value; }
        }

        public override string ToString()
        {
            // Formats this instance through an F# printf format string.
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Store, string>>(
                new PrintfFormat<FSharpFunc<Store, string>, Unit, string, string, Store>(StringCache.abe(-388430450))).Invoke(this);
        }

        public int CompareTo(Store obj)
        {
            // Any instance sorts after null.
            if (obj == null)
            {
                return 1;
            }
            // The comparison is ordinal, so "B" sorts before "a" (66 < 97), and two null
            // identifiers compare equal.
            return string.CompareOrdinal(identifier, obj.identifier);
        }

        public int CompareTo(object obj)
        {
            return CompareTo((Store)obj);
        }

        public int CompareTo(object obj, IComparer comp)
        {
            return CompareTo((Store)obj);
        }

        public int GetHashCode(IEqualityComparer comp)
        {
            // The hash is a fixed offset plus the string hash, and a null identifier hashes to the
            // offset alone. The comparer argument is not used, and overflow wraps.
            int valueHash = identifier == null ? 0 : identifier.GetHashCode();
            return unchecked(-1640531527 + valueHash);
        }

        public override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        public bool Equals(Store obj, IEqualityComparer comp)
        {
            // The comparer is ignored, so this behaves the same as Equals(Store).
            return Equals(obj);
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            Store other = obj as Store;
            return other != null && Equals(other, comp);
        }

        public bool Equals(Store obj)
        {
            // Two Stores with null identifiers are equal, which agrees with CompareTo returning 0
            // and with their equal hashes.
            return obj != null && string.Equals(identifier, obj.identifier);
        }

        public override bool Equals(object obj)
        {
            Store other = obj as Store;
            return other != null && Equals(other);
        }
    }

    public static class StoreData
    {
        public static string getOrSetIID(RenvatoDbContext ctx)
        {
            // Takes whichever row the query yields first; no ordering is applied.
            Store existing = ctx.stores.FirstOrDefault();
            if (existing == null)
            {
                // The new GUID is saved at once, so later calls find the row and return the same
                // value.
                string id = Guid.NewGuid().ToString();
                ctx.stores.Add(new Store(id));
                ctx.SaveChanges();
                return id;
            }
            return existing.identifier;
        }
    }

    public static class StressCommand
    {
        [DllImport("nb.dll", EntryPoint = "s1", CallingConvention = CallingConvention.Cdecl)]
        public static extern bool NativeStressProbe();

        private static FSharpExpr<FSharpFunc<TField, CommandTypes.StressArgs>> ArgumentCase<TField>(string caseName)
        {
            // First throws InvalidOperationException when no union case has this name.
            UnionCaseInfo unionCase = FSharpType.GetUnionCases(typeof(CommandTypes.StressArgs), null).First(c => c.Name == caseName);
            FSharpVar value = new FSharpVar("value", typeof(TField), null);
            FSharpExpr body = FSharpExpr.NewUnionCase(unionCase, FSharpList<FSharpExpr>.Cons(FSharpExpr.Var(value), FSharpList<FSharpExpr>.Empty));
            // Builds the quotation fun value -> Case value, which Argu's GetResult uses to pick
            // the argument to read.
            return FSharpExpr.Cast<FSharpFunc<TField, CommandTypes.StressArgs>>(FSharpExpr.Lambda(value, body));
        }

        internal static double MaxSensorValue(FSharpList<TestTypes.SensorData> sensorData, string sensorName)
        {
            try
            {
                // Collects the readings of every entry whose sensor name matches exactly,
                // flattened into one array.
                double[] readings = sensorData
                    .Where(x => string.Equals(x.sensor, sensorName))
                    .SelectMany(x => x.readings)
                    .ToArray();
                if (readings.Length == 0)
                {
                    return 0d;
                }
                // Example: readings 40.0, 72.5 and 65.0 give 72.5; if no entry matches, the result
                // is 0 from the check above.
                double max = readings[0];
                for (int i = 1; i < readings.Length; i++)
                {
                    if (readings[i] > max)
                    {
                        max = readings[i];
                    }
                }
                return max;
            }
            catch (Exception)
            {
                return 0d;
            }
        }

        public static string run(ParseResults<CommandTypes.StressArgs> options)
        {
            // Defaults to Human when the option is absent; any case whose tag is not 0 selects
            // JSON output.
            bool jsonOutput = options.GetResult<CommandTypes.OutputType>(
                ArgumentCase<CommandTypes.OutputType>("StressOutput"),
                FSharpOption<CommandTypes.OutputType>.Some(CommandTypes.OutputType.Human),
                null).Tag != 0;

            options.GetResult<CommandTypes.StressTypes>(
                ArgumentCase<CommandTypes.StressTypes>("StressFlag"),
                FSharpOption<CommandTypes.StressTypes>.Some(CommandTypes.StressTypes.Cpu),
                null);
            Func<bool> isStressRunning = NativeStressProbe;
            options.GetResult<CommandTypes.StressTypes>(
                ArgumentCase<CommandTypes.StressTypes>("StressFlag"),
                FSharpOption<CommandTypes.StressTypes>.Some(CommandTypes.StressTypes.Cpu),
                null);
            string testName = StringCache.abe(-388425171);

            // Duration is in minutes and defaults to 1.
            long duration = options.GetResult<long>(
                ArgumentCase<long>("Duration"),
                FSharpOption<long>.Some(1L),
                null);

            bool stressFlagged = false;
            Stopwatch stopwatch = new Stopwatch();
            stopwatch.Start();
            // Sensor sampling starts before the polling loop and runs alongside it until stop is
            // called.
            Tuple<Task<FSharpList<InfoTypes.Sensors>>, CancellationTokenSource> sensorTask = SensorTask.start();

            // Polls the probe continuously until duration × 60,000 ms have passed, for example
            // 300,000 ms for 5 minutes. A single true result sets the flag, and it is never
            // cleared.
            while (stopwatch.ElapsedMilliseconds < duration * 60000L)
            {
                if (isStressRunning())
                {
                    stressFlagged = true;
                }
            }

            // Stops the sampling task with its token source and returns the sensor data gathered
            // so far.
            FSharpList<TestTypes.SensorData> sensorData = SensorTask.stop(sensorTask.Item1, sensorTask.Item2);
            double firstSensorMax = MaxSensorValue(sensorData, StringCache.abe(-388430636));
            double secondSensorMax = MaxSensorValue(sensorData, StringCache.abe(-388430651));
            double thirdSensorMax = MaxSensorValue(sensorData, StringCache.abe(-388421055));

            if (jsonOutput)
            {
                // Duration is stored as ticks (1 minute = 600,000,000), and the flag field
                // receives the negation of stressFlagged.
                TestTypes.SensorResult result = new TestTypes.SensorResult(
                    DateTime.UtcNow, testName, TimeSpan.FromMinutes(duration).Ticks, !stressFlagged, firstSensorMax, secondSensorMax, thirdSensorMax == 1d);
                return Microsoft.FSharpLu.Json.Compact.serialize<object>(result).ToString();
            }

            // The status text depends only on whether the probe ever returned true.
            string status = stressFlagged ? StringCache.abe(-388419276) : StringCache.abe(-388419261);
            // One minute has its own text; any other value has the number inserted at the marker.
            string durationText = duration == 1L
                ? StringCache.abe(-388419234)
                : PrintfModule.PrintFormatToStringThen<string>(
                    new PrintfFormat<string, Unit, string, string, long>(StringCache.abe(-388419223) + "%P()", new object[] { duration }, null));

            // The markers are filled in array order; the third sensor maximum appears only in the
            // JSON output.
            return PrintfModule.PrintFormatToStringThen<string>(
                new PrintfFormat<string, Unit, string, string, Tuple<string, string, string, double, double>>(
                    StringCache.abe(-388419204) + "%P()%P()%P()%P()%P()",
                    new object[] { testName, durationText, status, firstSensorMax, secondSensorMax },
                    null));
        }
    }
}
