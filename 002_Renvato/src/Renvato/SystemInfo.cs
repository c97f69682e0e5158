/*
 * Describes the host machine by asking a per-OS provider (Windows, then macOS, then Linux) and
 * reshaping its answer. get does the dispatch and throws PlatformException on any other OS.
 * getSimple and formatHuman each call get again and project that result, one into a flat record
 * with a network adapter added, the other into one text. isInstalled repeats the same OS dispatch
 * to judge whether the program runs from an installed location.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using static Microsoft.FSharp.Core.LanguagePrimitives;

namespace Renvato {
  public static class SystemInfo {
    /// <summary>
    /// Each call queries the provider afresh, since no result is kept between calls.
    /// </summary>
    public static InfoTypes.SystemInfo get() {
      if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
        return WindowsSystemInfo.getSystemInfo;
      if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX))
        return Mac.getSystemInfo;
      if (RuntimeInformation.IsOSPlatform(OSPlatform.Linux))
        return Linux.getSystemInfo;
      // Reached only when none of the three platform checks matched; isInstalled throws the same
      // exception in that case.
      throw new PlatformException(StringCache.abe(-388421004));
    }

    public static InfoTypes.SimpleSystemInfo getSimple() {
      var x = get();
      // When memoryType is None, a fixed text takes its place. The network adapter comes from
      // PartService rather than from x.
      return new InfoTypes.SimpleSystemInfo(x.architecture, x.os, x.partStrings.cpu, x.cpuClock, x.cpuProcessorCount,
        x.partStrings.gpu, x.gpuMemorySize, x.memorySize,
        x.memoryType != null ? x.memoryType.Value : StringCache.abe(-388431660), PartService.getNetworkAdapter(),
        x.partStrings.storage);
    }

    public static string formatHuman() {
      var x = get();
      // The map covers four Architecture values. If get ever returns another value, the F# map
      // lookup arch[x.architecture] below throws KeyNotFoundException.
      var arch = MapModule.Empty<InfoTypes.Architecture, string>()
        .Add(InfoTypes.Architecture.AppleSilicon, StringCache.abe(-388419366))
        .Add(InfoTypes.Architecture.X64, StringCache.abe(-388419354)).Add(InfoTypes.Architecture.Arm64, StringCache.abe(-388419341))
        .Add(InfoTypes.Architecture.Vm, StringCache.abe(-388419569));

      // The memory type is appended after a separator only when it is known; otherwise only the
      // memory part string is shown.
      string memoryInfo = x.memoryType != null
        ? string.Concat(x.partStrings.memory, StringCache.abe(-388430858), x.memoryType.Value)
        : x.partStrings.memory;

      // Nine %O slots follow the fixed prefix and are filled, in order, by the nine array items.
      return
        PrintfModule.PrintFormatToStringThen(
          new PrintfFormat<string, Unit, string, string,
            Tuple<string, string, string, int, int, string, int, Tuple<string, string>>>(
            StringCache.abe(-388419567) + "%O%O%O%O%O%O%O%O%O",
            new object[] {
              arch[x.architecture], x.os, x.partStrings.cpu, x.cpuClock, x.cpuProcessorCount,
              x.partStrings.gpu, x.gpuMemorySize, memoryInfo, x.partStrings.storage
            },
            null));
    }

    public static bool isInstalled() {
      if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
        return WindowsSystemInfo.getInstallPath != null;
      if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX))
        return AppDomain.CurrentDomain.BaseDirectory.StartsWith(StringCache.abe(-388428543));
      if (RuntimeInformation.IsOSPlatform(OSPlatform.Linux))
        return true;
      throw new PlatformException(StringCache.abe(-388421004));
    }

    public static string dataDirectory => DataLocation.DataDirectoryPath;

    [Serializable]
    [CompilationMapping(SourceConstructFlags.Exception)]
    public class PlatformException : Exception, IStructuralEquatable {
      /// <summary>
      /// Payload exposed as Data0, and the only value that equality and hashing look at.
      /// </summary>
      internal string detail;

      public PlatformException(string data0) {
        detail = data0;
      }

      public PlatformException() : this(null) {
      }

      protected PlatformException(
        global::System.Runtime.Serialization.SerializationInfo info,
        global::System.Runtime.Serialization.StreamingContext context) : base(info, context) {
      }

      [CompilationMapping(SourceConstructFlags.Field, 0)]
      public string Data0 => detail;

      public override string Message =>
        ExtraTopLevelOperators.PrintFormatToString(
          new PrintfFormat<FSharpFunc<PlatformException, string>, Unit, string, string, PlatformException>(StringCache.abe(
            -388430450))).Invoke(this);

      public int GetHashCode(IEqualityComparer comp) {
        if (this != null) {
          var hash = 0;
          // With hash starting at 0, both shift terms add nothing, so the result is -1640531527
          // plus the string's hash. A null detail gives exactly -1640531527.
          hash = -1640531527 + ((Data0 == null ? 0 : Data0.GetHashCode()) + ((hash << 6) + (hash >> 2)));
          return hash;
        }
        return 0;
      }

      public override int GetHashCode() {
        return GetHashCode(GenericEqualityComparer);
      }

      /// <summary>
      /// Two PlatformExceptions are equal when their Data0 strings match by ordinal comparison, and
      /// two null details also match. Any other exception type, or null, is unequal. The comparer
      /// argument is not used.
      /// </summary>
      public bool Equals(global::System.Exception obj, IEqualityComparer comp) {
        if (this != null)
          if (obj != null)
            if (obj is PlatformException)
              return global::System.String.Equals(this.Data0, (obj as PlatformException).Data0);
            else
              return false;
          else
            return false;
        else
          return !(obj != null);
      }

      /// <summary>
      /// A non-exception object becomes null through the cast, so it compares unequal.
      /// </summary>
      public bool Equals(object obj, IEqualityComparer comp) {
        return Equals(obj as global::System.Exception, comp);
      }

      public bool Equals(global::System.Exception obj) {
        if (this != null)
          if (obj != null)
            if (obj is PlatformException)
              return global::System.String.Equals(this.Data0, (obj as PlatformException).Data0);
            else
              return false;
          else
            return false;
        else
          return !(obj != null);
      }

      public override bool Equals(object obj) {
        return Equals(obj as global::System.Exception);
      }
    }
  }
}
