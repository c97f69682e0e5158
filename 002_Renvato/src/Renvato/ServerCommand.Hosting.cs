/*
 * Gives the server's F# pipeline and host builder concrete function objects, written as C#
 * classes. Exceptions go through ErrorHandlerClosure to errorHandler. Small handler closures clear
 * the response, set status 500 or 400, or write a captured value as JSON. TestStartDispatcher
 * turns a test request and suite into a TestStart action on the shared store. The static
 * configurer classes mostly forward host setup to the configure members of ServerCommand, while
 * logging and listen protocols are set inline.
 */
using System;
using Giraffe;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Cors.Infrastructure;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Server.Kestrel.Core;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using HttpFunc = Microsoft.FSharp.Core.FSharpFunc<Microsoft.AspNetCore.Http.HttpContext, System.Threading.Tasks.Task<Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Http.HttpContext>>>;
using HttpFuncResult = System.Threading.Tasks.Task<Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Http.HttpContext>>;

namespace Renvato
{
    public static partial class ServerCommand
    {
        // ---------------------------------
        // Error handler
        // ---------------------------------

        internal sealed partial class ErrorHandlerClosure : OptimizedClosures.FSharpFunc<Exception, ILogger, FSharpFunc<HttpFunc, HttpFunc>>
        {
            /// <summary>
            /// The two-argument Invoke lets F# callers apply the exception and the logger in one
            /// call instead of through a chain of one-argument functions.
            /// </summary>
            public override FSharpFunc<HttpFunc, HttpFunc> Invoke(Exception ex, ILogger logger)
            {
                return errorHandler(ex, logger);
            }
        }

        internal sealed class ClearResponseHandler : OptimizedClosures.FSharpFunc<HttpFunc, HttpContext, HttpFuncResult>
        {
            internal static readonly ClearResponseHandler Instance = new ClearResponseHandler();

            internal ClearResponseHandler()
            {
            }

            /// <summary>
            /// Clear drops the status, headers and body already set, so the error response does not
            /// mix with a partly built one. ASP.NET Core throws if the response has already
            /// started.
            /// </summary>
            public override HttpFuncResult Invoke(HttpFunc next, HttpContext ctx)
            {
                ctx.Response.Clear();
                return next.Invoke(ctx);
            }
        }

        internal sealed class ServerErrorHandler : OptimizedClosures.FSharpFunc<HttpFunc, HttpContext, HttpFuncResult>
        {
            internal static readonly ServerErrorHandler Instance = new ServerErrorHandler();

            internal ServerErrorHandler()
            {
            }

            /// <summary>
            /// Only the status code is set here; passing the context to next leaves the body to a
            /// later handler.
            /// </summary>
            public override HttpFuncResult Invoke(HttpFunc next, HttpContext ctx)
            {
                ctx.Response.StatusCode = 500;
                return next.Invoke(ctx);
            }
        }

        internal sealed class BadRequestHandler : OptimizedClosures.FSharpFunc<HttpFunc, HttpContext, HttpFuncResult>
        {
            internal static readonly BadRequestHandler Instance = new BadRequestHandler();

            internal BadRequestHandler()
            {
            }

            public override HttpFuncResult Invoke(HttpFunc next, HttpContext ctx)
            {
                ctx.Response.StatusCode = 400;
                return next.Invoke(ctx);
            }
        }

        internal sealed class JsonResponseHandler<T> : OptimizedClosures.FSharpFunc<HttpFunc, HttpContext, HttpFuncResult>
        {
            /// <summary>
            /// The value to serialize is captured when the handler is built and written on every
            /// invocation.
            /// </summary>
            public T message;

            internal JsonResponseHandler(T message)
            {
                this.message = message;
            }

            /// <summary>
            /// Next is not called, so this handler ends the chain, and the result of the JSON write
            /// is returned as the chain's result.
            /// </summary>
            public override HttpFuncResult Invoke(HttpFunc next, HttpContext ctx)
            {
                return ctx.WriteJsonAsync(message);
            }
        }

        // ---------------------------------
        // Tests
        // ---------------------------------

        internal sealed class TestStartDispatcher : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            public ServerTypes.TestRequest request;
            public FSharpx.Collections.Queue<TestTypes.Unit> suite;
            public FSharpOption<State.TestSources> source;
            public bool shouldSubmit;

            internal TestStartDispatcher(ServerTypes.TestRequest request, FSharpx.Collections.Queue<TestTypes.Unit> suite, FSharpOption<State.TestSources> source, bool shouldSubmit)
            {
                this.request = request;
                this.suite = suite;
                this.source = source;
                this.shouldSubmit = shouldSubmit;
            }

            /// <summary>
            /// The dispatch happens as soon as this function is applied to unit, not when the
            /// returned async runs. The returned Zero async does nothing when it is started.
            /// </summary>
            public override FSharpAsync<Unit> Invoke(Unit unitVar)
            {
                Redux.Types.IStore<State.AppState, State.Actions> store = State.store;
                FSharpOption<string> path = request.pathValue;
                // The processor count is read anew on each invocation and passed wrapped in Some.
                int systemValue = SystemInfo.@get().cpuProcessorCount;
                // The optional path and custom name come straight from the request, and
                // shouldSubmit is forwarded unchanged.
                store.Dispatch(State.Actions.NewTestStart(new State.TestStartAction(suite, source, path, FSharpOption<int>.Some(systemValue), request.customNameValue, shouldSubmit)));
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
        }

        internal sealed class SensorNameFilter : FSharpFunc<TestTypes.SensorData, bool>
        {
            public string sensorName;

            internal SensorNameFilter(string sensorName)
            {
                this.sensorName = sensorName;
            }

            public override bool Invoke(TestTypes.SensorData x)
            {
                // string.Equals is ordinal and case-sensitive, so "Temp" does not match "temp".
                // Two null names compare equal.
                return string.Equals(x.sensor, sensorName);
            }
        }

        internal sealed class SensorReadingsSelector : FSharpFunc<TestTypes.SensorData, FSharpList<double>>
        {
            internal static readonly SensorReadingsSelector Instance = new SensorReadingsSelector();

            internal SensorReadingsSelector()
            {
            }

            public override FSharpList<double> Invoke(TestTypes.SensorData x)
            {
                // The readings list is returned as held in x; F# lists are immutable, so callers
                // cannot change it.
                return x.readings;
            }
        }

        // ---------------------------------
        // Config and Main
        // ---------------------------------

        internal static class CorsPolicyConfigurer
        {
            /// <summary>
            /// These configurer classes take one argument and return void, so their Invoke methods
            /// fit the Action&lt;T&gt; callbacks that the host builder APIs accept.
            /// </summary>
            internal static void Invoke(CorsPolicyBuilder builder)
            {
                configureCors(builder);
            }
        }

        internal static class HttpProtocolsConfigurer
        {
            internal static void Invoke(ListenOptions listenOptions)
            {
                // This lets each connection on the endpoint use either HTTP/1.1 or HTTP/2.
                listenOptions.Protocols = HttpProtocols.Http1AndHttp2;
            }
        }

        internal static class ApplicationConfigurer
        {
            internal static void Invoke(IApplicationBuilder app)
            {
                configureApp(app);
            }
        }

        internal static class AppConfigurationConfigurer
        {
            internal static void Invoke(IConfigurationBuilder config)
            {
                configureAppConfiguration(config);
            }
        }

        internal static class ServicesConfigurer
        {
            internal static void Invoke(IServiceCollection services)
            {
                configureServices(services);
            }
        }

        internal static class LoggingConfigurer
        {
            internal static void Invoke(ILoggingBuilder builder)
            {
                // Clearing first removes the framework's default providers, so console logging is
                // the only output added here.
                builder.ClearProviders();
                builder.AddConsole();
            }
        }

        internal static class KestrelConfigurer
        {
            internal static void Invoke(KestrelServerOptions kestrel)
            {
                configureKestrel(kestrel);
            }
        }
    }
}
