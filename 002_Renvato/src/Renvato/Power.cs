/*
 * Reports whether the machine runs on battery or on external power, and the active Windows power
 * scheme, for a benchmarking system. getPowerSource branches on the OS. On Windows it fills a
 * native power status record through an unmanaged buffer and maps its AC line byte. On Linux it
 * reads sysfs power_supply "online" files, and on every other platform it returns Unknown. Results
 * come back as PowerSource, a three-case type whose cases are shared instances compared by an
 * integer tag. Exceptions raised while probing are caught and turned into Unknown, while
 * getPerformancePlan returns None (null) off Windows or when the native call fails.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using Microsoft.FSharp.Collections;

namespace Renvato
{
    // Representing the current power source.
    // For this benchmarking system, we really only care if it's on battery
    // vs pluged in. 
    public static class Power
    {
        /// <summary>
        /// Managed mirror of the record that GetSystemPowerStatus writes. Fields are declared in
        /// the native order so PtrToStructure copies them by position: four single bytes, then two
        /// 32-bit ints, 12 bytes in all. Equality and ordering work field by field in declaration
        /// order.
        /// </summary>
        [Serializable]
        internal struct SYSTEM_POWER_STATUS : IEquatable<Power.SYSTEM_POWER_STATUS>, System.Collections.IStructuralEquatable, IComparable<Power.SYSTEM_POWER_STATUS>, IComparable, System.Collections.IStructuralComparable
        {
            /// <summary>
            /// Only this field is read by getPowerSource: 0 maps to Battery, 1 to ExternalPower,
            /// and any other value to Unknown.
            /// </summary>
            internal byte ACLineStatus;
            
            /// <summary>
            /// This and the following fields are not read by getPowerSource, but they must stay in
            /// place and in order so every field lines up with the native record's offsets.
            /// </summary>
            internal byte _BatteryFlag;
            
            internal byte _BatteryLifePercent;
            
            internal byte _SystemStatusFlag;
            
            /// <summary>
            /// 32-bit, so it starts at offset 4, right after the four single-byte fields.
            /// </summary>
            internal int _BatteryLifeTime;
            
            internal int _BatteryFullLifeTime;
            
            /// <summary>
            /// Returns -1, 0 or 1 without subtracting, so ints of opposite sign cannot overflow;
            /// for 3 and 5 it gives 0 - 1 = -1, and for 5 and 3 it gives 1 - 0 = 1.
            /// </summary>
            private static int CompareValues(int left, int right)
            {
                return (left > right ? 1 : 0) - (left < right ? 1 : 0);
            }
            
            /// <summary>
            /// Folds value into the running hash by adding it to shifted copies of the hash plus a
            /// fixed constant, so the order in which fields are folded changes the result.
            /// </summary>
            private static int CombineHash(int hash, int value)
            {
                return -1640531527 + (value + ((hash << 6) + (hash >> 2)));
            }
            
            /// <summary>
            /// Lexicographic order: fields are compared in declaration order and the first
            /// difference decides, so records with ACLineStatus 0 and 1 order as -1 whatever their
            /// other fields hold.
            /// </summary>
            public int CompareTo(Power.SYSTEM_POWER_STATUS obj)
            {
                var result = CompareValues(this.ACLineStatus, obj.ACLineStatus);
                if (result != 0)
                {
                    return result;
                }
                result = CompareValues(this._BatteryFlag, obj._BatteryFlag);
                if (result != 0)
                {
                    return result;
                }
                result = CompareValues(this._BatteryLifePercent, obj._BatteryLifePercent);
                if (result != 0)
                {
                    return result;
                }
                result = CompareValues(this._SystemStatusFlag, obj._SystemStatusFlag);
                if (result != 0)
                {
                    return result;
                }
                result = CompareValues(this._BatteryLifeTime, obj._BatteryLifeTime);
                if (result != 0)
                {
                    return result;
                }
                return CompareValues(this._BatteryFullLifeTime, obj._BatteryFullLifeTime);
            }
            
            /// <summary>
            /// Casts without a type check, so a boxed value of another type, or null, throws
            /// instead of returning an order.
            /// </summary>
            public int CompareTo(object obj)
            {
                return this.CompareTo((Power.SYSTEM_POWER_STATUS)obj);
            }
            
            /// <summary>
            /// The comparer argument is ignored; this orders exactly like CompareTo(object).
            /// </summary>
            public int CompareTo(object obj, System.Collections.IComparer comp)
            {
                return this.CompareTo((Power.SYSTEM_POWER_STATUS)obj);
            }
            
            /// <summary>
            /// Folds the fields from the last one back to ACLineStatus. comp is not used, so every
            /// comparer yields the same hash, consistent with the raw field-wise Equals.
            /// </summary>
            public int GetHashCode(System.Collections.IEqualityComparer comp)
            {
                var hash = 0;
                hash = CombineHash(hash, this._BatteryFullLifeTime);
                hash = CombineHash(hash, this._BatteryLifeTime);
                hash = CombineHash(hash, this._SystemStatusFlag);
                hash = CombineHash(hash, this._BatteryLifePercent);
                hash = CombineHash(hash, this._BatteryFlag);
                hash = CombineHash(hash, this.ACLineStatus);
                return hash;
            }
            
            public override int GetHashCode()
            {
                return this.GetHashCode(Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
            }
            
            /// <summary>
            /// comp is ignored; equality is always the field-wise check below.
            /// </summary>
            internal bool Equals(Power.SYSTEM_POWER_STATUS obj, System.Collections.IEqualityComparer comp)
            {
                return this.Equals(obj);
            }
            
            /// <summary>
            /// Any object that is not a boxed SYSTEM_POWER_STATUS, including null, is unequal.
            /// </summary>
            public bool Equals(object obj, System.Collections.IEqualityComparer comp)
            {
                if (obj is Power.SYSTEM_POWER_STATUS other)
                {
                    return this.Equals(other, comp);
                }
                return false;
            }
            
            /// <summary>
            /// All six fields must match; every other Equals overload of this struct reduces to
            /// this check.
            /// </summary>
            public bool Equals(Power.SYSTEM_POWER_STATUS obj)
            {
                return this.ACLineStatus == obj.ACLineStatus
                    && this._BatteryFlag == obj._BatteryFlag
                    && this._BatteryLifePercent == obj._BatteryLifePercent
                    && this._SystemStatusFlag == obj._SystemStatusFlag
                    && this._BatteryLifeTime == obj._BatteryLifeTime
                    && this._BatteryFullLifeTime == obj._BatteryFullLifeTime;
            }
            
            public override bool Equals(object obj)
            {
                if (obj is Power.SYSTEM_POWER_STATUS other)
                {
                    return this.Equals(other);
                }
                return false;
            }
        }
        
        /// <summary>
        /// Used by getPerformancePlan: a zero return means success, and the out pointer then refers
        /// to a GUID written by the system.
        /// </summary>
        [DllImport("powrprof.dll")]
        public static extern unsafe uint PowerGetActiveScheme(nint UserRootPowerKey, nint* ActivePolicyGuid);
        
        [DllImport("/usr/lib/libobjc.dylib")]
        public static extern nint objc_getClass(string className);
        
        [DllImport("/usr/lib/libobjc.dylib")]
        public static extern nint sel_registerName(string selectorName);
        
        [DllImport("/usr/lib/libobjc.dylib")]
        public static extern nint objc_msgSend(nint receiver, nint selector);
        
        /// <summary>
        /// Writes the native power status record into the buffer passed by pointer and returns
        /// false on failure; SetLastError keeps the error code available through
        /// Marshal.GetLastWin32Error.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern bool GetSystemPowerStatus(nint systemPowerStatus);
        
        /// <summary>
        /// The active Windows power scheme's GUID as text; None elsewhere or when it cannot be read.
        /// </summary>
        public static unsafe Microsoft.FSharp.Core.FSharpOption<string> getPerformancePlan()
        {
            // Off Windows the result is null, which F# treats as None, and powrprof.dll is never
            // loaded.
            if (!RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
                return null;
            nint scheme;
            // Any nonzero status code counts as failure and also yields None.
            if (PowerGetActiveScheme(0, &scheme) != 0)
                return null;
            // Reads the 16 bytes at the returned pointer as a Guid and formats them in the default
            // hyphenated form.
            return Microsoft.FSharp.Core.FSharpOption<string>.Some((*(Guid*)scheme).ToString());
        }

        /// <summary>
        /// Each platform branch ends in a definite case; failed calls and unrecognised values
        /// become Unknown rather than an exception.
        /// </summary>
        public static Power.PowerSource getPowerSource()
        {
            if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
            {
                try
                {
                    Power.SYSTEM_POWER_STATUS status;
                    // Unmanaged buffer sized from the managed mirror (12 bytes) gives the native
                    // call a fixed address to write to. The finally below releases it on every
                    // path, including the returns inside the switch.
                    var buffer = Marshal.AllocHGlobal(Marshal.SizeOf<Power.SYSTEM_POWER_STATUS>());
                    try
                    {
                        // A false result means the status could not be read, which is reported as
                        // Unknown.
                        if (Power.GetSystemPowerStatus(buffer))
                        {
                            // Copies the native bytes into a fresh struct by field order.
                            status = Marshal.PtrToStructure<Power.SYSTEM_POWER_STATUS>(buffer);
                            switch (status.ACLineStatus)
                            {
                                case 0:
                                    return Power.PowerSource.Battery;
                                case 1:
                                    return Power.PowerSource.ExternalPower;
                                default:
                                    return Power.PowerSource.Unknown;
                            }
                        }
                        else
                        {
                            return Power.PowerSource.Unknown;
                        }
                    }
                    finally
                    {
                        Marshal.FreeHGlobal(buffer);
                    }
                }
                catch (Exception)
                {
                    // Failures such as a missing native entry point or a failed allocation map to
                    // Unknown.
                    return Power.PowerSource.Unknown;
                }
            }
            else
            {
                if (RuntimeInformation.IsOSPlatform(OSPlatform.Linux))
                {
                    try
                    {
                        // The AC node is checked first; when it exists its answer is final and the
                        // other paths are never tried.
                        if (File.Exists("/sys/class/power_supply/AC/online"))
                        {
                            // Trim strips the trailing newline that sysfs values carry, so "1\n"
                            // compares equal to "1".
                            var state = File.ReadAllText("/sys/class/power_supply/AC/online").Trim();
                            if (string.Equals(state, "1"))
                            {
                                return Power.PowerSource.ExternalPower;
                            }
                            else if (string.Equals(state, "0"))
                            {
                                return Power.PowerSource.Battery;
                            }
                            else
                            {
                                // Any content other than 1 or 0 counts as Unknown.
                                return Power.PowerSource.Unknown;
                            }
                        }
                        // Alternative adapter nodes, tried in this order only when the AC node is
                        // absent.
                        var paths = ListModule.OfArray(new string[]{"/sys/class/power_supply/ADP1/online", "/sys/class/power_supply/ACAD/online"});
                        // TryPick returns the first path whose lambda yields Some, and
                        // DefaultValue turns a final None into Unknown. These paths can only
                        // report ExternalPower, so a file reading 0 is skipped like a missing one
                        // and the result is Unknown, not Battery.
                        return Microsoft.FSharp.Core.OptionModule.DefaultValue(Power.PowerSource.Unknown,ListModule.TryPick(Microsoft.FSharp.Core.FuncConvert.FromFunc<string, Microsoft.FSharp.Core.FSharpOption<Power.PowerSource>>((path) =>
                        {
                            if (File.Exists(path))
                            {
                                // Lower-cased after trimming, so "On" or "ONLINE" match the same
                                // as their lower-case forms.
                                var value = File.ReadAllText(path).Trim().ToLower();
                                if (string.Equals(value, "1")||(string.Equals(value, "on")))
                                {
                                    return Microsoft.FSharp.Core.FSharpOption<Power.PowerSource>.Some(Power.PowerSource.ExternalPower);
                                }
                                else if (string.Equals(value, "online"))
                                {
                                    return Microsoft.FSharp.Core.FSharpOption<Power.PowerSource>.Some(Power.PowerSource.ExternalPower);
                                }
                                else
                                {
                                    // null is None here, so TryPick moves on to the next path.
                                    return null;
                                }
                            }
                            else
                            {
                                return null;
                            }
                        }), paths));
                    }
                    catch (Exception)
                    {
                        // I/O errors, such as a denied read of a sysfs file, become Unknown.
                        return Power.PowerSource.Unknown;
                    }
                }
                else
                {
                    // Platforms other than Windows and Linux are not probed.
                    return Power.PowerSource.Unknown;
                }
            }
        }
        
        /// <summary>
        /// Closed set of three power cases, each held in one static instance that the getters
        /// return. Equality, hashing and ordering all go through _tag alone.
        /// </summary>
        [Serializable]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        public sealed class PowerSource : IEquatable<Power.PowerSource>, System.Collections.IStructuralEquatable, IComparable<Power.PowerSource>, IComparable, System.Collections.IStructuralComparable
        {
            /// <summary>
            /// Case number: 0 is Battery, 1 is ExternalPower, 2 is Unknown. It decides both
            /// equality and sort order.
            /// </summary>
            internal readonly int _tag;
            
            internal static readonly Power.PowerSource _unique_Battery = new PowerSource(0);
            
            internal static readonly Power.PowerSource _unique_ExternalPower = new PowerSource(1);
            
            internal static readonly Power.PowerSource _unique_Unknown = new PowerSource(2);
            
            /// <summary>
            /// Internal, so code outside the assembly obtains cases only through the static
            /// properties.
            /// </summary>
            internal PowerSource(int _tag)
            {
                this._tag = _tag;
            }
            
            public static Power.PowerSource Battery
            {
                get
                {
                    return Power.PowerSource._unique_Battery;
                }
            }
            
            public bool IsBattery
            {
                get
                {
                    return this._tag == 0;
                }
            }
            
            public static Power.PowerSource ExternalPower
            {
                get
                {
                    return Power.PowerSource._unique_ExternalPower;
                }
            }
            
            public bool IsExternalPower
            {
                get
                {
                    return this._tag == 1;
                }
            }
            
            public static Power.PowerSource Unknown
            {
                get
                {
                    return Power.PowerSource._unique_Unknown;
                }
            }
            
            public bool IsUnknown
            {
                get
                {
                    return this._tag == 2;
                }
            }
            
            /// <summary>
            /// Exposes the raw case number, for example 1 for ExternalPower.
            /// </summary>
            public int Tag
            {
                get
                {
                    return this._tag;
                }
            }
            
            /// <summary>
            /// The debugger view uses the same %+A formatting as ToString.
            /// </summary>
            internal object __DebugDisplay()
            {
                return Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<Microsoft.FSharp.Core.FSharpFunc<Power.PowerSource, string>>(new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<Power.PowerSource, string>, Microsoft.FSharp.Core.Unit, string, string, string>("%+A")).Invoke(this);
            }
            
            public override string ToString()
            {
                return Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<Microsoft.FSharp.Core.FSharpFunc<Power.PowerSource, string>>(new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<Power.PowerSource, string>, Microsoft.FSharp.Core.Unit, string, string, Power.PowerSource>("%+A")).Invoke(this);
            }
            
            /// <summary>
            /// Orders by tag, so Battery &lt; ExternalPower &lt; Unknown; Battery against Unknown
            /// compares 0 with 2 and gives -1. A null argument sorts before any case, which gives 1
            /// here.
            /// </summary>
            public int CompareTo(Power.PowerSource obj)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        var thisTag = this._tag;
                        var otherTag = obj._tag;
                        if (thisTag == otherTag)
                        {
                            return 0;
                        }
                        else
                        {
                            return System.Collections.Generic.Comparer<int>.Default.Compare(thisTag, otherTag);
                        }
                    }
                    else
                    {
                        return 1;
                    }
                }
                else
                {
                    if (obj != null)
                    {
                        return -1;
                    }
                    else
                    {
                        return 0;
                    }
                }
            }
            
            /// <summary>
            /// A null object casts to null and compares as 1; an object of another type throws
            /// InvalidCastException.
            /// </summary>
            public int CompareTo(object obj)
            {
                return this.CompareTo(((Power.PowerSource)(obj)));
            }
            
            /// <summary>
            /// Same ordering as CompareTo(PowerSource), except that differing tags are compared
            /// through the supplied comparer.
            /// </summary>
            public int CompareTo(object obj, System.Collections.IComparer comp)
            {
                var other = ((Power.PowerSource)(obj));
                if (this != null)
                {
                    if (((Power.PowerSource)(obj)) != null)
                    {
                        var thisTag = this._tag;
                        var otherTag = other._tag;
                        if (thisTag == otherTag)
                        {
                            return 0;
                        }
                        else
                        {
                            return comp.Compare(thisTag, otherTag);
                        }
                    }
                    else
                    {
                        return 1;
                    }
                }
                else
                {
                    if (((Power.PowerSource)(obj)) != null)
                    {
                        return -1;
                    }
                    else
                    {
                        return 0;
                    }
                }
            }
            
            /// <summary>
            /// The tag itself is the hash, so the three cases hash to 0, 1 and 2; comp is unused.
            /// </summary>
            public int GetHashCode(System.Collections.IEqualityComparer comp)
            {
                if (this != null)
                {
                    return this._tag;
                }
                else
                {
                    return 0;
                }
            }
            
            public sealed override int GetHashCode()
            {
                return this.GetHashCode(Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
            }
            
            /// <summary>
            /// Tag equality; comp is unused.
            /// </summary>
            public bool Equals(Power.PowerSource obj, System.Collections.IEqualityComparer comp)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        return this._tag == obj._tag;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return obj == null;
                }
            }
            
            /// <summary>
            /// Null and objects that are not PowerSource are unequal.
            /// </summary>
            public bool Equals(object obj, System.Collections.IEqualityComparer comp)
            {
                var other = obj as Power.PowerSource;
                if (other != null)
                {
                    return this.Equals(other, comp);
                }
                else
                {
                    return false;
                }
            }
            
            /// <summary>
            /// Equal exactly when both tags match, so two values with tag 2 are both Unknown and
            /// equal whichever instances they are.
            /// </summary>
            public bool Equals(Power.PowerSource obj)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        return this._tag == obj._tag;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return obj == null;
                }
            }
            
            public sealed override bool Equals(object obj)
            {
                var other = obj as Power.PowerSource;
                if (other != null)
                {
                    return this.Equals(other);
                }
                else
                {
                    return false;
                }
            }
        }
    }
}
