/*
 * Defines closure objects that each act as a Giraffe HTTP handler: a function that takes the next
 * continuation and the request context and returns a task of an optional context, where None means
 * the request was not handled. Most of them derive from OptimizedClosures.FSharpFunc, so both
 * arguments can be passed in one call instead of through an intermediate curried closure. Captured
 * data sits in public fields set by the constructor, and classes without fields are reused through
 * a static Instance. ComposeHandler ties the pieces together: it wraps next, asks
 * RouteForStatePoll for a handler, and runs that handler with next passed through an adapter.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using HttpFunc = Microsoft.FSharp.Core.FSharpFunc<Microsoft.AspNetCore.Http.HttpContext, System.Threading.Tasks.Task<Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Http.HttpContext>>>;
using HttpHandler = Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<Microsoft.AspNetCore.Http.HttpContext, System.Threading.Tasks.Task<Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Http.HttpContext>>>, Microsoft.FSharp.Core.FSharpFunc<Microsoft.AspNetCore.Http.HttpContext, System.Threading.Tasks.Task<Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Http.HttpContext>>>>;

namespace Renvato
{
    public static partial class ServerCommand
    {
        [Serializable]
        internal sealed partial class EventQueueFunc : OptimizedClosures.FSharpFunc<HttpFunc, HttpContext, Task<FSharpOption<HttpContext>>>
        {
            /// <summary>
            /// Event queue captured when the closure is built, assigned once by the constructor.
            /// </summary>
            public FSharpx.Collections.Queue<State.Event> dataObj;

            internal EventQueueFunc(FSharpx.Collections.Queue<State.Event> dataObj)
            {
                this.dataObj = dataObj;
            }
        }

        [Serializable]
        internal sealed class TestStateJsonHandler : OptimizedClosures.FSharpFunc<HttpFunc, HttpContext, Task<FSharpOption<HttpContext>>>
        {
            /// <summary>
            /// State value written as the response body every time this handler runs.
            /// </summary>
            public State.TestState dataObj;

            internal TestStateJsonHandler(State.TestState dataObj)
            {
                this.dataObj = dataObj;
            }

            public override Task<FSharpOption<HttpContext>> Invoke(HttpFunc next, HttpContext ctx)
            {
                // Ignores next, because WriteJsonAsync serializes the state, sets the JSON content
                // type and writes the response itself, so no later handler in the pipeline is
                // called.
                return Giraffe.HttpContextExtensions.WriteJsonAsync<State.TestState>(ctx, dataObj);
            }
        }

        [Serializable]
        internal sealed class CheckKeyHandler : OptimizedClosures.FSharpFunc<HttpFunc, HttpContext, Task<FSharpOption<HttpContext>>>
        {
            /// <summary>
            /// One shared instance is enough because the handler holds no state.
            /// </summary>
            internal static readonly CheckKeyHandler Instance = new CheckKeyHandler();

            internal CheckKeyHandler()
            {
            }

            public override Task<FSharpOption<HttpContext>> Invoke(HttpFunc next, HttpContext ctx)
            {
                // Passes null as the first argument to checkKey along with the same next and
                // context, so checkKey decides whether next runs.
                return checkKey(null, next, ctx);
            }
        }

        [Serializable]
        internal sealed class ChooseHandlersOptimized : FSharpFunc<HttpFunc, HttpFunc>
        {
            /// <summary>
            /// Candidate handlers, which choose tries in list order.
            /// </summary>
            public FSharpList<HttpHandler> handlers;

            internal ChooseHandlersOptimized(FSharpList<HttpHandler> handlers)
            {
                this.handlers = handlers;
            }

            public override HttpFunc Invoke(HttpFunc next)
            {
                // Giraffe choose runs each handler with next and returns the first result that is
                // Some. If every handler yields None, the combined function also yields None,
                // which lets an outer choose try its other branches.
                return Giraffe.Core.choose(handlers, next);
            }
        }

        [Serializable]
        internal sealed class RouteHandler : OptimizedClosures.FSharpFunc<HttpFunc, HttpContext, Task<FSharpOption<HttpContext>>>
        {
            internal static readonly RouteHandler Instance = new RouteHandler();

            internal RouteHandler()
            {
            }

            public override Task<FSharpOption<HttpContext>> Invoke(HttpFunc next, HttpContext ctx)
            {
                // Matches the request path exactly against the string returned by StringCache.abe
                // for this fixed key. On a match next runs; otherwise the result is None, so a
                // surrounding choose moves on.
                return Giraffe.Routing.route(StringCache.abe(-388425717), next, ctx);
            }
        }

        [Serializable]
        internal sealed partial class IdentityHandler : OptimizedClosures.FSharpFunc<HttpFunc, HttpContext, Task<FSharpOption<HttpContext>>>
        {
            internal static readonly IdentityHandler Instance = new IdentityHandler();

            internal IdentityHandler()
            {
            }
        }

        [Serializable]
        internal sealed class ComposeHandler : OptimizedClosures.FSharpFunc<HttpFunc, HttpContext, Task<FSharpOption<HttpContext>>>
        {
            internal static readonly ComposeHandler Instance = new ComposeHandler();

            internal ComposeHandler()
            {
            }

            public override Task<FSharpOption<HttpContext>> Invoke(HttpFunc next, HttpContext ctx)
            {
                // The continuation is wrapped in its own closure object and paired with the
                // context before it is handed to RouteForStatePoll.
                var routeArgs = new Tuple<HttpFunc, HttpContext>(new NextFuncWrapper(next), ctx);
                // RouteForStatePoll builds the handler to run for this request from that pair.
                var handler = RouteForStatePoll(routeArgs);
                // InvokeFast applies both arguments in one call when the handler is an optimized
                // two-argument closure, and otherwise applies them one at a time. Here next is
                // wrapped in a separate adapter object.
                return FSharpFunc<HttpFunc, HttpContext>.InvokeFast(handler, new NextFuncAdapter(next), ctx);
            }
        }

        [Serializable]
        internal sealed class ChooseHandlers : FSharpFunc<HttpFunc, HttpFunc>
        {
            /// <summary>
            /// Candidate handlers. List order decides which one wins when several could handle the
            /// request.
            /// </summary>
            public FSharpList<HttpHandler> handlers;

            internal ChooseHandlers(FSharpList<HttpHandler> handlers)
            {
                this.handlers = handlers;
            }

            public override HttpFunc Invoke(HttpFunc next)
            {
                // Same combination as ChooseHandlersOptimized: the first handler that returns Some
                // produces the result.
                return Giraffe.Core.choose(handlers, next);
            }
        }

        [Serializable]
        internal sealed class NextFuncWrapper : FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>
        {
            public HttpFunc next;

            internal NextFuncWrapper(HttpFunc next)
            {
                this.next = next;
            }

            /// <summary>
            /// Forwards the context unchanged to the wrapped continuation, so calling the wrapper
            /// behaves exactly like calling next.
            /// </summary>
            public override Task<FSharpOption<HttpContext>> Invoke(HttpContext ctx)
            {
                return next.Invoke(ctx);
            }
        }

        [Serializable]
        internal sealed class NextFuncAdapter : FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>
        {
            public HttpFunc next;

            internal NextFuncAdapter(HttpFunc next)
            {
                this.next = next;
            }

            /// <summary>
            /// Also forwards unchanged to next. It differs from NextFuncWrapper only in being a
            /// distinct type and object.
            /// </summary>
            public override Task<FSharpOption<HttpContext>> Invoke(HttpContext ctx)
            {
                return next.Invoke(ctx);
            }
        }
    }
}
