/*
 * Reads one battery's capacities and live status on Windows. It walks the SetupAPI device list to
 * a device path, opens that path and sends battery control requests to it. getBatteryInformation
 * runs the whole chain: class device list, the interface at index 0, its detail with the path, a
 * file handle, the battery tag, then an information query and a status query. Each step returns a
 * Result, and the first Failure ends the run with an empty option. Native handles and unmanaged
 * buffers sit in FSharpRef cells shared with ReleaseResources, which the finally block calls on
 * every exit. The structs mirror native layouts with field-by-field equality, ordering and hashing
 * built on F# core helpers, and BattInfo packs seven chosen numbers into an immutable result.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Runtime.InteropServices;
using Microsoft.FSharp.Core;
using Microsoft.Win32.SafeHandles;
using static Microsoft.FSharp.Core.LanguagePrimitives;

namespace Renvato.Windows;

public static partial class Battery
{
    // https://learn.microsoft.com/en-us/windows/win32/api/setupapi/nf-setupapi-setupdigetclassdevsw
    [DllImport("setupapi.dll", CharSet = CharSet.Auto, SetLastError = true)]
    public static extern nint SetupDiGetClassDevs(
        ref Guid guid,
        string enumerator,
        nint hwnd,
        DeviceGetClassFlags flags);

    // https://learn.microsoft.com/en-us/windows/win32/api/setupapi/nf-setupapi-setupdidestroydeviceinfolist
    [DllImport("setupapi.dll", CharSet = CharSet.Auto, SetLastError = true)]
    public static extern bool SetupDiDestroyDeviceInfoList(nint deviceInfoSet);

    // https://learn.microsoft.com/en-us/windows/win32/api/setupapi/nf-setupapi-setupdienumdeviceinterfaces
    [DllImport("setupapi.dll", CharSet = CharSet.Auto, SetLastError = true)]
    public static extern bool SetupDiEnumDeviceInterfaces(
        nint hdevInfo,
        nint devInfo,
        ref Guid guid,
        uint memberIndex,
        ref SpDeviceInterfaceData devInterfaceData);

    // https://learn.microsoft.com/en-us/windows/win32/api/setupapi/nf-setupapi-setupdigetdeviceinterfacedetaila
    [DllImport("setupapi.dll", EntryPoint = "SetupDiGetDeviceInterfaceDetail", CharSet = CharSet.Auto, SetLastError = true)]
    public static extern bool SetupDiGetDeviceInterfaceDetailPtr(
        nint hdevInfo,
        ref SpDeviceInterfaceData deviceInterfaceData,
        nint deviceInterfaceDetailData,
        uint deviceInterfaceDetailDataSize,
        ref uint requiredSize,
        nint deviceInfoData);

    /// <summary>
    /// This uses the same native entry point as the Ptr variant, but the detail struct goes by
    /// reference. The marshaler copies CbSize in and the inline DevicePath buffer back out.
    /// setupDiGetDeviceInterfaceDetail uses the Ptr form only to learn the required size, then this
    /// form to fill the struct.
    /// </summary>
    [DllImport("setupapi.dll", EntryPoint = "SetupDiGetDeviceInterfaceDetail", CharSet = CharSet.Auto, SetLastError = true)]
    public static extern bool SetupDiGetDeviceInterfaceDetailRef(
        nint hdevInfo,
        ref SpDeviceInterfaceData deviceInterfaceData,
        ref SpDeviceInterfaceDetailData deviceInterfaceDetailData,
        uint deviceInterfaceDetailDataSize,
        ref uint requiredSize,
        nint deviceInfoData);

    /// <summary>
    /// The managed FileAccess, FileShare and FileMode enums are passed as their raw numbers:
    /// FileShare.Read | FileShare.Write is 3 and FileMode.Open is 3. The returned SafeFileHandle
    /// owns the native handle and closes it when disposed. createFile judges failure by IsInvalid,
    /// since this import has no success flag.
    /// </summary>
    [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
    public static extern SafeFileHandle CreateFile(
        string filename,
        FileAccess desiredAccess,
        FileShare shareMode,
        nint securityAttributes,
        System.IO.FileMode creationDisposition,
        FileAttributes flags,
        nint template);

    // https://learn.microsoft.com/en-us/windows/win32/api/ioapiset/nf-ioapiset-deviceiocontrol
    [DllImport("kernel32.dll", EntryPoint = "DeviceIoControl", CharSet = CharSet.Auto, SetLastError = true)]
    public static extern bool DeviceIoControlPtr(
        SafeFileHandle handle,
        uint controlCode,
        nint inBuffer,
        uint inBufferSize,
        nint outBuffer,
        uint outBufferSize,
        ref uint bytesReturned,
        nint overlapped
    );

    /// <summary>
    /// This overload of the same export passes both buffers as single uints by reference.
    /// deviceIoControl uses it for requests whose output is one 32-bit value. The buffer sizes are
    /// given separately, so an input size of 0 sends no input bytes even though a variable must
    /// still be passed.
    /// </summary>
    [DllImport("kernel32.dll", EntryPoint = "DeviceIoControl", CharSet = CharSet.Auto, SetLastError = true)]
    public static extern bool DeviceIoControlRef(
        SafeFileHandle handle,
        uint controlCode,
        ref uint inBuffer,
        uint inBufferSize,
        ref uint outBuffer,
        uint outBufferSize,
        ref uint bytesReturned,
        nint overlapped
    );

    /// <summary>
    /// These bit flags come back in a status's PowerState, and several can be set at once. For
    /// example, 0x5 is online and charging together, so test bits with masks or HasFlag rather than
    /// comparing for equality with one member.
    /// </summary>
    [Flags, Serializable]
    public enum PowerState : uint
    {
        BATTERY_POWER_ONLINE = 0x00000001,
        BATTERY_DISCHARGING  = 0x00000002,
        BATTERY_CHARGING     = 0x00000004,
        BATTERY_CRITICAL     = 0x00000008,
    }

    /// <summary>
    /// The value is read from BatteryIoControl on every access. getBatteryInformation passes it
    /// both to filter the class device list and as the interface class when enumerating, so both
    /// calls see the same value.
    /// </summary>
    public static Guid GUID_DEVCLASS_BATTERY => BatteryIoControl.GUID_DEVCLASS_BATTERY;

    /// <summary>
    /// Control code values are read from BatteryIoControl. They are cast to uint at the call sites,
    /// so negative values keep their bit pattern.
    /// </summary>
    public static int IOCTL_BATTERY_QUERY_TAG => BatteryIoControl.IOCTL_BATTERY_QUERY_TAG;

    /// <summary>
    /// It is sent with a BatteryQueryInformation input holding the tag and level, and answered into
    /// a BatteryInformation buffer. Like the other codes, it is cast to uint at the call site.
    /// </summary>
    public static int IOCTL_BATTERY_QUERY_INFORMATION => BatteryIoControl.IOCTL_BATTERY_QUERY_INFORMATION;

    /// <summary>
    /// It is sent with a BatteryWaitStatus input and answered into a BatteryStatus buffer. The
    /// input and output lengths differ, and each comes from its own struct's marshaled size.
    /// </summary>
    public static int IOCTL_BATTERY_QUERY_STATUS => BatteryIoControl.IOCTL_BATTERY_QUERY_STATUS;

    /// <summary>
    /// getBatteryInformation combines DIGCF_PRESENT and DIGCF_DEVICEINTERFACE, giving 0x12. That
    /// lists only present devices and makes SetupDiGetClassDevs read the guid as an interface
    /// class.
    /// </summary>
    [Flags, Serializable]
    public enum DeviceGetClassFlags: uint
    {
        DIGCF_DEFAULT         = 0x00000001,
        DIGCF_PRESENT         = 0x00000002,
        DIGCF_ALLCLASSES      = 0x00000004,
        DIGCF_PROFILE         = 0x00000008,
        DIGCF_DEVICEINTERFACE = 0x00000010,
    }

    /// <summary>
    /// Attribute bits in the low range and CreateFile option bits in the high range share one uint
    /// parameter, so any mix of members can be OR-ed together. The low members are decimal literals
    /// equal to the hex values noted beside them. Only Normal is passed in this file.
    /// </summary>
    [Flags, Serializable]
    public enum FileAttributes : uint
    {
        Readonly            = 00000001, // 0x00000001
        Hidden              = 00000002, // 0x00000002
        System              = 00000004, // 0x00000004
        Directory           = 00000016, // 0x00000010
        Archive             = 00000032, // 0x00000020
        Device              = 00000064, // 0x00000040
        Normal              = 00000128, // 0x00000080
        Temporary           = 00000256, // 0x00000100
        SparseFile          = 00000512, // 0x00000200
        ReparsePoint        = 00001024, // 0x00000400
        Compressed          = 00002048, // 0x00000800
        Offline             = 00004096, // 0x00001000
        NotContentIndexed   = 00008192, // 0x00002000
        Encrypted           = 00016384, // 0x00004000
        Write_Through       = 0x80000000,
        Overlapped          = 0x40000000,
        NoBuffering         = 0x20000000,
        RandomAccess        = 0x10000000,
        SequentialScan      = 0x08000000,
        DeleteOnClose       = 0x04000000,
        BackupSemantics     = 0x02000000,
        PosixSemantics      = 0x01000000,
        OpenReparsePoint    = 0x00200000,
        OpenNoRecall        = 0x00100000,
        FirstPipeInstance   = 0x00080000,
    }

    /// <summary>
    /// Members take consecutive values from 0 in declaration order, and the number goes to the
    /// driver as the requested level. Inserting or reordering members therefore changes what is
    /// asked for. Only BatteryInformation (0) is sent here.
    /// </summary>
    [Serializable]
    public enum BatteryQueryInformationLevel: int
    {
        BatteryInformation          = 0,
        BatteryGranularityInformation,
        BatteryTemperature,
        BatteryEstimatedTime,
        BatteryDeviceName,
        BatteryManufactureDate,
        BatteryManufactureName,
        BatteryUniqueID,
    }

    /// <summary>
    /// Turns the code saved by the most recent P/Invoke marked SetLastError into a system message,
    /// or "Unknown error" when the code is 0. It must run straight after the failing call, because
    /// another such P/Invoke in between replaces the saved code.
    /// </summary>
    internal static string getLastWin32Error()
    {
        var error = Marshal.GetLastWin32Error();
        return (error != 0) ? Marshal.GetPInvokeErrorMessage(error) : "Unknown error";
    }

    /// <summary>
    /// A two-case result: Success holds a TSuccess and Failure holds a TFailure. Every native
    /// wrapper in this file returns one with a string message as the failure. Callers match with
    /// "is Result&lt;...&gt;.Success s" and read Item. The F# CompilationMapping attributes let F#
    /// code and its printer treat the type as a union.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.SumType)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    public abstract class Result<TSuccess, TFailure> : IEquatable<Result<TSuccess, TFailure>>, System.Collections.IStructuralEquatable, IComparable<Result<TSuccess, TFailure>>, IComparable, System.Collections.IStructuralComparable
    {
        /// <summary>
        /// The constructor is internal, so no type outside this assembly can add a third case
        /// beside the nested Success and Failure.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal Result() {
        }

        /// <summary>
        /// Factory for the first case. The wrappers use it to wrap a handle, a struct, or the null
        /// Unit value on success.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public static Result<TSuccess, TFailure> NewSuccess(TSuccess item) => new Result<TSuccess, TFailure>.Success(item);

        /// <summary>
        /// A type test on the runtime case. It is true exactly when Tag is 0.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public bool IsSuccess
        {
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            get
            {
                return this is Result<TSuccess, TFailure>.Success;
            }
        }

        /// <summary>
        /// Factory for the second case. The wrappers pass it the text from getLastWin32Error, or a
        /// fixed message when no device is found.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public static Result<TSuccess, TFailure> NewFailure(TFailure item) => new Result<TSuccess, TFailure>.Failure(item);

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public bool IsFailure
        {
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            get
            {
                return this is Result<TSuccess, TFailure>.Failure;
            }
        }

        /// <summary>
        /// Returns 0 for Success and 1 for Failure. CompareTo uses the same numbering, which is why
        /// every Success sorts before every Failure.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public int Tag
        {
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            get
            {
                return this is Result<TSuccess, TFailure>.Failure ? 1 : 0;
            }
        }

        /// <summary>
        /// Debugger text for both cases, built with F#'s structured %A printer. The DebuggerDisplay
        /// attributes on Success and Failure call it.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName, System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal object __DebugDisplay() => ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Result<TSuccess, TFailure>, string>>(new PrintfFormat<FSharpFunc<Result<TSuccess, TFailure>, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);

        /// <summary>
        /// The text comes from F#'s %A structured printer with the + flag, not from code in this
        /// class.
        /// </summary>
        public override string ToString() {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Result<TSuccess, TFailure>, string>>(new PrintfFormat<FSharpFunc<Result<TSuccess, TFailure>, string>, Unit, string, string, Result<TSuccess, TFailure>>("%+A")).Invoke(this);
        }

        /// <summary>
        /// Orders by case first, then compares items of the same case with F#'s generic comparer.
        /// For example, Success 5 against Failure "x" gives 0 - 1 = -1, while Success 3 against
        /// Success 7 compares 3 with 7 and returns a negative number.
        /// </summary>
        public int CompareTo(Result<TSuccess, TFailure> obj) {
            if ((object)obj is not null) {
                int a = this is Failure ? 1 : 0;
                int b = obj is Failure ? 1 : 0;
                if (a == b) {
                    if (this is Success s) {
                        var o = (Success)obj;
                        return HashCompare.GenericComparisonWithComparerIntrinsic<TSuccess>(LanguagePrimitives.GenericComparer, s.item, o.item);
                    }
                    var f = (Failure)this;
                    var g = (Failure)obj;
                    return HashCompare.GenericComparisonWithComparerIntrinsic<TFailure>(LanguagePrimitives.GenericComparer, f.item, g.item);
                } else {
                    // Only -1 or 1 can arise here, because a and b are each 0 or 1 and differ.
                    return a - b;
                }
            } else {
                // A null argument sorts below any instance, so the result is 1.
                return 1;
            }
        }

        /// <summary>
        /// A non-null object of another type makes the cast throw InvalidCastException. Null casts
        /// to null and yields 1 from the typed overload.
        /// </summary>
        public int CompareTo(object obj) {
            return CompareTo((Result<TSuccess, TFailure>)obj);
        }

        /// <summary>
        /// The order matches the typed overload, but items are compared with the supplied comparer.
        /// That is how F# structural comparison passes its comparer down into nested values.
        /// </summary>
        public int CompareTo(object obj, IComparer comp) {
            var other = (Result<TSuccess, TFailure>)obj;
            if ((object)other is not null) {
                int a = this is Failure ? 1 : 0;
                int b = other is Failure ? 1 : 0;
                if (a == b) {
                    if (this is Success c) {
                        var d = (Success)other;
                        return HashCompare.GenericComparisonWithComparerIntrinsic<TSuccess>(comp, c.item, d.item);
                    }
                    var f = (Failure)this;
                    var g = (Failure)other;
                    return HashCompare.GenericComparisonWithComparerIntrinsic<TFailure>(comp, f.item, g.item);
                } else {
                    return a - b;
                }
            } else {
                return 1;
            }
        }

        /// <summary>
        /// Only the item is hashed, mixed into a start of 0 for Success and 1 for Failure. A start
        /// of 1 adds (1 &lt;&lt; 6) + (1 &gt;&gt; 2) = 64. So a Success and a Failure whose items
        /// hash alike differ by 64, with int wrap-around.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp) {
            if (this is Success a) {
                int n = 0;
                n = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic<TSuccess>(comp, a.item) + ((n << 6) + (n >> 2)));
                return n;
            }
            var b = (Failure)this;
            int m = 1;
            m = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic<TFailure>(comp, b.item) + ((m << 6) + (m >> 2)));
            return m;
        }

        /// <summary>
        /// Sealed, so both cases share this hash, and it stays in step with the sealed
        /// Equals(object).
        /// </summary>
        public sealed override int GetHashCode() {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Two values are equal only when they are the same case and their items match under comp.
        /// Null or a different case gives false without looking at the items.
        /// </summary>
        public bool Equals(Result<TSuccess, TFailure> obj, IEqualityComparer comp) {
            if ((object)obj is not null) {
                int a = this is Failure ? 1 : 0;
                int b = obj is Failure ? 1 : 0;
                if (a == b) {
                    if (this is Success c) {
                        var d = (Success)obj;
                        return HashCompare.GenericEqualityWithComparerIntrinsic<TSuccess>(comp, c.item, d.item);
                    }
                    var f = (Failure)this;
                    var g = (Failure)obj;
                    return HashCompare.GenericEqualityWithComparerIntrinsic<TFailure>(comp, f.item, g.item);
                } else {
                    return false;
                }
            } else {
                return false;
            }
        }

        /// <summary>
        /// Any object that is not a Result with the same type arguments, including null, gives
        /// false.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp) {
            if (obj is Result<TSuccess, TFailure> a) {
                return this.Equals(a, comp);
            } else {
                return false;
            }
        }

        /// <summary>
        /// Items are compared with F#'s ER equality, under which a NaN item equals itself. The
        /// comparer overload instead follows whatever comp does.
        /// </summary>
        public bool Equals(Result<TSuccess, TFailure> obj) {
            if ((object)obj is not null) {
                int a = this is Failure ? 1 : 0;
                int b = obj is Failure ? 1 : 0;
                if (a == b) {
                    if (this is Success c) {
                        var d = (Success)obj;
                        return HashCompare.GenericEqualityERIntrinsic<TSuccess>(c.item, d.item);
                    }
                    var f = (Failure)this;
                    var g = (Failure)obj;
                    return HashCompare.GenericEqualityERIntrinsic<TFailure>(f.item, g.item);
                } else {
                    return false;
                }
            } else {
                return false;
            }
        }

        /// <summary>
        /// Gives false for null and for other types, including a Result with different type
        /// arguments.
        /// </summary>
        public sealed override bool Equals(object obj) {
            if (obj is Result<TSuccess, TFailure> a) {
                return Equals(a);
            } else {
                return false;
            }
        }

        /// <summary>
        /// The case that holds a success value. The DebuggerTypeProxy shows Item through
        /// SuccessDebugView instead of the raw field.
        /// </summary>
        [Serializable]
        [System.Runtime.CompilerServices.SpecialName, DebuggerDisplay("{__DebugDisplay(),nq}"), DebuggerTypeProxy(typeof(Battery.Result<,>.SuccessDebugView))]
        public class Success : Result<TSuccess, TFailure>
        {
            /// <summary>
            /// The field is readonly and set once in the constructor, so a Success never changes
            /// after creation.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly TSuccess item;
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties | DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields, typeof(Battery.Result<,>))]
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal Success(TSuccess item) {
                this.item = item;
            }

            /// <summary>
            /// Public read access that callers use after a pattern match.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public TSuccess Item {
                [System.Diagnostics.DebuggerNonUserCodeAttribute()]
                get {
                    return this.item;
                }
            }
        }

        /// <summary>
        /// The case that holds a failure value. Every wrapper in this file fills it with a string
        /// message.
        /// </summary>
        [Serializable]
        [System.Runtime.CompilerServices.SpecialName, DebuggerDisplay("{__DebugDisplay(),nq}"), DebuggerTypeProxy(typeof(Battery.Result<,>.FailureDebugView))]
        public class Failure : Result<TSuccess, TFailure>
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly TFailure item;
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties | DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields, typeof(Battery.Result<,>))]
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal Failure(TFailure item) {
                this.item = item;
            }

            [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public TFailure Item {
                [System.Diagnostics.DebuggerNonUserCodeAttribute()]
                get {
                    return this.item;
                }
            }
        }

        /// <summary>
        /// A debugger-only view that shows the failure item as Item and hides the wrapped object
        /// field.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        internal class FailureDebugView
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal Battery.Result<TSuccess, TFailure>.Failure _obj;
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties | DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields, typeof(Battery.Result<,>))]
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public FailureDebugView(Battery.Result<TSuccess, TFailure>.Failure obj) {
                _obj = obj;
            }

            [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public TFailure Item {
                [System.Diagnostics.DebuggerNonUserCodeAttribute()]
                get {
                    return this._obj.item;
                }
            }
        }

        /// <summary>
        /// A debugger-only view that shows the success item as Item, matching FailureDebugView.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        internal class SuccessDebugView
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal Battery.Result<TSuccess, TFailure>.Success _obj;
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties | DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields, typeof(Battery.Result<,>))]
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public SuccessDebugView(Battery.Result<TSuccess, TFailure>.Success obj) {
                _obj = obj;
            }

            [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public TSuccess Item {
                [System.Diagnostics.DebuggerNonUserCodeAttribute()]
                get {
                    return this._obj.item;
                }
            }
        }
    }

    /// <summary>
    /// The managed copy of the native interface data that SetupDiEnumDeviceInterfaces fills. It has
    /// no StructLayout attribute and relies on C#'s default sequential layout for structs. The
    /// pointer-sized Reserved field makes its marshaled size depend on the process bitness.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.ObjectType)]
    [Serializable]
    public struct SpDeviceInterfaceData : IEquatable<SpDeviceInterfaceData>, System.Collections.IStructuralEquatable, IComparable<SpDeviceInterfaceData>, IComparable, System.Collections.IStructuralComparable
    {
        /// <summary>
        /// This must hold the marshaled size of this struct before the native call.
        /// setupDiEnumDeviceInterfaces sets it that way: 32 in a 64-bit process (4 + 16 + 4 + 8)
        /// and 28 in a 32-bit one.
        /// </summary>
        public int CbSize;

        public Guid InterfaceClassGuid;

        public int Flags;

        public nuint Reserved;

        /// <summary>
        /// Compares lexicographically: CbSize, then the guid, then Flags, then Reserved, and the
        /// first nonzero result wins. Each step computes (x &gt; y ? 1 : 0) - (x &lt; y ? 1 : 0),
        /// which yields only -1, 0 or 1 and cannot overflow the way x - y could. For example,
        /// CbSize 32 against 28 gives 1 - 0 = 1. The local comp is used only for the guid.
        /// </summary>
        public int CompareTo(SpDeviceInterfaceData obj) {
            IComparer comp = LanguagePrimitives.GenericComparer;
            int b = this.CbSize;
            int a = obj.CbSize;
            int compareToTemp = (b > a ? 1 : 0) - (b < a ? 1 : 0);
            if (compareToTemp < 0) {
                return compareToTemp;
            } else if (compareToTemp > 0) {
                return compareToTemp;
            } else {
                int n = HashCompare.GenericComparisonWithComparerIntrinsic<System.Guid>(comp, this.InterfaceClassGuid, obj.InterfaceClassGuid);
                if (n < 0) {
                    return n;
                } else if (n > 0) {
                    return n;
                } else {
                    int g = this.Flags;
                    int f = obj.Flags;
                    int compareToTemp1 = (g > f ? 1 : 0) - (g < f ? 1 : 0);
                    if (compareToTemp1 < 0) {
                        return compareToTemp1;
                    } else if (compareToTemp1 > 0) {
                        return compareToTemp1;
                    } else {
                        nuint j = this.Reserved;
                        nuint i = obj.Reserved;
                        return (j > i ? 1 : 0) - (j < i ? 1 : 0);
                    }
                }
            }
        }

        public int CompareTo(object obj) {
            return CompareTo((SpDeviceInterfaceData)obj);
        }

        /// <summary>
        /// Uses the same order as the typed overload, but the guid goes through the supplied
        /// comparer. The int and nuint fields are compared directly whatever comp is.
        /// </summary>
        public int CompareTo(object obj, IComparer comp) {
            SpDeviceInterfaceData obj2 = (SpDeviceInterfaceData)obj;
            int n = this.CbSize;
            int m = obj2.CbSize;
            int i = (n > m ? 1 : 0) - (n < m ? 1 : 0);
            if (i < 0) {
                return i;
            } else if (i > 0) {
                return i;
            } else {
                int l = HashCompare.GenericComparisonWithComparerIntrinsic<System.Guid>(comp, this.InterfaceClassGuid, obj2.InterfaceClassGuid);
                if (l < 0) {
                    return l;
                } else if (l > 0) {
                    return l;
                } else {
                    int h = this.Flags;
                    int f = obj2.Flags;
                    int i2 = (h > f ? 1 : 0) - (h < f ? 1 : 0);
                    if (i2 < 0) {
                        return i2;
                    } else if (i2 > 0) {
                        return i2;
                    } else {
                        nuint k = this.Reserved;
                        nuint j = obj2.Reserved;
                        return (k > j ? 1 : 0) - (k < j ? 1 : 0);
                    }
                }
            }
        }

        /// <summary>
        /// Folds the fields in reverse declaration order, Reserved first and CbSize last. Each step
        /// is -1640531527 + (field + (hash &lt;&lt; 6) + (hash &gt;&gt; 2)), with int wrap-around.
        /// Reserved keeps only its low 31 bits: a Reserved of 0xFFFFFFFF becomes (int) -1 and is
        /// masked to 0x7FFFFFFF.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp) {
            int hash = 0;
            nuint reserved = this.Reserved;
            hash = -1640531527 + (((int)(ulong)reserved & int.MaxValue) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (this.Flags + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic<System.Guid>(comp, this.InterfaceClassGuid) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (this.CbSize + ((hash << 6) + (hash >> 2)));
            return hash;
        }

        public override int GetHashCode() {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Compares field by field with short-circuit &amp;&amp;, sending only the guid through
        /// comp.
        /// </summary>
        public bool Equals(SpDeviceInterfaceData obj, IEqualityComparer comp) {
            return ((this.CbSize == obj.CbSize) && (HashCompare.GenericEqualityWithComparerIntrinsic<Guid>(comp, this.InterfaceClassGuid, obj.InterfaceClassGuid) && (this.Flags == obj.Flags))) && (this.Reserved == obj.Reserved);
        }

        public bool Equals(object obj, IEqualityComparer comp) {
            if (!(obj is SpDeviceInterfaceData)) {
                return false;
            }
            else {
                return Equals((SpDeviceInterfaceData)obj, comp);
            }
        }

        /// <summary>
        /// Compares the guid with F#'s ER equality and the numeric fields with ==.
        /// </summary>
        public bool Equals(SpDeviceInterfaceData obj) {
            return ((this.CbSize == obj.CbSize) && (HashCompare.GenericEqualityERIntrinsic<Guid>(this.InterfaceClassGuid, obj.InterfaceClassGuid) && (this.Flags == obj.Flags))) && (this.Reserved == obj.Reserved);
        }

        public override bool Equals(object obj) {
            return obj is SpDeviceInterfaceData && this.Equals((SpDeviceInterfaceData)obj);
        }

    }

    /// <summary>
    /// The native layout for the interface detail: an int size, then the path stored inline.
    /// ByValTStr with SizeConst 256 reserves 256 characters in the marshaled form. CharSet.Auto
    /// makes them UTF-16 on Windows, so the marshaled struct is 4 + 512 = 516 bytes.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.ObjectType)]
    [Serializable]
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    public struct SpDeviceInterfaceDetailData : IEquatable<SpDeviceInterfaceDetailData>, System.Collections.IStructuralEquatable, IComparable<SpDeviceInterfaceDetailData>, IComparable, System.Collections.IStructuralComparable
    {
        /// <summary>
        /// This is not the marshaled size of this struct. setupDiGetDeviceInterfaceDetail sets it
        /// to the fixed header size, 8 in a 64-bit process.
        /// </summary>
        public int CbSize;
        /// <summary>
        /// Filled on return with the device path that createFile opens. The marshaler reads up to
        /// the first null character in the inline buffer.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string DevicePath;

        /// <summary>
        /// Orders by CbSize, then by DevicePath in ordinal code-unit order. CompareOrdinal puts a
        /// null path before any string.
        /// </summary>
        public int CompareTo(SpDeviceInterfaceDetailData obj) {
            IComparer comp = LanguagePrimitives.GenericComparer;
            int b = this.CbSize;
            int a = obj.CbSize;
            int compareToTemp = (b > a ? 1 : 0) - (b < a ? 1 : 0);
            if (compareToTemp < 0) {
                return compareToTemp;
            } else if (compareToTemp > 0) {
                return compareToTemp;
            } else {
                return string.CompareOrdinal(this.DevicePath, obj.DevicePath);
            }
        }

        public int CompareTo(object obj) {
            return CompareTo((SpDeviceInterfaceDetailData)obj);
        }

        public int CompareTo(object obj, IComparer comp) {
            SpDeviceInterfaceDetailData obj2 = (SpDeviceInterfaceDetailData)obj;
            int n = this.CbSize;
            int m = obj2.CbSize;
            int i = (n > m ? 1 : 0) - (n < m ? 1 : 0);
            if (i < 0) {
                return i;
            } else if (i > 0) {
                return i;
            } else {
                return string.CompareOrdinal(this.DevicePath, obj2.DevicePath);
            }
        }

        /// <summary>
        /// Hashes the path with string.GetHashCode, which .NET randomizes per process, so these
        /// hashes must not be stored or compared across runs. A null path hashes as 0, and comp is
        /// not used.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp) {
            int hash = 0;
            string buf = this.DevicePath;
            int s;
            if (buf is null) {
                s = 0;
            } else {
                s = buf.GetHashCode();
            }
            hash = -1640531527 + (s + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (this.CbSize + ((hash << 6) + (hash >> 2)));
            return hash;
        }

        public override int GetHashCode() {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Uses ordinal string equality and ignores comp, so paths differing only in letter case
        /// are unequal under any comparer.
        /// </summary>
        public bool Equals(SpDeviceInterfaceDetailData obj, IEqualityComparer comp) {
            return this.CbSize == obj.CbSize && string.Equals(this.DevicePath, obj.DevicePath);
        }

        public bool Equals(object obj, IEqualityComparer comp) {
            if (!(obj is SpDeviceInterfaceDetailData)) {
                return false;
            }
            else {
                return Equals((SpDeviceInterfaceDetailData)obj, comp);
            }
        }

        public bool Equals(SpDeviceInterfaceDetailData obj) {
            return this.CbSize == obj.CbSize && string.Equals(this.DevicePath, obj.DevicePath);
        }

        public override bool Equals(object obj) {
            return obj is SpDeviceInterfaceDetailData && this.Equals((SpDeviceInterfaceDetailData)obj);
        }
    }

    /// <summary>
    /// The managed copy of the native record that the information query fills. Reserved and
    /// Chemistry take 3 and 4 inline bytes in the marshaled form. The managed arrays are null in a
    /// default value and are created fresh by PtrToStructure.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.ObjectType)]
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    public struct BatteryInformation : IEquatable<BatteryInformation>, System.Collections.IStructuralEquatable, IComparable<BatteryInformation>, IComparable, System.Collections.IStructuralComparable
    {
        public int Capabilities;

        public byte Technology;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public byte[] Reserved;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] Chemistry;

        /// <summary>
        /// Only DesignedCapacity, FullChargedCapacity and CycleCount are copied into BattInfo. The
        /// other fields are read but dropped.
        /// </summary>
        public int DesignedCapacity;

        public int FullChargedCapacity;

        public int DefaultAlert1;

        public int DefaultAlert2;

        public int CriticalBias;

        public int CycleCount;

        /// <summary>
        /// Delegates to the private overload with F#'s generic comparer.
        /// </summary>
        public int CompareTo(BatteryInformation obj) {
            return CompareTo(obj, LanguagePrimitives.GenericComparer);
        }

        public int CompareTo(object obj) {
            return CompareTo((BatteryInformation)obj);
        }

        /// <summary>
        /// Casts the object, so another type throws InvalidCastException. It then hands the
        /// supplied comparer to the private overload, where only the two byte arrays use it.
        /// </summary>
        public int CompareTo(object obj, IComparer comp) {
            return CompareTo((BatteryInformation)obj, comp);
        }

        /// <summary>
        /// Compares fields in declaration order, and the first difference wins. The byte arrays go
        /// through F# generic comparison, which orders them by content rather than by reference, so
        /// two reads of the same driver data compare as 0.
        /// </summary>
        private int CompareTo(BatteryInformation other, IComparer comp) {
            int result = (this.Capabilities > other.Capabilities ? 1 : 0) - (this.Capabilities < other.Capabilities ? 1 : 0);
            if (result != 0) {
                return result;
            }
            result = (this.Technology > other.Technology ? 1 : 0) - (this.Technology < other.Technology ? 1 : 0);
            if (result != 0) {
                return result;
            }
            result = HashCompare.GenericComparisonWithComparerIntrinsic<byte[]>(comp, this.Reserved, other.Reserved);
            if (result != 0) {
                return result;
            }
            result = HashCompare.GenericComparisonWithComparerIntrinsic<byte[]>(comp, this.Chemistry, other.Chemistry);
            if (result != 0) {
                return result;
            }
            result = (this.DesignedCapacity > other.DesignedCapacity ? 1 : 0) - (this.DesignedCapacity < other.DesignedCapacity ? 1 : 0);
            if (result != 0) {
                return result;
            }
            result = (this.FullChargedCapacity > other.FullChargedCapacity ? 1 : 0) - (this.FullChargedCapacity < other.FullChargedCapacity ? 1 : 0);
            if (result != 0) {
                return result;
            }
            result = (this.DefaultAlert1 > other.DefaultAlert1 ? 1 : 0) - (this.DefaultAlert1 < other.DefaultAlert1 ? 1 : 0);
            if (result != 0) {
                return result;
            }
            result = (this.DefaultAlert2 > other.DefaultAlert2 ? 1 : 0) - (this.DefaultAlert2 < other.DefaultAlert2 ? 1 : 0);
            if (result != 0) {
                return result;
            }
            result = (this.CriticalBias > other.CriticalBias ? 1 : 0) - (this.CriticalBias < other.CriticalBias ? 1 : 0);
            if (result != 0) {
                return result;
            }
            return (this.CycleCount > other.CycleCount ? 1 : 0) - (this.CycleCount < other.CycleCount ? 1 : 0);
        }

        /// <summary>
        /// Folds the fields in reverse declaration order, CycleCount first and Capabilities last.
        /// Technology widens from byte to int. The arrays hash by content through comp, so equal
        /// contents in different array objects hash alike.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp) {
            int hash = 0;
            hash = -1640531527 + (this.CycleCount + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (this.CriticalBias + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (this.DefaultAlert2 + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (this.DefaultAlert1 + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (this.FullChargedCapacity + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (this.DesignedCapacity + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic<byte[]>(comp, this.Chemistry) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic<byte[]>(comp, this.Reserved) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + ((int)this.Technology + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (this.Capabilities + ((hash << 6) + (hash >> 2)));
            return hash;
        }

        public override int GetHashCode() {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Compares the arrays by content through comp, so two records copied from the same bytes
        /// are equal even though each PtrToStructure makes new arrays.
        /// </summary>
        public bool Equals(BatteryInformation obj, IEqualityComparer comp) {
            return (this.Capabilities == obj.Capabilities)
                && (this.Technology == obj.Technology)
                && (HashCompare.GenericEqualityWithComparerIntrinsic<byte[]>(comp, this.Reserved, obj.Reserved))
                && (HashCompare.GenericEqualityWithComparerIntrinsic<byte[]>(comp, this.Chemistry, obj.Chemistry))
                && (this.DesignedCapacity == obj.DesignedCapacity)
                && (this.FullChargedCapacity == obj.FullChargedCapacity)
                && (this.DefaultAlert1 == obj.DefaultAlert1)
                && (this.DefaultAlert2 == obj.DefaultAlert2)
                && (this.CriticalBias == obj.CriticalBias)
                && (this.CycleCount == obj.CycleCount);
        }

        public bool Equals(object obj, IEqualityComparer comp) {
            if (!(obj is BatteryInformation)) {
                return false;
            }
            else {
                return Equals((BatteryInformation)obj, comp);
            }
        }

        public bool Equals(BatteryInformation obj) {
            return (this.Capabilities == obj.Capabilities)
                && (this.Technology == obj.Technology)
                && (HashCompare.GenericEqualityERIntrinsic<byte[]>(this.Reserved, obj.Reserved))
                && (HashCompare.GenericEqualityERIntrinsic<byte[]>(this.Chemistry, obj.Chemistry))
                && (this.DesignedCapacity == obj.DesignedCapacity)
                && (this.FullChargedCapacity == obj.FullChargedCapacity)
                && (this.DefaultAlert1 == obj.DefaultAlert1)
                && (this.DefaultAlert2 == obj.DefaultAlert2)
                && (this.CriticalBias == obj.CriticalBias)
                && (this.CycleCount == obj.CycleCount);
        }

        public override bool Equals(object obj) {
            return obj is BatteryInformation && this.Equals((BatteryInformation)obj);
        }
    }

    /// <summary>
    /// The input for the information query. It holds the tag from the tag query, the level to read,
    /// and AtRate, which getBatteryInformation leaves at 0.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.ObjectType)]
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    public struct BatteryQueryInformation : IEquatable<BatteryQueryInformation>, System.Collections.IStructuralEquatable, IComparable<BatteryQueryInformation>, IComparable, System.Collections.IStructuralComparable
    {
        /// <summary>
        /// A uint, so a tag with the top bit set keeps its value. GetHashCode casts it to int
        /// unchecked, which keeps the bit pattern.
        /// </summary>
        public uint BatteryTag;

        public BatteryQueryInformationLevel InformationLevel;

        public int AtRate;

        /// <summary>
        /// Orders by tag, then by level as its int value, then by AtRate.
        /// </summary>
        public int CompareTo(BatteryQueryInformation obj) {
            IComparer comp = LanguagePrimitives.GenericComparer;
            uint s = this.BatteryTag;
            uint a = obj.BatteryTag;
            int compareToTemp = (s > a ? 1 : 0) - (s < a ? 1 : 0);
            if (compareToTemp < 0) {
                return compareToTemp;
            } else if (compareToTemp > 0) {
                return compareToTemp;
            } else {
                int j = (int)this.InformationLevel;
                int i = (int)obj.InformationLevel;
                int compareToTemp1 = (j > i ? 1 : 0) - (j < i ? 1 : 0);
                if (compareToTemp1 < 0) {
                    return compareToTemp1;
                } else if (compareToTemp1 > 0) {
                    return compareToTemp1;
                } else {
                    int m = this.AtRate;
                    int n = obj.AtRate;
                    return (m > n ? 1 : 0) - (m < n ? 1 : 0);
                }
            }
        }

        public int CompareTo(object obj) {
            return CompareTo((BatteryQueryInformation)obj);
        }

        public int CompareTo(object obj, IComparer comp) {
            BatteryQueryInformation obj2 = (BatteryQueryInformation)obj;
            uint n1 = this.BatteryTag;
            uint n2 = obj2.BatteryTag;
            int compareToTemp = (n1 > n2 ? 1 : 0) - (n1 < n2 ? 1 : 0);
            if (compareToTemp < 0) {
                return compareToTemp;
            } else if (compareToTemp > 0) {
                return compareToTemp;
            } else {
                int n1_1 = (int)this.InformationLevel;
                int n2_1 = (int)obj2.InformationLevel;
                int compareToTemp1 = (n1_1 > n2_1 ? 1 : 0) - (n1_1 < n2_1 ? 1 : 0);
                if (compareToTemp1 < 0) {
                    return compareToTemp1;
                } else if (compareToTemp1 > 0) {
                    return compareToTemp1;
                } else {
                    int n1_2 = this.AtRate;
                    int n2_2 = obj2.AtRate;
                    return (n1_2 > n2_2 ? 1 : 0) - (n1_2 < n2_2 ? 1 : 0);
                }
            }
        }

        /// <summary>
        /// Hashes in reverse order. The uint tag and the enum level are cast to int unchecked, so a
        /// tag of 0xFFFFFFFF contributes -1.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp) {
            int hash = 0;
            hash = -1640531527 + (this.AtRate + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + ((int)this.InformationLevel + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + ((int)this.BatteryTag + ((hash << 6) + (hash >> 2)));
            return hash;
        }

        public override int GetHashCode() {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Compares the three fields with ==. comp is unused because none of them is a reference
        /// type.
        /// </summary>
        public bool Equals(BatteryQueryInformation obj, IEqualityComparer comp) {
            return (this.BatteryTag == obj.BatteryTag)
                && (this.InformationLevel == obj.InformationLevel)
                && (this.AtRate == obj.AtRate);
        }

        public bool Equals(object obj, IEqualityComparer comp) {
            if (!(obj is BatteryQueryInformation)) {
                return false;
            }
            else {
                return Equals((BatteryQueryInformation)obj, comp);
            }
        }

        public bool Equals(BatteryQueryInformation obj) {
            return (this.BatteryTag == obj.BatteryTag)
                && (this.InformationLevel == obj.InformationLevel)
                && (this.AtRate == obj.AtRate);
        }

        public override bool Equals(object obj) {
            return obj is BatteryQueryInformation && this.Equals((BatteryQueryInformation)obj);
        }
    }

    /// <summary>
    /// The output of the status query. getBatteryInformation copies all four fields into BattInfo
    /// unchanged.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.ObjectType)]
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    public struct BatteryStatus : IEquatable<BatteryStatus>, System.Collections.IStructuralEquatable, IComparable<BatteryStatus>, IComparable, System.Collections.IStructuralComparable
    {
        /// <summary>
        /// A flags enum, so the value may be a combination that no single member names.
        /// </summary>
        public PowerState PowerState;

        public uint Capacity;

        public uint Voltage;

        /// <summary>
        /// Signed, so it can carry negative values. BattInfo keeps them as they are.
        /// </summary>
        public int Rate;

        /// <summary>
        /// Compares PowerState as its uint value, then Capacity, Voltage and Rate. For example, a
        /// state of online plus charging (5) sorts after discharging alone (2).
        /// </summary>
        public int CompareTo(BatteryStatus obj) {
            IComparer comp = LanguagePrimitives.GenericComparer;
            uint a = (uint)this.PowerState;
            uint b = (uint)obj.PowerState;
            int compareToTemp = (a > b ? 1 : 0) - (a < b ? 1 : 0);
            if (compareToTemp < 0) {
                return compareToTemp;
            } else if (compareToTemp > 0) {
                return compareToTemp;
            } else {
                uint c = this.Capacity;
                uint d = obj.Capacity;
                int compareToTemp1 = (c > d ? 1 : 0) - (c < d ? 1 : 0);
                if (compareToTemp1 < 0) {
                    return compareToTemp1;
                } else if (compareToTemp1 > 0) {
                    return compareToTemp1;
                } else {
                    uint e = this.Voltage;
                    uint f = obj.Voltage;
                    int compareToTemp2 = (e > f ? 1 : 0) - (e < f ? 1 : 0);
                    if (compareToTemp2 < 0) {
                        return compareToTemp2;
                    } else if (compareToTemp2 > 0) {
                        return compareToTemp2;
                    } else {
                        int g = this.Rate;
                        int h = obj.Rate;
                        return (g > h ? 1 : 0) - (g < h ? 1 : 0);
                    }
                }
            }
        }

        public int CompareTo(object obj) {
            return CompareTo((BatteryStatus)obj);
        }

        public int CompareTo(object obj, IComparer comp) {
            BatteryStatus obj2 = (BatteryStatus)obj;
            uint n1 = (uint)this.PowerState;
            uint n2 = (uint)obj2.PowerState;
            int compareToTemp = (n1 > n2 ? 1 : 0) - (n1 < n2 ? 1 : 0);
            if (compareToTemp < 0) {
                return compareToTemp;
            } else  if (compareToTemp > 0) {
                return compareToTemp;
            } else {
                uint n1_1 = this.Capacity;
                uint n2_1 = obj2.Capacity;
                int compareToTemp1 = (n1_1 > n2_1 ? 1 : 0) - (n1_1 < n2_1 ? 1 : 0);
                if (compareToTemp1 < 0) {
                    return compareToTemp1;
                } else  if (compareToTemp1 > 0) {
                    return compareToTemp1;
                } else {
                    uint n1_2 = this.Voltage;
                    uint n2_2 = obj2.Voltage;
                    int compareToTemp2 = (n1_2 > n2_2 ? 1 : 0) - (n1_2 < n2_2 ? 1 : 0);
                    if (compareToTemp2 < 0) {
                        return compareToTemp2;
                    } else  if (compareToTemp2 > 0) {
                        return compareToTemp2;
                    } else {
                        int n1_3 = this.Rate;
                        int n2_3 = obj2.Rate;
                        return (n1_3 > n2_3 ? 1 : 0) - (n1_3 < n2_3 ? 1 : 0);
                    }
                }
            }
        }

        /// <summary>
        /// Hashes in reverse order, Rate first and PowerState last, casting the unsigned fields to
        /// int unchecked.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp) {
            int hash = 0;
            hash = -1640531527 + (this.Rate + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + ((int)this.Voltage + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + ((int)this.Capacity + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + ((int)this.PowerState + ((hash << 6) + (hash >> 2)));
            return hash;
        }

        public override int GetHashCode() {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        public bool Equals(BatteryStatus obj, IEqualityComparer comp) {
            return (this.PowerState == obj.PowerState) && (this.Capacity == obj.Capacity) && (this.Voltage == obj.Voltage) && (this.Rate == obj.Rate);
        }

        public bool Equals(object obj, IEqualityComparer comp) {
            if (!(obj is BatteryStatus)) {
                return false;
            }
            else {
                return Equals((BatteryStatus)obj, comp);
            }
        }

        public bool Equals(BatteryStatus obj) {
            return (this.PowerState == obj.PowerState) && (this.Capacity == obj.Capacity) && (this.Voltage == obj.Voltage) && (this.Rate == obj.Rate);
        }

        public override bool Equals(object obj) {
            return obj is BatteryStatus && this.Equals((BatteryStatus)obj);
        }
    }

    /// <summary>
    /// The input for the status query. getBatteryInformation sets only BatteryTag, so Timeout,
    /// PowerState, LowCapacity and HighCapacity go out as 0.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.ObjectType)]
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    public struct BatteryWaitStatus : IEquatable<BatteryWaitStatus>, System.Collections.IStructuralEquatable, IComparable<BatteryWaitStatus>, IComparable, System.Collections.IStructuralComparable
    {
        public uint BatteryTag;

        public uint Timeout;

        public PowerState PowerState;

        public uint LowCapacity;

        public uint HighCapacity;

        /// <summary>
        /// Orders by BatteryTag, Timeout, PowerState as a uint, LowCapacity and HighCapacity, and
        /// the first difference wins.
        /// </summary>
        public int CompareTo(BatteryWaitStatus obj) {
            IComparer comp = LanguagePrimitives.GenericComparer;
            uint a = this.BatteryTag;
            uint b = obj.BatteryTag;
            int compareToTemp = (a > b ? 1 : 0) - (a < b ? 1 : 0);
            if (compareToTemp < 0) {
                return compareToTemp;
            } else  if (compareToTemp > 0) {
                return compareToTemp;
            } else {
                uint c = this.Timeout;
                uint d = obj.Timeout;
                int compareToTemp1 = (c > d ? 1 : 0) - (c < d ? 1 : 0);
                if (compareToTemp1 < 0) {
                    return compareToTemp1;
                } else if (compareToTemp1 > 0) {
                    return compareToTemp1;
                } else {
                    uint e = (uint)this.PowerState;
                    uint f = (uint)obj.PowerState;
                    int compareToTemp2 = (e > f ? 1 : 0) - (e < f ? 1 : 0);
                    if (compareToTemp2 < 0) {
                        return compareToTemp2;
                    } else if (compareToTemp2 > 0) {
                        return compareToTemp2;}
                    else {
                        uint g = this.LowCapacity;
                        uint h = obj.LowCapacity;
                        int compareToTemp3 = (g > h ? 1 : 0) - (g < h ? 1 : 0);
                        if (compareToTemp3 < 0) {
                            return compareToTemp3;
                        } else  if (compareToTemp3 > 0) {
                            return compareToTemp3;
                        } else {
                            uint i = this.HighCapacity;
                            uint j = obj.HighCapacity;
                            return (i > j ? 1 : 0) - (i < j ? 1 : 0);
                        }
                    }
                }
            }
        }

        public int CompareTo(object obj) {
            return CompareTo((BatteryWaitStatus)obj);
        }

        public int CompareTo(object obj, IComparer comp) {
            BatteryWaitStatus obj2 = (BatteryWaitStatus)obj;
            uint n1 = this.BatteryTag;
            uint n2 = obj2.BatteryTag;
            int compareToTemp = (n1 > n2 ? 1 : 0) - (n1 < n2 ? 1 : 0);
            if (compareToTemp < 0) {
                return compareToTemp;
            } else if (compareToTemp > 0) {
                return compareToTemp;
            } else {
                uint n1_1 = this.Timeout;
                uint n2_1 = obj2.Timeout;
                int compareToTemp1 = (n1_1 > n2_1 ? 1 : 0) - (n1_1 < n2_1 ? 1 : 0);
                if (compareToTemp1 < 0) {
                    return compareToTemp1;
                } else if (compareToTemp1 > 0) {
                    return compareToTemp1;
                } else {
                    uint n1_2 = (uint)this.PowerState;
                    uint n2_2 = (uint)obj2.PowerState;
                    int compareToTemp2 = (n1_2 > n2_2 ? 1 : 0) - (n1_2 < n2_2 ? 1 : 0);
                    if (compareToTemp2 < 0) {
                        return compareToTemp2;
                    } else if (compareToTemp2 > 0) {
                        return compareToTemp2;
                    } else {
                        uint n1_3 = this.LowCapacity;
                        uint n2_3 = obj2.LowCapacity;
                        int compareToTemp3 = (n1_3 > n2_3 ? 1 : 0) - (n1_3 < n2_3 ? 1 : 0);
                        if (compareToTemp3 < 0) {
                            return compareToTemp3;
                        } else if (compareToTemp3 > 0) {
                            return compareToTemp3;
                        } else {
                            uint n1_4 = this.HighCapacity;
                            uint n2_4 = obj2.HighCapacity;
                            return (n1_4 > n2_4 ? 1 : 0) - (n1_4 < n2_4 ? 1 : 0);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Hashes in reverse order, HighCapacity first and BatteryTag last, with every field cast
        /// to int unchecked.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp) {
            int hash = 0;
            hash = -1640531527 + ((int)this.HighCapacity + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + ((int)this.LowCapacity + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + ((int)this.PowerState + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + ((int)this.Timeout + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + ((int)this.BatteryTag + ((hash << 6) + (hash >> 2)));
            return hash;
        }

        public override int GetHashCode() {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Equal only when all five fields match. comp is not used.
        /// </summary>
        public bool Equals(BatteryWaitStatus obj, IEqualityComparer comp) {
            return (this.BatteryTag == obj.BatteryTag) && (this.Timeout == obj.Timeout) && (this.PowerState == obj.PowerState) && (this.LowCapacity == obj.LowCapacity) && (this.HighCapacity == obj.HighCapacity);
        }

        public bool Equals(object obj, IEqualityComparer comp) {
            if (!(obj is BatteryWaitStatus)) {
                return false;
            }
            else {
                return Equals((BatteryWaitStatus)obj, comp);
            }
        }

        public bool Equals(BatteryWaitStatus obj) {
            return (this.BatteryTag == obj.BatteryTag) && (this.Timeout == obj.Timeout) && (this.PowerState == obj.PowerState) && (this.LowCapacity == obj.LowCapacity) && (this.HighCapacity == obj.HighCapacity);
        }

        public override bool Equals(object obj) {
            return obj is BatteryWaitStatus && this.Equals((BatteryWaitStatus)obj);
        }
    }

    /// <summary>
    /// An immutable record of the seven numbers getBatteryInformation reports: three from the
    /// information query and four from the status query. The fields are set only in the constructor
    /// and read through properties of the same names. Equality, hashing and ordering all cover the
    /// seven fields.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class BattInfo : IEquatable<BattInfo>, System.Collections.IStructuralEquatable, IComparable<BattInfo>, IComparable, System.Collections.IStructuralComparable
    {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal int designedCapacity;

        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal int fullChargeCapacity;

        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal int cycleCount;

        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal PowerState powerState;

        /// <summary>
        /// Comes from BatteryStatus.Capacity, so it is unsigned, unlike the three int fields from
        /// the information query.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal uint currentCapacity;

        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal uint voltage;

        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal int rate;

        public int DesignedCapacity
        {
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            get {
                return designedCapacity;
            }
        }

        public int FullChargeCapacity
        {
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            get {
                return fullChargeCapacity;
            }
        }

        public int CycleCount
        {
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            get {
                return cycleCount;
            }
        }

        public PowerState PowerState
        {
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            get {
                return powerState;
            }
        }

        public uint CurrentCapacity
        {
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            get {
                return currentCapacity;
            }
        }

        public uint Voltage
        {
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            get {
                return voltage;
            }
        }

        public int Rate
        {
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            get {
                return rate;
            }
        }

        /// <summary>
        /// Stores each argument unchanged, with no range checks, so negative capacities or counts
        /// from the driver pass through.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties | DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields, typeof(Battery.BattInfo))]
        public BattInfo(
            int designedCapacity,
            int fullChargeCapacity,
            int cycleCount,
            PowerState powerState,
            uint currentCapacity,
            uint voltage,
            int rate
        ) {
            this.designedCapacity = designedCapacity;
            this.fullChargeCapacity = fullChargeCapacity;
            this.cycleCount = cycleCount;
            this.powerState = powerState;
            this.currentCapacity = currentCapacity;
            this.voltage = voltage;
            this.rate = rate;
        }

        /// <summary>
        /// Prints through F#'s %A structured printer with the + flag, not with text built here.
        /// </summary>
        public override string ToString() => ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<BattInfo, string>>(new PrintfFormat<FSharpFunc<BattInfo, string>, Unit, string, string, BattInfo>("%+A")).Invoke(this);

        /// <summary>
        /// Orders by designedCapacity, fullChargeCapacity and cycleCount here, then
        /// CompareRemainingFields continues with the other four fields. For example, (5000, 4800,
        /// 10, ...) against (5000, 4700, 3, ...) stops at the second field and returns 1. A null
        /// argument returns 1.
        /// </summary>
        public int CompareTo(BattInfo obj) {
            if (obj is null) {
                return 1;
            }
            IComparer comp = LanguagePrimitives.GenericComparer;
            int result = (designedCapacity > obj.designedCapacity ? 1 : 0) - (designedCapacity < obj.designedCapacity ? 1 : 0);
            if (result != 0) {
                return result;
            }
            result = (fullChargeCapacity > obj.fullChargeCapacity ? 1 : 0) - (fullChargeCapacity < obj.fullChargeCapacity ? 1 : 0);
            if (result != 0) {
                return result;
            }
            result = (cycleCount > obj.cycleCount ? 1 : 0) - (cycleCount < obj.cycleCount ? 1 : 0);
            if (result != 0) {
                return result;
            }
            return Battery.CompareRemainingFields(this, obj, null);
        }

        /// <summary>
        /// A null argument casts to null and returns 1. Another type throws InvalidCastException.
        /// </summary>
        public int CompareTo(object obj) => CompareTo((BattInfo)obj);

        /// <summary>
        /// Uses the same order as the typed overload. comp is not passed on:
        /// CompareRemainingFieldsStructurally receives null and uses F#'s generic comparer.
        /// </summary>
        public int CompareTo(object obj, IComparer comp) {
            BattInfo other = (BattInfo)obj;
            if (other is null) {
                return 1;
            }
            int result = (designedCapacity > other.designedCapacity ? 1 : 0) - (designedCapacity < other.designedCapacity ? 1 : 0);
            if (result != 0) {
                return result;
            }
            result = (fullChargeCapacity > other.fullChargeCapacity ? 1 : 0) - (fullChargeCapacity < other.fullChargeCapacity ? 1 : 0);
            if (result != 0) {
                return result;
            }
            result = (cycleCount > other.cycleCount ? 1 : 0) - (cycleCount < other.cycleCount ? 1 : 0);
            if (result != 0) {
                return result;
            }
            return Battery.CompareRemainingFieldsStructurally(this, other, null);
        }

        /// <summary>
        /// Hashes in reverse declaration order, rate first and designedCapacity last. powerState
        /// goes through uint to int, keeping its bits.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp) {
            int hash = 0;
            hash = -1640531527 + (rate + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + ((int)voltage + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + ((int)currentCapacity + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + ((int)(uint)powerState + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (cycleCount + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (fullChargeCapacity + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (designedCapacity + ((hash << 6) + (hash >> 2)));
            return hash;
        }

        /// <summary>
        /// Sealed, so this hash and the sealed Equals(object) stay in step for every BattInfo.
        /// </summary>
        public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

        /// <summary>
        /// Compares all seven fields with ==. comp is unused because each field is a number or an
        /// enum, and null gives false.
        /// </summary>
        public bool Equals(BattInfo obj, IEqualityComparer comp) {
            return obj is not null
                && designedCapacity == obj.designedCapacity
                && fullChargeCapacity == obj.fullChargeCapacity
                && cycleCount == obj.cycleCount
                && powerState == obj.powerState
                && currentCapacity == obj.currentCapacity
                && voltage == obj.voltage
                && rate == obj.rate;
        }

        /// <summary>
        /// Any object that is not a BattInfo, including null, gives false.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp) {
            if (obj is BattInfo other) {
                return Equals(other, comp);
            }
            return false;
        }

        public bool Equals(BattInfo obj) {
            return obj is not null
                && designedCapacity == obj.designedCapacity
                && fullChargeCapacity == obj.fullChargeCapacity
                && cycleCount == obj.cycleCount
                && powerState == obj.powerState
                && currentCapacity == obj.currentCapacity
                && voltage == obj.voltage
                && rate == obj.rate;
        }

        public sealed override bool Equals(object obj) {
            if (obj is BattInfo other) {
                return Equals(other);
            }
            return false;
        }
    }

    /// <summary>
    /// The rest of BattInfo's order after the three capacities: powerState, currentCapacity,
    /// voltage, rate, each compared as F# compares it, first difference wins.
    /// </summary>
    internal static int CompareRemainingFields(BattInfo x, BattInfo y, IComparer comp) {
        // Compares powerState through the given comparer, or F#'s generic one when comp is null,
        // which orders an enum by its underlying value. The unsigned fields compare as uint, so
        // 0x80000000 sorts above 1. Both BattInfo.CompareTo overloads reach this only after the
        // first three fields tie.
        int result = HashCompare.GenericComparisonWithComparerIntrinsic(comp ?? LanguagePrimitives.GenericComparer, x.powerState, y.powerState);
        if (result != 0) {
            return result;
        }
        result = (x.currentCapacity > y.currentCapacity ? 1 : 0) - (x.currentCapacity < y.currentCapacity ? 1 : 0);
        if (result != 0) {
            return result;
        }
        result = (x.voltage > y.voltage ? 1 : 0) - (x.voltage < y.voltage ? 1 : 0);
        if (result != 0) {
            return result;
        }
        return (x.rate > y.rate ? 1 : 0) - (x.rate < y.rate ? 1 : 0);
    }

    /// <summary>
    /// The same order for IStructuralComparable.CompareTo; no comparer given means F#'s generic one.
    /// </summary>
    internal static int CompareRemainingFieldsStructurally(BattInfo x, BattInfo y, IComparer comp) =>
        CompareRemainingFields(x, y, comp ?? LanguagePrimitives.GenericComparer);

    /// <summary>
    /// Frees whatever getBatteryInformation acquired: first the four unmanaged blocks, then the
    /// device information list, then the file handle. It reads the ref cells at call time, so it
    /// sees every value the try block stored before it returned. The Unit argument is not used.
    /// </summary>
    internal static void ReleaseResources(
        FSharpRef<nint> deviceHandle,
        FSharpRef<SafeFileHandle> batteryHandle,
        FSharpRef<FSharpOption<nint>> queryInfoPointer,
        FSharpRef<FSharpOption<nint>> batteryInfoPointer,
        FSharpRef<FSharpOption<nint>> batteryWaitStatusPointer,
        FSharpRef<FSharpOption<nint>> batteryStatusPointer,
        Unit unitVar0
    ) {
        // A null option is F#'s None, meaning this block was never allocated, so nothing is freed
        // for it.
        FSharpOption<nint> pointer = queryInfoPointer.Value;
        if (pointer is not null) {
            Marshal.FreeHGlobal(pointer.Value);
        }

        pointer = batteryInfoPointer.Value;
        if (pointer is not null) {
            Marshal.FreeHGlobal(pointer.Value);
        }

        pointer = batteryWaitStatusPointer.Value;
        if (pointer is not null) {
            Marshal.FreeHGlobal(pointer.Value);
        }

        pointer = batteryStatusPointer.Value;
        if (pointer is not null) {
            Marshal.FreeHGlobal(pointer.Value);
        }

        // Zero means setupDiGetClassDevs never succeeded. A failed result is never stored here, so
        // this only destroys a list that was actually opened. The destroy call's return value is
        // ignored.
        if (deviceHandle.Value != IntPtr.Zero) {
            SetupDiDestroyDeviceInfoList(deviceHandle.Value);
        }

        // The starting zero handle reports IsInvalid, so it is skipped. A handle from createFile
        // is disposed once, and IsClosed is checked first.
        if (!batteryHandle.Value.IsInvalid) {
            if (!batteryHandle.Value.IsClosed) {
                batteryHandle.Value.Dispose();
            }
        }
    }

    /// <summary>
    /// Returns null, F#'s empty option, when any step fails, and drops the failure message.
    /// Otherwise it returns Some with a BattInfo. Only the interface at index 0 is read. The
    /// BattInfo holds copied numbers, so nothing returned depends on the handles and buffers the
    /// finally block releases.
    /// </summary>
    public static FSharpOption<BattInfo> getBatteryInformation() {
        // https://learn.microsoft.com/en-us/windows/win32/power/getting-battery-information
        BatteryQueryInformation request = default;
        BatteryInformation info = default;
        BatteryWaitStatus notify = default;
        BatteryStatus status = default;

        // Held in FSharpRef cells shared with ReleaseResources, so the finally block frees
        // whatever the try block acquired up to its exit point.
        var deviceHandle = new FSharpRef<nint>(IntPtr.Zero);
        // Starts as a zero handle, which SafeFileHandle reports as invalid. ReleaseResources
        // therefore leaves it alone when the file is never opened.
        var batteryHandle = new FSharpRef<SafeFileHandle>(new SafeFileHandle(IntPtr.Zero, true));

        // All four start as None, meaning nothing is allocated yet.
        var queryInfoPointer = new FSharpRef<FSharpOption<nint>>(null);
        var batteryInfoPointer = new FSharpRef<FSharpOption<nint>>(null);
        var batteryWaitStatusPointer = new FSharpRef<FSharpOption<nint>>(null);
        var batteryStatusPointer = new FSharpRef<FSharpOption<nint>>(null);

        try {
            // Fails when the list handle is zero or -1. Only a Success is stored, so
            // ReleaseResources never destroys an invalid list.
            if (setupDiGetClassDevs(GUID_DEVCLASS_BATTERY, DeviceGetClassFlags.DIGCF_PRESENT | DeviceGetClassFlags.DIGCF_DEVICEINTERFACE) is not Result<nint, string>.Success classDevs) {
                return null;
            }
            deviceHandle.Value = classDevs.Item;

            // Index 0 is the first battery interface in the list. With no battery present this
            // step fails and the method returns null.
            if (setupDiEnumDeviceInterfaces(deviceHandle.Value, GUID_DEVCLASS_BATTERY, 0) is not Result<SpDeviceInterfaceData, string>.Success interfaceData) {
                return null;
            }
            var deviceInterfaceData = interfaceData.Item;

            // Yields the device path in DevicePath. A failed lookup returns null before any file
            // is opened.
            if (setupDiGetDeviceInterfaceDetail(deviceHandle.Value, deviceInterfaceData) is not Result<SpDeviceInterfaceDetailData, string>.Success detail) {
                return null;
            }
            var battDevice = detail.Item;

            // Asks for read and write access, shares reads and writes with other openers, and
            // opens only an existing device. The handle goes into batteryHandle right after
            // success, so the finally block closes it.
            if (createFile(battDevice.DevicePath, FileAccess.Read | FileAccess.Write, FileShare.Read | FileShare.Write, FileMode.Open, FileAttributes.Normal) is not Result<SafeFileHandle, string>.Success file) {
                return null;
            }
            batteryHandle.Value = file.Item;

            // The driver writes the tag into this variable. Both later queries carry it, so this
            // step must come first.
            uint tag = 0;
            if (deviceIoControl(batteryHandle.Value, (uint)IOCTL_BATTERY_QUERY_TAG, ref tag) is not Result<Unit, string>.Success) {
                return null;
            }

            request.BatteryTag = tag;
            request.InformationLevel = BatteryQueryInformationLevel.BatteryInformation;
            // The marshaled sizes of the request and the answer, passed as the input and output
            // buffer lengths.
            int size = Marshal.SizeOf(request);
            int structSizeInfo = Marshal.SizeOf(info);
            var infoPtr = Marshal.AllocHGlobal(size);
            // Recorded in its ref right after allocation, before any call that can fail, so the
            // finally block frees it even on an early return. fDeleteOld is false because the
            // block is fresh and holds no earlier structure.
            queryInfoPointer.Value = FSharpOption<nint>.Some(infoPtr);
            Marshal.StructureToPtr(request, infoPtr, false);

            // The output buffer, recorded in its ref before the query for the same reason as the
            // input block.
            var ptr = Marshal.AllocHGlobal(structSizeInfo);
            batteryInfoPointer.Value = FSharpOption<nint>.Some(ptr);
            Marshal.StructureToPtr(info, ptr, false);

            if (deviceIoControlPtr(batteryHandle.Value, (uint)IOCTL_BATTERY_QUERY_INFORMATION, infoPtr, size, ptr, structSizeInfo) is not Result<Unit, string>.Success) {
                return null;
            }
            // Copies the answer back. The arrays in the copy are new managed arrays, independent
            // of ptr, which the finally block frees.
            var batteryInformation = Marshal.PtrToStructure<BatteryInformation>(ptr);

            // Only the tag is set, so every other field of the wait-status input is sent as 0.
            notify.BatteryTag = tag;
            int sizeNotify = Marshal.SizeOf(notify);
            // The output length is BatteryStatus's marshaled size, separate from the input length
            // taken from BatteryWaitStatus.
            int structSizeNotify = Marshal.SizeOf(status);

            var notifyPtr = Marshal.AllocHGlobal(sizeNotify);
            batteryWaitStatusPointer.Value = FSharpOption<nint>.Some(notifyPtr);
            Marshal.StructureToPtr(notify, notifyPtr, false);

            // Recorded before the status query so the finally block frees it if the query fails.
            var statusPtr = Marshal.AllocHGlobal(structSizeNotify);
            batteryStatusPointer.Value = FSharpOption<nint>.Some(statusPtr);
            Marshal.StructureToPtr(status, statusPtr, false);

            if (deviceIoControlPtr(batteryHandle.Value, (uint)IOCTL_BATTERY_QUERY_STATUS, notifyPtr, sizeNotify, statusPtr, structSizeNotify) is not Result<Unit, string>.Success) {
                return null;
            }
            // Read here, before the finally block frees statusPtr.
            var batteryStatus = Marshal.PtrToStructure<BatteryStatus>(statusPtr);

            // The capacities and cycle count come from the information query, and the state,
            // capacity, voltage and rate come from the status query.
            return FSharpOption<BattInfo>.Some(new BattInfo(
                designedCapacity: batteryInformation.DesignedCapacity,
                fullChargeCapacity: batteryInformation.FullChargedCapacity,
                cycleCount: batteryInformation.CycleCount,
                powerState: batteryStatus.PowerState,
                currentCapacity: batteryStatus.Capacity,
                voltage: batteryStatus.Voltage,
                rate: batteryStatus.Rate
            ));
        }
        finally {
            // Runs on every return, both the null returns and the success return, and also when a
            // marshaling call throws.
            ReleaseResources(deviceHandle, batteryHandle, queryInfoPointer, batteryInfoPointer, batteryWaitStatusPointer, batteryStatusPointer, null);
        }
    }

    /// <summary>
    /// Copies guid into a local because the import takes it by ref. No enumerator string or window
    /// handle is passed.
    /// </summary>
    internal static Result<nint, string> setupDiGetClassDevs(Guid guid, DeviceGetClassFlags flags) {
        var guid2 = guid;
        var ptr = SetupDiGetClassDevs(ref guid2, null, IntPtr.Zero, flags);
        // Both zero and -1 count as failure. SetupDiGetClassDevs returns -1 (INVALID_HANDLE_VALUE)
        // on failure, and the message is read right after.
        if (ptr == IntPtr.Zero || ptr.ToInt64() == -1) {
            return Result<nint, string>.NewFailure(getLastWin32Error());
        }
        else {
            return Result<nint, string>.NewSuccess(ptr);
        }
    }

    internal static Result<SpDeviceInterfaceData, string> setupDiEnumDeviceInterfaces(nint deviceInfoSet, Guid guid, int memberIndex) {
        SpDeviceInterfaceData deviceInterfaceData = default;
        // The API requires the marshaled size in CbSize before the call: 32 in a 64-bit process
        // and 28 in a 32-bit one.
        deviceInterfaceData.CbSize = Marshal.SizeOf(deviceInterfaceData);
        var guid2 = guid;
        // Passing zero for the device info searches every device in the set. memberIndex picks the
        // interface, and getBatteryInformation asks for 0.
        var succ = SetupDiEnumDeviceInterfaces(deviceInfoSet, IntPtr.Zero, ref guid2, (uint)memberIndex, ref deviceInterfaceData);
        if (succ) {
        }
        else {
            var lastWin32Error = Marshal.GetLastWin32Error();
            // Maps the no-more-items code to a fixed message. This is what an empty battery list
            // at index 0 produces. Any other code gets the system message.
            if (lastWin32Error == 0x103) {
                return Result<SpDeviceInterfaceData, string>.NewFailure("No device available"); // ERROR_NO_MORE_ITEMS
            }
            else {
                return Result<SpDeviceInterfaceData, string>.NewFailure(getLastWin32Error());
            }
        }

        return Result<SpDeviceInterfaceData, string>.NewSuccess(deviceInterfaceData);
    }

    /// <summary>
    /// Makes two calls. The first passes no buffer and only fills num with the required size, and
    /// its false result is ignored. The second passes the struct by reference, with num as both the
    /// given size and the updated required size. Only the second call decides success.
    /// </summary>
    internal static Result<SpDeviceInterfaceDetailData, string> setupDiGetDeviceInterfaceDetail(nint deviceInfoSet, SpDeviceInterfaceData deviceInterfaceData) {
        var deviceInterfaceData2 = deviceInterfaceData;
        uint num = 0;
        SetupDiGetDeviceInterfaceDetailPtr(deviceInfoSet, ref deviceInterfaceData2, IntPtr.Zero, 0, ref num, IntPtr.Zero);
        int num2;
        if (IntPtr.Size == 8) {
            // Apparently on 32bit Windows requires 5, but 64bit requires 8
            num2 = 8;
        }
        else {
            // A 32-bit process gets 4 plus the platform character size, which is 6 where that size
            // is 2.
            num2 = 4 + Marshal.SystemDefaultCharSize;
        }

        SpDeviceInterfaceDetailData deviceInterfaceDetailData = default;
        deviceInterfaceDetailData.CbSize = num2;
        // num goes in as the buffer size and is overwritten with the required size. On success the
        // struct comes back holding DevicePath.
        bool flag = SetupDiGetDeviceInterfaceDetailRef(deviceInfoSet, ref deviceInterfaceData2, ref deviceInterfaceDetailData, num, ref num, IntPtr.Zero);
        if (flag) {
        }
        else {
            // A failure message is read right after the second call, so the first call's ignored
            // error does not leak into it.
            return Result<SpDeviceInterfaceDetailData, string>.NewFailure(getLastWin32Error());
        }

        return Result<SpDeviceInterfaceDetailData, string>.NewSuccess(deviceInterfaceDetailData);
    }

    /// <summary>
    /// A thin wrapper that passes no security attributes or template handle. The caller owns the
    /// returned handle and must dispose it.
    /// </summary>
    internal static Result<SafeFileHandle, string> createFile(string filename, FileAccess access, FileShare shareMode, System.IO.FileMode creation, FileAttributes flags) {
        var safeHandle = CreateFile(filename, access, shareMode, IntPtr.Zero, creation, flags, IntPtr.Zero);
        // An invalid handle means CreateFile failed, and the last error is read at once for the
        // message.
        if (safeHandle.IsInvalid) {
            return Result<SafeFileHandle, string>.NewFailure(getLastWin32Error());
        }
        else {
            return Result<SafeFileHandle, string>.NewSuccess(safeHandle);
        }
    }

    /// <summary>
    /// Serves single-uint requests: an empty input of size 0, and 4 bytes written into the caller's
    /// variable through ref. In getBatteryInformation the tag query writes the battery tag into tag
    /// this way.
    /// </summary>
    internal static Result<Unit, string> deviceIoControl(SafeFileHandle deviceHandle, uint controlCode, ref uint output) {
        uint bytesReturned = 0;
        // Exists only because the import takes the input by ref. Its size is passed as 0.
        uint zero = 0;
        var succ = DeviceIoControlRef(deviceHandle, controlCode, ref zero, 0U, ref output, (uint)sizeof(uint), ref bytesReturned, IntPtr.Zero);
        if (succ) {
        }
        else {
            return Result<Unit, string>.NewFailure(getLastWin32Error());
        }

        // Null is F#'s Unit value, and callers check only which case came back.
        return Result<Unit, string>.NewSuccess(null);
    }

    /// <summary>
    /// The caller allocates and owns both blocks, and the sizes are cast from int to uint. The byte
    /// count in bytesReturned is not passed back, so success is judged only by the call's return
    /// value.
    /// </summary>
    internal static Result<Unit, string> deviceIoControlPtr(SafeFileHandle deviceHandle, uint controlCode, nint input, int inputSize, nint output, int outputSize) {
        uint bytesReturned = 0;
        // No overlapped structure is passed, so the call runs synchronously on the handle.
        var succ = DeviceIoControlPtr(deviceHandle, controlCode, input, (uint)inputSize, output, (uint)outputSize, ref bytesReturned, IntPtr.Zero);
        if (succ) {
        }
        else {
            return Result<Unit, string>.NewFailure(getLastWin32Error());
        }

        return Result<Unit, string>.NewSuccess(null);
    }
}
