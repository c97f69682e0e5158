/*
 * Produces the text for the system-info command from parsed Argu arguments: CSV with or without a
 * header row, compact JSON, or a human-readable fallback.
 */
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime;
using System.Resources;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Microsoft.FSharpLu.Json;
using Microsoft.Management.Infrastructure;
using Newtonsoft.Json;

namespace Renvato;

[CompilationMapping(SourceConstructFlags.Module)]
public static class InfoCommand
  {
    internal static string formatCsv(bool noHeaders)
    {
        if (noHeaders)
        {
            return SystemInfo.get().ToCsv();
        }

        SystemInfo.get();

        // The header row is built from two cached strings and followed by a fresh CSV row.
        return StringCache.abe(-388421906) + StringCache.abe(-388431556) + SystemInfo.get().ToCsv();
    }
    public static string show(Argu.ParseResults<CommandTypes.SystemInfoArgs> options)
    {
        FSharpList<CommandTypes.SystemInfoArgs> allResults = options.GetAllResults(null);

        // The first parsed argument must be Output; otherwise control falls through to the
        // human-readable format.
        if (allResults.TailOrNull != null && allResults.HeadOrDefault is CommandTypes.SystemInfoArgs.Output output)
        {
            CommandTypes.OutputType format = output._format;
            FSharpList<CommandTypes.SystemInfoArgs> rest = allResults.TailOrNull;

            // CSV accepts Output alone, or Output followed by exactly one No_Headers. JSON accepts
            // only Output alone. Any other combination falls through to formatHuman.
            if (format.IsCsv)
            {
                if (rest.TailOrNull == null)
                {
                    return formatCsv(false);
                }

                if (rest.HeadOrDefault is CommandTypes.SystemInfoArgs._No_Headers && rest.TailOrNull.TailOrNull == null)
                {
                    return formatCsv(true);
                }
            }
            else if (format.IsJson && rest.TailOrNull == null)
            {
                return Compact.serialize<InfoTypes.SimpleSystemInfo>(SystemInfo.getSimple());
            }
        }

        return SystemInfo.formatHuman();
    }
}
