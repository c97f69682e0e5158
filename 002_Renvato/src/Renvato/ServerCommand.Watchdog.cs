/*
 * Runs the local HTTP API: route builders pair a JSON body binder with an error handler and a
 * request handler, and the handlers answer JSON read from the state store, the result database,
 * the task schedule or system information. The server method stores the request key, builds a
 * Kestrel host bound to loopback, and starts it. A one-second timer then checks that a given
 * process id still exists, and stops the host and exits when it does not. Several handlers
 * snapshot store state when they are built, while others read it per request, so where a value is
 * captured decides how fresh the reply is.
 */
using static Renvato.ApiTypes;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Hosting;
using Microsoft.FSharp.Core;
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using static Renvato.State;

namespace Renvato
{
    public static partial class ServerCommand
    {
        internal sealed partial class UnscheduleRequestHandler : OptimizedClosures.FSharpFunc<FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>, HttpContext, Task<FSharpOption<HttpContext>>>
        {
            /// <summary>
            /// Keeps both continuations for Invoke below: one turns a parse message into a handler,
            /// the other turns a bound UnscheduleRequest into a handler.
            /// </summary>
            [DebuggerNonUserCode]
            internal UnscheduleRequestHandler(FSharpFunc<string, FSharpFunc<FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>, FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>>> parsingErrorHandler, FSharpFunc<UnscheduleRequest, FSharpFunc<FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>, FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>>> successHandler)
            {
                this.parsingErrorHandler = parsingErrorHandler;
                this.successHandler = successHandler;
            }
        }
        /// <summary>
        /// Timer callback that ties the server's life to another process, named by the pid string
        /// given to server.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        internal sealed class ProcessWatchdog
        {
            /// <summary>
            /// Parsed again on every tick, so a pid that does not parse as an Int32 throws each
            /// time and is handled like a missing process.
            /// </summary>
            public string pid;

            /// <summary>
            /// Host stopped by Invoke when the check fails; it is the same host that server runs.
            /// </summary>
            public IHost host;

            public ProcessWatchdog(string pid, IHost host)
            {
                this.pid = pid;
                this.host = host;
            }
            /// <summary>
            /// The argument is the timer state, which server passes as null, and it is not read.
            /// </summary>
            internal void Invoke(object _arg1)
            {
                try
                {
                    // The returned Process is discarded; only whether the lookup throws matters,
                    // since GetProcessById throws when no process has that id.
                    Process.GetProcessById(LanguagePrimitives.ParseInt32(pid));
                }
                catch (Exception)
                {
                    // Blocks the timer thread until the host has stopped, so shutdown finishes
                    // before the process exits with code 1.
                    host.StopAsync(default(CancellationToken)).Wait();
                    Environment.Exit(1);
                }
            }
        }
        /// <summary>
        /// Handler that answers a TestState captured when it was constructed, not the store's
        /// current value, and never calls next.
        /// </summary>
        [Serializable]
        internal sealed class TestStateHandler2 : OptimizedClosures.FSharpFunc<FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>, HttpContext, Task<FSharpOption<HttpContext>>>
        {
            /// <summary>
            /// The snapshot written by Invoke.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public TestState dataObj;

            [DebuggerNonUserCode]
            internal TestStateHandler2(TestState dataObj)
            {
                this.dataObj = dataObj;
            }

            public override Task<FSharpOption<HttpContext>> Invoke(FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>> next, HttpContext ctx)
            {
                return Giraffe.HttpContextExtensions.WriteJsonAsync<TestState>(ctx, dataObj);
            }
        }
    }
}
namespace Renvato
{
    using Giraffe;
    using Microsoft.AspNetCore.Builder;
    using Microsoft.AspNetCore.Hosting;
    using Microsoft.AspNetCore.Server.Kestrel.Core;
    using Microsoft.Extensions.DependencyInjection;
    using Microsoft.FSharp.Collections;
    using HttpFunc = Microsoft.FSharp.Core.FSharpFunc<Microsoft.AspNetCore.Http.HttpContext, System.Threading.Tasks.Task<Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Http.HttpContext>>>;
    using HttpHandler = Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<Microsoft.AspNetCore.Http.HttpContext, System.Threading.Tasks.Task<Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Http.HttpContext>>>, Microsoft.FSharp.Core.FSharpFunc<Microsoft.AspNetCore.Http.HttpContext, System.Threading.Tasks.Task<Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Http.HttpContext>>>>;

    public static partial class ServerCommand
    {
        /// <summary>
        /// The loopback port the server listens on.
        /// </summary>
        public const int port = 52840;

        // ---------------------------------
        // Route builders
        // ---------------------------------

        internal static HttpHandler RouteForState(Tuple<HttpFunc, HttpContext> input)
        {
            // The Test state is read once here, when the route handler is built, and
            // TestStateClosure writes that same value.
            return new TestStateClosure(State.store.GetState().Test);
        }

        /// <summary>
        /// Posting an event: the string factory handles a body that fails to bind, and the event
        /// factory dispatches a successful one.
        /// </summary>
        internal static HttpHandler ParsingRoute(Tuple<HttpFunc, HttpContext> input)
        {
            return new ParsingClosure(StringHandlerFactory.StringFactoryInstance, EventHandlerFactory.EventFactoryInstance);
        }

        internal static HttpHandler ComposedRoute(Tuple<HttpFunc, HttpContext> input)
        {
            // Like the other binder routes, this ignores its input tuple and builds a fresh
            // handler from shared singleton continuations.
            return new ExportRouteClosure(RouteParseErrorFactory.Instance, ExportRequestHandler.Instance);
        }

        internal static HttpHandler RouteForStress(Tuple<HttpFunc, HttpContext> input)
        {
            return new StressRouteClosure(StressParseErrorFactory.Instance, StressRequestHandler.Instance);
        }

        internal static HttpHandler RouteForLog(Tuple<HttpFunc, HttpContext> input)
        {
            return new LogRouteClosure(LogParseErrorFactory.Instance, LogRequestHandler.Instance);
        }

        internal static HttpHandler RouteForSchedule(Tuple<HttpFunc, HttpContext> input)
        {
            return new ScheduleRequestHandler(RouteParamBinder.Instance, ScheduleRequestBinder.Instance);
        }

        internal static HttpHandler RouteForTest(Tuple<HttpFunc, HttpContext> input)
        {
            return new TestRequestHandler(RouteParamBinderB.Instance, TestRequestBinder.Instance);
        }

        internal static HttpHandler RouteForNotes(Guid guid, Tuple<HttpFunc, HttpContext> input)
        {
            // Only the success side captures the route's guid, so the notes update goes to the
            // result named in the path.
            return new NotesRequestHandler(PathHandlerFactory.Instance, new NotesGuidHandler(guid));
        }

        internal static HttpHandler RouteForTestState(Tuple<HttpFunc, HttpContext> input)
        {
            // Also a build-time snapshot of the store's Test state, like RouteForState.
            return new TestStateHandler2(State.store.GetState().Test);
        }

        internal static HttpHandler RouteForUnschedule(Tuple<HttpFunc, HttpContext> input)
        {
            // An unschedule request must still carry a JSON body that binds to UnscheduleRequest
            // before the schedule is removed.
            return new UnscheduleRequestHandler(ParsingErrorFactory.Instance, UnscheduleRequestHandler2.Instance);
        }

        /// <summary>
        /// Deletes the stored result with this id and answers the id as JSON.
        /// </summary>
        public static Task<FSharpOption<HttpContext>> deleteResultHandler(Guid guid, HttpFunc next, HttpContext ctx)
        {
            // A new RenvatoDbContext is created for this call, as in the other data handlers
            // below. The id is echoed whether or not a row existed.
            ResultData.delete(guid, new RenvatoDbContext());
            return ctx.WriteJsonAsync<Guid>(guid);
        }

        // ---------------------------------
        // Handler bodies
        // ---------------------------------

        internal sealed partial class PassThroughHandler
        {
            /// <summary>
            /// Continuation kept for a later step.
            /// </summary>
            public HttpFunc next;

            internal PassThroughHandler(HttpFunc next)
            {
                this.next = next;
            }
        }

        internal sealed partial class EventQueueFunc
        {
            /// <summary>
            /// Writes the queue it was built with, so its freshness depends on when its creator
            /// read the store.
            /// </summary>
            public override Task<FSharpOption<HttpContext>> Invoke(HttpFunc next, HttpContext ctx)
            {
                return ctx.WriteJsonAsync<FSharpx.Collections.Queue<State.Event>>(dataObj);
            }
        }

        internal sealed partial class IdentityHandler
        {
            /// <summary>
            /// Answers the event queue held in the store.
            /// </summary>
            public override Task<FSharpOption<HttpContext>> Invoke(HttpFunc next, HttpContext ctx)
            {
                // Unlike RouteForState, this reads Events on every request and then delegates the
                // writing to EventQueueFunc.
                return FSharpFunc<HttpFunc, HttpContext>.InvokeFast(new EventQueueFunc(State.store.GetState().Events), next, ctx);
            }
        }

        internal sealed partial class TestStateClosure
        {
            public override Task<FSharpOption<HttpContext>> Invoke(HttpFunc next, HttpContext ctx)
            {
                // Writes the Test value captured by RouteForState.
                return ctx.WriteJsonAsync<State.TestState>(dataObj);
            }
        }

        internal sealed partial class EmptyRouteHandler
        {
            /// <summary>
            /// Answers every stored result.
            /// </summary>
            public override Task<FSharpOption<HttpContext>> Invoke(HttpFunc next, HttpContext ctx)
            {
                // Reads all results from a new context on each request; an empty table gives an
                // empty JSON array.
                return ctx.WriteJsonAsync<Result[]>(ResultData.getAll(new RenvatoDbContext()));
            }
        }

        internal sealed partial class PassThroughHandler2
        {
            /// <summary>
            /// Answers the test schedule (days) and the sensor logging interval now in force.
            /// </summary>
            public override Task<FSharpOption<HttpContext>> Invoke(HttpFunc next, HttpContext ctx)
            {
                // The two getters are called separately, and each element of the pair can be None
                // and serialize on its own.
                return ctx.WriteJsonAsync<Tuple<FSharpOption<short>, FSharpOption<TimeSpan>>>(new Tuple<FSharpOption<short>, FSharpOption<TimeSpan>>(TaskSchedule.getScheduledTest(), TaskSchedule.getScheduledSensors()));
            }
        }

        internal sealed partial class IdentityHandler2
        {
            /// <summary>
            /// Answers the system information.
            /// </summary>
            public override Task<FSharpOption<HttpContext>> Invoke(HttpFunc next, HttpContext ctx)
            {
                return ctx.WriteJsonAsync(SystemInfo.@get());
            }
        }

        internal sealed partial class GuidClosure
        {
            /// <summary>
            /// Answers the stored result with this id, or 404 when there is none.
            /// </summary>
            public override Task<FSharpOption<HttpContext>> Invoke(HttpFunc next, HttpContext ctx)
            {
                // getById yields an option; F# represents None as null, which the next test
                // catches.
                FSharpOption<Result> result = ResultData.getById(guid, new RenvatoDbContext());
                if (result == null)
                {
                    // Uses Giraffe's NOT_FOUND handler with a cached message string and passes
                    // next and ctx through.
                    return FSharpFunc<HttpFunc, HttpContext>.InvokeFast(Giraffe.HttpStatusCodeHandlers.RequestErrors.NOT_FOUND<string>(StringCache.abe(-388428802)), next, ctx);
                }
                return ctx.WriteJsonAsync<Result>(result.Value);
            }
        }

        internal sealed partial class StringHandlerFactory
        {
            public override HttpHandler Invoke(string message)
            {
                // Turns a binding failure message into the shared parsingError reply.
                return parsingError<string>(message);
            }
        }

        internal sealed partial class EventHandlerFactory
        {
            /// <summary>
            /// Adds the posted event to the store and answers the event queue.
            /// </summary>
            public override HttpHandler Invoke(State.Event @event)
            {
                // The dispatch must come before the read below, so the reply already contains the
                // posted event.
                State.store.Dispatch(State.Actions.NewAddEvent(new State.EventAction(@event)));
                // The queue is captured now, after the dispatch, and written when the returned
                // handler runs.
                return new EventQueueFunc(State.store.GetState().Events);
            }
        }

        internal sealed partial class ParsingClosure
        {
            public override Task<FSharpOption<HttpContext>> Invoke(HttpFunc next, HttpContext ctx)
            {
                // Hands tryBindJson both continuations, one taking a string and one taking an
                // Event.
                return Extensions.tryBindJson<State.Event>(parsingErrorHandler, successHandler, next, ctx);
            }
        }

        internal sealed partial class LogRouteClosure
        {
            public override Task<FSharpOption<HttpContext>> Invoke(HttpFunc next, HttpContext ctx)
            {
                // Same binding pattern, for a LogRequest body.
                return Extensions.tryBindJson<ServerTypes.LogRequest>(parsingErrorHandler, successHandler, next, ctx);
            }
        }

        internal sealed partial class ComposeHandlers
        {
            public override Task<FSharpOption<HttpContext>> Invoke(HttpFunc next, HttpContext ctx)
            {
                // Passes the context on unchanged, so the pipeline continues with the next
                // handler.
                return next.Invoke(ctx);
            }
        }

        internal sealed partial class PassThroughHandler3
        {
            public override Task<FSharpOption<HttpContext>> Invoke(HttpFunc next, HttpContext ctx)
            {
                // Another pass-through that only forwards to next.
                return next.Invoke(ctx);
            }
        }

        internal sealed partial class EmptyHandler
        {
            public override Task<FSharpOption<HttpContext>> Invoke(HttpFunc next, HttpContext ctx)
            {
                // Forwards to next without writing a response.
                return next.Invoke(ctx);
            }
        }

        internal sealed partial class PathHandlerFactory
        {
            public override HttpHandler Invoke(string message)
            {
                // Same parse-error reply as the other factories, used here for the notes route.
                return parsingError<string>(message);
            }
        }

        internal sealed partial class ParsingErrorFactory
        {
            public override HttpHandler Invoke(string message)
            {
                // Parse-error reply for the unschedule route.
                return parsingError<string>(message);
            }
        }

        internal sealed partial class NotesGuidHandler
        {
            /// <summary>
            /// Sets the notes of the result with this id and answers the updated result, or 404
            /// when there is none.
            /// </summary>
            public override Task<FSharpOption<HttpContext>> Invoke(NotesRequest request, HttpFunc next, HttpContext ctx)
            {
                // The notes are written first, so the read that follows returns the updated
                // result. That read also supplies the 404 when the id is unknown.
                ResultData.setNotes(guid, request.notes, new RenvatoDbContext());
                // Reuses GuidClosure, so this route shares its lookup and 404 reply with the
                // get-by-id route.
                return FSharpFunc<HttpFunc, HttpContext>.InvokeFast(new GuidClosure(guid), next, ctx);
            }
        }

        internal sealed partial class NotesRequestHandler
        {
            public override Task<FSharpOption<HttpContext>> Invoke(HttpFunc next, HttpContext ctx)
            {
                // Binds the body as NotesRequest before NotesGuidHandler runs.
                return Extensions.tryBindJson<NotesRequest>(parsingErrorHandler, successHandler, next, ctx);
            }
        }

        internal sealed partial class UnscheduleRequestHandler2
        {
            /// <summary>
            /// Removes the test schedule and answers the schedule now in force.
            /// </summary>
            public override Task<FSharpOption<HttpContext>> Invoke(UnscheduleRequest request, HttpFunc next, HttpContext ctx)
            {
                // Removes the schedule before the read below, so the reply shows the state after
                // removal.
                TaskSchedule.unscheduleTests();
                return ctx.WriteJsonAsync<FSharpOption<short>>(TaskSchedule.getScheduledTest());
            }
        }

        internal sealed partial class UnscheduleRequestHandler
        {
            public override Task<FSharpOption<HttpContext>> Invoke(HttpFunc next, HttpContext ctx)
            {
                // Binding failures go to the parse-error factory; success calls
                // UnscheduleRequestHandler2 with the bound request.
                return Extensions.tryBindJson<UnscheduleRequest>(parsingErrorHandler, successHandler, next, ctx);
            }
        }

        // ---------------------------------
        // Host
        // ---------------------------------

        public static void configureApp(IApplicationBuilder app)
        {
            // The error handler wraps everything after it, so an exception in a route becomes the
            // 500 reply of errorHandler.
            app.UseGiraffeErrorHandler(ErrorHandlerClosure.Instance);
            // CORS runs inside the error handler but ahead of the routes, so CORS headers are
            // applied before any route answers.
            app.UseCors(CorsPolicyConfigurer.Invoke);
            // Giraffe comes last, so webApp sees each request after the error handler and CORS.
            app.UseGiraffe(webApp);
        }

        public static void configureServices(IServiceCollection services)
        {
            // Registers the CORS services that UseCors in configureApp relies on.
            services.AddCors();
            // Giraffe resolves Json.ISerializer from the container, so every WriteJsonAsync in
            // this class uses this serializer.
            services.AddSingleton<Giraffe.Json.ISerializer>(new Extensions.FSharpLuJsonSerializer());
        }

        public static void configureKestrel(KestrelServerOptions kestrel)
        {
            // Binds only to the loopback address on the fixed port, so other machines cannot
            // connect.
            kestrel.Listen(System.Net.IPAddress.Loopback, port, HttpProtocolsConfigurer.Invoke);
        }

        /// <summary>
        /// Stores the key that every request must carry, then runs the web host on loopback until
        /// it is stopped; a timer checks each second that the process with the given pid still
        /// runs, and stops the server when it does not.
        /// </summary>
        public static string server(string key, string pid)
        {
            // The key is dispatched before the host is built and started, so it is already in the
            // store when the first request arrives.
            State.store.Dispatch(State.Actions.NewSetKey(new State.KeyAction(key)));
            IHost host = Host.CreateDefaultBuilder()
                .ConfigureWebHostDefaults(webBuilder => webBuilder
                    .UseKestrel(KestrelConfigurer.Invoke)
                    .ConfigureAppConfiguration((context, config) => AppConfigurationConfigurer.Invoke(config))
                    .ConfigureServices(ServicesConfigurer.Invoke)
                    .Configure(ApplicationConfigurer.Invoke))
                .ConfigureLogging(LoggingConfigurer.Invoke)
                .Build();
            // The watchdog needs the host so it can stop it from the timer thread.
            ProcessWatchdog watchdog = new ProcessWatchdog(pid, host);
            // Start returns once the server is listening, so the first check runs against a
            // running host.
            host.Start();
            // A due time of 0 runs the first check immediately, then every 1000 ms on a
            // thread-pool thread.
            Timer timer = new Timer(watchdog.Invoke, null, 0, 1000);
            // Blocks until the host stops, whether from a shutdown signal or from the watchdog's
            // StopAsync.
            host.WaitForShutdown();
            // A check that is stopping the host ends the process itself, with its own exit code.
            using (ManualResetEvent checksDone = new ManualResetEvent(false))
            {
                // This Dispose overload signals the event only after all queued callbacks have
                // finished.
                timer.Dispose(checksDone);
                // Waits for any running check to complete before server returns.
                checksDone.WaitOne();
            }
            // The returned value is always empty.
            return string.Empty;
        }
    }
}
