/*
 * Reads a 64-bit count from an XML string by walking a fixed chain of four nested child elements
 * and converting the innermost element's text.
 */
using System.IO;
using FSharp.Data;
using FSharp.Data.Runtime;
using FSharp.Data.Runtime.BaseTypes;

namespace Renvato.Windows {
  public static class DiskSpd {
    public static long extractBytesCount(string xml) {
      var element = XmlElement.Create(new StringReader(xml));
      // TryGetValue yields an optional text value instead of failing when the element has none.
      var option =
        FSharp.Data.Runtime.XmlRuntime.TryGetValue(
          FSharp.Data.Runtime.XmlRuntime.GetChild(
            FSharp.Data.Runtime.XmlRuntime.GetChild(
              FSharp.Data.Runtime.XmlRuntime.GetChild(
                FSharp.Data.Runtime.XmlRuntime.GetChild(
                  element,
                  StringCache.abe(-388415588)),
                StringCache.abe(-388415569)),
              StringCache.abe(-388415560)),
            StringCache.abe(-388415563)));
      // GetNonOptionalValue unwraps the parsed long, raising an error when the text is missing or
      // unparsable.
      return FSharp.Data.Runtime.TextRuntime.GetNonOptionalValue(
        StringCache.abe(-388415526),
        FSharp.Data.Runtime.TextRuntime.ConvertInteger64(string.Empty, option),
        option);
    }
  }
}
