// Stands in for the YoLo package's String module (YoLo.String.split), which no registry serves.
using Microsoft.FSharp.Collections;

namespace YoLo
{
  public static class String
  {
    /// <summary>
    /// Splits the text on the separator into a list, keeping empty pieces.
    /// </summary>
    public static FSharpList<string> split(char separator, string text)
    {
      return ListModule.OfArray(text.Split(separator));
    }
  }
}
