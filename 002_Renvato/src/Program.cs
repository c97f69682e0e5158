/*
 * Holds process-wide objects, each built once by a static field initializer: a one-entry unit
 * list, an Argu command-line parser, two database contexts, a local CIM session and a per-platform
 * data directory path.
 */
using Microsoft.FSharp.Core;

static class UnitCatalog {
  /// <summary>
  /// One Storage unit, built from a cached string and 35, is consed onto the empty list, so the
  /// list holds exactly one element.
  /// </summary>
  internal static readonly Microsoft.FSharp.Collections.FSharpList<Renvato.TestTypes.Unit> Units = Microsoft.FSharp.Collections.FSharpList<Renvato.TestTypes.Unit>.Cons(new Renvato.TestTypes.Unit(Renvato.TestTypes.Group.Storage, StringCache.abe(-388429025), 35), Microsoft.FSharp.Collections.FSharpList<Renvato.TestTypes.Unit>.Empty);
}

static class CommandLine {
  /// <summary>
  /// Picks one of two fixed identifiers by whether the process runs on Windows.
  /// </summary>
  internal static readonly string ApplicationName = System.Runtime.InteropServices.RuntimeInformation.IsOSPlatform(System.Runtime.InteropServices.OSPlatform.Windows) ? "ab8aeddb-4b5f-494d-b6ba-61e9a3f98379" : "d5e09af9-2a19-478c-ba6f-b35f21da83dc";

  internal static readonly FSharpOption<string> ProgramName = FSharpOption<string>.Some(Renvato.Program.ApplicationName);

  /// <summary>
  /// A null FSharpOption is F# None, so this field and the next three leave those parser settings
  /// unset.
  /// </summary>
  internal static readonly FSharpOption<string> HelpTextMessage = null;

  internal static readonly FSharpOption<int> UsageWidth = null;

  internal static readonly FSharpOption<Argu.IExiter> ErrorHandler = null;

  internal static readonly FSharpOption<bool> CheckStructure = null;

  /// <summary>
  /// Takes its settings from Renvato.Program, not from this class.
  /// </summary>
  internal static readonly Argu.ArgumentParser<Renvato.CommandTypes.CliArguments> Parser = new Argu.ArgumentParser<Renvato.CommandTypes.CliArguments>(Renvato.Program.ProgramName, Renvato.Program.HelpTextMessage, Renvato.Program.UsageWidth, Renvato.Program.ErrorHandler, Renvato.Program.CheckStructure);
}

static class PrimaryDatabase {
  internal static readonly Renvato.RenvatoDbContext Context = new Renvato.RenvatoDbContext();
}

static class AccountDatabase {
  /// <summary>
  /// A second, separate context instance, so it tracks changes apart from PrimaryDatabase.Context.
  /// </summary>
  internal static readonly Renvato.RenvatoDbContext AccountContext = new Renvato.RenvatoDbContext();
}

static class WmiSessionHolder {
  /// <summary>
  /// A null computer name opens the session on the local machine.
  /// </summary>
  internal static readonly Microsoft.Management.Infrastructure.CimSession WmiSession = Microsoft.Management.Infrastructure.CimSession.Create((string) null);
}

static class DataLocation {
  /// <summary>
  /// Checks Windows, then macOS, then Linux; any other platform gets an empty string.
  /// </summary>
  internal static readonly string DataDirectoryPath = System.Runtime.InteropServices.RuntimeInformation.IsOSPlatform(System.Runtime.InteropServices.OSPlatform.Windows) ? Renvato.WindowsSystemInfo.dataDirectory : (System.Runtime.InteropServices.RuntimeInformation.IsOSPlatform(System.Runtime.InteropServices.OSPlatform.OSX) ? Renvato.Mac.dataDirectory() : (System.Runtime.InteropServices.RuntimeInformation.IsOSPlatform(System.Runtime.InteropServices.OSPlatform.Linux) ? Renvato.Linux.dataDirectory() : string.Empty));
}
