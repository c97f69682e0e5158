/*
 * Defines the command-line argument unions that the Argu library parses, laid out as F# union
 * types with case subclasses, singleton field-less cases, and structural equality, hashing and
 * ordering. CliArguments selects a subcommand: Test, Stress, Info, Sensors, Account and
 * RunExternal each carry an Argu ParseResults over their own argument union, and Server carries
 * two strings. Every union gets its case number from a stored _tag or from the runtime subclass.
 * Equality and ordering compare that number before reading case fields, and nearly every hash
 * folds it in through CombineHash. ToString, debugger display and most Usage texts take their
 * format or text from StringCache keys, while ExternalArgs' Usage is an empty string.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Microsoft.FSharp.Core;

namespace Renvato
{
    /// <summary>
    /// AutoOpen makes these unions visible to F# code that opens the Renvato namespace, without
    /// qualifying them by CommandTypes. Every nested type shares the static helpers at the bottom
    /// of this class for comparison, hashing and formatting.
    /// </summary>
    [AutoOpen]
    [CompilationMapping(SourceConstructFlags.Module)]
    public static class CommandTypes
    {
        /// <summary>
        /// Member kinds kept alive by the DynamicDependency on each union's base constructor, so
        /// reflection over the union still finds its case subclasses, fields and properties when
        /// the app is trimmed. Nested types are included here because the case classes are nested
        /// inside the union.
        /// </summary>
        private const DynamicallyAccessedMemberTypes UnionMemberTypes =
            DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields |
            DynamicallyAccessedMemberTypes.PublicNestedTypes | DynamicallyAccessedMemberTypes.NonPublicNestedTypes |
            DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties;

        /// <summary>
        /// Same set as UnionMemberTypes minus nested types. It is used on the case constructors,
        /// where only fields and properties of the union need to survive trimming.
        /// </summary>
        private const DynamicallyAccessedMemberTypes CaseMemberTypes =
            DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields |
            DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties;

        /// <summary>
        /// Mixes one field hash into a running hash. Callers pass the case tag or the previous
        /// result as hash, so two cases whose fields hash alike still differ. With hash 0 and
        /// fieldHash 10, both shifts give 0 and the result is -1640531527 + 10 = -1640531517. With
        /// hash 1 and fieldHash 0, the shifts give 64 + 0 and the result is -1640531463. The
        /// arithmetic is unchecked, so large values wrap instead of throwing.
        /// </summary>
        private static int CombineHash(int hash, int fieldHash) =>
            -1640531527 + (fieldHash + ((hash << 6) + (hash >> 2)));

        /// <summary>
        /// Builds an F# printf format from the given text and applies it to the value. ToString and
        /// __DebugDisplay rely on it with format strings from StringCache. A new PrintfFormat is
        /// created on every call, so this is a formatting path, not a cached one.
        /// </summary>
        internal static string FormatCase<T>(T value, string format) =>
            ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<T, string>>(
                new PrintfFormat<FSharpFunc<T, string>, Unit, string, string, T>(format)).Invoke(value);

        /// <summary>
        /// Account subcommand arguments, with two cases: Signin holding an email string, and
        /// Signout with no fields. There is no stored tag. Tag comes from the runtime subclass, so
        /// the abstract base is never instantiated directly.
        /// </summary>
        [Serializable]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [CompilationMapping(SourceConstructFlags.SumType)]
        public abstract class AccountArgs : IEquatable<AccountArgs>, IStructuralEquatable, IComparable<AccountArgs>,
            IComparable, IStructuralComparable, Argu.IArgParserTemplate
        {
            /// <summary>
            /// Internal so that only the nested case classes derive from it. The DynamicDependency
            /// keeps the whole union shape for reflection after trimming.
            /// </summary>
            [DynamicDependency(UnionMemberTypes, typeof(AccountArgs))]
            internal AccountArgs()
            {
            }

            /// <summary>
            /// The single Signout value, returned by the Signout property. Equality never relies on
            /// this being the only instance, because Equals compares tags rather than references.
            /// </summary>
            internal static readonly AccountArgs _unique_Signout = new _Signout();

            public bool IsSignin => this is Signin;

            public bool IsSignout => this is _Signout;

            /// <summary>
            /// Any object that is not a _Signout counts as case 0 (Signin). The numbers match the
            /// UnionCase indices on NewSignin (0) and Signout (1), and ordering, hashing and
            /// equality all read them.
            /// </summary>
            public int Tag => this is _Signout ? 1 : 0;

            /// <summary>
            /// Called by the DebuggerDisplay attribute on each class; the nq option drops the
            /// surrounding quotes from the returned text.
            /// </summary>
            internal object __DebugDisplay() => FormatCase(this, StringCache.abe(-388427012));

            public override string ToString() => FormatCase(this, StringCache.abe(-388430450));

            /// <summary>
            /// The typed overload goes through the comparer overload with F#'s GenericComparer. The
            /// only field compared, email, uses ordinal string comparison, so the comparer does not
            /// change the result here.
            /// </summary>
            public int CompareTo(AccountArgs obj) => CompareTo(obj, LanguagePrimitives.GenericComparer);

            /// <summary>
            /// The cast throws InvalidCastException for a non-AccountArgs argument, while a null
            /// argument passes the cast and ranks this instance higher.
            /// </summary>
            public int CompareTo(object obj) => CompareTo((AccountArgs)obj);

            public int CompareTo(object obj, IComparer comp)
            {
                var other = (AccountArgs)obj;
                // A null other orders before every instance, so this returns 1.
                if (other == null)
                {
                    return 1;
                }

                int thisTag = Tag;
                int otherTag = other.Tag;
                // Different cases order by tag. Signin (0) against Signout (1) gives -1, so
                // sign-ins sort first.
                if (thisTag != otherTag)
                {
                    return thisTag - otherTag;
                }

                // Tags are equal here, so other is also a Signin and the cast is safe.
                // CompareOrdinal puts a null email before any non-null one, and two nulls compare
                // as 0.
                if (this is Signin signin)
                {
                    return string.CompareOrdinal(signin._email, ((Signin)other)._email);
                }

                // Both values are Signout, which has no fields, so they are equal.
                return 0;
            }

            /// <summary>
            /// Signin hashes its email with string.GetHashCode and ignores the comparer. A null
            /// email gives CombineHash(0, 0) = -1640531527. Signout hashes to its tag, 1. Because
            /// string hashes vary between processes, these values must not be persisted.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                if (this is Signin signin)
                {
                    return CombineHash(0, signin._email == null ? 0 : signin._email.GetHashCode());
                }

                return Tag;
            }

            /// <summary>
            /// Sealed so case subclasses cannot break the pairing with the sealed Equals override
            /// below.
            /// </summary>
            public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

            /// <summary>
            /// The comparer is not consulted; this gives the same answer as the typed Equals.
            /// </summary>
            public bool Equals(AccountArgs obj, IEqualityComparer comp) => Equals(obj);

            public bool Equals(object obj, IEqualityComparer comp) =>
                obj is AccountArgs other && Equals(other, comp);

            /// <summary>
            /// Argu reads Usage per case when building help text. Signout gets one StringCache key,
            /// and any other case gets the Signin key.
            /// </summary>
            string Argu.IArgParserTemplate.Usage =>
                this is _Signout ? StringCache.abe(-388427232) : StringCache.abe(-388427255);

            public bool Equals(AccountArgs obj)
            {
                // A null argument or a different case is unequal before any field is read.
                if (obj == null || Tag != obj.Tag)
                {
                    return false;
                }

                // string.Equals on two strings is an ordinal, case-sensitive comparison, and two
                // null emails count as equal.
                if (this is Signin signin)
                {
                    return string.Equals(signin._email, ((Signin)obj)._email);
                }

                return true;
            }

            public sealed override bool Equals(object obj) => obj is AccountArgs other && Equals(other);

            /// <summary>
            /// Case 0, carrying the email given on the command line. The class is public so callers
            /// can type-test and read email. Its constructor is internal, so values come from
            /// NewSignin.
            /// </summary>
            [Serializable]
            [DebuggerTypeProxy(typeof(SigninDebugView))]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class Signin : AccountArgs
            {
                /// <summary>
                /// Readonly: the email cannot change after construction, which keeps the hash
                /// stable while the value sits in a set or dictionary.
                /// </summary>
                internal readonly string _email;

                [DynamicDependency(CaseMemberTypes, typeof(AccountArgs))]
                internal Signin(string _email)
                {
                    this._email = _email;
                }

                /// <summary>
                /// CompilationMapping Field 0,0 marks this as field 0 of case 0, so F# reflection
                /// and printing see it as the case's only field.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
                public string email => _email;
            }

            /// <summary>
            /// Debugger proxy for Signin that shows just the email instead of the raw fields.
            /// </summary>
            internal class SigninDebugView
            {
                [DynamicDependency(CaseMemberTypes, typeof(AccountArgs))]
                public SigninDebugView(Signin obj)
                {
                    _obj = obj;
                }

                internal Signin _obj;

                [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
                public string email => _obj._email;
            }

            /// <summary>
            /// Allocates a new Signin on every call with no validation. A null email is stored as
            /// is, and the equality and hash members handle it.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
            public static AccountArgs NewSignin(String _email) => new Signin(_email);

            /// <summary>
            /// Internal, so code outside the assembly reaches this case only through the Signout
            /// property and IsSignout.
            /// </summary>
            [Serializable]
            [DebuggerTypeProxy(typeof(SignoutDebugView))]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            internal class _Signout : AccountArgs
            {
                [DynamicDependency(CaseMemberTypes, typeof(AccountArgs))]
                internal _Signout() : base()
                {
                }
            }

            /// <summary>
            /// Debugger proxy for Signout. It exposes no properties because the case has no fields.
            /// </summary>
            internal class SignoutDebugView
            {
                [DynamicDependency(CaseMemberTypes, typeof(AccountArgs))]
                public SignoutDebugView(_Signout obj)
                {
                    _obj = obj;
                }

                internal _Signout _obj;
            }

            /// <summary>
            /// The UnionCase 1 mapping on the getter lets F# reflection treat this property as the
            /// Signout case constructor.
            /// </summary>
            public static AccountArgs Signout
            {
                [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
                get => _unique_Signout;
            }
        }

        /// <summary>
        /// Top-level command union. Unlike AccountArgs it is not abstract and stores its case
        /// number in _tag. Version (0), LogSensors (7) and Uninstall (8) are plain base instances,
        /// and the payload cases are subclasses that pass fixed tags to the base constructor. Tags
        /// are not in declaration order: RunExternal is 6 while LogSensors and Uninstall are 7 and
        /// 8.
        /// </summary>
        [Serializable]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [CompilationMapping(SourceConstructFlags.SumType)]
        public class CliArguments : IEquatable<CliArguments>, IStructuralEquatable, IComparable<CliArguments>,
            IComparable, IStructuralComparable, Argu.IArgParserTemplate
        {
            /// <summary>
            /// Sets the case number once. The equality, hashing and ordering helpers at the end of
            /// CommandTypes all switch on it.
            /// </summary>
            [DynamicDependency(UnionMemberTypes, typeof(CliArguments))]
            internal CliArguments(int _tag)
            {
                this._tag = _tag;
            }

            /// <summary>
            /// Version has no fields, so the getter always returns the shared _unique_Version
            /// instance.
            /// </summary>
            public static CliArguments Version
            {
                [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
                get => _unique_Version;
            }

            /// <summary>
            /// Is properties test the stored tag rather than the runtime type, because the
            /// field-less cases have no subclass to test against.
            /// </summary>
            public bool IsVersion => this.Tag == 0;

            /// <summary>
            /// CliPrefix("") tells Argu to match this case by its bare name with no leading dashes,
            /// so it behaves as a subcommand whose ParseResults holds the nested TestArgs.
            /// </summary>
            [Argu.ArguAttributes.CliPrefix("")]
            [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
            public static CliArguments NewTest(Argu.ParseResults<TestArgs> item) => new Test(item);

            public bool IsTest => this.Tag == 1;

            /// <summary>
            /// The Stress subcommand, also matched without a prefix. Its payload is parsed against
            /// StressArgs.
            /// </summary>
            [Argu.ArguAttributes.CliPrefix("")]
            [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
            public static CliArguments NewStress(Argu.ParseResults<StressArgs> item) => new Stress(item);

            public bool IsStress => this.Tag == 2;

            /// <summary>
            /// The Info subcommand. Its nested arguments use the SystemInfoArgs union, not a type
            /// named after the case.
            /// </summary>
            [Argu.ArguAttributes.CliPrefix("")]
            [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
            public static CliArguments NewInfo(Argu.ParseResults<SystemInfoArgs> item) => new Info(item);

            public bool IsInfo => this.Tag == 3;

            /// <summary>
            /// The Sensors subcommand, parsed against SensorArgs.
            /// </summary>
            [Argu.ArguAttributes.CliPrefix("")]
            [CompilationMapping(SourceConstructFlags.UnionCase, 4)]
            public static CliArguments NewSensors(Argu.ParseResults<SensorArgs> item) => new Sensors(item);

            public bool IsSensors => this.Tag == 4;

            /// <summary>
            /// The Account subcommand, whose nested results are AccountArgs values (Signin or
            /// Signout).
            /// </summary>
            [Argu.ArguAttributes.CliPrefix("")]
            [CompilationMapping(SourceConstructFlags.UnionCase, 5)]
            public static CliArguments NewAccount(Argu.ParseResults<AccountArgs> item) => new Account(item);

            public bool IsAccount => this.Tag == 5;

            /// <summary>
            /// Hidden keeps this case out of Argu's help output, although it still parses. Its tag
            /// is 7.
            /// </summary>
            public static CliArguments LogSensors
            {
                [CompilationMapping(SourceConstructFlags.UnionCase, 7)]
                [Argu.ArguAttributes.Hidden]
                get => _unique_LogSensors;
            }

            public bool IsLogSensors => this.Tag == 7;

            /// <summary>
            /// Also hidden from help, with tag 8, one above LogSensors.
            /// </summary>
            public static CliArguments Uninstall
            {
                [CompilationMapping(SourceConstructFlags.UnionCase, 8)]
                [Argu.ArguAttributes.Hidden]
                get => _unique_Uninstall;
            }

            public bool IsUninstall => this.Tag == 8;

            /// <summary>
            /// Hidden subcommand with tag 6, parsed against ExternalArgs.
            /// </summary>
            [Argu.ArguAttributes.Hidden]
            [CompilationMapping(SourceConstructFlags.UnionCase, 6)]
            public static CliArguments NewRunExternal(Argu.ParseResults<ExternalArgs> item) => new RunExternal(item);

            public bool IsRunExternal => this.Tag == 6;

            /// <summary>
            /// Hidden case with two string fields. It is the only CliArguments case whose payload
            /// is not a ParseResults.
            /// </summary>
            [Argu.ArguAttributes.Hidden]
            [CompilationMapping(SourceConstructFlags.UnionCase, 9)]
            public static CliArguments NewServer(String _key, String _pid) => new Server(_key, _pid);

            public bool IsServer => this.Tag == 9;

            public int Tag => this._tag;

            /// <summary>
            /// Set once by the constructor. Every payload subclass chooses it through base(n), so
            /// the tag and the runtime subclass always agree.
            /// </summary>
            internal readonly int _tag;

            /// <summary>
            /// Shared Version instance, created when the type is first used.
            /// </summary>
            internal static readonly CliArguments _unique_Version = new CliArguments(0);

            /// <summary>
            /// Output of the DebuggerDisplay attribute; it uses the same StringCache format key as
            /// the other unions.
            /// </summary>
            internal object __DebugDisplay() => FormatCase(this, StringCache.abe(-388427012));

            public override string ToString() => FormatCase(this, StringCache.abe(-388430450));

            public int CompareTo(CliArguments obj)
            {
                // A null argument ranks this instance higher, giving 1.
                if (obj == null)
                {
                    return 1;
                }

                // Different cases order by tag difference. Test (1) against Server (9) gives -8.
                if (_tag != obj._tag)
                {
                    return _tag - obj._tag;
                }

                // Same case, so field comparison goes through CompareCases, which uses
                // GenericComparer.
                return CompareCases(this, obj, null);
            }

            /// <summary>
            /// Casts first, so a non-CliArguments argument throws InvalidCastException and a null
            /// one returns 1.
            /// </summary>
            public int CompareTo(object obj) => CompareTo((CliArguments)obj);

            /// <summary>
            /// Same steps as the typed overload, but passes the caller's comparer down into the
            /// case fields.
            /// </summary>
            public int CompareTo(object obj, IComparer comp)
            {
                var other = (CliArguments)obj;
                if (other == null)
                {
                    return 1;
                }

                if (_tag != other._tag)
                {
                    return _tag - other._tag;
                }

                return CompareCasesWithComparer(comp, this, other, null);
            }

            /// <summary>
            /// Hashing is delegated to HashCodeCases, which combines the tag with the case's
            /// fields.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp) => HashCodeCases(comp, this, null);

            public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

            /// <summary>
            /// A tag mismatch or null short-circuits before EqualCasesWithComparer, so that helper
            /// can safely cast both sides to the same case class.
            /// </summary>
            public bool Equals(CliArguments obj, IEqualityComparer comp) =>
                obj != null && _tag == obj._tag && EqualCasesWithComparer(this, obj, comp, null);

            public bool Equals(object obj, IEqualityComparer comp) =>
                obj is CliArguments other && Equals(other, comp);

            /// <summary>
            /// Each tag maps to its own StringCache key, except 6, 7 and 9 (RunExternal,
            /// LogSensors, Server), which share one. The default arm covers tag 0, Version.
            /// </summary>
            string Argu.IArgParserTemplate.Usage => Tag switch
            {
                1 => StringCache.abe(-388427144),
                2 => StringCache.abe(-388424241),
                3 => StringCache.abe(-388424314),
                4 => StringCache.abe(-388424282),
                5 => StringCache.abe(-388424239),
                6 => StringCache.abe(-388424446),
                7 => StringCache.abe(-388424446),
                8 => StringCache.abe(-388424431),
                9 => StringCache.abe(-388424446),
                _ => StringCache.abe(-388427176),
            };

            /// <summary>
            /// Uses EqualCases, which applies F#'s ER equality to the ParseResults payloads. This
            /// differs from the comparer-based path only for values such as NaN.
            /// </summary>
            public bool Equals(CliArguments obj) =>
                obj != null && _tag == obj._tag && EqualCases(this, obj, null);

            public sealed override bool Equals(object obj) => obj is CliArguments other && Equals(other);

            /// <summary>
            /// Payload case 1. Its equality, hash and ordering all depend on how
            /// ParseResults&lt;TestArgs&gt; compares under F# generic equality and comparison.
            /// </summary>
            [Serializable]
            [DebuggerTypeProxy(typeof(TestDebugView))]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class Test : CliArguments
            {
                /// <summary>
                /// Readonly payload, fixed at construction.
                /// </summary>
                internal readonly Argu.ParseResults<TestArgs> item;

                [DynamicDependency(CaseMemberTypes, typeof(CliArguments))]
                internal Test(Argu.ParseResults<TestArgs> item) : base(1)
                {
                    this.item = item;
                }

                /// <summary>
                /// Field 1,0 marks this as the only field of case 1 for F# reflection.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
                public Argu.ParseResults<TestArgs> Item => item;
            }

            /// <summary>
            /// Debugger proxy for Test that shows only the parse results.
            /// </summary>
            internal class TestDebugView
            {
                [DynamicDependency(CaseMemberTypes, typeof(CliArguments))]
                public TestDebugView(Test obj)
                {
                    _obj = obj;
                }

                internal Test _obj;

                [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
                public Argu.ParseResults<TestArgs> Item => _obj.item;
            }

            /// <summary>
            /// Payload case 2, holding the parsed StressArgs.
            /// </summary>
            [Serializable]
            [DebuggerTypeProxy(typeof(StressDebugView))]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class Stress : CliArguments
            {
                /// <summary>
                /// Readonly, so the hash from HashCodeCases stays stable.
                /// </summary>
                internal readonly Argu.ParseResults<StressArgs> item;

                [DynamicDependency(CaseMemberTypes, typeof(CliArguments))]
                internal Stress(Argu.ParseResults<StressArgs> item) : base(2)
                {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
                public Argu.ParseResults<StressArgs> Item => item;
            }

            /// <summary>
            /// Debugger proxy for Stress.
            /// </summary>
            internal class StressDebugView
            {
                [DynamicDependency(CaseMemberTypes, typeof(CliArguments))]
                public StressDebugView(Stress obj)
                {
                    _obj = obj;
                }

                internal Stress _obj;

                [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
                public Argu.ParseResults<StressArgs> Item => _obj.item;
            }

            /// <summary>
            /// Payload case 3. Note that the payload type is SystemInfoArgs.
            /// </summary>
            [Serializable]
            [DebuggerTypeProxy(typeof(InfoDebugView))]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class Info : CliArguments
            {
                /// <summary>
                /// Readonly parse results for the info subcommand.
                /// </summary>
                internal readonly Argu.ParseResults<SystemInfoArgs> item;

                [DynamicDependency(CaseMemberTypes, typeof(CliArguments))]
                internal Info(Argu.ParseResults<SystemInfoArgs> item) : base(3)
                {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 3, 0)]
                public Argu.ParseResults<SystemInfoArgs> Item => item;
            }

            /// <summary>
            /// Debugger proxy for Info.
            /// </summary>
            internal class InfoDebugView
            {
                [DynamicDependency(CaseMemberTypes, typeof(CliArguments))]
                public InfoDebugView(Info obj)
                {
                    _obj = obj;
                }

                internal Info _obj;

                [CompilationMapping(SourceConstructFlags.Field, 3, 0)]
                public Argu.ParseResults<SystemInfoArgs> Item => _obj.item;
            }

            /// <summary>
            /// Payload case 4, holding the parsed SensorArgs.
            /// </summary>
            [Serializable]
            [DebuggerTypeProxy(typeof(SensorsDebugView))]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class Sensors : CliArguments
            {
                /// <summary>
                /// Readonly parse results for the sensors subcommand.
                /// </summary>
                internal readonly Argu.ParseResults<SensorArgs> item;

                [DynamicDependency(CaseMemberTypes, typeof(CliArguments))]
                internal Sensors(Argu.ParseResults<SensorArgs> item) : base(4)
                {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 4, 0)]
                public Argu.ParseResults<SensorArgs> Item => item;
            }

            /// <summary>
            /// Debugger proxy for Sensors.
            /// </summary>
            internal class SensorsDebugView
            {
                [DynamicDependency(CaseMemberTypes, typeof(CliArguments))]
                public SensorsDebugView(Sensors obj)
                {
                    _obj = obj;
                }

                internal Sensors _obj;

                [CompilationMapping(SourceConstructFlags.Field, 4, 0)]
                public Argu.ParseResults<SensorArgs> Item => _obj.item;
            }

            /// <summary>
            /// Payload case 5, wrapping the AccountArgs parse results.
            /// </summary>
            [Serializable]
            [DebuggerTypeProxy(typeof(AccountDebugView))]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class Account : CliArguments
            {
                /// <summary>
                /// Readonly parse results for the account subcommand.
                /// </summary>
                internal readonly Argu.ParseResults<AccountArgs> item;

                [DynamicDependency(CaseMemberTypes, typeof(CliArguments))]
                internal Account(Argu.ParseResults<AccountArgs> item) : base(5)
                {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 5, 0)]
                public Argu.ParseResults<AccountArgs> Item => item;
            }

            /// <summary>
            /// Debugger proxy for Account.
            /// </summary>
            internal class AccountDebugView
            {
                [DynamicDependency(CaseMemberTypes, typeof(CliArguments))]
                public AccountDebugView(Account obj)
                {
                    _obj = obj;
                }

                internal Account _obj;

                [CompilationMapping(SourceConstructFlags.Field, 5, 0)]
                public Argu.ParseResults<AccountArgs> Item => _obj.item;
            }

            /// <summary>
            /// Shared LogSensors value. Its tag 7 is passed directly to the base constructor
            /// because no subclass exists for this case.
            /// </summary>
            internal static readonly CliArguments _unique_LogSensors = new CliArguments(7);

            /// <summary>
            /// Shared Uninstall value, tag 8.
            /// </summary>
            internal static readonly CliArguments _unique_Uninstall = new CliArguments(8);

            /// <summary>
            /// Payload case 6, built by NewRunExternal. It holds the parsed ExternalArgs.
            /// </summary>
            [Serializable]
            [DebuggerTypeProxy(typeof(RunExternalDebugView))]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class RunExternal : CliArguments
            {
                /// <summary>
                /// Readonly parse results for the hidden external subcommand.
                /// </summary>
                internal readonly Argu.ParseResults<ExternalArgs> item;

                [DynamicDependency(CaseMemberTypes, typeof(CliArguments))]
                internal RunExternal(Argu.ParseResults<ExternalArgs> item) : base(6)
                {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 6, 0)]
                public Argu.ParseResults<ExternalArgs> Item => item;
            }

            /// <summary>
            /// Debugger proxy for RunExternal.
            /// </summary>
            internal class RunExternalDebugView
            {
                [DynamicDependency(CaseMemberTypes, typeof(CliArguments))]
                public RunExternalDebugView(RunExternal obj)
                {
                    _obj = obj;
                }

                internal RunExternal _obj;

                [CompilationMapping(SourceConstructFlags.Field, 6, 0)]
                public Argu.ParseResults<ExternalArgs> Item => _obj.item;
            }

            /// <summary>
            /// Case 9, holding two raw strings. It is compared and hashed field by field in the
            /// helpers below instead of through generic comparison.
            /// </summary>
            [Serializable]
            [DebuggerTypeProxy(typeof(ServerDebugView))]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class Server : CliArguments
            {
                /// <summary>
                /// First field (Field 9,0). The key is compared before the pid when ordering.
                /// </summary>
                internal readonly string _key;

                /// <summary>
                /// Second field (Field 9,1). It is compared only when the keys are equal.
                /// </summary>
                internal readonly string _pid;

                [DynamicDependency(CaseMemberTypes, typeof(CliArguments))]
                internal Server(string _key, string _pid) : base(9)
                {
                    this._key = _key;
                    this._pid = _pid;
                }

                [CompilationMapping(SourceConstructFlags.Field, 9, 0)]
                public string key => _key;

                [CompilationMapping(SourceConstructFlags.Field, 9, 1)]
                public string pid => _pid;
            }

            /// <summary>
            /// Debugger proxy for Server that shows both strings.
            /// </summary>
            internal class ServerDebugView
            {
                [DynamicDependency(CaseMemberTypes, typeof(CliArguments))]
                public ServerDebugView(Server obj)
                {
                    _obj = obj;
                }

                internal Server _obj;

                [CompilationMapping(SourceConstructFlags.Field, 9, 0)]
                public string key => _obj._key;

                [CompilationMapping(SourceConstructFlags.Field, 9, 1)]
                public string pid => _obj._pid;
            }
        }

        /// <summary>
        /// Hidden external subcommand options: three field-less cases M1 (0), M2 (1) and VK (2).
        /// The type is sealed, so each case is one shared instance of this class told apart only by
        /// _tag. AltCommandLine adds the short single-dash spellings Argu also accepts.
        /// </summary>
        [Serializable]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [CompilationMapping(SourceConstructFlags.SumType)]
        public sealed class ExternalArgs : IEquatable<ExternalArgs>, IStructuralEquatable, IComparable<ExternalArgs>,
            IComparable, IStructuralComparable, Argu.IArgParserTemplate
        {
            [DynamicDependency(UnionMemberTypes, typeof(ExternalArgs))]
            internal ExternalArgs(int _tag)
            {
                this._tag = _tag;
            }

            /// <summary>
            /// The only state. Equality, ordering and hashing reduce entirely to this number.
            /// </summary>
            internal readonly int _tag;

            /// <summary>
            /// Returns the shared instance for tag 0, so repeated reads give the same reference.
            /// </summary>
            public static ExternalArgs M1
            {
                [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
                [Argu.ArguAttributes.AltCommandLine("-m1")]
                get => _unique_M1;
            }

            public bool IsM1 => this.Tag == 0;

            internal static readonly ExternalArgs _unique_M1 = new ExternalArgs(0);

            public static ExternalArgs M2
            {
                [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
                [Argu.ArguAttributes.AltCommandLine("-m2")]
                get => _unique_M2;
            }

            public bool IsM2 => this.Tag == 1;

            internal static readonly ExternalArgs _unique_M2 = new ExternalArgs(1);

            public static ExternalArgs VK
            {
                [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
                [Argu.ArguAttributes.AltCommandLine("-vk")]
                get => _unique_VK;
            }

            public bool IsVK => this.Tag == 2;

            internal static readonly ExternalArgs _unique_VK = new ExternalArgs(2);

            public int Tag => this._tag;

            internal object __DebugDisplay() => FormatCase(this, StringCache.abe(-388427012));

            public override string ToString() => FormatCase(this, StringCache.abe(-388430450));

            /// <summary>
            /// A null argument ranks this instance higher. Otherwise the result is the tag
            /// difference, which stays in -2..2 because tags run 0..2. For example, VK against M1
            /// gives 2.
            /// </summary>
            public int CompareTo(ExternalArgs obj)
            {
                if (obj == null)
                {
                    return 1;
                }

                return _tag == obj._tag ? 0 : _tag - obj._tag;
            }

            public int CompareTo(object obj) => CompareTo((ExternalArgs)obj);

            /// <summary>
            /// The comparer is ignored because there are no fields to compare.
            /// </summary>
            public int CompareTo(object obj, IComparer comp) => CompareTo((ExternalArgs)obj);

            /// <summary>
            /// The hash equals the tag, so M1, M2 and VK hash to 0, 1 and 2.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp) => _tag;

            public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

            public bool Equals(ExternalArgs obj, IEqualityComparer comp) => obj != null && _tag == obj._tag;

            public bool Equals(object obj, IEqualityComparer comp) =>
                obj is ExternalArgs other && Equals(other, comp);

            /// <summary>
            /// All three cases return the empty string, so Argu gets no description text for them.
            /// </summary>
            string Argu.IArgParserTemplate.Usage => string.Empty;

            public bool Equals(ExternalArgs obj) => obj != null && _tag == obj._tag;

            public override bool Equals(object obj) => obj is ExternalArgs other && Equals(other);
        }

        /// <summary>
        /// Output format chosen by the -o options of TestArgs, StressArgs, SensorArgs and
        /// SystemInfoArgs. It has three field-less cases as shared instances and does not implement
        /// IArgParserTemplate, because it only appears as a field type.
        /// </summary>
        [Serializable]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [CompilationMapping(SourceConstructFlags.SumType)]
        public sealed class OutputType : IEquatable<OutputType>, IStructuralEquatable, IComparable<OutputType>,
            IComparable, IStructuralComparable
        {
            [DynamicDependency(UnionMemberTypes, typeof(OutputType))]
            internal OutputType(int _tag)
            {
                this._tag = _tag;
            }

            /// <summary>
            /// Case number: 0 Human, 1 Csv, 2 Json. The Tags constants below repeat these values.
            /// </summary>
            internal readonly int _tag;

            internal static readonly OutputType _unique_Human = new OutputType(0);

            internal static readonly OutputType _unique_Csv = new OutputType(1);

            internal static readonly OutputType _unique_Json = new OutputType(2);

            public static OutputType Human
            {
                [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
                get => _unique_Human;
            }

            public bool IsHuman => this.Tag == 0;

            public static OutputType Csv
            {
                [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
                get => _unique_Csv;
            }

            public bool IsCsv => this.Tag == 1;

            public static OutputType Json
            {
                [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
                get => _unique_Json;
            }

            public bool IsJson => this.Tag == 2;

            public int Tag => this._tag;

            /// <summary>
            /// Constant copies of the tag values, so callers can switch on Tag with named
            /// constants. They must be kept in step with the instances above.
            /// </summary>
            public static class Tags
            {
                public const int Human = 0;
                public const int Csv = 1;
                public const int Json = 2;
            }

            internal object __DebugDisplay() => FormatCase(this, StringCache.abe(-388427012));

            public override string ToString() => FormatCase(this, StringCache.abe(-388430450));

            /// <summary>
            /// A null argument returns 1. Otherwise the result is the tag difference, so Human
            /// against Json gives -2. The union cases that carry an OutputType rely on this.
            /// </summary>
            public int CompareTo(OutputType obj)
            {
                if (obj == null)
                {
                    return 1;
                }

                return _tag == obj._tag ? 0 : _tag - obj._tag;
            }

            public int CompareTo(object obj) => CompareTo((OutputType)obj);

            /// <summary>
            /// The comparer is unused; the result comes from tags alone.
            /// </summary>
            public int CompareTo(object obj, IComparer comp) => CompareTo((OutputType)obj);

            /// <summary>
            /// Returns the tag, so Csv hashes to 1 and the unions holding an OutputType combine
            /// that number.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp) => _tag;

            public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

            /// <summary>
            /// Equal exactly when the other value is non-null and has the same tag.
            /// </summary>
            public bool Equals(OutputType obj, IEqualityComparer comp) => obj != null && _tag == obj._tag;

            public bool Equals(object obj, IEqualityComparer comp) =>
                obj is OutputType other && Equals(other, comp);

            public bool Equals(OutputType obj) => obj != null && _tag == obj._tag;

            public override bool Equals(object obj) => obj is OutputType other && Equals(other);
        }

        /// <summary>
        /// Arguments of the sensors subcommand: SensorOutput carries an OutputType, and
        /// Sensor_No_Headers has no fields. NoAppSettings keeps Argu from reading these values from
        /// application settings. As with AccountArgs, Tag is derived from the runtime subclass.
        /// </summary>
        [Serializable]
        [Argu.ArguAttributes.NoAppSettings]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [CompilationMapping(SourceConstructFlags.SumType)]
        public abstract class SensorArgs : IEquatable<SensorArgs>, IStructuralEquatable, IComparable<SensorArgs>,
            IComparable, IStructuralComparable, Argu.IArgParserTemplate
        {
            [DynamicDependency(UnionMemberTypes, typeof(SensorArgs))]
            internal SensorArgs()
            {
            }

            /// <summary>
            /// Shared Sensor_No_Headers instance, returned by its property.
            /// </summary>
            internal static readonly SensorArgs _unique_Sensor_No_Headers = new _Sensor_No_Headers();

            /// <summary>
            /// Parsed from -o as well as the long form. Each call allocates a new case object.
            /// </summary>
            [Argu.ArguAttributes.AltCommandLine("-o")]
            [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
            public static SensorArgs NewSensorOutput(OutputType _format) =>
                new SensorOutput(_format);

            public bool IsSensorOutput => this is SensorOutput;

            /// <summary>
            /// Exposed as -H. The getter always hands back the shared instance.
            /// </summary>
            public static SensorArgs Sensor_No_Headers
            {
                [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
                [Argu.ArguAttributes.AltCommandLine("-H")]
                get => _unique_Sensor_No_Headers;
            }

            public bool IsSensor_No_Headers => this is _Sensor_No_Headers;

            /// <summary>
            /// Sensor_No_Headers is 1, and anything else is treated as SensorOutput (0).
            /// </summary>
            public int Tag => this is _Sensor_No_Headers ? 1 : 0;

            internal object __DebugDisplay() => FormatCase(this, StringCache.abe(-388427012));

            public override string ToString() => FormatCase(this, StringCache.abe(-388430450));

            public int CompareTo(SensorArgs obj) => CompareTo(obj, LanguagePrimitives.GenericComparer);

            public int CompareTo(object obj) => CompareTo((SensorArgs)obj);

            /// <summary>
            /// Tags are compared first. For two SensorOutput values the result is the OutputType
            /// comparison, so Human against Json gives -2. Two Sensor_No_Headers values compare as
            /// 0.
            /// </summary>
            public int CompareTo(object obj, IComparer comp)
            {
                var other = (SensorArgs)obj;
                if (other == null)
                {
                    return 1;
                }

                int thisTag = Tag;
                int otherTag = other.Tag;
                if (thisTag != otherTag)
                {
                    return thisTag - otherTag;
                }

                // The earlier tag check guarantees other is also a SensorOutput, so the cast
                // cannot fail.
                if (this is SensorOutput output)
                {
                    return output._format.CompareTo((object)((SensorOutput)other)._format, comp);
                }

                return 0;
            }

            /// <summary>
            /// SensorOutput folds its format hash into CombineHash(0, ...). Csv gives
            /// CombineHash(0, 1) = -1640531526. Sensor_No_Headers returns its tag, 1.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                if (this is SensorOutput output)
                {
                    return CombineHash(0, output._format.GetHashCode(comp));
                }

                return Tag;
            }

            public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

            /// <summary>
            /// Null or a different case is rejected first. A SensorOutput then compares formats
            /// through the supplied comparer.
            /// </summary>
            public bool Equals(SensorArgs obj, IEqualityComparer comp)
            {
                if (obj == null || Tag != obj.Tag)
                {
                    return false;
                }

                if (this is SensorOutput output)
                {
                    return output._format.Equals(((SensorOutput)obj)._format, comp);
                }

                return true;
            }

            public bool Equals(object obj, IEqualityComparer comp) =>
                obj is SensorArgs other && Equals(other, comp);

            /// <summary>
            /// Sensor_No_Headers uses the same StringCache key as the No_Headers cases of
            /// SystemInfoArgs and TestArgs. The output case has its own key.
            /// </summary>
            string Argu.IArgParserTemplate.Usage =>
                this is _Sensor_No_Headers ? StringCache.abe(-388424329) : StringCache.abe(-388424394);

            /// <summary>
            /// Same rule as the comparer overload, using OutputType's own typed Equals.
            /// </summary>
            public bool Equals(SensorArgs obj)
            {
                if (obj == null || Tag != obj.Tag)
                {
                    return false;
                }

                if (this is SensorOutput output)
                {
                    return output._format.Equals(((SensorOutput)obj)._format);
                }

                return true;
            }

            public sealed override bool Equals(object obj) => obj is SensorArgs other && Equals(other);

            /// <summary>
            /// Case 0 of SensorArgs, holding the requested output format.
            /// </summary>
            [Serializable]
            [DebuggerTypeProxy(typeof(SensorOutputDebugView))]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class SensorOutput : SensorArgs
            {
                /// <summary>
                /// Readonly format reference, shared with the OutputType singletons rather than
                /// copied.
                /// </summary>
                internal readonly OutputType _format;

                [DynamicDependency(CaseMemberTypes, typeof(SensorArgs))]
                internal SensorOutput(OutputType _format)
                {
                    this._format = _format;
                }

                [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
                public OutputType format => _format;
            }

            /// <summary>
            /// Debugger proxy for SensorOutput.
            /// </summary>
            internal class SensorOutputDebugView
            {
                [DynamicDependency(CaseMemberTypes, typeof(SensorArgs))]
                public SensorOutputDebugView(SensorOutput obj)
                {
                    _obj = obj;
                }

                internal SensorOutput _obj;

                [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
                public OutputType format => _obj._format;
            }

            /// <summary>
            /// Internal case class, reachable from outside only through Sensor_No_Headers and
            /// IsSensor_No_Headers.
            /// </summary>
            [Serializable]
            [DebuggerTypeProxy(typeof(SensorNoHeadersDebugView))]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            internal class _Sensor_No_Headers : SensorArgs
            {
                [DynamicDependency(CaseMemberTypes, typeof(SensorArgs))]
                internal _Sensor_No_Headers() : base()
                {
                }
            }

            /// <summary>
            /// Debugger proxy with nothing to show, because the case has no fields.
            /// </summary>
            internal class SensorNoHeadersDebugView
            {
                [DynamicDependency(CaseMemberTypes, typeof(SensorArgs))]
                public SensorNoHeadersDebugView(_Sensor_No_Headers obj)
                {
                    _obj = obj;
                }

                internal _Sensor_No_Headers _obj;
            }
        }

        /// <summary>
        /// Arguments of the stress subcommand, with three cases that each carry one field:
        /// StressFlag (which test), StressOutput (format) and Duration (a long). Tag is derived
        /// from the runtime subclass, and any StressArgs that is neither Duration nor StressOutput
        /// is treated as StressFlag.
        /// </summary>
        [Serializable]
        [Argu.ArguAttributes.NoAppSettings]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [CompilationMapping(SourceConstructFlags.SumType)]
        public abstract class StressArgs : IEquatable<StressArgs>, IStructuralEquatable, IComparable<StressArgs>,
            IComparable, IStructuralComparable, Argu.IArgParserTemplate
        {
            [DynamicDependency(UnionMemberTypes, typeof(StressArgs))]
            internal StressArgs()
            {
            }

            /// <summary>
            /// Parsed from -t. It takes a StressTypes value, which currently has a single case,
            /// Cpu.
            /// </summary>
            [Argu.ArguAttributes.AltCommandLine("-t")]
            [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
            public static StressArgs NewStressFlag(StressTypes _stressTest) =>
                new StressFlag(_stressTest);

            public bool IsStressFlag => this is StressFlag;

            /// <summary>
            /// Parsed from -o. It uses the same OutputType union as the other subcommands.
            /// </summary>
            [Argu.ArguAttributes.AltCommandLine("-o")]
            [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
            public static StressArgs NewStressOutput(OutputType _format) => new StressOutput(_format);

            public bool IsStressOutput => this is StressOutput;

            /// <summary>
            /// Parsed from -d into a long. No unit or range check is applied here.
            /// </summary>
            [Argu.ArguAttributes.AltCommandLine("-d")]
            [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
            public static StressArgs NewDuration(long _duration) => new Duration(_duration);

            public bool IsDuration => this is Duration;

            /// <summary>
            /// Checks Duration, then StressOutput, and falls back to 0. The default branches below
            /// depend on this fallback when they cast to StressFlag.
            /// </summary>
            public int Tag => this is Duration ? 2 : this is StressOutput ? 1 : 0;

            internal object __DebugDisplay() => FormatCase(this, StringCache.abe(-388427012));

            public override string ToString() => FormatCase(this, StringCache.abe(-388430450));

            public int CompareTo(StressArgs obj) => CompareTo(obj, LanguagePrimitives.GenericComparer);

            public int CompareTo(object obj) => CompareTo((StressArgs)obj);

            /// <summary>
            /// Orders first by tag, then by the case's field. A null other returns 1, and a
            /// non-StressArgs argument throws InvalidCastException at the cast.
            /// </summary>
            public int CompareTo(object obj, IComparer comp)
            {
                var other = (StressArgs)obj;
                if (other == null)
                {
                    return 1;
                }

                int thisTag = Tag;
                int otherTag = other.Tag;
                if (thisTag != otherTag)
                {
                    return thisTag - otherTag;
                }

                switch (this)
                {
                    case StressOutput output:
                        // Same-case formats compare by OutputType tag difference.
                        return output._format.CompareTo((object)((StressOutput)other)._format, comp);
                    case Duration duration:
                    {
                        // Compares without subtracting, so extreme values cannot overflow. For
                        // left 5 and right 9 the result is 0 - 1 = -1, and long.MaxValue against
                        // -1 still yields 1.
                        long left = duration._duration;
                        long right = ((Duration)other)._duration;
                        return (left > right ? 1 : 0) - (left < right ? 1 : 0);
                    }
                    default:
                        // Tag 0 means both sides are StressFlag. StressTypes.CompareTo returns 0
                        // for any non-null value, so all StressFlag values with a test set compare
                        // equal.
                        return ((StressFlag)this)._stressTest.CompareTo((object)((StressFlag)other)._stressTest, comp);
                }
            }

            /// <summary>
            /// Each case seeds CombineHash with its own tag, so different cases with the same field
            /// hash still differ.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                switch (this)
                {
                    case StressOutput output:
                        return CombineHash(1, output._format.GetHashCode(comp));
                    case Duration duration:
                    {
                        // The 64-bit value is folded into 32 bits by XOR of its low and high
                        // halves. For 0x1_0000_0002 that is 2 ^ 1 = 3, and CombineHash(2, 3) =
                        // -1640531527 + 3 + 128 = -1640531396.
                        long value = duration._duration;
                        return CombineHash(2, (int)value ^ (int)(value >> 32));
                    }
                    default:
                        // StressTypes always hashes to 0, so every StressFlag hashes to
                        // CombineHash(0, 0) = -1640531527.
                        return CombineHash(0, ((StressFlag)this)._stressTest.GetHashCode(comp));
                }
            }

            public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

            /// <summary>
            /// Null or a tag mismatch is unequal. Otherwise fields are compared per case: durations
            /// with ==, and the union-valued fields through the supplied comparer.
            /// </summary>
            public bool Equals(StressArgs obj, IEqualityComparer comp)
            {
                if (obj == null || Tag != obj.Tag)
                {
                    return false;
                }

                switch (this)
                {
                    case StressOutput output:
                        return output._format.Equals(((StressOutput)obj)._format, comp);
                    case Duration duration:
                        return duration._duration == ((Duration)obj)._duration;
                    default:
                        return ((StressFlag)this)._stressTest.Equals(((StressFlag)obj)._stressTest, comp);
                }
            }

            public bool Equals(object obj, IEqualityComparer comp) =>
                obj is StressArgs other && Equals(other, comp);

            /// <summary>
            /// Picks the Usage key by runtime type, so StressFlag falls into the default arm along
            /// with any other subclass.
            /// </summary>
            string Argu.IArgParserTemplate.Usage => this switch
            {
                StressOutput => StringCache.abe(-388424480),
                Duration => StringCache.abe(-388424660),
                _ => StringCache.abe(-388424532),
            };

            /// <summary>
            /// Same branches as the comparer overload, but uses each field's typed Equals.
            /// </summary>
            public bool Equals(StressArgs obj)
            {
                if (obj == null || Tag != obj.Tag)
                {
                    return false;
                }

                switch (this)
                {
                    case StressOutput output:
                        return output._format.Equals(((StressOutput)obj)._format);
                    case Duration duration:
                        return duration._duration == ((Duration)obj)._duration;
                    default:
                        return ((StressFlag)this)._stressTest.Equals(((StressFlag)obj)._stressTest);
                }
            }

            public sealed override bool Equals(object obj) => obj is StressArgs other && Equals(other);

            /// <summary>
            /// Case 0 of StressArgs, holding the selected stress test.
            /// </summary>
            [Serializable]
            [DebuggerTypeProxy(typeof(StressFlagDebugView))]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class StressFlag : StressArgs
            {
                /// <summary>
                /// Readonly reference to a StressTypes value. Because all non-null StressTypes are
                /// equal, its identity never matters for equality.
                /// </summary>
                internal readonly StressTypes _stressTest;

                [DynamicDependency(CaseMemberTypes, typeof(StressArgs))]
                internal StressFlag(StressTypes _stressTest)
                {
                    this._stressTest = _stressTest;
                }

                [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
                public StressTypes stressTest => _stressTest;
            }

            /// <summary>
            /// Debugger proxy for StressFlag.
            /// </summary>
            internal class StressFlagDebugView
            {
                [DynamicDependency(CaseMemberTypes, typeof(StressArgs))]
                public StressFlagDebugView(StressFlag obj)
                {
                    _obj = obj;
                }

                internal StressFlag _obj;

                [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
                public StressTypes stressTest => _obj._stressTest;
            }

            /// <summary>
            /// Case 1 of StressArgs. Its format field has Field mapping index 1,0 to match the case
            /// number.
            /// </summary>
            [Serializable]
            [DebuggerTypeProxy(typeof(StressOutputDebugView))]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class StressOutput : StressArgs
            {
                /// <summary>
                /// Readonly output format chosen on the stress command line.
                /// </summary>
                internal readonly OutputType _format;

                [DynamicDependency(CaseMemberTypes, typeof(StressArgs))]
                internal StressOutput(OutputType _format)
                {
                    this._format = _format;
                }

                [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
                public OutputType format => _format;
            }

            /// <summary>
            /// Debugger proxy for StressOutput.
            /// </summary>
            internal class StressOutputDebugView
            {
                [DynamicDependency(CaseMemberTypes, typeof(StressArgs))]
                public StressOutputDebugView(StressOutput obj)
                {
                    _obj = obj;
                }

                internal StressOutput _obj;

                [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
                public OutputType format => _obj._format;
            }

            /// <summary>
            /// Case 2 of StressArgs, holding the -d value exactly as parsed.
            /// </summary>
            [Serializable]
            [DebuggerTypeProxy(typeof(DurationDebugView))]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class Duration : StressArgs
            {
                /// <summary>
                /// Readonly 64-bit duration. Hashing folds both of its halves.
                /// </summary>
                internal readonly long _duration;

                [DynamicDependency(CaseMemberTypes, typeof(StressArgs))]
                internal Duration(long _duration)
                {
                    this._duration = _duration;
                }

                [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
                public long duration => _duration;
            }

            /// <summary>
            /// Debugger proxy for Duration.
            /// </summary>
            internal class DurationDebugView
            {
                [DynamicDependency(CaseMemberTypes, typeof(StressArgs))]
                public DurationDebugView(Duration obj)
                {
                    _obj = obj;
                }

                internal Duration _obj;

                [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
                public long duration => _obj._duration;
            }
        }

        /// <summary>
        /// Stress test choice with a single field-less case, Cpu. There is no stored tag: Tag is
        /// always 0, so every non-null instance is equal to every other, compares as 0 and hashes
        /// to 0.
        /// </summary>
        [Serializable]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [CompilationMapping(SourceConstructFlags.SumType)]
        public sealed class StressTypes : IEquatable<StressTypes>, IStructuralEquatable, IComparable<StressTypes>,
            IComparable, IStructuralComparable
        {
            [DynamicDependency(UnionMemberTypes, typeof(StressTypes))]
            internal StressTypes()
            {
            }

            /// <summary>
            /// Shared Cpu instance, returned by the Cpu property.
            /// </summary>
            internal static readonly StressTypes _unique_Cpu = new StressTypes();

            public static StressTypes Cpu
            {
                [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
                get => _unique_Cpu;
            }

            public int Tag => 0;

            internal object __DebugDisplay() => FormatCase(this, StringCache.abe(-388427012));

            public override string ToString() => FormatCase(this, StringCache.abe(-388430450));

            /// <summary>
            /// Any non-null value compares equal. Only a null argument changes the result, to 1.
            /// </summary>
            public int CompareTo(StressTypes obj) => obj != null ? 0 : 1;

            public int CompareTo(object obj) => CompareTo((StressTypes)obj);

            public int CompareTo(object obj, IComparer comp) => CompareTo((StressTypes)obj);

            /// <summary>
            /// A constant hash agrees with the rule that all non-null values are equal.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp) => 0;

            public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

            /// <summary>
            /// True for any non-null argument; the comparer is never used.
            /// </summary>
            public bool Equals(StressTypes obj, IEqualityComparer comp) => obj != null;

            public bool Equals(object obj, IEqualityComparer comp) =>
                obj is StressTypes other && Equals(other, comp);

            public bool Equals(StressTypes obj) => obj != null;

            public override bool Equals(object obj) => obj is StressTypes other && Equals(other);
        }

        /// <summary>
        /// Arguments of the info subcommand: Output with a format, and No_Headers with no fields.
        /// Tag is derived from the runtime subclass, as in SensorArgs.
        /// </summary>
        [Serializable]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [CompilationMapping(SourceConstructFlags.SumType)]
        public abstract class SystemInfoArgs : IEquatable<SystemInfoArgs>, IStructuralEquatable,
            IComparable<SystemInfoArgs>, IComparable, IStructuralComparable, Argu.IArgParserTemplate
        {
            [DynamicDependency(UnionMemberTypes, typeof(SystemInfoArgs))]
            internal SystemInfoArgs()
            {
            }

            /// <summary>
            /// Shared No_Headers instance for this union, separate from the TestArgs and SensorArgs
            /// ones.
            /// </summary>
            internal static readonly SystemInfoArgs _unique_No_Headers = new _No_Headers();

            /// <summary>
            /// Parsed from -o. Each call creates a new Output case.
            /// </summary>
            [Argu.ArguAttributes.AltCommandLine("-o")]
            [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
            public static SystemInfoArgs NewOutput(OutputType _format) => new Output(_format);

            public bool IsOutput => this is Output;

            /// <summary>
            /// Exposed as -H, like the headers flags of the other subcommands.
            /// </summary>
            public static SystemInfoArgs No_Headers
            {
                [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
                [Argu.ArguAttributes.AltCommandLine("-H")]
                get => _unique_No_Headers;
            }

            public bool IsNo_Headers => this is _No_Headers;

            /// <summary>
            /// _No_Headers is 1, and every other subclass counts as Output (0).
            /// </summary>
            public int Tag => this is _No_Headers ? 1 : 0;

            internal object __DebugDisplay() => FormatCase(this, StringCache.abe(-388427012));

            public override string ToString() => FormatCase(this, StringCache.abe(-388430450));

            public int CompareTo(SystemInfoArgs obj) => CompareTo(obj, LanguagePrimitives.GenericComparer);

            public int CompareTo(object obj) => CompareTo((SystemInfoArgs)obj);

            /// <summary>
            /// A null other returns 1, and different cases order by tag. Two Output values order by
            /// their formats, and two No_Headers values compare as 0.
            /// </summary>
            public int CompareTo(object obj, IComparer comp)
            {
                var other = (SystemInfoArgs)obj;
                if (other == null)
                {
                    return 1;
                }

                int thisTag = Tag;
                int otherTag = other.Tag;
                if (thisTag != otherTag)
                {
                    return thisTag - otherTag;
                }

                // The earlier tag check ensures other is an Output as well.
                if (this is Output output)
                {
                    return output._format.CompareTo((object)((Output)other)._format, comp);
                }

                return 0;
            }

            /// <summary>
            /// Output hashes as CombineHash(0, format tag), so Json gives -1640531525. No_Headers
            /// hashes to 1.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                if (this is Output output)
                {
                    return CombineHash(0, output._format.GetHashCode(comp));
                }

                return Tag;
            }

            public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

            /// <summary>
            /// Rejects null and mismatched cases, then compares formats through the comparer.
            /// </summary>
            public bool Equals(SystemInfoArgs obj, IEqualityComparer comp)
            {
                if (obj == null || Tag != obj.Tag)
                {
                    return false;
                }

                if (this is Output output)
                {
                    return output._format.Equals(((Output)obj)._format, comp);
                }

                return true;
            }

            public bool Equals(object obj, IEqualityComparer comp) =>
                obj is SystemInfoArgs other && Equals(other, comp);

            /// <summary>
            /// The No_Headers key is shared with the other unions' headers flags.
            /// </summary>
            string Argu.IArgParserTemplate.Usage =>
                this is _No_Headers ? StringCache.abe(-388424329) : StringCache.abe(-388424600);

            /// <summary>
            /// Typed Equals that gives the same answer as the comparer overload, using OutputType's
            /// own Equals.
            /// </summary>
            public bool Equals(SystemInfoArgs obj)
            {
                if (obj == null || Tag != obj.Tag)
                {
                    return false;
                }

                if (this is Output output)
                {
                    return output._format.Equals(((Output)obj)._format);
                }

                return true;
            }

            public sealed override bool Equals(object obj) => obj is SystemInfoArgs other && Equals(other);

            /// <summary>
            /// Case 0 of SystemInfoArgs, carrying the output format.
            /// </summary>
            [Serializable]
            [DebuggerTypeProxy(typeof(OutputDebugView))]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class Output : SystemInfoArgs
            {
                /// <summary>
                /// Readonly format chosen for the info command.
                /// </summary>
                internal readonly OutputType _format;

                [DynamicDependency(CaseMemberTypes, typeof(SystemInfoArgs))]
                internal Output(OutputType _format)
                {
                    this._format = _format;
                }

                [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
                public OutputType format => _format;
            }

            /// <summary>
            /// Debugger proxy for Output.
            /// </summary>
            internal class OutputDebugView
            {
                [DynamicDependency(CaseMemberTypes, typeof(SystemInfoArgs))]
                public OutputDebugView(Output obj)
                {
                    _obj = obj;
                }

                internal Output _obj;

                [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
                public OutputType format => _obj._format;
            }

            /// <summary>
            /// Internal case class. Callers use No_Headers and IsNo_Headers.
            /// </summary>
            [Serializable]
            [DebuggerTypeProxy(typeof(NoHeadersDebugView))]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            internal class _No_Headers : SystemInfoArgs
            {
                [DynamicDependency(CaseMemberTypes, typeof(SystemInfoArgs))]
                internal _No_Headers() : base()
                {
                }
            }

            /// <summary>
            /// Debugger proxy with no properties, since the case has no fields.
            /// </summary>
            internal class NoHeadersDebugView
            {
                [DynamicDependency(CaseMemberTypes, typeof(SystemInfoArgs))]
                public NoHeadersDebugView(_No_Headers obj)
                {
                    _obj = obj;
                }

                internal _No_Headers _obj;
            }
        }

        /// <summary>
        /// Arguments of the test subcommand, with seven cases and a stored _tag. Five cases carry
        /// one field each, and No_Headers (5) and Submit (6) are plain shared base instances. The
        /// comparison, hash and equality switches cast to the subclass named by the tag, so a
        /// subclass must always pass the tag matching its case to base(n).
        /// </summary>
        [Serializable]
        [Argu.ArguAttributes.NoAppSettings]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [CompilationMapping(SourceConstructFlags.SumType)]
        public class TestArgs : IEquatable<TestArgs>, IStructuralEquatable, IComparable<TestArgs>,
            IComparable, IStructuralComparable, Argu.IArgParserTemplate
        {
            /// <summary>
            /// Stores the case number. Subclasses pass 0 to 4, and the two singletons use 5 and 6.
            /// </summary>
            [DynamicDependency(UnionMemberTypes, typeof(TestArgs))]
            internal TestArgs(int _tag)
            {
                this._tag = _tag;
            }

            /// <summary>
            /// Parsed from -t into a TestTypes.Group value, and compared and hashed through that
            /// type's own members.
            /// </summary>
            [Argu.ArguAttributes.AltCommandLine("-t")]
            [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
            public static TestArgs NewTestFlag(TestTypes.Group _test) => new TestFlag(_test);

            public bool IsTestFlag => this.Tag == 0;

            /// <summary>
            /// Parsed from -o. The format comparison and hash come from OutputType.
            /// </summary>
            [Argu.ArguAttributes.AltCommandLine("-o")]
            [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
            public static TestArgs NewTestOutput(OutputType _format) => new TestOutput(_format);

            public bool IsTestOutput => this.Tag == 1;

            /// <summary>
            /// Parsed from -p as a raw string. No path checks happen here.
            /// </summary>
            [Argu.ArguAttributes.AltCommandLine("-p")]
            [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
            public static TestArgs NewPath(string _path) => new Path(_path);

            public bool IsPath => this.Tag == 2;

            /// <summary>
            /// Parsed from -c as an int. No range check is applied in this type.
            /// </summary>
            [Argu.ArguAttributes.AltCommandLine("-c")]
            [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
            public static TestArgs NewThreads(int _threads) => new Threads(_threads);

            public bool IsThreads => this.Tag == 3;

            /// <summary>
            /// Parsed from -n as a raw string.
            /// </summary>
            [Argu.ArguAttributes.AltCommandLine("-n")]
            [CompilationMapping(SourceConstructFlags.UnionCase, 4)]
            public static TestArgs NewCustomName(string _customName) => new CustomName(_customName);

            public bool IsCustomName => this.Tag == 4;

            /// <summary>
            /// Exposed as -H, and always the shared instance with tag 5.
            /// </summary>
            public static TestArgs No_Headers
            {
                [CompilationMapping(SourceConstructFlags.UnionCase, 5)]
                [Argu.ArguAttributes.AltCommandLine("-H")]
                get => _unique_No_Headers;
            }

            public bool IsNo_Headers => this.Tag == 5;

            internal static readonly TestArgs _unique_No_Headers = new TestArgs(5);

            /// <summary>
            /// Exposed as -s, backed by the shared instance with tag 6.
            /// </summary>
            public static TestArgs Submit
            {
                [CompilationMapping(SourceConstructFlags.UnionCase, 6)]
                [Argu.ArguAttributes.AltCommandLine("-s")]
                get => _unique_Submit;
            }

            public bool IsSubmit => this.Tag == 6;

            public int Tag => this._tag;

            /// <summary>
            /// Constant copies of the case numbers for switch statements. They must be kept equal
            /// to the values passed to base(n) and the singletons.
            /// </summary>
            public static class Tags
            {
                public const int TestFlag = 0;
                public const int TestOutput = 1;
                public const int Path = 2;
                public const int Threads = 3;
                public const int CustomName = 4;
                public const int No_Headers = 5;
                public const int Submit = 6;
            }

            internal readonly int _tag;

            internal static readonly TestArgs _unique_Submit = new TestArgs(6);

            internal object __DebugDisplay() => FormatCase(this, StringCache.abe(-388427012));

            public override string ToString() => FormatCase(this, StringCache.abe(-388430450));

            public int CompareTo(TestArgs obj) => CompareTo(obj, LanguagePrimitives.GenericComparer);

            public int CompareTo(object obj) => CompareTo((TestArgs)obj);

            /// <summary>
            /// Casts first, so a non-TestArgs argument throws and a null one returns 1. Different
            /// tags order by difference, so TestFlag against Submit gives -6.
            /// </summary>
            public int CompareTo(object obj, IComparer comp)
            {
                var other = (TestArgs)obj;
                if (other == null)
                {
                    return 1;
                }

                if (_tag != other._tag)
                {
                    return _tag - other._tag;
                }

                // Both sides have the same tag here, so each cast names the same subclass for this
                // and other.
                switch (Tag)
                {
                    case 0:
                        return ((TestFlag)this)._test.CompareTo((object)((TestFlag)other)._test, comp);
                    case 1:
                        return ((TestOutput)this)._format.CompareTo((object)((TestOutput)other)._format, comp);
                    case 2:
                        // Ordinal comparison, with a null path ordered before any non-null path.
                        return string.CompareOrdinal(((Path)this)._path, ((Path)other)._path);
                    case 3:
                    {
                        // Compares without subtraction, so int.MinValue against 1 gives -1 instead
                        // of overflowing.
                        int left = ((Threads)this)._threads;
                        int right = ((Threads)other)._threads;
                        return (left > right ? 1 : 0) - (left < right ? 1 : 0);
                    }
                    case 4:
                        return string.CompareOrdinal(((CustomName)this)._customName, ((CustomName)other)._customName);
                    // No_Headers and Submit have no fields, so equal tags mean equal values.
                    default:
                        return 0;
                }
            }

            /// <summary>
            /// Seeds CombineHash with the tag for each field-carrying case. Threads 4 gives
            /// -1640531527 + 4 + 192 = -1640531331. Null strings hash as 0, and No_Headers and
            /// Submit return their tags, 5 and 6.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                switch (Tag)
                {
                    case 0:
                        return CombineHash(0, ((TestFlag)this)._test.GetHashCode(comp));
                    case 1:
                        return CombineHash(1, ((TestOutput)this)._format.GetHashCode(comp));
                    case 2:
                    {
                        string path = ((Path)this)._path;
                        return CombineHash(2, path == null ? 0 : path.GetHashCode());
                    }
                    case 3:
                        return CombineHash(3, ((Threads)this)._threads);
                    case 4:
                    {
                        string customName = ((CustomName)this)._customName;
                        return CombineHash(4, customName == null ? 0 : customName.GetHashCode());
                    }
                    default:
                        return _tag;
                }
            }

            public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

            /// <summary>
            /// Null or a different case is unequal. Strings are compared ordinally, threads with
            /// ==, and union fields through the supplied comparer.
            /// </summary>
            public bool Equals(TestArgs obj, IEqualityComparer comp)
            {
                if (obj == null || _tag != obj._tag)
                {
                    return false;
                }

                switch (Tag)
                {
                    case 0:
                        return ((TestFlag)this)._test.Equals(((TestFlag)obj)._test, comp);
                    case 1:
                        return ((TestOutput)this)._format.Equals(((TestOutput)obj)._format, comp);
                    case 2:
                        return string.Equals(((Path)this)._path, ((Path)obj)._path);
                    case 3:
                        return ((Threads)this)._threads == ((Threads)obj)._threads;
                    case 4:
                        return string.Equals(((CustomName)this)._customName, ((CustomName)obj)._customName);
                    default:
                        return true;
                }
            }

            public bool Equals(object obj, IEqualityComparer comp) =>
                obj is TestArgs other && Equals(other, comp);

            /// <summary>
            /// Tag 5 shares its key with the other unions' headers flags. The default arm serves
            /// tag 0, TestFlag.
            /// </summary>
            string Argu.IArgParserTemplate.Usage => Tag switch
            {
                1 => StringCache.abe(-388423913),
                2 => StringCache.abe(-388423819),
                3 => StringCache.abe(-388423988),
                4 => StringCache.abe(-388424188),
                5 => StringCache.abe(-388424329),
                6 => StringCache.abe(-388424109),
                _ => StringCache.abe(-388423767),
            };

            /// <summary>
            /// Same rules as the comparer overload, with typed Equals on the union fields.
            /// </summary>
            public bool Equals(TestArgs obj)
            {
                if (obj == null || _tag != obj._tag)
                {
                    return false;
                }

                switch (Tag)
                {
                    case 0:
                        return ((TestFlag)this)._test.Equals(((TestFlag)obj)._test);
                    case 1:
                        return ((TestOutput)this)._format.Equals(((TestOutput)obj)._format);
                    case 2:
                        return string.Equals(((Path)this)._path, ((Path)obj)._path);
                    case 3:
                        return ((Threads)this)._threads == ((Threads)obj)._threads;
                    case 4:
                        return string.Equals(((CustomName)this)._customName, ((CustomName)obj)._customName);
                    default:
                        return true;
                }
            }

            public sealed override bool Equals(object obj) => obj is TestArgs other && Equals(other);

            /// <summary>
            /// Case 2, holding the -p string. Its constructor fixes the tag at 2.
            /// </summary>
            [Serializable]
            [DebuggerTypeProxy(typeof(PathDebugView))]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class Path : TestArgs
            {
                /// <summary>
                /// Readonly path text, possibly null, which the comparison and hash members handle.
                /// </summary>
                internal readonly string _path;

                [DynamicDependency(CaseMemberTypes, typeof(TestArgs))]
                internal Path(string _path) : base(2)
                {
                    this._path = _path;
                }

                [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
                public string path => _path;
            }

            /// <summary>
            /// Debugger proxy for Path.
            /// </summary>
            internal class PathDebugView
            {
                [DynamicDependency(CaseMemberTypes, typeof(TestArgs))]
                public PathDebugView(Path obj)
                {
                    _obj = obj;
                }

                internal Path _obj;

                [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
                public string path => _obj._path;
            }

            /// <summary>
            /// Case 0, holding the chosen test group.
            /// </summary>
            [Serializable]
            [DebuggerTypeProxy(typeof(TestFlagDebugView))]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class TestFlag : TestArgs
            {
                /// <summary>
                /// Readonly TestTypes.Group. Its own CompareTo, Equals and GetHashCode decide how
                /// TestFlag values relate.
                /// </summary>
                internal readonly TestTypes.Group _test;

                [DynamicDependency(CaseMemberTypes, typeof(TestArgs))]
                internal TestFlag(TestTypes.Group _test) : base(0)
                {
                    this._test = _test;
                }

                [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
                public TestTypes.Group test => _test;
            }

            /// <summary>
            /// Debugger proxy for TestFlag.
            /// </summary>
            internal class TestFlagDebugView
            {
                [DynamicDependency(CaseMemberTypes, typeof(TestArgs))]
                public TestFlagDebugView(TestFlag obj)
                {
                    _obj = obj;
                }

                internal TestFlag _obj;

                [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
                public TestTypes.Group test => _obj._test;
            }

            /// <summary>
            /// Case 1, holding the output format for test results.
            /// </summary>
            [Serializable]
            [DebuggerTypeProxy(typeof(TestOutputDebugView))]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class TestOutput : TestArgs
            {
                /// <summary>
                /// Readonly OutputType reference.
                /// </summary>
                internal readonly OutputType _format;

                [DynamicDependency(CaseMemberTypes, typeof(TestArgs))]
                internal TestOutput(OutputType _format) : base(1)
                {
                    this._format = _format;
                }

                [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
                public OutputType format => _format;
            }

            /// <summary>
            /// Debugger proxy for TestOutput.
            /// </summary>
            internal class TestOutputDebugView
            {
                [DynamicDependency(CaseMemberTypes, typeof(TestArgs))]
                public TestOutputDebugView(TestOutput obj)
                {
                    _obj = obj;
                }

                internal TestOutput _obj;

                [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
                public OutputType format => _obj._format;
            }

            /// <summary>
            /// Case 3, holding the -c count.
            /// </summary>
            [Serializable]
            [DebuggerTypeProxy(typeof(ThreadsDebugView))]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class Threads : TestArgs
            {
                /// <summary>
                /// Readonly int, used directly as the field hash in CombineHash(3, threads).
                /// </summary>
                internal readonly int _threads;

                [DynamicDependency(CaseMemberTypes, typeof(TestArgs))]
                internal Threads(int _threads) : base(3)
                {
                    this._threads = _threads;
                }

                [CompilationMapping(SourceConstructFlags.Field, 3, 0)]
                public int threads => _threads;
            }

            /// <summary>
            /// Debugger proxy for Threads.
            /// </summary>
            internal class ThreadsDebugView
            {
                [DynamicDependency(CaseMemberTypes, typeof(TestArgs))]
                public ThreadsDebugView(Threads obj)
                {
                    _obj = obj;
                }

                internal Threads _obj;

                [CompilationMapping(SourceConstructFlags.Field, 3, 0)]
                public int threads => _obj._threads;
            }

            /// <summary>
            /// Case 4, holding the -n string.
            /// </summary>
            [Serializable]
            [DebuggerTypeProxy(typeof(CustomNameDebugView))]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class CustomName : TestArgs
            {
                /// <summary>
                /// Readonly name text, compared ordinally and hashed with string.GetHashCode.
                /// </summary>
                internal readonly string _customName;

                [DynamicDependency(CaseMemberTypes, typeof(TestArgs))]
                internal CustomName(string _customName) : base(4)
                {
                    this._customName = _customName;
                }

                [CompilationMapping(SourceConstructFlags.Field, 4, 0)]
                public string customName => _customName;
            }

            /// <summary>
            /// Debugger proxy for CustomName.
            /// </summary>
            internal class CustomNameDebugView
            {
                [DynamicDependency(CaseMemberTypes, typeof(TestArgs))]
                public CustomNameDebugView(CustomName obj)
                {
                    _obj = obj;
                }

                internal CustomName _obj;

                [CompilationMapping(SourceConstructFlags.Field, 4, 0)]
                public string customName => _obj._customName;
            }
        }

        /// <summary>
        /// Field comparison for CliArguments that uses F#'s GenericComparer. The Unit argument is
        /// ignored.
        /// </summary>
        internal static int CompareCases(CommandTypes.CliArguments @this, CommandTypes.CliArguments obj,
            Unit unitVar)
        {
            return CompareCasesWithComparer(LanguagePrimitives.GenericComparer, @this, obj, unitVar);
        }

        internal static int CompareCasesWithComparer(IComparer comp, CommandTypes.CliArguments @this,
            CommandTypes.CliArguments objTemp, Unit unitVar)
        {
            switch (@this.Tag)
            {
                case 1:
                    return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp,
                        ((CliArguments.Test)@this).item, ((CliArguments.Test)objTemp).item);
                case 2:
                    return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp,
                        ((CliArguments.Stress)@this).item, ((CliArguments.Stress)objTemp).item);
                case 3:
                    return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp,
                        ((CliArguments.Info)@this).item, ((CliArguments.Info)objTemp).item);
                case 4:
                    return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp,
                        ((CliArguments.Sensors)@this).item, ((CliArguments.Sensors)objTemp).item);
                case 5:
                    return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp,
                        ((CliArguments.Account)@this).item, ((CliArguments.Account)objTemp).item);
                case 6:
                    return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp,
                        ((CliArguments.RunExternal)@this).item, ((CliArguments.RunExternal)objTemp).item);
                case 9:
                {
                    var left = (CliArguments.Server)@this;
                    var right = (CliArguments.Server)objTemp;
                    // Server orders by key first, ordinally. Any nonzero key result is returned as
                    // is.
                    int num = String.CompareOrdinal(left._key, right._key);
                    if (num < 0)
                    {
                        return num;
                    }

                    if (num > 0)
                    {
                        return num;
                    }

                    // Keys are equal, so pid decides the order. Null sorts before non-null here
                    // too.
                    return String.CompareOrdinal(left._pid, right._pid);
                }
            }

            return 0;
        }

        /// <summary>
        /// Payload cases fold the F# generic hash of their ParseResults into CombineHash seeded
        /// with the tag. Tags 0, 7 and 8 return the tag itself.
        /// </summary>
        internal static int HashCodeCases(IEqualityComparer comp, CommandTypes.CliArguments @this, Unit unitVar)
        {
            switch (@this.Tag)
            {
                case 1:
                    return CombineHash(1, LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp,
                        ((CliArguments.Test)@this).item));
                case 2:
                    return CombineHash(2, LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp,
                        ((CliArguments.Stress)@this).item));
                case 3:
                    return CombineHash(3, LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp,
                        ((CliArguments.Info)@this).item));
                case 4:
                    return CombineHash(4, LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp,
                        ((CliArguments.Sensors)@this).item));
                case 5:
                    return CombineHash(5, LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp,
                        ((CliArguments.Account)@this).item));
                case 6:
                    return CombineHash(6, LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp,
                        ((CliArguments.RunExternal)@this).item));
                case 9:
                {
                    // Server hashes pid first, seeded with 9, then folds in the key. Null strings
                    // contribute 0, so with both null the first step gives -1640531527 + 576 + 2 =
                    // -1640530949.
                    var obj = (CommandTypes.CliArguments.Server)@this;
                    string text = obj._pid;
                    int num = CombineHash(9, text == null ? 0 : text.GetHashCode());
                    string text2 = obj._key;
                    num = CombineHash(num, text2 == null ? 0 : text2.GetHashCode());
                    return num;
                }
            }

            return @this._tag;
        }

        /// <summary>
        /// Same precondition as the comparison helper: tags already match, so the casts are safe.
        /// Payload cases use F# equality with the supplied comparer, and field-less cases are
        /// equal.
        /// </summary>
        internal static bool EqualCasesWithComparer(CommandTypes.CliArguments @this, CommandTypes.CliArguments obj,
            IEqualityComparer comp, Unit unitVar)
        {
            switch (@this.Tag)
            {
                case 1:
                    return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp,
                        ((CliArguments.Test)@this).item, ((CliArguments.Test)obj).item);
                case 2:
                    return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp,
                        ((CliArguments.Stress)@this).item, ((CliArguments.Stress)obj).item);
                case 3:
                    return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp,
                        ((CliArguments.Info)@this).item, ((CliArguments.Info)obj).item);
                case 4:
                    return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp,
                        ((CliArguments.Sensors)@this).item, ((CliArguments.Sensors)obj).item);
                case 5:
                    return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp,
                        ((CliArguments.Account)@this).item, ((CliArguments.Account)obj).item);
                case 6:
                    return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp,
                        ((CliArguments.RunExternal)@this).item, ((CliArguments.RunExternal)obj).item);
                case 9:
                {
                    var left = (CliArguments.Server)@this;
                    var right = (CliArguments.Server)obj;
                    // Both strings must match ordinally. The pid is not checked when the keys
                    // differ.
                    return string.Equals(left._key, right._key) &&
                           string.Equals(left._pid, right._pid);
                }
            }

            return true;
        }

        /// <summary>
        /// Same shape as EqualCasesWithComparer, but it uses F#'s ER equality, which treats NaN as
        /// equal to itself inside the payloads. It is reached from the typed Equals and must keep
        /// the same case coverage as the comparer version.
        /// </summary>
        internal static bool EqualCases(CommandTypes.CliArguments @this, CommandTypes.CliArguments obj, Unit unitVar)
        {
            switch (@this.Tag)
            {
                case 1:
                    return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(
                        ((CliArguments.Test)@this).item, ((CliArguments.Test)obj).item);
                case 2:
                    return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(
                        ((CliArguments.Stress)@this).item, ((CliArguments.Stress)obj).item);
                case 3:
                    return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(
                        ((CliArguments.Info)@this).item, ((CliArguments.Info)obj).item);
                case 4:
                    return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(
                        ((CliArguments.Sensors)@this).item, ((CliArguments.Sensors)obj).item);
                case 5:
                    return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(
                        ((CliArguments.Account)@this).item, ((CliArguments.Account)obj).item);
                case 6:
                    return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(
                        ((CliArguments.RunExternal)@this).item, ((CliArguments.RunExternal)obj).item);
                case 9:
                {
                    var left = (CliArguments.Server)@this;
                    var right = (CliArguments.Server)obj;
                    return string.Equals(left._key, right._key) &&
                           string.Equals(left._pid, right._pid);
                }
            }

            return true;
        }
    }
}
