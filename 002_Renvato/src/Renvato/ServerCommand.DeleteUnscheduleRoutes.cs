/*
 * Implements Giraffe HTTP handler pieces as F#-style closure classes written in C#. Stateless
 * closures are shared through a static Instance, and the rest keep only their constructor
 * arguments in public fields. Route matchers compare the request path with strings read from
 * StringCache, and ChoiceHandler tries a list of handlers. Three composed handlers pass adapters
 * over next to RouteForExport, RouteForTestState or RouteForUnschedule and then run the handler
 * that comes back. Every Invoke takes the continuation next and the HttpContext, and returns a
 * Task of an optional context, where None means this branch did not handle the request.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using HttpFunc = Microsoft.FSharp.Core.FSharpFunc<Microsoft.AspNetCore.Http.HttpContext, System.Threading.Tasks.Task<Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Http.HttpContext>>>;

namespace Renvato
{
    using HttpHandler = FSharpFunc<HttpFunc, HttpFunc>;

    public static partial class ServerCommand
    {
        /// <summary>
        /// A two-argument closure that matches one fixed path, read from StringCache, before
        /// calling next. Deriving from the optimized closure base lets InvokeFast call Invoke(next,
        /// ctx) in one step instead of applying the arguments one at a time.
        /// </summary>
        [Serializable]
        internal sealed class FixedRouteHandler : OptimizedClosures.FSharpFunc<HttpFunc, HttpContext, Task<FSharpOption<HttpContext>>>
        {
            internal FixedRouteHandler()
            {
            }

            /// <summary>
            /// The closure captures nothing, so every route composition can reuse this one object.
            /// </summary>
            internal static readonly FixedRouteHandler Instance = new FixedRouteHandler();

            public override Task<FSharpOption<HttpContext>> Invoke(HttpFunc next, HttpContext ctx)
            {
                // Giraffe's route needs an exact path match: on a match it calls next with ctx,
                // and on any other path it skips, so a surrounding choose moves on to its next
                // candidate.
                return Giraffe.Routing.route(StringCache.abe(-388417854), next, ctx);
            }
        }

        /// <summary>
        /// Wraps a list of handlers so the whole list behaves as one HttpHandler that can be
        /// composed with others.
        /// </summary>
        [Serializable]
        internal sealed class ChoiceHandler : FSharpFunc<HttpFunc, HttpFunc>
        {
            public FSharpList<HttpHandler> handlers;

            internal ChoiceHandler(FSharpList<HttpHandler> handlers)
            {
                this.handlers = handlers;
            }

            public override HttpFunc Invoke(HttpFunc next)
            {
                // choose tries the handlers in list order and returns the first result that is not
                // None. With an empty list, or when every handler skips, the result is None.
                return Giraffe.Core.choose(handlers, next);
            }
        }

        [Serializable]
        internal sealed partial class EmptyHandler : OptimizedClosures.FSharpFunc<HttpFunc, HttpContext, Task<FSharpOption<HttpContext>>>
        {
            internal EmptyHandler()
            {
            }

            /// <summary>
            /// Shared stateless instance, in the same way as the other parameterless closures here.
            /// </summary>
            internal static readonly EmptyHandler Instance = new EmptyHandler();
        }

        /// <summary>
        /// Composes two steps around a single continuation. RouteForExport gets a tuple of an
        /// adapter over next and the context, and its result is then invoked with a second adapter
        /// over next and the same context.
        /// </summary>
        [Serializable]
        internal sealed class ComposedHandler2 : OptimizedClosures.FSharpFunc<HttpFunc, HttpContext, Task<FSharpOption<HttpContext>>>
        {
            internal ComposedHandler2()
            {
            }

            internal static readonly ComposedHandler2 Instance = new ComposedHandler2();

            public override Task<FSharpOption<HttpContext>> Invoke(HttpFunc next, HttpContext ctx)
            {
                // InvokeFast checks whether the closure is an optimized two-argument closure and,
                // if so, calls it directly. Otherwise it applies the continuation first and the
                // context second. A new pair of adapters is built on each request because they
                // capture that request's next.
                return FSharpFunc<HttpFunc, HttpContext>.InvokeFast(
                    RouteForExport(new Tuple<HttpFunc, HttpContext>(new ComposedFirstAdapter(next), ctx)),
                    new ComposedSecondAdapter(next),
                    ctx);
            }
        }

        /// <summary>
        /// Wraps next as its own closure object and forwards the context unchanged. It is the
        /// continuation handed to the first step of ComposedHandler2.
        /// </summary>
        [Serializable]
        internal sealed class ComposedFirstAdapter : FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>
        {
            public HttpFunc next;

            internal ComposedFirstAdapter(HttpFunc next)
            {
                this.next = next;
            }

            public override Task<FSharpOption<HttpContext>> Invoke(HttpContext ctx)
            {
                return next.Invoke(ctx);
            }
        }

        /// <summary>
        /// The continuation for the handler that RouteForExport returns. It forwards straight to
        /// the same next that the first adapter holds.
        /// </summary>
        [Serializable]
        internal sealed class ComposedSecondAdapter : FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>
        {
            public HttpFunc next;

            internal ComposedSecondAdapter(HttpFunc next)
            {
                this.next = next;
            }

            public override Task<FSharpOption<HttpContext>> Invoke(HttpContext ctx)
            {
                return next.Invoke(ctx);
            }
        }

        /// <summary>
        /// A curried three-argument closure that takes a Guid first. Applying only the Guid gives a
        /// handler over next and ctx, which then passes all three values on to deleteResultHandler.
        /// </summary>
        [Serializable]
        internal sealed class DeleteResultByIdHandler : OptimizedClosures.FSharpFunc<Guid, HttpFunc, HttpContext, Task<FSharpOption<HttpContext>>>
        {
            internal DeleteResultByIdHandler()
            {
            }

            internal static readonly DeleteResultByIdHandler Instance = new DeleteResultByIdHandler();

            public override Task<FSharpOption<HttpContext>> Invoke(Guid guid, HttpFunc next, HttpContext ctx)
            {
                return deleteResultHandler(guid, next, ctx);
            }
        }

        [Serializable]
        internal sealed class SecondaryRouteHandler : OptimizedClosures.FSharpFunc<HttpFunc, HttpContext, Task<FSharpOption<HttpContext>>>
        {
            internal SecondaryRouteHandler()
            {
            }

            internal static readonly SecondaryRouteHandler Instance = new SecondaryRouteHandler();

            public override Task<FSharpOption<HttpContext>> Invoke(HttpFunc next, HttpContext ctx)
            {
                // Matches its own StringCache path with the same exact-match and skip behaviour as
                // FixedRouteHandler.
                return Giraffe.Routing.route(StringCache.abe(-388417672), next, ctx);
            }
        }

        [Serializable]
        internal sealed class ComposedFallbackHandler : OptimizedClosures.FSharpFunc<HttpFunc, HttpContext, Task<FSharpOption<HttpContext>>>
        {
            internal ComposedFallbackHandler()
            {
            }

            internal static readonly ComposedFallbackHandler Instance = new ComposedFallbackHandler();

            public override Task<FSharpOption<HttpContext>> Invoke(HttpFunc next, HttpContext ctx)
            {
                // Same two-step order as ComposedHandler2, with RouteForTestState as the first step.
                return FSharpFunc<HttpFunc, HttpContext>.InvokeFast(
                    RouteForTestState(new Tuple<HttpFunc, HttpContext>(new ComposedFallbackFirstAdapter(next), ctx)),
                    new ComposedFallbackSecondAdapter(next),
                    ctx);
            }
        }

        /// <summary>
        /// The context-forwarding continuation given to RouteForTestState inside the tuple. It
        /// differs from ComposedFirstAdapter only in which composition creates it.
        /// </summary>
        [Serializable]
        internal sealed class ComposedFallbackFirstAdapter : FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>
        {
            public HttpFunc next;

            internal ComposedFallbackFirstAdapter(HttpFunc next)
            {
                this.next = next;
            }

            public override Task<FSharpOption<HttpContext>> Invoke(HttpContext ctx)
            {
                return next.Invoke(ctx);
            }
        }

        [Serializable]
        internal sealed class ComposedFallbackSecondAdapter : FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>
        {
            public HttpFunc next;

            internal ComposedFallbackSecondAdapter(HttpFunc next)
            {
                this.next = next;
            }

            public override Task<FSharpOption<HttpContext>> Invoke(HttpContext ctx)
            {
                return next.Invoke(ctx);
            }
        }

        [Serializable]
        internal sealed class TertiaryRouteHandler : OptimizedClosures.FSharpFunc<HttpFunc, HttpContext, Task<FSharpOption<HttpContext>>>
        {
            internal TertiaryRouteHandler()
            {
            }

            internal static readonly TertiaryRouteHandler Instance = new TertiaryRouteHandler();

            public override Task<FSharpOption<HttpContext>> Invoke(HttpFunc next, HttpContext ctx)
            {
                // Another exact-path matcher, using a third StringCache entry.
                return Giraffe.Routing.route(StringCache.abe(-388418012), next, ctx);
            }
        }

        [Serializable]
        internal sealed class ComposedTertiaryHandler : OptimizedClosures.FSharpFunc<HttpFunc, HttpContext, Task<FSharpOption<HttpContext>>>
        {
            internal ComposedTertiaryHandler()
            {
            }

            internal static readonly ComposedTertiaryHandler Instance = new ComposedTertiaryHandler();

            public override Task<FSharpOption<HttpContext>> Invoke(HttpFunc next, HttpContext ctx)
            {
                // Same two-step order as ComposedHandler2, with RouteForUnschedule as the first step.
                return FSharpFunc<HttpFunc, HttpContext>.InvokeFast(
                    RouteForUnschedule(new Tuple<HttpFunc, HttpContext>(new ComposedTertiaryFirstAdapter(next), ctx)),
                    new ComposedTertiarySecondAdapter(next),
                    ctx);
            }
        }

        /// <summary>
        /// The continuation that goes into RouteForUnschedule's tuple. It calls next with the
        /// context unchanged.
        /// </summary>
        [Serializable]
        internal sealed class ComposedTertiaryFirstAdapter : FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>
        {
            public HttpFunc next;

            internal ComposedTertiaryFirstAdapter(HttpFunc next)
            {
                this.next = next;
            }

            public override Task<FSharpOption<HttpContext>> Invoke(HttpContext ctx)
            {
                return next.Invoke(ctx);
            }
        }

        [Serializable]
        internal sealed class ComposedTertiarySecondAdapter : FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>
        {
            public HttpFunc next;

            internal ComposedTertiarySecondAdapter(HttpFunc next)
            {
                this.next = next;
            }

            public override Task<FSharpOption<HttpContext>> Invoke(HttpContext ctx)
            {
                return next.Invoke(ctx);
            }
        }

        [Serializable]
        internal sealed partial class ParsingErrorFactory : FSharpFunc<string, HttpHandler>
        {
            /// <summary>
            /// Its type maps a string to a complete HttpHandler. UnscheduleRequestHandler's
            /// parsingErrorHandler field has the same type.
            /// </summary>
            internal ParsingErrorFactory()
            {
            }

            internal static readonly ParsingErrorFactory Instance = new ParsingErrorFactory();
        }

        [Serializable]
        internal sealed partial class UnscheduleRequestHandler2 : OptimizedClosures.FSharpFunc<ApiTypes.UnscheduleRequest, HttpFunc, HttpContext, Task<FSharpOption<HttpContext>>>
        {
            /// <summary>
            /// A curried closure that takes an UnscheduleRequest first, then next and ctx.
            /// Supplying only the request gives an HttpHandler.
            /// </summary>
            internal UnscheduleRequestHandler2()
            {
            }

            internal static readonly UnscheduleRequestHandler2 Instance = new UnscheduleRequestHandler2();
        }

        [Serializable]
        internal sealed partial class UnscheduleRequestHandler : OptimizedClosures.FSharpFunc<HttpFunc, HttpContext, Task<FSharpOption<HttpContext>>>
        {
            /// <summary>
            /// Turns a string into a handler. This is the same shape as ParsingErrorFactory, so
            /// that closure fits this field.
            /// </summary>
            public FSharpFunc<string, HttpHandler> parsingErrorHandler;

            /// <summary>
            /// Turns a parsed UnscheduleRequest into a handler. This is the same shape as
            /// UnscheduleRequestHandler2 once only its first argument is applied.
            /// </summary>
            public FSharpFunc<ApiTypes.UnscheduleRequest, HttpHandler> successHandler;
        }
    }
}
