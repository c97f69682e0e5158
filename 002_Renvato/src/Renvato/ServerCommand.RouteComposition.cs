/*
 * Builds Giraffe HTTP handlers as curried F# function objects: each handler takes the continuation
 * `next` and the `HttpContext` and returns the task that Giraffe pipelines expect. Some handlers
 * match one fixed route string through `Routing.route`. Others pass a wrapped `next` and the
 * context as a tuple to a `RouteFor…` method, then apply the handler it returns to a second
 * wrapper of the same `next` and the context. Every wrapper only forwards to the `next` it holds,
 * so either path ends at the caller's continuation. Stateless handlers share one static instance.
 */
using System;
using Giraffe;
using Microsoft.AspNetCore.Http;
using Microsoft.FSharp.Core;
using HttpFunc = Microsoft.FSharp.Core.FSharpFunc<Microsoft.AspNetCore.Http.HttpContext, System.Threading.Tasks.Task<Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Http.HttpContext>>>;
using HttpFuncResult = System.Threading.Tasks.Task<Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Http.HttpContext>>;

namespace Renvato;

public static partial class ServerCommand
{
    /// <summary>
    /// Two-argument handler that matches one route. Deriving from `OptimizedClosures.FSharpFunc`
    /// lets F# callers pass `next` and `ctx` in one call, without building a partially applied
    /// closure in between.
    /// </summary>
    internal sealed class RouteKeyHandler : OptimizedClosures.FSharpFunc<HttpFunc, HttpContext, HttpFuncResult>
    {
        /// <summary>
        /// The handler holds no fields, so one shared instance serves every request.
        /// </summary>
        internal static readonly RouteKeyHandler RouteKeyHandlerInstance = new RouteKeyHandler();

        internal RouteKeyHandler()
        {
        }

        /// <summary>
        /// In Giraffe, `route` calls `next ctx` only when the request path equals the given string.
        /// Otherwise the pipeline is skipped and the task holds `None`. The path comes from
        /// `StringCache.abe` with a fixed key.
        /// </summary>
        public override HttpFuncResult Invoke(HttpFunc next, HttpContext ctx) =>
            Routing.route(StringCache.abe(-388417672), next, ctx);
    }

    /// <summary>
    /// Wraps a continuation as an `HttpFunc` so it can be passed where a one-argument F# function
    /// is expected.
    /// </summary>
    internal sealed class NextContinuation : HttpFunc
    {
        public HttpFunc next;

        internal NextContinuation(HttpFunc next)
        {
            this.next = next;
        }

        /// <summary>
        /// Adds no behaviour; the result is exactly what the wrapped continuation returns.
        /// </summary>
        public override HttpFuncResult Invoke(HttpContext ctx) => next.Invoke(ctx);
    }

    internal sealed partial class TestStateClosure : OptimizedClosures.FSharpFunc<HttpFunc, HttpContext, HttpFuncResult>
    {
        /// <summary>
        /// Holds the state object given at construction, for use when this handler is invoked.
        /// </summary>
        public State.TestState dataObj;

        internal TestStateClosure(State.TestState dataObj)
        {
            this.dataObj = dataObj;
        }
    }

    /// <summary>
    /// Stateless handler that builds the state route handler for each request, then runs it.
    /// </summary>
    internal sealed class ComposeRoutesHandler : OptimizedClosures.FSharpFunc<HttpFunc, HttpContext, HttpFuncResult>
    {
        internal static readonly ComposeRoutesHandler ComposeRoutesHandlerInstance = new ComposeRoutesHandler();

        internal ComposeRoutesHandler()
        {
        }

        /// <summary>
        /// `RouteForState` gets `(NextForwarder(next), ctx)` and must return a two-argument
        /// handler. `InvokeFast` then applies that handler to `NextContinuation(next)` and `ctx` in
        /// one step. Both wrappers hold the same `next`, so whichever one the returned handler
        /// calls continues the outer pipeline.
        /// </summary>
        public override HttpFuncResult Invoke(HttpFunc next, HttpContext ctx) =>
            FSharpFunc<HttpFunc, HttpContext>.InvokeFast<HttpFuncResult>(
                RouteForState(new Tuple<HttpFunc, HttpContext>(new NextForwarder(next), ctx)),
                new NextContinuation(next),
                ctx);
    }

    /// <summary>
    /// Forwards to `next`; it is the copy that `ComposeRoutesHandler` packs into the tuple
    /// argument.
    /// </summary>
    internal sealed class NextForwarder : HttpFunc
    {
        public HttpFunc next;

        internal NextForwarder(HttpFunc next)
        {
            this.next = next;
        }

        public override HttpFuncResult Invoke(HttpContext ctx) => next.Invoke(ctx);
    }

    /// <summary>
    /// Same as `RouteKeyHandler`, but matches the path read with a different cache key.
    /// </summary>
    internal sealed class RouteKeyAltHandler : OptimizedClosures.FSharpFunc<HttpFunc, HttpContext, HttpFuncResult>
    {
        internal static readonly RouteKeyAltHandler RouteKeyAltHandlerInstance = new RouteKeyAltHandler();

        internal RouteKeyAltHandler()
        {
        }

        public override HttpFuncResult Invoke(HttpFunc next, HttpContext ctx) =>
            Routing.route(StringCache.abe(-388417676), next, ctx);
    }

    internal sealed partial class EmptyRouteHandler : OptimizedClosures.FSharpFunc<HttpFunc, HttpContext, HttpFuncResult>
    {
        /// <summary>
        /// Shared single instance; the class declares no fields.
        /// </summary>
        internal static readonly EmptyRouteHandler EmptyRouteHandlerInstance = new EmptyRouteHandler();

        internal EmptyRouteHandler()
        {
        }
    }

    /// <summary>
    /// Same two-stage pattern as `ComposeRoutesHandler`, with `RouteForRunStatus` building the
    /// inner handler.
    /// </summary>
    internal sealed class ChainRoutesHandler : OptimizedClosures.FSharpFunc<HttpFunc, HttpContext, HttpFuncResult>
    {
        internal static readonly ChainRoutesHandler ChainRoutesHandlerInstance = new ChainRoutesHandler();

        internal ChainRoutesHandler()
        {
        }

        /// <summary>
        /// `NextWrapper` goes into the tuple and `NextAdapter` is the direct continuation; both
        /// forward to the same `next`.
        /// </summary>
        public override HttpFuncResult Invoke(HttpFunc next, HttpContext ctx) =>
            FSharpFunc<HttpFunc, HttpContext>.InvokeFast<HttpFuncResult>(
                RouteForRunStatus(new Tuple<HttpFunc, HttpContext>(new NextWrapper(next), ctx)),
                new NextAdapter(next),
                ctx);
    }

    /// <summary>
    /// Tuple-side wrapper for `ChainRoutesHandler`; it only forwards.
    /// </summary>
    internal sealed class NextWrapper : HttpFunc
    {
        public HttpFunc next;

        internal NextWrapper(HttpFunc next)
        {
            this.next = next;
        }

        public override HttpFuncResult Invoke(HttpContext ctx) => next.Invoke(ctx);
    }

    /// <summary>
    /// Continuation-side wrapper for `ChainRoutesHandler`; it only forwards.
    /// </summary>
    internal sealed class NextAdapter : HttpFunc
    {
        public HttpFunc next;

        internal NextAdapter(HttpFunc next)
        {
            this.next = next;
        }

        public override HttpFuncResult Invoke(HttpContext ctx) => next.Invoke(ctx);
    }

    internal sealed class RouteKeyFinalHandler : OptimizedClosures.FSharpFunc<HttpFunc, HttpContext, HttpFuncResult>
    {
        internal static readonly RouteKeyFinalHandler RouteKeyFinalHandlerInstance = new RouteKeyFinalHandler();

        internal RouteKeyFinalHandler()
        {
        }

        /// <summary>
        /// Succeeds only when the request path equals the string read under this key; otherwise the
        /// pipeline is skipped.
        /// </summary>
        public override HttpFuncResult Invoke(HttpFunc next, HttpContext ctx) =>
            Routing.route(StringCache.abe(-388417913), next, ctx);
    }

    internal sealed partial class PassThroughHandler2 : OptimizedClosures.FSharpFunc<HttpFunc, HttpContext, HttpFuncResult>
    {
        /// <summary>
        /// One shared instance; the class declares no fields.
        /// </summary>
        internal static readonly PassThroughHandler2 PassThroughHandlerInstance = new PassThroughHandler2();

        internal PassThroughHandler2()
        {
        }
    }

    internal sealed class FilterRoutesHandler : OptimizedClosures.FSharpFunc<HttpFunc, HttpContext, HttpFuncResult>
    {
        internal static readonly FilterRoutesHandler FilterRoutesHandlerInstance = new FilterRoutesHandler();

        internal FilterRoutesHandler()
        {
        }

        /// <summary>
        /// Builds the handler from `RouteForResults` and runs it with `NextBridge(next)`, while
        /// `NextRelay(next)` goes in the tuple.
        /// </summary>
        public override HttpFuncResult Invoke(HttpFunc next, HttpContext ctx) =>
            FSharpFunc<HttpFunc, HttpContext>.InvokeFast<HttpFuncResult>(
                RouteForResults(new Tuple<HttpFunc, HttpContext>(new NextRelay(next), ctx)),
                new NextBridge(next),
                ctx);
    }

    /// <summary>
    /// Tuple-side forwarder for `FilterRoutesHandler`.
    /// </summary>
    internal sealed class NextRelay : HttpFunc
    {
        public HttpFunc next;

        internal NextRelay(HttpFunc next)
        {
            this.next = next;
        }

        public override HttpFuncResult Invoke(HttpContext ctx) => next.Invoke(ctx);
    }

    /// <summary>
    /// Continuation-side forwarder for `FilterRoutesHandler`.
    /// </summary>
    internal sealed class NextBridge : HttpFunc
    {
        public HttpFunc next;

        internal NextBridge(HttpFunc next)
        {
            this.next = next;
        }

        public override HttpFuncResult Invoke(HttpContext ctx) => next.Invoke(ctx);
    }

    internal sealed class RouteKeyLastHandler : OptimizedClosures.FSharpFunc<HttpFunc, HttpContext, HttpFuncResult>
    {
        internal static readonly RouteKeyLastHandler RouteKeyLastHandlerInstance = new RouteKeyLastHandler();

        internal RouteKeyLastHandler()
        {
        }

        /// <summary>
        /// Route match against the string read under this key, with the same skip rule as the other
        /// route handlers.
        /// </summary>
        public override HttpFuncResult Invoke(HttpFunc next, HttpContext ctx) =>
            Routing.route(StringCache.abe(-388417879), next, ctx);
    }

    internal sealed partial class IdentityHandler2 : OptimizedClosures.FSharpFunc<HttpFunc, HttpContext, HttpFuncResult>
    {
        /// <summary>
        /// One shared instance; the class declares no fields.
        /// </summary>
        internal static readonly IdentityHandler2 IdentityHandlerInstance = new IdentityHandler2();

        internal IdentityHandler2()
        {
        }
    }

    internal sealed class MergeRoutesHandler : OptimizedClosures.FSharpFunc<HttpFunc, HttpContext, HttpFuncResult>
    {
        internal static readonly MergeRoutesHandler MergeRoutesHandlerInstance = new MergeRoutesHandler();

        internal MergeRoutesHandler()
        {
        }

        /// <summary>
        /// Same pattern, applied to `RouteForSensors`: `NextPasser` goes into the tuple and
        /// `NextCarrier` is the continuation, both holding `next`.
        /// </summary>
        public override HttpFuncResult Invoke(HttpFunc next, HttpContext ctx) =>
            FSharpFunc<HttpFunc, HttpContext>.InvokeFast<HttpFuncResult>(
                RouteForSensors(new Tuple<HttpFunc, HttpContext>(new NextPasser(next), ctx)),
                new NextCarrier(next),
                ctx);
    }

    /// <summary>
    /// Tuple-side forwarder for `MergeRoutesHandler`.
    /// </summary>
    internal sealed class NextPasser : HttpFunc
    {
        public HttpFunc next;

        internal NextPasser(HttpFunc next)
        {
            this.next = next;
        }

        public override HttpFuncResult Invoke(HttpContext ctx) => next.Invoke(ctx);
    }

    internal sealed partial class NextCarrier : HttpFunc
    {
        /// <summary>
        /// Continuation that `MergeRoutesHandler` passes to the handler returned by
        /// `RouteForSensors`.
        /// </summary>
        public HttpFunc next;

        internal NextCarrier(HttpFunc next)
        {
            this.next = next;
        }
    }
}
