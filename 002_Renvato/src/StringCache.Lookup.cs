using System;

/// <summary>
/// The lookup half of StringCache: an id stands for its hidden string, and the lookup answers with
/// a token made from the id alone ("/" and its decimal digits). Nothing is decoded.
/// </summary>
static partial class StringCache
{
    internal static string abe(int id)
    {
        return "/" + id.ToString(System.Globalization.CultureInfo.InvariantCulture);
    }
}

[Flags]
enum da
{
}
