using System;
using Argu;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using static Renvato.CommandTypes;

namespace Renvato {
  /// <summary>
  /// --runexternal: each case runs one GPU probe and answers with its JSON, -m1 the Metal probe
  /// (Mac.c3), -m2 the native list (nb c3) and -vk the Vulkan probe (Linux.c2).
  /// </summary>
  [CompilationMapping(SourceConstructFlags.Module)]
  public static class ExternalCommand {
    public static string run(ParseResults<ExternalArgs> options) {
      return string.Concat(ListModule.Map(ProbeRunner.Instance, options.GetAllResults(null)));
    }

    [Serializable]
    internal sealed class ProbeRunner : FSharpFunc<ExternalArgs, string> {
      internal static readonly ProbeRunner Instance = new ProbeRunner();

      public override string Invoke(ExternalArgs probe) {
        switch (probe.Tag) {
          case 0:
            return Mac.c3();
          case 1:
            return Windows.Gpu.c3();
          default:
            return Linux.c2();
        }
      }
    }
  }
}
