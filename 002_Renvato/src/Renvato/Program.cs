/*
 * Runs the command-line tool. Main sets up Sentry error reporting and routes unhandled exceptions
 * through unhandledExceptionHandler. It then subscribes the test runner to the shared app state,
 * parses argv with the Argu parser from CommandLine, and hands each parsed case to run, printing
 * each string that comes back. run picks the command module by the case's type and returns that
 * module's text. The nested classes are F# function objects and delegate adapters:
 * SuiteSubscriberHandler wraps TestRunner.suiteSubscriber for the state store, and the others add
 * or remove an UnhandledExceptionEventHandler on an AppDomain or turn a curried F# callback into
 * one.
 */
using System;
using System.Diagnostics;
using System.IO;
using static Renvato.CommandTypes;
using Microsoft.FSharp.Core;
using Sentry;

namespace Renvato;

public static class Program
{
  /// <summary>
  /// Printed for the version case and also passed to the uninstall command, so both use the same
  /// text.
  /// </summary>
  public const string versionString = "5.5.0";

  /// <summary>
  /// Sends the exception to Sentry first, then writes a cached prefix and the exception message to
  /// standard output through an F# printf %O format.
  /// </summary>
  public static void unhandledExceptionHandler(Object _arg1, UnhandledExceptionEventArgs args)
  {
    var exn = (Exception)args.ExceptionObject;
    SentrySdk.CaptureException(exn);
    var builder = new PrintfFormat<FSharpFunc<string, Unit>, TextWriter, Unit, Unit, string>(StringCache.abe(-388419992) + "%O");
    var printer = PrintfModule.PrintFormatLineToTextWriter<FSharpFunc<string, Unit>>(Console.Out, builder);
    printer.Invoke(exn.Message);
  }

  /// <summary>
  /// The shared Argu parser for CliArguments, read from CommandLine on each access.
  /// </summary>
  public static Argu.ArgumentParser<CliArguments> parser => CommandLine.Parser;

  /// <summary>
  /// Parses the command line and runs each given case in turn, printing what its handler returns.
  /// A parse error, and --help, arrive as an ArguParseException whose message is the text to show.
  /// </summary>
  [EntryPoint]
  public static int Main(string[] argv)
  {
    // Disposing the handle returned by Init closes the SDK when Main returns, whether it returns 0
    // or 1.
    using (SentrySdk.Init(SentryOptionsSetup.Invoke))
    {
      // Any exception other than ArguParseException is not caught below, so it reaches this
      // handler instead.
      AppDomain.CurrentDomain.UnhandledException += UnhandledExceptionForwarder.Invoke;
      // Subscribed before parsing, so state changes made by any command handler already reach
      // TestRunner.suiteSubscriber.
      State.store.Subscribe(SuiteSubscriberHandler.Instance);
      try
      {
        var results = parser.ParseCommandLine(argv, null, null, null);
        // Cases run in the order Argu returns them, and each one's text goes on its own line. A
        // case that returns an empty string therefore prints a blank line.
        foreach (var argument in results.GetAllResults(null))
        {
          Console.WriteLine(run(argument));
        }
        // Exit code 0 once every case has run; a parse error or a help request exits with 1 below.
        return 0;
      }
      catch (Argu.ArguParseException exn)
      {
        Console.WriteLine(exn.Message);
        return 1;
      }
    }
  }

  /// <summary>
  /// The handler of one command-line case.
  /// </summary>
  internal static string run(CliArguments argument)
  {
    // Matches on the union case. Uninstall and LogSensors carry no data, so they are matched
    // through their Is properties rather than by type.
    switch (argument)
    {
      case CliArguments.Test test:
        return TestCommand.run(test.Item);
      case CliArguments.Info info:
        return InfoCommand.show(info.Item);
      case CliArguments.Server server:
        return ServerCommand.server(server.key, server.pid);
      case CliArguments.Account account:
        return AccountCommand.action(account.Item);
      case CliArguments _ when argument.IsUninstall:
        // Uninstall gets a new database context and the version constant.
        return UninstallCommand.uninstall(new RenvatoDbContext(), versionString);
      case CliArguments.RunExternal runExternal:
        // -m1 and -m2 run the Metal probe, -vk the Vulkan one; both live in the native core.
        return System.Linq.Enumerable.Any(runExternal.Item.GetAllResults(null), probe => probe.IsVK) ? Linux.ProbeGpus() : Mac.ProbeGpus();
      case CliArguments.Stress stress:
        return StressCommand.run(stress.Item);
      case CliArguments.Sensors sensors:
        return SensorCommand.show(sensors.Item);
      case CliArguments _ when argument.IsLogSensors:
        return SensorCommand.log();
      default:
        // Any case not matched above yields an empty string, except Version, which yields
        // versionString.
        return argument.IsVersion ? versionString : string.Empty;
    }
  }

  /// <summary>
  /// These forward the parser settings defined in CommandLine unchanged.
  /// </summary>
  internal static string ApplicationName => CommandLine.ApplicationName;
  internal static FSharpOption<string> ProgramName => CommandLine.ProgramName;
  internal static FSharpOption<string> HelpTextMessage => CommandLine.HelpTextMessage;
  internal static FSharpOption<int> UsageWidth => CommandLine.UsageWidth;
  internal static FSharpOption<Argu.IExiter> ErrorHandler => CommandLine.ErrorHandler;
  internal static FSharpOption<bool> CheckStructure => CommandLine.CheckStructure;

  [Serializable]
  internal static class SentryOptionsSetup
  {
    /// <summary>
    /// The configure callback given to SentrySdk.Init. It attaches stack traces to events and turns
    /// on global mode, which keeps one scope for the whole process.
    /// </summary>
    internal static void Invoke(SentryOptions o)
    {
      o.Dsn = "https://public@sentry.example/1";
      o.AttachStacktrace = true;
      o.IsGlobalModeEnabled = true;
    }
  }

  [Serializable]
  internal sealed class SuiteSubscriberHandler : FSharpFunc<State.AppState, Unit>
  {
    [DebuggerNonUserCode]
    internal SuiteSubscriberHandler() { }
    /// <summary>
    /// A single shared instance serves every subscription, since the class holds no state.
    /// </summary>
    internal static readonly Program.SuiteSubscriberHandler Instance = new Program.SuiteSubscriberHandler();
    public override Unit Invoke(State.AppState state)
    {
      TestRunner.suiteSubscriber(state);
      // Null is the F# unit value.
      return null;
    }
  }

  [Serializable]
  internal static class UnhandledExceptionForwarder
  {
    /// <summary>
    /// Has the UnhandledExceptionEventHandler signature, so Main can attach it as a method group.
    /// </summary>
    internal static void Invoke(object delegateArg0, System.UnhandledExceptionEventArgs delegateArg1)
    {
      Program.unhandledExceptionHandler(delegateArg0, delegateArg1);
    }
  }

  /// <summary>
  /// Attaches whatever handler it is invoked with to the AppDomain it was given at construction.
  /// </summary>
  [Serializable]
  internal sealed class UnhandledExceptionSubscriber : FSharpFunc<UnhandledExceptionEventHandler, Unit>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public AppDomain eventTarget;
    [DebuggerNonUserCode]
    internal UnhandledExceptionSubscriber(AppDomain eventTarget)
    {
      this.eventTarget = eventTarget;
    }
    public override Unit Invoke(UnhandledExceptionEventHandler eventDelegate)
    {
      this.eventTarget.UnhandledException += eventDelegate;
      return null;
    }
  }

  /// <summary>
  /// Counterpart of UnhandledExceptionSubscriber: it detaches the handler from the stored
  /// AppDomain.
  /// </summary>
  [Serializable]
  internal sealed class UnhandledExceptionUnsubscriber : FSharpFunc<UnhandledExceptionEventHandler, Unit>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public AppDomain eventTarget;
    [DebuggerNonUserCode]
    internal UnhandledExceptionUnsubscriber(AppDomain eventTarget)
    {
      this.eventTarget = eventTarget;
    }
    public override Unit Invoke(UnhandledExceptionEventHandler eventDelegate)
    {
      this.eventTarget.UnhandledException -= eventDelegate;
      return null;
    }
  }

  /// <summary>
  /// Wraps a curried F# callback, taking the sender and then the event args, in an
  /// UnhandledExceptionEventHandler by way of UnhandledExceptionCallbackAdapter.
  /// </summary>
  [Serializable]
  internal sealed class UnhandledExceptionHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<UnhandledExceptionEventArgs, Unit>>, UnhandledExceptionEventHandler>
  {
    [DebuggerNonUserCode]
    internal UnhandledExceptionHandlerFactory() { }
    internal static readonly Program.UnhandledExceptionHandlerFactory Instance = new Program.UnhandledExceptionHandlerFactory();
    public override UnhandledExceptionEventHandler Invoke(FSharpFunc<Object, FSharpFunc<UnhandledExceptionEventArgs, Unit>> callback)
    {
      return new UnhandledExceptionEventHandler(new Program.UnhandledExceptionCallbackAdapter(callback).Invoke);
    }
  }

  [Serializable]
  internal sealed class UnhandledExceptionCallbackAdapter
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Object, FSharpFunc<UnhandledExceptionEventArgs, Unit>> callback;
    public UnhandledExceptionCallbackAdapter(FSharpFunc<Object, FSharpFunc<UnhandledExceptionEventArgs, Unit>> callback)
    {
      this.callback = callback;
    }
    internal void Invoke(Object delegateArg0, System.UnhandledExceptionEventArgs delegateArg1)
    {
      // InvokeFast applies both arguments in one call, instead of applying the sender first and
      // then passing the args to the function that returns.
      FSharpFunc<object, System.UnhandledExceptionEventArgs>.InvokeFast<Unit>(this.callback, delegateArg0, delegateArg1);
    }
  }
}
