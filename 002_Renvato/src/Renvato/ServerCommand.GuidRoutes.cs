/*
 * Builds Giraffe HTTP handlers as explicit function objects. Each handler takes the next
 * continuation and an HttpContext, and returns a task whose option is Some when the request was
 * handled and None when this branch declines it. Factories turn a Guid, string or State.Event into
 * such a handler. The guid, parsing and composed handlers each pass their route function a tuple
 * of a forwarding wrapper and the context, then apply the handler it returns to a second wrapper
 * and the same context. Every wrapper shown only forwards to the continuation it captured, so both
 * paths reach the same downstream pipeline.
 */
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Renvato;

public static partial class ServerCommand
{
    internal sealed partial class NextCarrier : FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>
    {
        /// <summary>
        /// Passes the context unchanged to the stored next continuation and returns its task as is,
        /// so a None or a fault from it reaches the caller directly.
        /// </summary>
        public override Task<FSharpOption<HttpContext>> Invoke(HttpContext arg00)
        {
            return next.Invoke(arg00);
        }
    }

    /// <summary>
    /// Curried factory from a Guid to a handler; applying it only captures the value in a new
    /// GuidHandler, and no routing happens until that handler receives a continuation and a
    /// context.
    /// </summary>
    [Serializable]
    internal sealed class GuidHandlerFactory : FSharpFunc<Guid, FSharpFunc<FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>, FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>>>
    {
        [DebuggerNonUserCode]
        internal GuidHandlerFactory()
        {
        }

        /// <summary>
        /// One shared instance is enough because the factory holds no state.
        /// </summary>
        internal static readonly GuidHandlerFactory GuidFactoryInstance = new GuidHandlerFactory();

        /// <summary>
        /// Each call allocates a fresh GuidHandler, so two handlers made from the same Guid are
        /// separate objects holding equal values.
        /// </summary>
        public override FSharpFunc<FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>, FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>> Invoke(Guid guid)
        {
            return new GuidHandler(guid);
        }
    }

    [Serializable]
    internal sealed partial class GuidClosure : OptimizedClosures.FSharpFunc<FSharpFunc<HttpContext,
        Task<FSharpOption<HttpContext>>>, HttpContext, Task<FSharpOption<HttpContext>>>
    {
        /// <summary>
        /// Guid captured at construction; the field is public and writable.
        /// </summary>
        public Guid guid;

        [DebuggerNonUserCode]
        internal GuidClosure(Guid guid)
        {
            this.guid = guid;
        }
    }

    /// <summary>
    /// Handler bound to one Guid; deriving from the two-argument optimized closure lets callers
    /// supply next and ctx in one call instead of through an intermediate partial application.
    /// </summary>
    [Serializable]
    internal sealed class GuidHandler : OptimizedClosures.FSharpFunc<FSharpFunc<HttpContext,
        Task<FSharpOption<HttpContext>>>, HttpContext, Task<FSharpOption<HttpContext>>>
    {
        public Guid guid;

        [DebuggerNonUserCode]
        internal GuidHandler(Guid guid)
        {
            this.guid = guid;
        }

        public override Task<FSharpOption<HttpContext>> Invoke(FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>> next, HttpContext ctx)
        {
            // RouteForGuid receives the Guid and a tuple of a ForwardingHandler around next plus
            // ctx, and yields a handler; InvokeFast then applies that handler to a
            // PassthroughHandler around the same next and the same ctx. Because both wrappers
            // forward to one continuation, whichever one the built handler calls, the request
            // continues down the same pipeline.
            return FSharpFunc<FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>, HttpContext>.InvokeFast(RouteForGuid(guid, new Tuple<FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>, HttpContext>(new ForwardingHandler(next), ctx)), new PassthroughHandler(next), ctx);
        }
    }

    /// <summary>
    /// Continuation wrapper placed in the tuple given to RouteForGuid; it adds no behaviour beyond
    /// forwarding.
    /// </summary>
    [Serializable]
    internal sealed class ForwardingHandler : FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>
    {
        /// <summary>
        /// Hidden from debugger variable windows; holds the downstream continuation this wrapper
        /// forwards to.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>> next;

        [DebuggerNonUserCode]
        internal ForwardingHandler(FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>> next)
        {
            this.next = next;
        }

        public override Task<FSharpOption<HttpContext>> Invoke(HttpContext arg00)
        {
            return next.Invoke(arg00);
        }
    }

    /// <summary>
    /// Continuation wrapper passed as the next argument of the handler RouteForGuid returns; like
    /// ForwardingHandler it only forwards.
    /// </summary>
    [Serializable]
    internal sealed class PassthroughHandler : FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>> next;

        [DebuggerNonUserCode]
        internal PassthroughHandler(FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>> next)
        {
            this.next = next;
        }

        public override Task<FSharpOption<HttpContext>> Invoke(HttpContext arg00)
        {
            return next.Invoke(arg00);
        }
    }

    /// <summary>
    /// Stateless handler matching one fixed path, shared through RoutePathInstance.
    /// </summary>
    [Serializable]
    internal sealed class RoutePathHandler : OptimizedClosures.FSharpFunc<FSharpFunc<HttpContext,
        Task<FSharpOption<HttpContext>>>, HttpContext, Task<FSharpOption<HttpContext>>>
    {
        [DebuggerNonUserCode]
        internal RoutePathHandler()
        {
        }

        internal static readonly RoutePathHandler RoutePathInstance = new RoutePathHandler();

        public override Task<FSharpOption<HttpContext>> Invoke(FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>> next, HttpContext ctx)
        {
            // Giraffe's route calls next with ctx only when the request path equals the string
            // StringCache.abe returns for this key; otherwise it returns a completed None, so an
            // enclosing choose can try its next alternative.
            return Giraffe.Routing.route(StringCache.abe(-388417871), next, ctx);
        }
    }

    /// <summary>
    /// Combines a list of handlers into one; given the final continuation it returns a choose
    /// pipeline over them.
    /// </summary>
    [Serializable]
    internal sealed class ChooseHandler : FSharpFunc<FSharpFunc<HttpContext,
        Task<FSharpOption<HttpContext>>>, FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpList<FSharpFunc<FSharpFunc<HttpContext,
            Task<FSharpOption<HttpContext>>>, FSharpFunc<HttpContext,
            Task<FSharpOption<HttpContext>>>>> handlers;

        [DebuggerNonUserCode]
        internal ChooseHandler(FSharpList<FSharpFunc<FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>, FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>>> handlers)
        {
            this.handlers = handlers;
        }

        public override FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>> Invoke(FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>> next)
        {
            // choose tries the handlers in list order and returns the first Some result; if every
            // handler yields None, or the list is empty, the result is None.
            return Giraffe.Core.choose(handlers, next);
        }
    }

    [Serializable]
    internal sealed partial class StringHandlerFactory : FSharpFunc<string,
        FSharpFunc<FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>,
            FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>>>
    {
        [DebuggerNonUserCode]
        internal StringHandlerFactory()
        {
        }

        /// <summary>
        /// Shared stateless instance of the factory that maps a string to a handler.
        /// </summary>
        internal static readonly StringHandlerFactory StringFactoryInstance = new StringHandlerFactory();
    }

    [Serializable]
    internal sealed partial class EventHandlerFactory : FSharpFunc<State.Event, FSharpFunc<FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>, FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>>>
    {
        [DebuggerNonUserCode]
        internal EventHandlerFactory()
        {
        }

        /// <summary>
        /// Shared stateless instance of the factory that maps a State.Event to a handler.
        /// </summary>
        internal static readonly EventHandlerFactory EventFactoryInstance = new EventHandlerFactory();
    }

    [Serializable]
    internal sealed partial class ParsingClosure : OptimizedClosures.FSharpFunc<FSharpFunc<HttpContext,
        Task<FSharpOption<HttpContext>>>, HttpContext, Task<FSharpOption<HttpContext>>>
    {
        /// <summary>
        /// Function from a string to a handler, captured together with successHandler at
        /// construction.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<string, FSharpFunc<FSharpFunc<HttpContext,
            Task<FSharpOption<HttpContext>>>, FSharpFunc<HttpContext,
            Task<FSharpOption<HttpContext>>>>> parsingErrorHandler;

        /// <summary>
        /// Function from a State.Event to a handler, captured at construction.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<State.Event, FSharpFunc<FSharpFunc<HttpContext,
            Task<FSharpOption<HttpContext>>>, FSharpFunc<HttpContext,
            Task<FSharpOption<HttpContext>>>>> successHandler;

        [DebuggerNonUserCode]
        internal ParsingClosure(FSharpFunc<string, FSharpFunc<FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>, FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>>> parsingErrorHandler, FSharpFunc<State.Event, FSharpFunc<FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>, FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>>> successHandler)
        {
            this.parsingErrorHandler = parsingErrorHandler;
            this.successHandler = successHandler;
        }
    }

    /// <summary>
    /// Same shape as GuidHandler but with no captured value, shared through ParsingHandlerInstance.
    /// </summary>
    [Serializable]
    internal sealed class ParsingHandler : OptimizedClosures.FSharpFunc<FSharpFunc<HttpContext,
        Task<FSharpOption<HttpContext>>>, HttpContext, Task<FSharpOption<HttpContext>>>
    {
        [DebuggerNonUserCode]
        internal ParsingHandler()
        {
        }

        internal static readonly ParsingHandler ParsingHandlerInstance = new ParsingHandler();

        public override Task<FSharpOption<HttpContext>> Invoke(FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>> next, HttpContext ctx)
        {
            // ParsingRoute builds its handler from a tuple of a ForwardingWrapper around next and
            // ctx; InvokeFast then applies that handler to a PassthroughWrapper around the same
            // next and the same ctx, so both paths end at one continuation.
            return FSharpFunc<FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>, HttpContext>.InvokeFast(ParsingRoute(new Tuple<FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>, HttpContext>(new ForwardingWrapper(next), ctx)), new PassthroughWrapper(next), ctx);
        }
    }

    /// <summary>
    /// Forwarding wrapper placed in the tuple handed to ParsingRoute.
    /// </summary>
    [Serializable]
    internal sealed class ForwardingWrapper : FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>> next;

        [DebuggerNonUserCode]
        internal ForwardingWrapper(FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>> next)
        {
            this.next = next;
        }

        public override Task<FSharpOption<HttpContext>> Invoke(HttpContext arg00)
        {
            return next.Invoke(arg00);
        }
    }

    /// <summary>
    /// Forwarding wrapper supplied as the next argument of the handler ParsingRoute returns.
    /// </summary>
    [Serializable]
    internal sealed class PassthroughWrapper : FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>> next;

        [DebuggerNonUserCode]
        internal PassthroughWrapper(FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>> next)
        {
            this.next = next;
        }

        public override Task<FSharpOption<HttpContext>> Invoke(HttpContext arg00)
        {
            return next.Invoke(arg00);
        }
    }

    /// <summary>
    /// Stateless fixed-path handler like RoutePathHandler, keyed to a different cached string.
    /// </summary>
    [Serializable]
    internal sealed class RouteFallbackHandler : OptimizedClosures.FSharpFunc<FSharpFunc<HttpContext,
        Task<FSharpOption<HttpContext>>>, HttpContext, Task<FSharpOption<HttpContext>>>
    {
        [DebuggerNonUserCode]
        internal RouteFallbackHandler()
        {
        }

        internal static readonly RouteFallbackHandler RouteFallbackInstance = new RouteFallbackHandler();

        public override Task<FSharpOption<HttpContext>> Invoke(FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>> next, HttpContext ctx)
        {
            // Continues to next only when the request path equals the string StringCache.abe gives
            // for this key; any other path yields None.
            return Giraffe.Routing.route(StringCache.abe(-388417854), next, ctx);
        }
    }

    /// <summary>
    /// Stateless handler that runs ComposedRoute in the same two-step way as the guid and parsing
    /// handlers, shared through ComposedHandlerInstance.
    /// </summary>
    [Serializable]
    internal sealed class ComposedHandler : OptimizedClosures.FSharpFunc<FSharpFunc<HttpContext,
        Task<FSharpOption<HttpContext>>>, HttpContext, Task<FSharpOption<HttpContext>>>
    {
        [DebuggerNonUserCode]
        internal ComposedHandler()
        {
        }

        internal static readonly ComposedHandler ComposedHandlerInstance = new ComposedHandler();

        public override Task<FSharpOption<HttpContext>> Invoke(FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>> next, HttpContext ctx)
        {
            // ComposedRoute receives a NextWrapper2 around next together with ctx and returns a
            // handler, which InvokeFast applies to a FallbackWrapper around the same next and the
            // same ctx.
            return FSharpFunc<FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>, HttpContext>.InvokeFast(ComposedRoute(new Tuple<FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>, HttpContext>(new NextWrapper2(next), ctx)), new FallbackWrapper(next), ctx);
        }
    }

    /// <summary>
    /// Forwarding wrapper placed in the tuple handed to ComposedRoute.
    /// </summary>
    [Serializable]
    internal sealed class NextWrapper2 : FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>> next;

        [DebuggerNonUserCode]
        internal NextWrapper2(FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>> next)
        {
            this.next = next;
        }

        public override Task<FSharpOption<HttpContext>> Invoke(HttpContext arg00)
        {
            return next.Invoke(arg00);
        }
    }

    /// <summary>
    /// Forwarding wrapper supplied as the next argument of the handler ComposedRoute returns; it
    /// calls the same continuation as NextWrapper2.
    /// </summary>
    [Serializable]
    internal sealed class FallbackWrapper : FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>> next;

        [DebuggerNonUserCode]
        internal FallbackWrapper(FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>> next)
        {
            this.next = next;
        }

        public override Task<FSharpOption<HttpContext>> Invoke(HttpContext arg00)
        {
            return next.Invoke(arg00);
        }
    }
}
