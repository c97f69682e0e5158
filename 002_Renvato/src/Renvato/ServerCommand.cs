/*
 * Serves the HTTP API of a test runner built on Giraffe handlers. A POST to start a test goes
 * through postTestHandler, which checks that a Diagnostic request carries a source id.
 * BuildTestRun then picks the test queue and source, starts the run in the background and replies
 * at once with the current test state as JSON. checkKey guards routes by comparing the
 * Authorization header with the key held in State.store, which the test runner also reads. The
 * remaining members supply route handlers, error handling, CORS rules and configuration sources
 * for the host.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Cors.Infrastructure;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.FileProviders;
using Microsoft.Extensions.Logging;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using HttpFunc = Microsoft.FSharp.Core.FSharpFunc<Microsoft.AspNetCore.Http.HttpContext, System.Threading.Tasks.Task<Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Http.HttpContext>>>;
using HttpHandler = Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<Microsoft.AspNetCore.Http.HttpContext, System.Threading.Tasks.Task<Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Http.HttpContext>>>, Microsoft.FSharp.Core.FSharpFunc<Microsoft.AspNetCore.Http.HttpContext, System.Threading.Tasks.Task<Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Http.HttpContext>>>>;

namespace Renvato
{
    public static partial class ServerCommand
    {
        /// <summary>
        /// Native readiness probe. The entry point is called with cdecl, and the bool result is
        /// marshaled by default as a 4-byte Win32 BOOL.
        /// </summary>
        [DllImport("nb.dll", EntryPoint = "s1", CallingConvention = CallingConvention.Cdecl)]
        public static extern bool IsNativeReady();

        /// <summary>
        /// Composes left to right: the response is first set to 400, and then the message of any
        /// type T is written as the JSON body.
        /// </summary>
        public static HttpHandler parsingError<T>(T message)
        {
            return FSharpFunc<HttpHandler, HttpHandler>.InvokeFast<HttpHandler>(
                Giraffe.Core.op_GreaterEqualsGreater,
                BadRequestHandler.Instance,
                new JsonResponseHandler<T>(message));
        }

        /// <summary>
        /// The unitVar argument is not read. The first switch maps the group tag to its suite, and
        /// any unlisted tag falls back to the Cpu suite.
        /// </summary>
        internal static HttpHandler BuildTestRun(ServerTypes.TestRequest request, Unit unitVar)
        {
            FSharpx.Collections.Queue<TestTypes.Unit> queue;
            switch (request.testGroupValue.Tag)
            {
                case TestTypes.Group.Tags.Gpu:
                    queue = TestRunner.suiteFromGroup(TestTypes.Group.Gpu);
                    break;
                case TestTypes.Group.Tags.Memory:
                    queue = TestRunner.suiteFromGroup(TestTypes.Group.Memory);
                    break;
                case TestTypes.Group.Tags.Storage:
                    queue = TestRunner.suiteFromGroup(TestTypes.Group.Storage);
                    break;
                case TestTypes.Group.Tags.All:
                    queue = TestRunner.suiteFromGroup(TestTypes.Group.All);
                    break;
                case TestTypes.Group.Tags.All_No_Gpu:
                    queue = TestRunner.suiteFromGroup(TestTypes.Group.All_No_Gpu);
                    break;
                case TestTypes.Group.Tags.All_Reduced_Gpu:
                    queue = TestRunner.suiteFromGroup(TestTypes.Group.All_Reduced_Gpu);
                    break;
                case TestTypes.Group.Tags.All_No_3d:
                    queue = TestRunner.suiteFromGroup(TestTypes.Group.All_No_3d);
                    break;
                case TestTypes.Group.Tags.Bottleneck:
                    queue = TestRunner.suiteFromGroup(TestTypes.Group.Bottleneck);
                    break;
                case TestTypes.Group.Tags.Diagnostic:
                    queue = TestRunner.suiteFromGroup(TestTypes.Group.Diagnostic);
                    break;
                case TestTypes.Group.Tags.Cpu:
                default:
                    queue = TestRunner.suiteFromGroup(TestTypes.Group.Cpu);
                    break;
            }

            // Only the All variants, All_No_3d and Diagnostic get a source. Every other group runs
            // with None.
            FSharpOption<State.TestSources> source;
            switch (request.testGroupValue.Tag)
            {
                case TestTypes.Group.Tags.All:
                case TestTypes.Group.Tags.All_No_Gpu:
                case TestTypes.Group.Tags.All_Reduced_Gpu:
                    source = FSharpOption<State.TestSources>.Some(State.TestSources.User);
                    break;
                case TestTypes.Group.Tags.All_No_3d:
                    source = FSharpOption<State.TestSources>.Some(State.TestSources.Scheduled);
                    break;
                case TestTypes.Group.Tags.Diagnostic:
                    // Precondition: sourceIdValue must be Some here, because .Value is read
                    // unchecked. postTestHandler ensures this for Diagnostic requests.
                    source = FSharpOption<State.TestSources>.Some(State.TestSources.NewGuided(request.sourceIdValue.Value));
                    break;
                default:
                    source = FSharpOption<State.TestSources>.None;
                    break;
            }

            // A key is made when the caller asked to submit a User-sourced run, or for any
            // Diagnostic run. For example, All with shouldSubmit true gives true, while All_No_3d
            // gives Scheduled, which is not User, so false. F# None is null, so the null check
            // must come before source.Value.
            bool makeKey =
                (request.shouldSubmitValue && source != null && source.Value.Equals(State.TestSources.User))
                || request.testGroupValue.Equals(TestTypes.Group.Diagnostic);

            // Delay wraps the dispatcher so that no work happens until Start. Start then queues
            // the run on the thread pool and does not wait for it.
            FSharpAsync<Unit> run = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(
                new TestStartDispatcher(request, queue, source, makeKey));
            FSharpAsync.Start(run, FSharpOption<CancellationToken>.None);

            // The state is read right after Start, so the reply may not yet show the run's own
            // changes.
            return new TestStateJsonHandler(State.store.GetState().Test);
        }

        public static HttpHandler postTestHandler(ServerTypes.TestRequest request)
        {
            // Only Diagnostic requests need a source id. A None or empty string is rejected with a
            // 400 before any run starts.
            if (request.testGroupValue.Tag == TestTypes.Group.Tags.Diagnostic)
            {
                bool missing = request.sourceIdValue == null
                    || string.Equals(request.sourceIdValue.Value, string.Empty);
                if (missing)
                {
                    return parsingError<string>("Missing bottleneck value");
                }
            }
            return BuildTestRun(request, null);
        }

        /// <summary>
        /// Keeps the entries whose name matches, flattens their readings and scans for the largest
        /// one. For example, readings [3.5, 7.0, 2.0] give 7.0 and [-5, -2] give -2. No match, or
        /// any exception, gives 0.0.
        /// </summary>
        internal static double MaxSensorValue(FSharpList<TestTypes.SensorData> sensorData, string sensorName)
        {
            try
            {
                FSharpList<double> values = ListModule.Collect(
                    SensorReadingsSelector.Instance,
                    ListModule.Filter(new SensorNameFilter(sensorName), sensorData));
                if (values.IsEmpty)
                {
                    // The throw is caught below, so an empty selection turns into the 0.0
                    // fallback.
                    throw new ArgumentException("Input list is empty or invalid");
                }

                double maxSoFar = values.Head;
                FSharpList<double> lst = values.Tail;
                while (!lst.IsEmpty)
                {
                    double current = lst.Head;
                    if (current > maxSoFar)
                    {
                        maxSoFar = current;
                    }
                    lst = lst.Tail;
                }

                return maxSoFar;
            }
            catch (Exception)
            {
                return 0.0;
            }
        }

        public static Task<FSharpOption<HttpContext>> checkKey(Unit unitVar0, HttpFunc next, HttpContext ctx)
        {
            // GetRequestHeader returns an Error result when the header is absent. That case takes
            // the final branch.
            FSharpResult<string, string> result = Giraffe.HttpContextExtensions.GetRequestHeader(ctx, "Authorization");
            if (result.IsOk)
            {
                string apiKey = result.ResultValue;
                // The whole header value must equal the stored key exactly, with no scheme prefix
                // stripped.
                if (string.Equals(apiKey, State.store.GetState().Key))
                {
                    // Only a match passes the context on to the rest of the pipeline.
                    return next.Invoke(ctx);
                }
                ctx.Response.StatusCode = 401;
                // earlyReturn ends the pipeline with the 401 already set, so next is never called.
                return Giraffe.Core.earlyReturn.Invoke(ctx);
            }
            ctx.Response.StatusCode = 401;
            return Giraffe.Core.earlyReturn.Invoke(ctx);
        }

        public static HttpHandler routes
        {
            get { return RouteModule.Pipeline; }
        }

        /// <summary>
        /// The Route* factories ignore their input tuple and return a fixed handler. RouteForGuid
        /// is the only one that captures a value.
        /// </summary>
        internal static HttpHandler RouteForStatePoll(Tuple<HttpFunc, HttpContext> input)
        {
            return IdentityHandler.Instance;
        }

        internal static HttpHandler RouteForRunStatus(Tuple<HttpFunc, HttpContext> input)
        {
            return EmptyRouteHandler.EmptyRouteHandlerInstance;
        }

        internal static HttpHandler RouteForResults(Tuple<HttpFunc, HttpContext> input)
        {
            return PassThroughHandler2.PassThroughHandlerInstance;
        }

        internal static HttpHandler RouteForSensors(Tuple<HttpFunc, HttpContext> input)
        {
            return IdentityHandler2.IdentityHandlerInstance;
        }

        internal static HttpHandler RouteForGuid(Guid guid, Tuple<HttpFunc, HttpContext> input)
        {
            return new GuidClosure(guid);
        }

        internal static HttpHandler RouteForSettings(Tuple<HttpFunc, HttpContext> input)
        {
            return ComposeHandlers.Instance;
        }

        /// <summary>
        /// This returns the same handler instance as RouteForSettings.
        /// </summary>
        internal static HttpHandler RouteForHistory(Tuple<HttpFunc, HttpContext> input)
        {
            return ComposeHandlers.Instance;
        }

        internal static HttpHandler RouteForCancel(Tuple<HttpFunc, HttpContext> input)
        {
            return PassThroughHandler3.Instance;
        }

        internal static HttpHandler RouteForExport(Tuple<HttpFunc, HttpContext> input)
        {
            return EmptyHandler.Instance;
        }

        public static HttpHandler webApp
        {
            get { return RouteModule.ApiHandler; }
        }

        /// <summary>
        /// The exception is logged first. The handlers then run left to right: clear the response,
        /// set the server error and write ex.Message as plain text.
        /// </summary>
        public static HttpHandler errorHandler(Exception ex, ILogger logger)
        {
            logger.LogError(ex, "An unhandled exception has occurred while executing the request.");
            HttpHandler resetAndFail = FSharpFunc<HttpHandler, HttpHandler>.InvokeFast<HttpHandler>(
                Giraffe.Core.op_GreaterEqualsGreater,
                ClearResponseHandler.Instance,
                ServerErrorHandler.Instance);
            return FSharpFunc<HttpHandler, HttpHandler>.InvokeFast<HttpHandler>(
                Giraffe.Core.op_GreaterEqualsGreater,
                resetAndFail,
                Giraffe.Core.text(ex.Message));
        }

        public static void configureCors(CorsPolicyBuilder builder)
        {
            // Only the two listed origins are allowed. For those origins, any HTTP method and any
            // request header is accepted.
            builder.WithOrigins(new[] { "http://localhost:3000", "https://bench-app.example" })
                .AllowAnyMethod()
                .AllowAnyHeader();
        }

        public static void configureAppConfiguration(IConfigurationBuilder config)
        {
            // The JSON source added next resolves its path through this provider. optional: true
            // means a file that is not found causes no error.
            config.SetFileProvider(new NullFileProvider());
            config.AddJsonFile("appsettings.json", optional: true, reloadOnChange: false);
        }

        internal sealed partial class ErrorHandlerClosure : OptimizedClosures.FSharpFunc<Exception, ILogger, HttpHandler>
        {
            internal ErrorHandlerClosure()
            {
            }

            /// <summary>
            /// A single shared instance. The closure holds no state, so one object serves every
            /// use.
            /// </summary>
            internal static readonly ErrorHandlerClosure Instance = new ErrorHandlerClosure();
        }
    }
}
