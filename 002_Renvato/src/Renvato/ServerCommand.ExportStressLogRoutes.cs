/*
 * Builds HTTP handlers for three JSON endpoints: one writes all stored results to a spreadsheet at
 * a path given in the body, one starts a stress run in the background, and one returns sensor logs
 * for a resolution and day count. Each endpoint is made of curried function objects: a route
 * invoker matches a fixed path with Giraffe's route, a route closure binds the body with
 * tryBindJson, and a parse-error factory and a request handler supply the failure and success
 * branches. Composers call RouteForStress or RouteForLog with a tuple of a wrapped next and the
 * context, then apply the returned handler to a second wrapper around the same next. The wrapper
 * classes hold no other state and only forward to their stored next. Stateless pieces are shared
 * through static Instance singletons, while closures keep their captured handlers in fields set
 * once by their constructors.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using Giraffe;
using Renvato;
using Microsoft.FSharp.Core;
namespace Renvato
{
    public static partial class ServerCommand
    {
        internal sealed partial class PassThroughHandler : FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>
        {
            /// <summary>
            /// Forwards the context straight to next and returns its task untouched, so a None from
            /// next still reaches the caller as a skipped handler.
            /// </summary>
            public override Task<FSharpOption<HttpContext>> Invoke(HttpContext arg00)
            {
                return this.next.Invoke(arg00);
            }
        }
        /// <summary>
        /// Closure over one continuation; Invoke adds nothing before or after the call, so a
        /// request flows through it exactly as through next itself.
        /// </summary>
        [Serializable]
        internal sealed class ChainedHandler : FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>
        {
            /// <summary>
            /// Set once by the constructor; if it were null, the failure would only show when
            /// Invoke is first called.
            /// </summary>
            public FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>> next;
            internal ChainedHandler(FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>> next)
            {
                this.next = next;
            }
            public override Task<FSharpOption<HttpContext>> Invoke(HttpContext arg00)
            {
                return this.next.Invoke(arg00);
            }
        }
        /// <summary>
        /// Supplies the failure branch for the export binding: given an error message, it returns a
        /// handler by delegating to parsingError.
        /// </summary>
        [Serializable]
        internal sealed class RouteParseErrorFactory : FSharpFunc<string, FSharpFunc<FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>, FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>>>
        {
            internal RouteParseErrorFactory()
            {
            }
            /// <summary>
            /// The factory captures nothing, so this one shared instance serves every request.
            /// </summary>
            internal static readonly RouteParseErrorFactory Instance = new RouteParseErrorFactory();
            public override FSharpFunc<FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>, FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>> Invoke(string message)
            {
                // The message is passed on unchanged, so what the client sees on a bad body
                // depends only on parsingError.
                return parsingError<string>(message);
            }
        }
        /// <summary>
        /// Success branch for the export route, taking the parsed request, next and ctx in one
        /// three-argument call; next is never invoked, so a successful export ends the pipeline
        /// here.
        /// </summary>
        [Serializable]
        internal sealed class ExportRequestHandler : OptimizedClosures.FSharpFunc<ServerTypes.ExportRequest, FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>, HttpContext, Task<FSharpOption<HttpContext>>>
        {
            internal ExportRequestHandler()
            {
            }
            /// <summary>
            /// Stateless, so one shared instance serves all requests.
            /// </summary>
            internal static readonly ExportRequestHandler Instance = new ExportRequestHandler();
            /// <summary>
            /// Writes every stored result to the workbook at the requested path, then answers the
            /// path as JSON.
            /// </summary>
            public override Task<FSharpOption<HttpContext>> Invoke(ServerTypes.ExportRequest request, FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>> next, HttpContext ctx)
            {
                // A fresh RenvatoDbContext is built for each request, and Export.excel is called
                // before the JSON write, so the reply only starts once that call returns; an
                // exception from reading or exporting leaves Invoke before any JSON is sent.
                Export.excel(ResultData.getAll(new RenvatoDbContext()), request.path);
                // The reply is the bound request object itself, so the client gets back the path
                // it sent rather than a result of the export.
                return Giraffe.HttpContextExtensions.WriteJsonAsync<ServerTypes.ExportRequest>(ctx, request);
            }
        }
        /// <summary>
        /// Binds the body as an ExportRequest and hands the outcome to one of the two captured
        /// handlers.
        /// </summary>
        [Serializable]
        internal sealed class ExportRouteClosure : OptimizedClosures.FSharpFunc<FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>, HttpContext, Task<FSharpOption<HttpContext>>>
        {
            /// <summary>
            /// Failure branch, built from the binding error message; going by its string parameter,
            /// tryBindJson calls it when the body cannot be read.
            /// </summary>
            public FSharpFunc<string, FSharpFunc<FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>, FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>>> parsingErrorHandler;
            /// <summary>
            /// Success branch, given the parsed ExportRequest and returning the handler to run for
            /// it.
            /// </summary>
            public FSharpFunc<ServerTypes.ExportRequest, FSharpFunc<FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>, FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>>> successHandler;
            internal ExportRouteClosure(FSharpFunc<string, FSharpFunc<FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>, FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>>> parsingErrorHandler, FSharpFunc<ServerTypes.ExportRequest, FSharpFunc<FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>, FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>>> successHandler)
            {
                this.parsingErrorHandler = parsingErrorHandler;
                this.successHandler = successHandler;
            }
            public override Task<FSharpOption<HttpContext>> Invoke(FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>> next, HttpContext ctx)
            {
                // The whole curried Giraffe call is made at once: both branches plus next and ctx
                // go in together, and the task returned is whichever branch tryBindJson chose.
                return Extensions.tryBindJson<ServerTypes.ExportRequest>(parsingErrorHandler, successHandler, next, ctx);
            }
        }
        /// <summary>
        /// Path guard for the export route: Giraffe's route calls next only when the request path
        /// equals the cached string, and otherwise returns a task of None so other routes can be
        /// tried.
        /// </summary>
        [Serializable]
        internal sealed class ExportRouteInvoker : OptimizedClosures.FSharpFunc<FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>, HttpContext, Task<FSharpOption<HttpContext>>>
        {
            internal ExportRouteInvoker()
            {
            }
            internal static readonly ExportRouteInvoker Instance = new ExportRouteInvoker();
            public override Task<FSharpOption<HttpContext>> Invoke(FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>> next, HttpContext ctx)
            {
                // The path is looked up from StringCache by key on each call rather than kept in a
                // field.
                return Giraffe.Routing.route(StringCache.abe(-388418041),
                next,
                ctx);
            }
        }
        /// <summary>
        /// Stateless composer; on each request it builds two fresh wrappers around next and passes
        /// them, with ctx, into RouteForStress and into the handler it returns.
        /// </summary>
        [Serializable]
        internal sealed class ExportRouteComposer : OptimizedClosures.FSharpFunc<FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>, HttpContext, Task<FSharpOption<HttpContext>>>
        {
            internal ExportRouteComposer()
            {
            }
            internal static readonly ExportRouteComposer Instance = new ExportRouteComposer();
            public override Task<FSharpOption<HttpContext>> Invoke(FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>> next, HttpContext ctx)
            {
                // Runs the handler returned by RouteForStress with the next continuation and the context in
                // one call. InvokeFast is FSharp.Core's path for applying a curried function to
                // two arguments without building an intermediate closure.
                return FSharpFunc<FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>, HttpContext>.InvokeFast<Task<FSharpOption<HttpContext>>>(
                ServerCommand.RouteForStress(new Tuple<FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>, HttpContext>(new ContextPassHandler(next), ctx)),
                new ContextForwardHandler(next),
                ctx);
            }
        }
        /// <summary>
        /// Wraps next for the tuple given to RouteForStress. It is a separate object from the
        /// ContextForwardHandler passed alongside it, but calls the same next.
        /// </summary>
        [Serializable]
        internal sealed class ContextPassHandler : FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>
        {
            /// <summary>
            /// The continuation both wrappers share; the same next object is stored in the
            /// ContextForwardHandler built beside this one.
            /// </summary>
            public FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>> next;
            internal ContextPassHandler(FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>> next)
            {
                this.next = next;
            }
            public override Task<FSharpOption<HttpContext>> Invoke(HttpContext arg00)
            {
                return this.next.Invoke(arg00);
            }
        }
        /// <summary>
        /// Wraps next as the continuation run after the handler from RouteForStress. A None result from next
        /// passes through unchanged.
        /// </summary>
        [Serializable]
        internal sealed class ContextForwardHandler : FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>
        {
            /// <summary>
            /// Same continuation object as in the paired ContextPassHandler, set once by the
            /// constructor.
            /// </summary>
            public FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>> next;
            internal ContextForwardHandler(FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>> next)
            {
                this.next = next;
            }
            public override Task<FSharpOption<HttpContext>> Invoke(HttpContext arg00)
            {
                return this.next.Invoke(arg00);
            }
        }
        /// <summary>
        /// Same delegation to parsingError as RouteParseErrorFactory, kept as a separate singleton
        /// for the stress route's binding.
        /// </summary>
        [Serializable]
        internal sealed class StressParseErrorFactory : FSharpFunc<string, FSharpFunc<FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>, FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>>>
        {
            internal StressParseErrorFactory()
            {
            }
            /// <summary>
            /// Captures nothing, so a single instance is shared.
            /// </summary>
            internal static readonly StressParseErrorFactory Instance = new StressParseErrorFactory();
            public override FSharpFunc<FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>, FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>> Invoke(string message)
            {
                return parsingError<string>(message);
            }
        }
        /// <summary>
        /// Success branch for the stress route; like the export handler, it never calls next, so
        /// the pipeline ends after its reply.
        /// </summary>
        [Serializable]
        internal sealed class StressRequestHandler : OptimizedClosures.FSharpFunc<ServerTypes.StressRequest, FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>, HttpContext, Task<FSharpOption<HttpContext>>>
        {
            internal StressRequestHandler()
            {
            }
            /// <summary>
            /// Stateless, so one shared instance serves all requests.
            /// </summary>
            internal static readonly StressRequestHandler Instance = new StressRequestHandler();
            /// <summary>
            /// Starts the stress command with its defaults in the background and answers the
            /// request at once; the run itself lasts its full duration.
            /// </summary>
            public override Task<FSharpOption<HttpContext>> Invoke(ServerTypes.StressRequest request, FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>> next, HttpContext ctx)
            {
                // An empty argument array is parsed, so every StressArgs value comes from Argu's
                // defaults and nothing in the request body shapes the run. Parsing also happens
                // inside Task.Run, so a parse or run exception stays in that task, which is not
                // awaited here, and the reply below is written either way.
                Task.Run(() => StressCommand.run(Argu.ArgumentParser.Create<CommandTypes.StressArgs>(null, null, null, null, null).ParseCommandLine(new string[0], null, null, null)));
                // Echoes the request as JSON straight away; the reply confirms only that the run
                // was started, not how it ended.
                return Giraffe.HttpContextExtensions.WriteJsonAsync<ServerTypes.StressRequest>(ctx, request);
            }
        }
        /// <summary>
        /// Binds the body as a StressRequest and hands the outcome to one of the two captured
        /// handlers.
        /// </summary>
        [Serializable]
        internal sealed class StressRouteClosure : OptimizedClosures.FSharpFunc<FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>, HttpContext, Task<FSharpOption<HttpContext>>>
        {
            /// <summary>
            /// Failure branch, built from the binding error message.
            /// </summary>
            public FSharpFunc<string, FSharpFunc<FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>, FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>>> parsingErrorHandler;
            /// <summary>
            /// Success branch, given the parsed StressRequest and returning the handler that starts
            /// the run.
            /// </summary>
            public FSharpFunc<ServerTypes.StressRequest, FSharpFunc<FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>, FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>>> successHandler;
            internal StressRouteClosure(FSharpFunc<string, FSharpFunc<FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>, FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>>> parsingErrorHandler, FSharpFunc<ServerTypes.StressRequest, FSharpFunc<FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>, FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>>> successHandler)
            {
                this.parsingErrorHandler = parsingErrorHandler;
                this.successHandler = successHandler;
            }
            public override Task<FSharpOption<HttpContext>> Invoke(FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>> next, HttpContext ctx)
            {
                // Same single-call form of tryBindJson as the export closure, here typed for
                // StressRequest.
                return Extensions.tryBindJson<ServerTypes.StressRequest>(parsingErrorHandler, successHandler, next, ctx);
            }
        }
        /// <summary>
        /// Path guard for the stress route: next runs only on an exact path match; any other path
        /// yields a task of None.
        /// </summary>
        [Serializable]
        internal sealed class StressRouteInvoker : OptimizedClosures.FSharpFunc<FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>, HttpContext, Task<FSharpOption<HttpContext>>>
        {
            internal StressRouteInvoker()
            {
            }
            internal static readonly StressRouteInvoker Instance = new StressRouteInvoker();
            public override Task<FSharpOption<HttpContext>> Invoke(FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>> next, HttpContext ctx)
            {
                // Uses a different StringCache key from the export invoker, and the string it
                // returns is compared against the request path.
                return Giraffe.Routing.route(StringCache.abe(-388418031),
                next,
                ctx);
            }
        }
        /// <summary>
        /// Stateless composer that wraps next twice on each request, once for RouteForLog's tuple
        /// and once as the continuation for the handler it returns.
        /// </summary>
        [Serializable]
        internal sealed class StressRouteComposer : OptimizedClosures.FSharpFunc<FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>, HttpContext, Task<FSharpOption<HttpContext>>>
        {
            internal StressRouteComposer()
            {
            }
            internal static readonly StressRouteComposer Instance = new StressRouteComposer();
            public override Task<FSharpOption<HttpContext>> Invoke(FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>> next, HttpContext ctx)
            {
                // Same shape as the export composer, with RouteForLog taking the place of RouteForStress. The first
                // wrapper goes into RouteForLog's tuple and the second becomes the continuation, and both
                // forward to the same next.
                return FSharpFunc<FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>, HttpContext>.InvokeFast<Task<FSharpOption<HttpContext>>>(
                ServerCommand.RouteForLog(new Tuple<FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>, HttpContext>(new StressContextHandler(next), ctx)),
                new StressForwardHandler(next),
                ctx);
            }
        }
        /// <summary>
        /// Wraps next for the tuple given to RouteForLog. It calls the same next as StressForwardHandler.
        /// </summary>
        [Serializable]
        internal sealed class StressContextHandler : FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>
        {
            /// <summary>
            /// The continuation shared with the StressForwardHandler built alongside, set once by
            /// the constructor.
            /// </summary>
            public FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>> next;
            internal StressContextHandler(FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>> next)
            {
                this.next = next;
            }
            public override Task<FSharpOption<HttpContext>> Invoke(HttpContext arg00)
            {
                return this.next.Invoke(arg00);
            }
        }
        /// <summary>
        /// Wraps next as the continuation run after the handler from RouteForLog.
        /// </summary>
        [Serializable]
        internal sealed class StressForwardHandler : FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>
        {
            /// <summary>
            /// The same next object held by the paired StressContextHandler; a None result from it
            /// passes back unchanged.
            /// </summary>
            public FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>> next;
            internal StressForwardHandler(FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>> next)
            {
                this.next = next;
            }
            public override Task<FSharpOption<HttpContext>> Invoke(HttpContext arg00)
            {
                return this.next.Invoke(arg00);
            }
        }
        /// <summary>
        /// Failure factory for the log route's binding, delegating to parsingError in the same way
        /// as the other two factories.
        /// </summary>
        [Serializable]
        internal sealed class LogParseErrorFactory : FSharpFunc<string, FSharpFunc<FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>, FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>>>
        {
            internal LogParseErrorFactory()
            {
            }
            /// <summary>
            /// Captures nothing, so a single instance is shared.
            /// </summary>
            internal static readonly LogParseErrorFactory Instance = new LogParseErrorFactory();
            public override FSharpFunc<FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>, FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>> Invoke(string message)
            {
                return parsingError<string>(message);
            }
        }
        /// <summary>
        /// Success branch for the log route; next is never called, so a matched and parsed log
        /// request ends here with the JSON reply.
        /// </summary>
        [Serializable]
        internal sealed class LogRequestHandler : OptimizedClosures.FSharpFunc<ServerTypes.LogRequest, FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>, HttpContext, Task<FSharpOption<HttpContext>>>
        {
            internal LogRequestHandler()
            {
            }
            /// <summary>
            /// Stateless, so one shared instance serves all requests.
            /// </summary>
            internal static readonly LogRequestHandler Instance = new LogRequestHandler();
            public override Task<FSharpOption<HttpContext>> Invoke(ServerTypes.LogRequest request, FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>> next, HttpContext ctx)
            {
                // Resolution and days go straight from the bound body into getLogs with no checks,
                // and whatever it returns is serialized as the reply.
                return Giraffe.HttpContextExtensions.WriteJsonAsync(ctx, SensorLogData.getLogs(request.resolution, request.days));
            }
        }
        [Serializable]
        internal sealed partial class LogRouteClosure : OptimizedClosures.FSharpFunc<FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>, HttpContext, Task<FSharpOption<HttpContext>>>
        {
            /// <summary>
            /// Failure branch for the log binding, built from the error message.
            /// </summary>
            public FSharpFunc<string, FSharpFunc<FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>, FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>>> parsingErrorHandler;
            /// <summary>
            /// Success branch, given the parsed LogRequest and returning the handler that writes
            /// the logs.
            /// </summary>
            public FSharpFunc<ServerTypes.LogRequest, FSharpFunc<FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>, FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>>> successHandler;
        }
    }
}
