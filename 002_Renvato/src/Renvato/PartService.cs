/*
 * Utility functions that turn raw hardware readings into display strings and find the machine's
 * network adapter. formatGhz and formatMemory turn numbers into text. cleanPartString strips
 * strings from CPU and GPU names, collapses the spacing and hands the result to fixPrefix, which
 * adds prefixes to branded names through PrependPrefixIfBranded. runDummyLoad builds a deferred
 * async workflow that runs one busy loop per logical processor until its token is cancelled.
 * getNetworkAdapter returns the first interface that NetworkAdapterFilter accepts, and
 * RandomStringFunction builds random strings from the Random that RandomNumbers shares.
 */
using System;
using System.Diagnostics;
using System.Threading;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;
using static Microsoft.FSharp.Core.PrintfModule;
using Microsoft.FSharp.Collections;

namespace Renvato {
  [CompilationMapping(SourceConstructFlags.Module)]
  public static partial class PartService {
    [CompilationMapping(SourceConstructFlags.Value)]
    public static FSharpFunc<int, string> randomStr {
      [DebuggerNonUserCode]
      get { return RandomNumbers.RandomStr; }
    }

    [CompilationMapping(SourceConstructFlags.Value)]
    internal static int AlphabetSize {
      [DebuggerNonUserCode]
      get { return RandomNumbers.AlphabetSize; }
    }

    [CompilationMapping(SourceConstructFlags.Value)]
    internal static Random SharedRandom {
      [DebuggerNonUserCode]
      get { return RandomNumbers.Generator; }
    }
    
    /// Used to format CPU Speed in GHz from MHz.
    public static string formatGhz(int cpuSpeedMhz) {
      // Dividing by a double keeps the fraction before rounding to two places, so 2400 gives 2.4
      // and 3456 gives 3.46; ToString uses the current culture's decimal separator.
      return Math.Round(cpuSpeedMhz / (double) 1000, 2).ToString();
    }
    
    /// Format a memory size given in MB.
    public static string formatMemory(int sizeMb) {
      // Sizes under 1024 MB are formatted as the whole MB count; every larger size goes through
      // one of the GB branches below.
      if (sizeMb < 1024)
          return PrintFormatToStringThen<string>(new PrintfFormat<string, Unit, string, string, int>(StringCache.abe(-388423453) + "%P()", new object[] { sizeMb }, null));

      // Sizes from 1024 to 16382 MB are rounded to the nearest half GB and larger ones are always
      // rounded up to a whole GB, so 1536 MB gives 1.5 and 20000 MB gives 19.53, shown as 20.
      return sizeMb <= 16382
        ? PrintFormatToStringThen<string>(new PrintfFormat<string, Unit, string, string, double>(StringCache.abe(-388423428) + "%P()", new object[] { Math.Round(sizeMb / (double) 1024 * 2) / 2d }, null))
        : PrintFormatToStringThen<string>(new PrintfFormat<string, Unit, string, string, double>(StringCache.abe(-388423428) + "%P()", new object[] { Math.Ceiling(sizeMb / (double) 1024) }, null));
    }
    
    /// <summary>
    /// The name changes only when it begins with the brand and holds the prefix nowhere, so a
    /// second call on the result changes nothing. For example, prefix "P" and brand "B" turn "Bx"
    /// into "PBx", while "PBx" is left as it is.
    /// </summary>
    internal static string PrependPrefixIfBranded(string prefix, string brandName, string currentName) => currentName.StartsWith(brandName) && !currentName.Contains(prefix) ? prefix + currentName : currentName;
    
    /// Used to add the prefix to names of generations of PC components if missing.
    public static string fixPrefix(string name) {
      // The steps run in sequence, and each one sees the output of the step before it. A name that
      // already gained this prefix contains it, so later steps with the same prefix leave it
      // alone, and at most one of them changes a given name.
      string str5 = PrependPrefixIfBranded(StringCache.abe(-388423671), StringCache.abe(-388423653), name);
      string str6 = PrependPrefixIfBranded(StringCache.abe(-388423671), StringCache.abe(-388423659), str5);
      string str7 = PrependPrefixIfBranded(StringCache.abe(-388423671), StringCache.abe(-388423642), str6);
      string str8 = PrependPrefixIfBranded(StringCache.abe(-388423671), StringCache.abe(-388423631), str7);
      // This step uses a different prefix from the others, so a name changed earlier can still
      // gain it if it also starts with this brand.
      string b2 = PrependPrefixIfBranded(StringCache.abe(-388423603), StringCache.abe(-388423592), str8);


      string b3 = PrependPrefixIfBranded(StringCache.abe(-388423671), StringCache.abe(-388423574), b2);
      string b4 = PrependPrefixIfBranded(StringCache.abe(-388423671), StringCache.abe(-388423577), b3);
      

      string b5 = PrependPrefixIfBranded(StringCache.abe(-388423671), StringCache.abe(-388423568), b4);
      return PrependPrefixIfBranded(StringCache.abe(-388423671), StringCache.abe(-388422772), PrependPrefixIfBranded(StringCache.abe(-388423671), StringCache.abe(-388422760), b5));
    }

    /// Removes a bunch of rubbish strings from CPU & GPU names.
    public static string cleanPartString(string partString) {
      string input = partString;

      // Keys are removed in array order with case-sensitive Replace, so a later key is matched
      // against text that earlier removals may already have joined together.
      foreach(string key in new[]{StringCache.abe(-388422764), StringCache.abe(-388422739), StringCache.abe(-388422728), StringCache.abe(-388422736), StringCache.abe(-388422706), StringCache.abe(-388421969), StringCache.abe(-388422715), StringCache.abe(-388425217), StringCache.abe(-388425717), StringCache.abe(-388422691), StringCache.abe(-388422699), StringCache.abe(-388421795), StringCache.abe(-388422675), StringCache.abe(-388422683), StringCache.abe(-388422659), StringCache.abe(-388422667), StringCache.abe(-388422899), StringCache.abe(-388422907), StringCache.abe(-388422883), StringCache.abe(-388422891), StringCache.abe(-388422867), StringCache.abe(-388422875), StringCache.abe(-388422851), StringCache.abe(-388422859), StringCache.abe(-388422835), StringCache.abe(-388426460), StringCache.abe(-388422843), StringCache.abe(-388422819), StringCache.abe(-388422827), StringCache.abe(-388422803), StringCache.abe(-388422811), StringCache.abe(-388422787), StringCache.abe(-388423030), StringCache.abe(-388423039), StringCache.abe(-388423012), StringCache.abe(-388422995), StringCache.abe(-388422990), StringCache.abe(-388422976), StringCache.abe(-388422954), StringCache.abe(-388422937), StringCache.abe(-388422924), StringCache.abe(-388423142), StringCache.abe(-388423125), StringCache.abe(-388423106), StringCache.abe(-388423089), StringCache.abe(-388423076), StringCache.abe(-388423060), StringCache.abe(-388423043), StringCache.abe(-388420222), StringCache.abe(-388420193), StringCache.abe(-388420184), StringCache.abe(-388420166), StringCache.abe(-388420172), StringCache.abe(-388420154), StringCache.abe(-388420144), StringCache.abe(-388420126), StringCache.abe(-388420110), StringCache.abe(-388420350), StringCache.abe(-388420334), StringCache.abe(-388420306), StringCache.abe(-388420290) })
        input = input.Replace(key, string.Empty);

      // Unlike the literal removals above, these three patterns are removed while ignoring case.
      input = System.Text.RegularExpressions.Regex.Replace(input, StringCache.abe(-388420263), string.Empty, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
      input = System.Text.RegularExpressions.Regex.Replace(input, StringCache.abe(-388420237), string.Empty, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
      input = System.Text.RegularExpressions.Regex.Replace(input, StringCache.abe(-388420465), string.Empty, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
      // A literal substitution runs first, and its output is the input to a case-insensitive regex
      // that replaces its matches instead of deleting them.
      input = System.Text.RegularExpressions.Regex.Replace(input.Replace(StringCache.abe(-388420437), StringCache.abe(-388420444)), StringCache.abe(-388420431), StringCache.abe(-388420362), System.Text.RegularExpressions.RegexOptions.IgnoreCase);

      // This pattern is case-sensitive because no RegexOptions are passed.
      input = System.Text.RegularExpressions.Regex.Replace(input, StringCache.abe(-388420606), StringCache.abe(-388420587));
      
      // Removals can leave runs of spaces or leading and trailing spaces, so splitting on spaces
      // and dropping empty entries gives only the words.
      string[] array = input.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
      
      // Joining the words back together collapses the leftover spacing before fixPrefix runs.
      input = string.Join(StringCache.abe(-388430858), array);

      // Prefixes are added after cleaning, so the brand checks in fixPrefix look at the tidied
      // name.
      input = fixPrefix(input);
      return input.Trim();
    }
    
    /// <summary>
    /// Each call creates its own Random, so parallel iterations never share a generator. The
    /// numbers drawn are discarded, because the loop is only there to keep a thread busy.
    /// </summary>
    internal static void SpinUntilCancelled(CancellationToken cancellationToken, Unit unitVar0) {
      Random random1 = new Random();
      // Cancellation is the only way out of this loop, so a token that is never cancelled keeps
      // the thread spinning forever.
      while (!cancellationToken.IsCancellationRequested) {
        random1.Next(100000);
        random1.Next(100000);
      }
    }

    /// Keeps every processor core busy generating random numbers until cancellation is requested.
    public static FSharpAsync<Unit> runDummyLoad(CancellationToken cancellationToken) =>
      ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new DummyLoadWorkflow(cancellationToken));
    
    /// <summary>
    /// Interfaces are checked in the order GetAllNetworkInterfaces returns them, and the first one
    /// that passes the filter wins.
    /// </summary>
    public static FSharpOption<InfoTypes.NetworkAdapter> getNetworkAdapter() {
      System.Net.NetworkInformation.NetworkInterface[] interfaces = System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces();
      FSharpOption<System.Net.NetworkInformation.NetworkInterface> maybeAdapter1 = ArrayModule.TryFind<System.Net.NetworkInformation.NetworkInterface>(NetworkAdapterFilter.Instance, interfaces);

      // In F#, null stands for None, so the null returned at the end means no interface matched.
      if (maybeAdapter1 != null) {
        System.Net.NetworkInformation.NetworkInterface adapter = maybeAdapter1.Value;
        // Speed is copied from NetworkInterface.Speed, which reports bits per second.
        return FSharpOption<InfoTypes.NetworkAdapter>.Some(
          new InfoTypes.NetworkAdapter(adapter.Name, adapter.Description, adapter.NetworkInterfaceType, adapter.Speed)
        );
      }
      
      return null;
    }

    /// <summary>
    /// Singleton predicate given to ArrayModule.TryFind, which calls Invoke on each interface in
    /// turn.
    /// </summary>
    internal sealed class NetworkAdapterFilter : FSharpFunc<System.Net.NetworkInformation.NetworkInterface, bool> {
      internal NetworkAdapterFilter() {
      }

      internal static readonly NetworkAdapterFilter Instance = new NetworkAdapterFilter();

      public override bool Invoke(System.Net.NetworkInformation.NetworkInterface x) {
        // Only Ethernet, Wi-Fi, ISDN and ADSL interfaces that are up count; loopback, tunnel and
        // other types are rejected here.
        bool isUp = (x.NetworkInterfaceType == System.Net.NetworkInformation.NetworkInterfaceType.Ethernet
          || x.NetworkInterfaceType == System.Net.NetworkInformation.NetworkInterfaceType.GigabitEthernet
          || x.NetworkInterfaceType == System.Net.NetworkInformation.NetworkInterfaceType.Wireless80211
          || x.NetworkInterfaceType == System.Net.NetworkInformation.NetworkInterfaceType.Isdn
          || x.NetworkInterfaceType == System.Net.NetworkInformation.NetworkInterfaceType.PrimaryIsdn
          || x.NetworkInterfaceType == System.Net.NetworkInformation.NetworkInterfaceType.AsymmetricDsl)
          && x.OperationalStatus == System.Net.NetworkInformation.OperationalStatus.Up;

        // The gateway check is last in the && chain, so GetIPProperties is only called for
        // interfaces that pass every cheaper test. The interface must also have at least one
        // gateway address.
        return isUp
          && !x.Name.StartsWith(StringCache.abe(-388423521)) && !x.IsReceiveOnly
          && !x.Description.Contains(StringCache.abe(-388423505)) && !x.Description.Contains(StringCache.abe(-388423515))
          && x.GetIPProperties().GatewayAddresses.Count > 0;
      }
    }

    internal sealed partial class RandomStringFunction : FSharpFunc<int, string> {
      internal RandomStringFunction() {
      }

      internal static readonly RandomStringFunction Instance = new RandomStringFunction();

      /// <summary>
      /// A string of the given length, each character drawn with the shared Random from the
      /// lowercase letters, the digits and '-' (AlphabetSize characters).
      /// </summary>
      public override string Invoke(int length) {
        const string alphabet = "abcdefghijklmnopqrstuvwxyz0123456789-";
        // A length of zero gives an empty string; a negative length makes the array allocation
        // throw.
        char[] chars = new char[length];
        for (int i = 0; i < length; i++)
          chars[i] = alphabet[SharedRandom.Next(AlphabetSize)];
        return new string(chars);
      }
    }

    /// <summary>
    /// Built by runDummyLoad and run only when the async is started, because Delay defers the call
    /// to Invoke.
    /// </summary>
    internal sealed class DummyLoadWorkflow : FSharpFunc<Unit, FSharpAsync<Unit>> {
      public CancellationToken cancellationToken;

      internal DummyLoadWorkflow(CancellationToken cancellationToken) {
        this.cancellationToken = cancellationToken;
      }

      public override FSharpAsync<Unit> Invoke(Unit unitVar) {
        // The array is zero-filled and its values are never read; only its length, one element per
        // logical processor, sets how many iterations run.
        int[] cores = ArrayModule.ZeroCreate<int>(Environment.ProcessorCount);
        // Parallel.Map blocks until every iteration returns, which happens only after
        // cancellation. The workflow therefore completes only then, and all of this work runs on
        // the thread that started it.
        ArrayModule.Parallel.Map<int, Unit>(new DummyLoadIteration(cancellationToken), cores);
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      }
    }

    internal sealed class DummyLoadIteration : FSharpFunc<int, Unit> {
      public CancellationToken cancellationToken;

      internal DummyLoadIteration(CancellationToken cancellationToken) {
        this.cancellationToken = cancellationToken;
      }

      /// <summary>
      /// The core index is ignored; every iteration spins on the same token.
      /// </summary>
      public override Unit Invoke(int core) {
        SpinUntilCancelled(cancellationToken, null);
        return null;
      }
    }
  }
}
