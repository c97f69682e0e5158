/*
 * Holds an optional name and optional notes text as a mutable, serialisable value, with structural
 * equality, ordering and hashing written out over both fields. The parameterless constructor and
 * the setters let a serializer fill the object in; until then both fields are None. Ordering
 * compares name first and looks at notes only on a tie. Equality requires both fields to match.
 */
namespace Renvato;

using FSharp.Json;
using System;
using System.Collections;
using System.Diagnostics.CodeAnalysis;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using Microsoft.FSharp.Core;

[Serializable]
[CLIMutable]
public sealed class Notes : IEquatable<Notes>, IStructuralEquatable, IComparable<Notes>, IComparable, IStructuralComparable
{
    internal FSharpOption<string> nameValue;
    internal FSharpOption<string> notesValue;

    public Notes(FSharpOption<string> name, FSharpOption<string> notes)
    {
        nameValue = name;
        notesValue = notes;
    }

    public Notes()
    {
    }

    public FSharpOption<string> name
    {
        get => nameValue;
        set => nameValue = value;
    }

    public FSharpOption<string> notes
    {
        get => notesValue;
        set => notesValue = value;
    }

    /// <summary>
    /// F# None is null and interpolates as empty, so an instance with only notes set prints with a
    /// leading space.
    /// </summary>
    public override string ToString() => $"{name} {notes}";

    public int CompareTo(Notes obj)
    {
        // Any instance sorts after null.
        if (obj == null) return 1;
        var result = LanguagePrimitives.GenericComparisonWithComparer(LanguagePrimitives.GenericComparer, nameValue, obj.nameValue);
        if (result != 0) return result;
        return LanguagePrimitives.GenericComparisonWithComparer(LanguagePrimitives.GenericComparer, notesValue, obj.notesValue);
    }

    /// <summary>
    /// A non-Notes argument fails the cast with InvalidCastException, while null passes through to
    /// the check above.
    /// </summary>
    public int CompareTo(object obj) => CompareTo((Notes)obj);

    public int CompareTo(object obj, IComparer comp)
    {
        var other = (Notes)obj;
        if (other == null) return 1;
        var result = LanguagePrimitives.GenericComparisonWithComparer(comp, nameValue, other.nameValue);
        if (result != 0) return result;
        return LanguagePrimitives.GenericComparisonWithComparer(comp, notesValue, other.notesValue);
    }

    public int GetHashCode(IEqualityComparer comp)
    {
        var hash = 0;
        // Notes is folded in first, then name. Each step adds the field's hash, the previous hash
        // shifted left 6 and right 2, and a fixed constant, so instances with equal fields hash
        // alike.
        hash = -1640531527 + (LanguagePrimitives.GenericHashWithComparer(comp, notesValue) + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (LanguagePrimitives.GenericHashWithComparer(comp, nameValue) + ((hash << 6) + (hash >> 2)));
        return hash;
    }

    public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    public bool Equals(Notes obj, IEqualityComparer comp)
    {
        // Null never compares equal, and the object overloads below return false for a non-Notes
        // argument instead of throwing.
        if (obj == null) return false;
        return LanguagePrimitives.GenericEqualityWithComparer(comp, nameValue, obj.nameValue)
               && LanguagePrimitives.GenericEqualityWithComparer(comp, notesValue, obj.notesValue);
    }

    public bool Equals(object obj, IEqualityComparer comp) => obj is Notes other && Equals(other, comp);

    public bool Equals(Notes obj)
    {
        if (obj == null) return false;
        return LanguagePrimitives.GenericEqualityER(nameValue, obj.nameValue)
               && LanguagePrimitives.GenericEqualityER(notesValue, obj.notesValue);
    }

    public override bool Equals(object obj) => obj is Notes other && Equals(other);
}
