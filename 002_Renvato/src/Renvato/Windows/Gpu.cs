/*
 * Detects the Windows GPU from three sources: a native probe that returns JSON, a device reply
 * passed in by the caller, and a WMI query of video controllers. Each source is reduced to one
 * WindowsGpuInfo. The service and WMI sources rank names with sortGpusByPriority, while the Vulkan
 * source takes its first entry. Each source then counts the entries equal to the chosen name and
 * passes name and count through formatGpu. detect calls the service and Vulkan sources first,
 * chooses between them when both answer, and otherwise falls back to WMI, then to the single
 * answering source, then to an "Unknown" record. Sources report failure with null, which F# reads
 * as None.
 */
using System;
using System.Runtime;
using System.Runtime.InteropServices;
using Microsoft.Management.Infrastructure;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

namespace Renvato.Windows
{
    public static partial class Gpu
    {
        /// <summary>
        /// Returns element 0 of the list; indexing an empty F# list throws.
        /// </summary>
        private static FSharpFunc<FSharpList<string>, string> firstOrDefault = FSharpFunc<FSharpList<string>,string>.FromConverter(
        x => x[0]);

        /// <summary>
        /// Returns the text that detectVk parses as a JSON array of VkGpuInfo; any failure there is
        /// caught by detectVk's handler.
        /// </summary>
        [DllImport("nb.dll", EntryPoint = "c3", CallingConvention = CallingConvention.Cdecl)]
        public static extern String ProbeGpus();
 
     
        /// <summary>
        /// A count of 1 or less, including 0, leaves the name untouched. Otherwise the vendor is
        /// matched case-insensitively with nvidia tested before amd, so "NVIDIA GeForce RTX" with
        /// count 2 becomes "NVIDIA GeForce RTX-sli-nvidia-2", and a name with neither vendor gets
        /// "-sli-unknown-2".
        /// </summary>
        public static string formatGpu(string name, int count)
        {
            if (count > 1) { return $"{name}-sli-{((name.ToLower().Contains("nvidia")) ? "nvidia" : ((name.ToLower().Contains("amd")) ? "amd" : "unknown"))}-{count}"; }

            else { return name; }
        }
       
        /// <summary>
        /// Orders the lists by the priority of each list's head string, lowest first.
        /// ListModule.SortBy is stable, so equal priorities keep their input order. For ["Microsoft
        /// Basic Display Adapter"; "NVIDIA GeForce"] the scores are Int32.MaxValue and 1, so the
        /// NVIDIA entry comes first.
        /// </summary>
        public static FSharpList<FSharpList<string>> sortGpusByPriority(FSharpList<FSharpList<string>> stringLists)
        {
            // Vendor substrings with their weights; a lower weight ranks higher, so "xe" alone
            // (weight 2) loses to any name matching a weight-1 entry.
            var substrings = FSharpList<Tuple<string, int>>.Cons(
                new Tuple<string, int>("nvidia", 1),
                FSharpList<Tuple<string, int>>.Cons(
                    new Tuple<string, int>("amd", 1),
                    FSharpList<Tuple<string, int>>.Cons(
                        new Tuple<string, int>("radeon", 1),
                        FSharpList<Tuple<string, int>>.Cons(
                            new Tuple<string, int>("intel", 1),
                            FSharpList<Tuple<string, int>>.Cons(
                                new Tuple<string, int>("uhd", 1),
                                FSharpList<Tuple<string, int>>.Cons(
                                    new Tuple<string, int>("hd", 1),
                                    FSharpList<Tuple<string, int>>.Cons(
                                        new Tuple<string, int>("iris", 1),
                                        FSharpList<Tuple<string, int>>.Cons(
                                            new Tuple<string, int>("xe", 2),
                                            FSharpList<Tuple<string, int>>.Empty))))))));

            var order = FSharpFunc<FSharpList<string>, int>.FromConverter(
                (lst) =>
                {

                    // Only the empty list has a null tail, so an empty inner list sorts after
                    // every named entry; callers pass [name; ""], which always has a tail.
                    if (lst.TailOrNull == null)
                        return Int32.MaxValue;
                    var str = lst.HeadOrDefault;
                    var score = FindPriority(substrings, str);
                    return score;
                });

            return ListModule.SortBy(order, stringLists);
        }
        internal static int FindPriority(FSharpList<Tuple<string, int>> substrings, string s)
        {
            // Folds over the substrings, starting from null (None). The accumulator keeps the
            // (weight, substring) of the lowest-weight match seen so far.
            FSharpOption<Tuple<int, string>> a = ListModule.Fold<Tuple<string, int>, FSharpOption<Tuple<int, string>>>(FSharpFunc<FSharpOption<Tuple<int, string>>, FSharpFunc<Tuple<string, int>, FSharpOption<Tuple<int, string>>>>.FromConverter((acc) => FSharpFunc<Tuple<string, int>, FSharpOption<Tuple<int, string>>>.FromConverter((tupledArg) => {
                var value = tupledArg.Item1;
                var weight = tupledArg.Item2;

                // A match replaces the accumulator only when it is empty or strictly lighter, so
                // among equal weights the first listed match stays. "Intel Iris Xe" matches
                // "intel" (1) first and keeps it when "xe" (2) follows.
                return s.Contains(value, StringComparison.OrdinalIgnoreCase) ? (LanguagePrimitives.HashCompare.GenericEqualityIntrinsic(acc, null) || weight < acc.Value.Item1) ? new FSharpOption<Tuple<int, string>>(new Tuple<int, string>(weight, value)) : acc : acc;})), null, substrings);
            // No substring matched, so the fold is still None and the name gets the lowest
            // priority, int.MaxValue.
            if (a is null)
            {
            }
            else
            {
                return a.Value.Item1;
            }
            return int.MaxValue;
        }
        public static FSharpOption<WindowsGpuInfo> detectVk()
        {
            try
            {
                // Everything below sits inside the try, so a failed probe, bad JSON or an empty
                // array all yield None.
                string cStruct = ProbeGpus();

                var settings = FSharp.Json.JsonConfig.create(null, null, null, null, FSharpOption<bool>.Some(true), null);
                var outputJson = FSharp.Json.Json.deserializeEx<InfoTypes.VkGpuInfo[]>(settings, cStruct);
                var substrings = ArrayModule.Map(FSharpFunc<InfoTypes.VkGpuInfo, string>.FromConverter(g => g.name), outputJson);
                // Indexing element 0 throws on an empty array; the catch turns that into None.
                var firstName = substrings[0];
                // find how many of these objects exist
                var gpuCount = ArrayModule.Filter(FSharpFunc<string, bool>.FromConverter(g => string.Equals(g, firstName)), substrings).Length;

                // clean the first product string
                var cleanProductString = PartService.cleanPartString(firstName);

                // create formatted name
                var formattedName = formatGpu(cleanProductString, gpuCount);
                // get memory size
                var size = outputJson[0].memory / 1048576;
                // get driver
                var driver = outputJson[0].driver;
                // do a final check to see if this gpu should be rejected
                if (
                    firstName.Contains("llvmpipe")
                    || firstName.ToLowerInvariant().Contains("swiftshader")
                    || firstName.ToLowerInvariant().Contains("virtio drm")
                )
                {
                    // Software or virtual renderers are rejected as a result. Only "llvmpipe" is
                    // matched case-sensitively; the other two are compared against the lowercased
                    // name.
                    return null;
                }
                else
                {
                    // Memory is integer-divided by 1048576 to MiB, so 8589934592 bytes gives 8192.
                    // The full name list is kept under the "TS_VK" tag.
                    return new FSharpOption<WindowsGpuInfo>(new WindowsGpuInfo(formattedName, size, gpuCount, driver, new GpuList(ArrayModule.ToList(substrings), "TS_VK")));
                }
            }
            catch (Exception e)
            {
                return null;
            };
        }

        /// <summary>
        /// With no device reply the list is ["Unknown"], which makes gpuString "Unknown" and
        /// returns None. Memory is taken from MemoryValue[0], and the driver is left as None.
        /// </summary>
        public static FSharpOption<WindowsGpuInfo> detectService(FSharpOption<BraveBex.DeviceReply> devices)
        {
            var stringList = devices != null ?
                ListModule.OfSeq(devices.Value.NamesValue)
                : FSharpList<string>.Cons("Unknown", FSharpList<string>.Empty);
            // start by sorting our lists - this is important so we can filter out any results as required
            var sortedLists = sortGpusByPriority(ListModule.Map(FSharpFunc<string, FSharpList<string>>.FromConverter(p => FSharpList<string>.Cons(p, FSharpList<string>.Cons(string.Empty, FSharpList<string>.Empty))), stringList));
            // get the head of our sorted list
            var gpuFirstName = ListModule.Head(ListModule.Head(sortedLists));
            // get the number of matching gpus in our original string
            var gpuCount = ListModule.Filter(FSharpFunc<string, bool>.FromConverter(g => (string.Equals(g, gpuFirstName))), stringList).Length;
            // A cleaned and formatted name that comes out exactly "Unknown" is also treated as no
            // result below.
            var gpuString = devices != null ? formatGpu(PartService.cleanPartString(gpuFirstName), gpuCount) : "Unknown";
            // get memory size
            var size = (long)(devices != null ? devices.Value.MemoryValue[0] : 0);
            // unless we got unknown, return the first result
            if (string.Equals(gpuString,"Unknown"))
            {
                return null;
            }
            else
            {
                return new FSharpOption<WindowsGpuInfo>(new WindowsGpuInfo(gpuString, size, gpuCount,null, new GpuList(stringList, "TS_SERVICE")));
            }
            
        }
        /// <summary>
        /// The result is never null. It falls back to an "Unknown" record with zero memory and
        /// count, no driver, and an empty GpuList whose source is empty.
        /// </summary>
        public static WindowsGpuInfo detect(FSharpOption<BraveBex.DeviceReply> devices)
        {
            // The service source is queried before the native probe, and both always run before
            // any WMI query.
            var deviceService = detectService(devices);

            var deviceVk = detectVk();
            // handle the case where both sources returned a result
            if (deviceService != null && deviceVk != null)
            {
                // check if they are same objects
                if(string.Equals(deviceService.Value.Name, deviceVk.Value.Name))
                {
                    // Matching names make the Vulkan record preferred, since it carries a driver
                    // while the service record does not.
                    return deviceVk.Value;
                }

                // prefer the vulkan result when it names a known vendor
                if (deviceVk.Value.Name.Contains("nvidia")
                    || deviceVk.Value.Name.Contains("amd")
                    || deviceVk.Value.Name.Contains("radeon")
                    || deviceVk.Value.Name.Contains("intel")
                    || deviceVk.Value.Name.Contains("uhd")
                    || deviceVk.Value.Name.Contains("hd")
                    || deviceVk.Value.Name.Contains("iris")
                    )
                        return deviceVk.Value;

                // otherwise use the service result
                return deviceService.Value;
            }
            // With only one of the two sources, WMI decides here, and the one source stands when
            // WMI gives nothing.
            var deviceWmi = detectWmi();

            // WMI also runs when neither source answered, and its result takes precedence over the
            // single source.
            if(deviceWmi != null) return deviceWmi.Value;
            var deviceOne = deviceService ?? deviceVk;
            if (deviceOne != null) return deviceOne.Value;
            return new WindowsGpuInfo("Unknown", 0, 0, null, new GpuList(FSharpList<string>.Empty, string.Empty));
        }

        /// <summary>
        /// True marks a controller as failed, which makes detectWmi drop it. An error code of 3
        /// alone counts as failed. Int32.Parse throws on non-numeric text, and detectWmi's catch
        /// then turns the whole query into None.
        /// </summary>
        private static bool Match(CimInstance x)
        {
            var status = Int32.Parse(Mmi.readCimProperty("unknown", x, "ConfigManagerErrorCode"));
           return (status == 3) ? true : (status > 12 && Int32.Parse(Mmi.readCimProperty("0", x, "ConfigManagerErrorCode")) > 0);
        }

        /// <summary>
        /// The video controllers Windows lists through WMI, leaving out those Match marks as
        /// failed; None when WMI gives none or the query throws.
        /// </summary>
        public static FSharpOption<WindowsGpuInfo> detectWmi()
        {
            try
            {
                // Creates a CimSession for the local machine; `using` disposes it when the method
                // exits, including on the early None return.
                using var session = CimSession.Create(null);
                // Filters the controllers before naming them, so gpuCount counts only controllers
                // that passed Match.
                var controllers = ListModule.Filter(FSharpFunc<CimInstance, bool>.FromConverter(x => !Match(x)),
                    ListModule.OfSeq(session.QueryInstances(@"root\cimv2", "WQL", "SELECT * FROM Win32_VideoController")));
                if (controllers.IsEmpty)
                    return null;
                var stringList = ListModule.Map(FSharpFunc<CimInstance, string>.FromConverter(x => Mmi.readCimProperty("Unknown", x, "Name")), controllers);
                var sortedLists = sortGpusByPriority(ListModule.Map(FSharpFunc<string, FSharpList<string>>.FromConverter(p => FSharpList<string>.Cons(p, FSharpList<string>.Cons(string.Empty, FSharpList<string>.Empty))), stringList));
                var gpuFirstName = ListModule.Head(ListModule.Head(sortedLists));
                var gpuCount = ListModule.Filter(FSharpFunc<string, bool>.FromConverter(g => string.Equals(g, gpuFirstName)), stringList).Length;
                // Find cannot miss, because gpuFirstName was taken from names read from these same
                // controllers. When several controllers share the name, the first one supplies
                // memory and driver.
                var first = ListModule.Find(FSharpFunc<CimInstance, bool>.FromConverter(x => string.Equals(Mmi.readCimProperty("Unknown", x, "Name"), gpuFirstName)), controllers);
                // AdapterRAM is in bytes; it is kept in MiB like the Vulkan source.
                var size = long.Parse(Mmi.readCimProperty("0", first, "AdapterRAM")) / 1048576;
                // The driver is always Some here, even when the property reads as the empty
                // default.
                var driver = FSharpOption<string>.Some(Mmi.readCimProperty(string.Empty, first, "DriverVersion"));
                return new FSharpOption<WindowsGpuInfo>(new WindowsGpuInfo(formatGpu(PartService.cleanPartString(gpuFirstName), gpuCount), size, gpuCount, driver, new GpuList(stringList, "TS_WMI")));
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Holds the raw names a source reported plus a tag for that source ("TS_VK",
        /// "TS_SERVICE" or "TS_WMI"), kept so callers can see where a result came from.
        /// </summary>
        [Serializable]
        public sealed class GpuList : IEquatable<GpuList>, IComparable<GpuList>, IComparable
        {
            /// <summary>
            /// Equality, hashing and ordering all use both fields, so two lists with the same names
            /// but different source tags are unequal.
            /// </summary>
            internal FSharpList<string> nameList;
            internal string sourceName;

            public GpuList(FSharpList<string> names, string source)
            {
                nameList = names;
                sourceName = source;
            }

            public FSharpList<string> Names => nameList;

            public string Source => sourceName;

            public int CompareTo(GpuList obj)
            {
                if (obj is null) return 1;
                // Compares the name lists structurally with F# generic comparison first; the
                // source tag only breaks ties, using ordinal order.
                int result = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(LanguagePrimitives.GenericComparer, nameList, obj.nameList);
                if (result != 0) return result;
                return string.CompareOrdinal(sourceName, obj.sourceName);
            }

            /// <summary>
            /// A null argument casts to null and compares as greater (returns 1); an object of
            /// another type throws InvalidCastException.
            /// </summary>
            public int CompareTo(object obj) => CompareTo((GpuList)obj);

            public override int GetHashCode()
            {
                int hash = 0;
                // Folds each field into the running hash, source first and then the structural
                // hash of the names, so the hash agrees with Equals.
                hash = -1640531527 + ((sourceName?.GetHashCode() ?? 0) + ((hash << 6) + (hash >> 2)));
                hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(LanguagePrimitives.GenericEqualityComparer, nameList) + ((hash << 6) + (hash >> 2)));
                return hash;
            }

            public bool Equals(GpuList obj)
            {
                if (obj is null) return false;
                return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(nameList, obj.nameList)
                    && string.Equals(sourceName, obj.sourceName);
            }

            public override bool Equals(object obj) => obj is GpuList other && Equals(other);
        }

        /// <summary>
        /// The final detection result. MemorySize is in MiB for the Vulkan and WMI sources, while
        /// the service value is stored as reported.
        /// </summary>
        [Serializable]
        public sealed class WindowsGpuInfo : IEquatable<WindowsGpuInfo>, IComparable<WindowsGpuInfo>, IComparable
        {
            /// <summary>
            /// Holds MiB for the Vulkan and WMI sources despite the field name.
            /// </summary>
            internal string gpuName2;
            internal long memoryBytes;
            internal int gpuCount;
            internal FSharpOption<string> driverName;
            internal GpuList gpuList;

            public WindowsGpuInfo(string name, long memorySize, int count, FSharpOption<string> driver, GpuList list)
            {
                gpuName2 = name;
                memoryBytes = memorySize;
                gpuCount = count;
                driverName = driver;
                gpuList = list;
            }

            public string Name => gpuName2;

            public long MemorySize => memoryBytes;

            public int Count => gpuCount;

            public FSharpOption<string> Driver => driverName;

            public GpuList List => gpuList;

            /// <summary>
            /// Orders by name (ordinal), then memory, count, driver option and finally the GpuList,
            /// stopping at the first field that differs.
            /// </summary>
            public int CompareTo(WindowsGpuInfo obj)
            {
                if (obj is null) return 1;
                int result = string.CompareOrdinal(gpuName2, obj.gpuName2);
                if (result != 0) return result;
                result = memoryBytes.CompareTo(obj.memoryBytes);
                if (result != 0) return result;
                result = gpuCount.CompareTo(obj.gpuCount);
                if (result != 0) return result;
                result = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(LanguagePrimitives.GenericComparer, driverName, obj.driverName);
                if (result != 0) return result;
                return gpuList.CompareTo(obj.gpuList);
            }

            public int CompareTo(object obj) => CompareTo((WindowsGpuInfo)obj);

            public override int GetHashCode()
            {
                int hash = 0;
                hash = -1640531527 + (gpuList.GetHashCode() + ((hash << 6) + (hash >> 2)));
                hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(LanguagePrimitives.GenericEqualityComparer, driverName) + ((hash << 6) + (hash >> 2)));
                hash = -1640531527 + (gpuCount + ((hash << 6) + (hash >> 2)));
                // Folds the 64-bit memory value into an int by XOR-ing its high and low 32-bit
                // halves before combining it.
                hash = -1640531527 + (((int)memoryBytes ^ (int)(memoryBytes >> 32)) + ((hash << 6) + (hash >> 2)));
                hash = -1640531527 + ((gpuName2?.GetHashCode() ?? 0) + ((hash << 6) + (hash >> 2)));
                return hash;
            }

            /// <summary>
            /// Compares every field that CompareTo and GetHashCode use, with the driver option and
            /// the GpuList compared structurally, so equal records hash alike.
            /// </summary>
            public bool Equals(WindowsGpuInfo obj)
            {
                if (obj is null) return false;
                return string.Equals(gpuName2, obj.gpuName2)
                    && memoryBytes == obj.memoryBytes
                    && gpuCount == obj.gpuCount
                    && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(driverName, obj.driverName)
                    && gpuList.Equals(obj.gpuList);
            }

            public override bool Equals(object obj) => obj is WindowsGpuInfo other && Equals(other);
        }
    }
}
