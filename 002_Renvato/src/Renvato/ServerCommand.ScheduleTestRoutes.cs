/*
 * Builds the HTTP handlers for the schedule and test endpoints of ServerCommand, plus the stored
 * handler pairs used for LogRequest. Fixed-path matchers call Giraffe's route with a path from
 * StringCache.abe and continue only on a match. Request handlers pass a failure handler and a
 * success handler to Extensions.tryBindJson. The failure side goes through parsingError with the
 * message. The success side either schedules tests and replies with the schedule, or hands a
 * TestRequest to postTestHandler. The composed handlers get an inner handler from RouteForSchedule
 * or RouteForTest and run it with thin wrappers that forward to the same next continuation.
 */
using System;
using System.Diagnostics;
using static Renvato.ApiTypes;
using Microsoft.AspNetCore.Http;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using static Renvato.ServerTypes;
using static Giraffe.Routing;
using static Microsoft.FSharp.Core.OptimizedClosures;

namespace Renvato
{
    public static partial class ServerCommand
    {
        internal sealed partial class LogRouteClosure : FSharpFunc<FSharpFunc<HttpContext, System.Threading.Tasks.Task<FSharpOption<HttpContext>>>, HttpContext, System.Threading.Tasks.Task<FSharpOption<HttpContext>>>
        {
            /// <summary>
            /// Takes the failure handler, which is chosen by an error message string, and the
            /// success handler, which is chosen by a LogRequest. They come in the same order and
            /// shape as the pairs stored by ScheduleRequestHandler and TestRequestHandler.
            /// </summary>
            [DebuggerNonUserCode]
            internal LogRouteClosure(FSharpFunc<string, FSharpFunc<FSharpFunc<HttpContext, System.Threading.Tasks.Task<FSharpOption<HttpContext>>>, FSharpFunc<HttpContext, System.Threading.Tasks.Task<FSharpOption<HttpContext>>>>> parsingErrorHandler, FSharpFunc<LogRequest, FSharpFunc<FSharpFunc<HttpContext, System.Threading.Tasks.Task<FSharpOption<HttpContext>>>, FSharpFunc<HttpContext, System.Threading.Tasks.Task<FSharpOption<HttpContext>>>>> successHandler)
            {
                this.parsingErrorHandler = parsingErrorHandler;
                this.successHandler = successHandler;
            }
        }

        /// <summary>
        /// Matches one fixed path through Giraffe's route. When the request path equals the string
        /// from StringCache.abe, the call continues to next. Otherwise the pipeline is skipped and
        /// the task yields None, so a later alternative can try the request.
        /// </summary>
        [Serializable]
        internal sealed class StaticRouteHandler : FSharpFunc<FSharpFunc<HttpContext, System.Threading.Tasks.Task<FSharpOption<HttpContext>>>, HttpContext, System.Threading.Tasks.Task<FSharpOption<HttpContext>>>
        {
            [DebuggerNonUserCode]
            internal StaticRouteHandler()
            {
            }

            public override System.Threading.Tasks.Task<FSharpOption<HttpContext>> Invoke(FSharpFunc<HttpContext, System.Threading.Tasks.Task<FSharpOption<HttpContext>>> next, HttpContext ctx)
            {
                return route(StringCache.abe(-388418012), next, ctx);
            }

            /// <summary>
            /// The class holds no fields, so one shared instance can serve every request and every
            /// thread.
            /// </summary>
            internal static readonly StaticRouteHandler Instance = new StaticRouteHandler();
        }

        /// <summary>
        /// Runs the schedule route in two steps. RouteForSchedule receives a tuple of a wrapped
        /// next and the context and returns a curried handler. That handler is then invoked with
        /// next and ctx through InvokeFast, which avoids building an intermediate closure for the
        /// partial application.
        /// </summary>
        [Serializable]
        internal sealed class ComposedRouteHandler : FSharpFunc<FSharpFunc<HttpContext, System.Threading.Tasks.Task<FSharpOption<HttpContext>>>, HttpContext, System.Threading.Tasks.Task<FSharpOption<HttpContext>>>
        {
            [DebuggerNonUserCode]
            internal ComposedRouteHandler()
            {
            }

            public override System.Threading.Tasks.Task<FSharpOption<HttpContext>> Invoke(FSharpFunc<HttpContext, System.Threading.Tasks.Task<FSharpOption<HttpContext>>> next, HttpContext ctx)
            {
                // Invokes the handler that RouteForSchedule builds from the next function and context, then
                // runs it with a second, separate wrapper around the same next, so both the
                // builder and the built handler continue to the same continuation.
                return FSharpFunc<FSharpFunc<HttpContext, System.Threading.Tasks.Task<FSharpOption<HttpContext>>>, HttpContext>.InvokeFast<System.Threading.Tasks.Task<FSharpOption<HttpContext>>>(RouteForSchedule(new System.Tuple<FSharpFunc<HttpContext, System.Threading.Tasks.Task<FSharpOption<HttpContext>>>, HttpContext>((FSharpFunc<HttpContext, System.Threading.Tasks.Task<FSharpOption<HttpContext>>>)new NextFuncWrapper2(next), ctx)), (FSharpFunc<HttpContext, System.Threading.Tasks.Task<FSharpOption<HttpContext>>>)new NextFuncAdapter2(next), ctx);
            }

            /// <summary>
            /// Stateless, so a single shared instance is reused for all calls.
            /// </summary>
            internal static readonly ComposedRouteHandler Instance = new ComposedRouteHandler();
        }

        /// <summary>
        /// An FSharpFunc wrapper for the next continuation that is given to RouteForSchedule when it builds the
        /// handler.
        /// </summary>
        [Serializable]
        internal sealed class NextFuncWrapper2 : FSharpFunc<HttpContext, System.Threading.Tasks.Task<FSharpOption<HttpContext>>>
        {
            /// <summary>
            /// The continuation that Invoke forwards to unchanged. The constructor sets it, and
            /// nothing else in this class writes it.
            /// </summary>
            public FSharpFunc<HttpContext, System.Threading.Tasks.Task<FSharpOption<HttpContext>>> next;

            [DebuggerNonUserCode]
            internal NextFuncWrapper2(FSharpFunc<HttpContext, System.Threading.Tasks.Task<FSharpOption<HttpContext>>> next)
            {
                this.next = next;
            }

            /// <summary>
            /// Passes the context straight to next and returns its task as is, so the wrapper adds
            /// no behavior. Some means the pipeline continues and None means it was skipped,
            /// exactly as next decided.
            /// </summary>
            public override System.Threading.Tasks.Task<FSharpOption<HttpContext>> Invoke(HttpContext arg00)
            {
                return next.Invoke(arg00);
            }
        }

        /// <summary>
        /// Forwarding wrapper passed as the next argument when the handler built by
        /// RouteForSchedule runs. It behaves like NextFuncWrapper2 but is a separate object around
        /// the same continuation.
        /// </summary>
        [Serializable]
        internal sealed class NextFuncAdapter2 : FSharpFunc<HttpContext, System.Threading.Tasks.Task<FSharpOption<HttpContext>>>
        {
            /// <summary>
            /// The continuation shared with the NextFuncWrapper2 built in the same
            /// ComposedRouteHandler call.
            /// </summary>
            public FSharpFunc<HttpContext, System.Threading.Tasks.Task<FSharpOption<HttpContext>>> next;

            [DebuggerNonUserCode]
            internal NextFuncAdapter2(FSharpFunc<HttpContext, System.Threading.Tasks.Task<FSharpOption<HttpContext>>> next)
            {
                this.next = next;
            }

            /// <summary>
            /// Forwards the context to next without inspecting it, so a failure or exception in
            /// next reaches the caller unchanged.
            /// </summary>
            public override System.Threading.Tasks.Task<FSharpOption<HttpContext>> Invoke(HttpContext arg00)
            {
                return next.Invoke(arg00);
            }
        }

        /// <summary>
        /// Failure handler shaped for the parsingErrorHandler slot of the binding handlers. Given
        /// an error message, it returns the handler that parsingError builds from that message.
        /// </summary>
        [Serializable]
        internal sealed class RouteParamBinder : FSharpFunc<string, FSharpFunc<FSharpFunc<HttpContext, System.Threading.Tasks.Task<FSharpOption<HttpContext>>>, FSharpFunc<HttpContext, System.Threading.Tasks.Task<FSharpOption<HttpContext>>>>>
        {
            [DebuggerNonUserCode]
            internal RouteParamBinder()
            {
            }

            /// <summary>
            /// Keeps no state, so one instance is shared.
            /// </summary>
            internal static readonly RouteParamBinder Instance = new RouteParamBinder();
            public override FSharpFunc<FSharpFunc<HttpContext, System.Threading.Tasks.Task<FSharpOption<HttpContext>>>, FSharpFunc<HttpContext, System.Threading.Tasks.Task<FSharpOption<HttpContext>>>> Invoke(string message)
            {
                // The message passes through untouched, and the type argument string fixes the
                // result type parsingError is used at.
                return parsingError<string>(message);
            }
        }

        /// <summary>
        /// Success handler for a bound ScheduleRequest. Because it takes request, next and ctx as
        /// three arguments of an optimized closure, it can still be used as the curried
        /// successHandler that ScheduleRequestHandler stores.
        /// </summary>
        [Serializable]
        internal sealed class ScheduleRequestBinder : FSharpFunc<ScheduleRequest, FSharpFunc<HttpContext, System.Threading.Tasks.Task<FSharpOption<HttpContext>>>, HttpContext, System.Threading.Tasks.Task<FSharpOption<HttpContext>>>
        {
            [DebuggerNonUserCode]
            internal ScheduleRequestBinder()
            {
            }

            internal static readonly ScheduleRequestBinder Instance = new ScheduleRequestBinder();

            /// <summary>
            /// Schedules the test run at the requested interval and answers the schedule now in
            /// force.
            /// </summary>
            public override System.Threading.Tasks.Task<FSharpOption<HttpContext>> Invoke(ScheduleRequest request, FSharpFunc<HttpContext, System.Threading.Tasks.Task<FSharpOption<HttpContext>>> next, HttpContext ctx)
            {
                // Scheduling runs first, so the state set by scheduleTests is in place when
                // getScheduledTest is read for the reply. Next is never called here, so the JSON
                // written to the response ends this branch.
                TaskSchedule.scheduleTests(request.interval);
                return Giraffe.HttpContextExtensions.WriteJsonAsync(ctx, TaskSchedule.getScheduledTest());
            }
        }

        [Serializable]
        internal sealed class ScheduleRequestHandler : FSharpFunc<FSharpFunc<HttpContext, System.Threading.Tasks.Task<FSharpOption<HttpContext>>>, HttpContext, System.Threading.Tasks.Task<FSharpOption<HttpContext>>>
        {
            /// <summary>
            /// Called with the error message when binding the ScheduleRequest fails, producing the
            /// handler that answers the request.
            /// </summary>
            public FSharpFunc<string, FSharpFunc<FSharpFunc<HttpContext, System.Threading.Tasks.Task<FSharpOption<HttpContext>>>, FSharpFunc<HttpContext, System.Threading.Tasks.Task<FSharpOption<HttpContext>>>>> parsingErrorHandler;

            /// <summary>
            /// Called with the bound ScheduleRequest to produce the handler for the success case,
            /// normally ScheduleRequestBinder.
            /// </summary>
            public FSharpFunc<ScheduleRequest, FSharpFunc<FSharpFunc<HttpContext, System.Threading.Tasks.Task<FSharpOption<HttpContext>>>, FSharpFunc<HttpContext, System.Threading.Tasks.Task<FSharpOption<HttpContext>>>>> successHandler;

            [DebuggerNonUserCode]
            internal ScheduleRequestHandler(FSharpFunc<string, FSharpFunc<FSharpFunc<HttpContext, System.Threading.Tasks.Task<FSharpOption<HttpContext>>>, FSharpFunc<HttpContext, System.Threading.Tasks.Task<FSharpOption<HttpContext>>>>> parsingErrorHandler, FSharpFunc<ScheduleRequest, FSharpFunc<FSharpFunc<HttpContext, System.Threading.Tasks.Task<FSharpOption<HttpContext>>>, FSharpFunc<HttpContext, System.Threading.Tasks.Task<FSharpOption<HttpContext>>>>> successHandler)
            {
                this.parsingErrorHandler = parsingErrorHandler;
                this.successHandler = successHandler;
            }

            /// <summary>
            /// Gives both handlers, next and ctx to Extensions.tryBindJson with ScheduleRequest as
            /// the type. That call decides which of the two handlers runs, and this class adds
            /// nothing around it.
            /// </summary>
            public override System.Threading.Tasks.Task<FSharpOption<HttpContext>> Invoke(FSharpFunc<HttpContext, System.Threading.Tasks.Task<FSharpOption<HttpContext>>> next, HttpContext ctx)
            {
                return Extensions.tryBindJson<ScheduleRequest>(parsingErrorHandler, successHandler, next, ctx);
            }
        }

        /// <summary>
        /// Same matcher as StaticRouteHandler, but for a second cached path. A request only reaches
        /// next when its path equals that string, and otherwise the task yields None.
        /// </summary>
        [Serializable]
        internal sealed class StaticRouteAltHandler : FSharpFunc<FSharpFunc<HttpContext, System.Threading.Tasks.Task<FSharpOption<HttpContext>>>, HttpContext, System.Threading.Tasks.Task<FSharpOption<HttpContext>>>
        {
            [DebuggerNonUserCode]
            internal StaticRouteAltHandler()
            {
            }

            public override System.Threading.Tasks.Task<FSharpOption<HttpContext>> Invoke(FSharpFunc<HttpContext, System.Threading.Tasks.Task<FSharpOption<HttpContext>>> next, HttpContext ctx)
            {
                return route(StringCache.abe(-388417672), next, ctx);
            }

            /// <summary>
            /// Stateless, shared single instance.
            /// </summary>
            internal static readonly StaticRouteAltHandler Instance = new StaticRouteAltHandler();
        }

        /// <summary>
        /// Runs the test route. RouteForTest builds the inner handler from a wrapped next and the
        /// context. That handler is then applied to an adapter around the same next and the same
        /// context.
        /// </summary>
        [Serializable]
        internal sealed class ComposedRouteAltHandler : FSharpFunc<FSharpFunc<HttpContext, System.Threading.Tasks.Task<FSharpOption<HttpContext>>>, HttpContext, System.Threading.Tasks.Task<FSharpOption<HttpContext>>>
        {
            [DebuggerNonUserCode]
            internal ComposedRouteAltHandler()
            {
            }

            public override System.Threading.Tasks.Task<FSharpOption<HttpContext>> Invoke(FSharpFunc<HttpContext, System.Threading.Tasks.Task<FSharpOption<HttpContext>>> next, HttpContext ctx)
            {
                // Same shape as ComposedRouteHandler, but the handler is built by RouteForTest and the
                // wrappers are NextFuncWrapperB and NextFuncAdapterB; both wrappers forward to the
                // one next that was passed in.
                return FSharpFunc<FSharpFunc<HttpContext, System.Threading.Tasks.Task<FSharpOption<HttpContext>>>, HttpContext>.InvokeFast<System.Threading.Tasks.Task<FSharpOption<HttpContext>>>(RouteForTest(new System.Tuple<FSharpFunc<HttpContext, System.Threading.Tasks.Task<FSharpOption<HttpContext>>>, HttpContext>((FSharpFunc<HttpContext, System.Threading.Tasks.Task<FSharpOption<HttpContext>>>)new NextFuncWrapperB(next), ctx)), (FSharpFunc<HttpContext, System.Threading.Tasks.Task<FSharpOption<HttpContext>>>)new NextFuncAdapterB(next), ctx);
            }

            /// <summary>
            /// One shared instance, since the class holds no fields.
            /// </summary>
            internal static readonly ComposedRouteAltHandler Instance = new ComposedRouteAltHandler();
        }

        /// <summary>
        /// Forwarding wrapper placed in the tuple given to RouteForTest. Its Invoke simply calls
        /// the stored next.
        /// </summary>
        [Serializable]
        internal sealed class NextFuncWrapperB : FSharpFunc<HttpContext, System.Threading.Tasks.Task<FSharpOption<HttpContext>>>
        {
            /// <summary>
            /// Continuation captured at construction and invoked on every call.
            /// </summary>
            public FSharpFunc<HttpContext, System.Threading.Tasks.Task<FSharpOption<HttpContext>>> next;

            [DebuggerNonUserCode]
            internal NextFuncWrapperB(FSharpFunc<HttpContext, System.Threading.Tasks.Task<FSharpOption<HttpContext>>> next)
            {
                this.next = next;
            }

            public override System.Threading.Tasks.Task<FSharpOption<HttpContext>> Invoke(HttpContext arg00)
            {
                // Returns next's task directly, without awaiting it, so timing and errors come
                // from next alone.
                return next.Invoke(arg00);
            }
        }

        /// <summary>
        /// Second forwarding wrapper for the test route, passed as next when the built handler
        /// runs. It holds the same continuation as NextFuncWrapperB.
        /// </summary>
        [Serializable]
        internal sealed class NextFuncAdapterB : FSharpFunc<HttpContext, System.Threading.Tasks.Task<FSharpOption<HttpContext>>>
        {
            public FSharpFunc<HttpContext, System.Threading.Tasks.Task<FSharpOption<HttpContext>>> next;

            [DebuggerNonUserCode]
            internal NextFuncAdapterB(FSharpFunc<HttpContext, System.Threading.Tasks.Task<FSharpOption<HttpContext>>> next)
            {
                this.next = next;
            }

            public override System.Threading.Tasks.Task<FSharpOption<HttpContext>> Invoke(HttpContext arg00)
            {
                // Pure pass-through. Whatever next returns, Some or None, is the result.
                return next.Invoke(arg00);
            }
        }

        /// <summary>
        /// Failure handler for the test route's binding. Like RouteParamBinder, it maps an error
        /// message to the handler built by parsingError.
        /// </summary>
        [Serializable]
        internal sealed class RouteParamBinderB : FSharpFunc<string, FSharpFunc<FSharpFunc<HttpContext, System.Threading.Tasks.Task<FSharpOption<HttpContext>>>, FSharpFunc<HttpContext, System.Threading.Tasks.Task<FSharpOption<HttpContext>>>>>
        {
            [DebuggerNonUserCode]
            internal RouteParamBinderB()
            {
            }

            internal static readonly RouteParamBinderB Instance = new RouteParamBinderB();
            public override FSharpFunc<FSharpFunc<HttpContext, System.Threading.Tasks.Task<FSharpOption<HttpContext>>>, FSharpFunc<HttpContext, System.Threading.Tasks.Task<FSharpOption<HttpContext>>>> Invoke(string message)
            {
                // No check on the message, so an empty or null string is handed to parsingError as
                // it is.
                return parsingError<string>(message);
            }
        }

        /// <summary>
        /// Success handler for a bound TestRequest. Unlike ScheduleRequestBinder, it does no work
        /// itself. It returns the handler built by postTestHandler, which then receives next and
        /// ctx.
        /// </summary>
        [Serializable]
        internal sealed class TestRequestBinder : FSharpFunc<TestRequest, FSharpFunc<FSharpFunc<HttpContext, System.Threading.Tasks.Task<FSharpOption<HttpContext>>>, FSharpFunc<HttpContext, System.Threading.Tasks.Task<FSharpOption<HttpContext>>>>>
        {
            [DebuggerNonUserCode]
            internal TestRequestBinder()
            {
            }

            internal static readonly TestRequestBinder Instance = new TestRequestBinder();

            public override FSharpFunc<FSharpFunc<HttpContext, System.Threading.Tasks.Task<FSharpOption<HttpContext>>>, FSharpFunc<HttpContext, System.Threading.Tasks.Task<FSharpOption<HttpContext>>>> Invoke(TestRequest request)
            {
                // The request is only passed along here. Any validation or side effect belongs to
                // the handler postTestHandler returns.
                return postTestHandler(request);
            }
        }

        [Serializable]
        internal sealed class TestRequestHandler : FSharpFunc<FSharpFunc<HttpContext, System.Threading.Tasks.Task<FSharpOption<HttpContext>>>, HttpContext, System.Threading.Tasks.Task<FSharpOption<HttpContext>>>
        {
            /// <summary>
            /// Turns a binding error message into the handler that answers the request.
            /// </summary>
            public FSharpFunc<string, FSharpFunc<FSharpFunc<HttpContext, System.Threading.Tasks.Task<FSharpOption<HttpContext>>>, FSharpFunc<HttpContext, System.Threading.Tasks.Task<FSharpOption<HttpContext>>>>> parsingErrorHandler;

            /// <summary>
            /// Turns a bound TestRequest into the handler run on success, normally
            /// TestRequestBinder.
            /// </summary>
            public FSharpFunc<TestRequest, FSharpFunc<FSharpFunc<HttpContext, System.Threading.Tasks.Task<FSharpOption<HttpContext>>>, FSharpFunc<HttpContext, System.Threading.Tasks.Task<FSharpOption<HttpContext>>>>> successHandler;

            [DebuggerNonUserCode]
            internal TestRequestHandler(FSharpFunc<string, FSharpFunc<FSharpFunc<HttpContext, System.Threading.Tasks.Task<FSharpOption<HttpContext>>>, FSharpFunc<HttpContext, System.Threading.Tasks.Task<FSharpOption<HttpContext>>>>> parsingErrorHandler, FSharpFunc<TestRequest, FSharpFunc<FSharpFunc<HttpContext, System.Threading.Tasks.Task<FSharpOption<HttpContext>>>, FSharpFunc<HttpContext, System.Threading.Tasks.Task<FSharpOption<HttpContext>>>>> successHandler)
            {
                this.parsingErrorHandler = parsingErrorHandler;
                this.successHandler = successHandler;
            }

            public override System.Threading.Tasks.Task<FSharpOption<HttpContext>> Invoke(FSharpFunc<HttpContext, System.Threading.Tasks.Task<FSharpOption<HttpContext>>> next, HttpContext ctx)
            {
                // Delegates the binding to Extensions.tryBindJson with TestRequest as the type.
                // Which stored handler runs is decided inside that call.
                return Extensions.tryBindJson<TestRequest>(parsingErrorHandler, successHandler, next, ctx);
            }
        }

        /// <summary>
        /// Third fixed-path matcher, using its own cached path from StringCache.abe. It continues
        /// to next only on an exact match and otherwise yields None.
        /// </summary>
        [Serializable]
        internal sealed class StaticRouteHandlerC : FSharpFunc<FSharpFunc<HttpContext, System.Threading.Tasks.Task<FSharpOption<HttpContext>>>, HttpContext, System.Threading.Tasks.Task<FSharpOption<HttpContext>>>
        {
            [DebuggerNonUserCode]
            internal StaticRouteHandlerC()
            {
            }

            public override System.Threading.Tasks.Task<FSharpOption<HttpContext>> Invoke(FSharpFunc<HttpContext, System.Threading.Tasks.Task<FSharpOption<HttpContext>>> next, HttpContext ctx)
            {
                return route(StringCache.abe(-388417871), next, ctx);
            }

            /// <summary>
            /// Stateless, so a single instance is shared.
            /// </summary>
            internal static readonly StaticRouteHandlerC Instance = new StaticRouteHandlerC();
        }

        [Serializable]
        internal sealed partial class HandlerListChain : FSharpFunc<FSharpFunc<HttpContext, System.Threading.Tasks.Task<FSharpOption<HttpContext>>>, FSharpFunc<HttpContext, System.Threading.Tasks.Task<FSharpOption<HttpContext>>>>
        {
            /// <summary>
            /// The handlers given to the constructor. Each element maps a next function to a
            /// handler, the same shape as this class itself.
            /// </summary>
            public FSharpList<FSharpFunc<FSharpFunc<HttpContext, System.Threading.Tasks.Task<FSharpOption<HttpContext>>>, FSharpFunc<HttpContext, System.Threading.Tasks.Task<FSharpOption<HttpContext>>>>> handlers;

            [DebuggerNonUserCode]
            internal HandlerListChain(FSharpList<FSharpFunc<FSharpFunc<HttpContext, System.Threading.Tasks.Task<FSharpOption<HttpContext>>>, FSharpFunc<HttpContext, System.Threading.Tasks.Task<FSharpOption<HttpContext>>>>> handlers)
            {
                this.handlers = handlers;
            }
        }
    }
}
