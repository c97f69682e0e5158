// Stand-in for the Giraffe package (F# functional web framework on ASP.NET Core), which no registry
// serves: the members the program calls, doing real routing, composition, JSON binding and writing.
// An HttpHandler is FSharpFunc<HttpFunc, HttpFunc>; an HttpFunc returns Some ctx when handled and
// None to skip to the next choice.
using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using HttpFunc = Microsoft.FSharp.Core.FSharpFunc<Microsoft.AspNetCore.Http.HttpContext, System.Threading.Tasks.Task<Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Http.HttpContext>>>;
using HttpHandler = Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<Microsoft.AspNetCore.Http.HttpContext, System.Threading.Tasks.Task<Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Http.HttpContext>>>, Microsoft.FSharp.Core.FSharpFunc<Microsoft.AspNetCore.Http.HttpContext, System.Threading.Tasks.Task<Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Http.HttpContext>>>>;

namespace Giraffe
{
    public static class Json
    {
        public interface ISerializer
        {
            Task SerializeToStreamAsync<T>(T x, Stream stream);
            Task<T> DeserializeAsync<T>(Stream stream);
        }
    }

    public static class Core
    {
        internal static Task<FSharpOption<HttpContext>> Skip => Task.FromResult<FSharpOption<HttpContext>>(null);

        internal static HttpFunc Func(Func<HttpContext, Task<FSharpOption<HttpContext>>> f) => FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>.FromConverter(new Converter<HttpContext, Task<FSharpOption<HttpContext>>>(f));

        internal static HttpHandler Handler(Func<HttpFunc, HttpContext, Task<FSharpOption<HttpContext>>> f) =>
            FSharpFunc<HttpFunc, HttpFunc>.FromConverter(next => Func(ctx => f(next, ctx)));

        /// <summary>Ends the pipeline: the request counts as handled.</summary>
        public static HttpFunc earlyReturn => Func(ctx => Task.FromResult(FSharpOption<HttpContext>.Some(ctx)));

        /// <summary>The &gt;=&gt; operator as a curried value: the second runs only when the first calls its next.</summary>
        public static FSharpFunc<HttpHandler, FSharpFunc<HttpHandler, HttpHandler>> op_GreaterEqualsGreater =>
            FSharpFunc<HttpHandler, FSharpFunc<HttpHandler, HttpHandler>>.FromConverter(first =>
                FSharpFunc<HttpHandler, HttpHandler>.FromConverter(second =>
                    FSharpFunc<HttpFunc, HttpFunc>.FromConverter(next => first.Invoke(second.Invoke(next)))));

        /// <summary>Tries the handlers in order; the first that gives Some wins, and None means none matched.</summary>
        public static HttpFunc choose(FSharpList<HttpHandler> handlers, HttpFunc next)
        {
            return Func(async ctx =>
            {
                foreach (HttpHandler handler in handlers)
                {
                    FSharpOption<HttpContext> result = await handler.Invoke(next).Invoke(ctx);
                    if (result != null) return result;
                }
                return null;
            });
        }

        private static HttpHandler Method(string method) =>
            Handler((next, ctx) => HttpMethods.Equals(ctx.Request.Method, method) ? next.Invoke(ctx) : Skip);

        public static HttpHandler GET => Method("GET");
        public static HttpHandler POST => Method("POST");
        public static HttpHandler PUT => Method("PUT");
        public static HttpHandler PATCH => Method("PATCH");
        public static HttpHandler DELETE => Method("DELETE");

        public static HttpHandler setStatusCode(int statusCode) =>
            Handler((next, ctx) => { ctx.Response.StatusCode = statusCode; return next.Invoke(ctx); });

        /// <summary>Writes the text as text/plain in UTF-8 and ends the pipeline.</summary>
        public static HttpHandler text(string str) =>
            Handler(async (next, ctx) =>
            {
                ctx.Response.ContentType = "text/plain; charset=utf-8";
                byte[] bytes = System.Text.Encoding.UTF8.GetBytes(str);
                ctx.Response.ContentLength = bytes.Length;
                await ctx.Response.Body.WriteAsync(bytes, 0, bytes.Length);
                return FSharpOption<HttpContext>.Some(ctx);
            });
    }

    public static class HttpContextExtensions
    {
        public static FSharpResult<string, string> GetRequestHeader(this HttpContext ctx, string key)
        {
            if (ctx.Request.Headers.TryGetValue(key, out var values) && values.Count > 0)
                return FSharpResult<string, string>.NewOk(values.ToString());
            return FSharpResult<string, string>.NewError($"HTTP request header '{key}' is missing.");
        }

        public static Json.ISerializer GetJsonSerializer(this HttpContext ctx) =>
            ctx.RequestServices.GetRequiredService<Json.ISerializer>();

        /// <summary>Serializes with the registered Json.ISerializer into the response and ends the pipeline.</summary>
        public static async Task<FSharpOption<HttpContext>> WriteJsonAsync<T>(this HttpContext ctx, T dataObj)
        {
            ctx.Response.ContentType = "application/json; charset=utf-8";
            await ctx.GetJsonSerializer().SerializeToStreamAsync<T>(dataObj, ctx.Response.Body);
            return FSharpOption<HttpContext>.Some(ctx);
        }

        /// <summary>Reads the request body with the registered Json.ISerializer.</summary>
        public static Task<T> BindJsonAsync<T>(this HttpContext ctx) =>
            ctx.GetJsonSerializer().DeserializeAsync<T>(ctx.Request.Body);
    }

    public static class Routing
    {
        private const string RouteKey = "giraffe_route";

        /// <summary>The request path less the prefixes that enclosing subRoutes matched.</summary>
        private static string NextPartOfPath(HttpContext ctx)
        {
            string path = ctx.Request.Path.ToString();
            return ctx.Items.TryGetValue(RouteKey, out object prefix) ? path.Substring(((string)prefix).Length) : path;
        }

        public static Task<FSharpOption<HttpContext>> route(string path, HttpFunc next, HttpContext ctx) =>
            string.Equals(NextPartOfPath(ctx), path, StringComparison.Ordinal) ? next.Invoke(ctx) : Core.Skip;

        /// <summary>Matches the path against the format and hands the parsed argument to the handler.
        /// Formats: %s string, %i/%d int, %b bool, %O a Guid (or any text for other types).</summary>
        public static HttpHandler routef<A, B, C, D, T>(PrintfFormat<A, B, C, D, T> path, FSharpFunc<T, HttpHandler> routeHandler)
        {
            string pattern = "^" + Regex.Replace(Regex.Escape(path.Value), "%[sidbO]", m => m.Value switch
            {
                "%i" or "%d" => "(-?\\d+)",
                "%b" => "(true|false)",
                _ => "([^/]+)",
            }) + "$";
            return Core.Handler((next, ctx) =>
            {
                Match m = Regex.Match(NextPartOfPath(ctx), pattern, RegexOptions.IgnoreCase);
                if (!m.Success) return Core.Skip;
                if (!TryParse(m.Groups[1].Value, out T arg)) return Core.Skip;
                return routeHandler.Invoke(arg).Invoke(next).Invoke(ctx);
            });
        }

        private static bool TryParse<T>(string s, out T value)
        {
            object parsed = null;
            Type t = typeof(T);
            if (t == typeof(Guid)) { if (Guid.TryParse(s, out Guid g)) parsed = g; }
            else if (t == typeof(int)) { if (int.TryParse(s, out int i)) parsed = i; }
            else if (t == typeof(long)) { if (long.TryParse(s, out long l)) parsed = l; }
            else if (t == typeof(bool)) { if (bool.TryParse(s, out bool b)) parsed = b; }
            else parsed = Uri.UnescapeDataString(s);
            value = parsed is T v ? v : default;
            return parsed is T;
        }

        /// <summary>Matches a path prefix; the inner routes see the path without it.</summary>
        public static HttpHandler subRoute(string path, HttpHandler handler) =>
            Core.Handler(async (next, ctx) =>
            {
                string rest = NextPartOfPath(ctx);
                if (!rest.StartsWith(path, StringComparison.Ordinal)) return null;
                ctx.Items.TryGetValue(RouteKey, out object saved);
                ctx.Items[RouteKey] = ((string)saved ?? string.Empty) + path;
                FSharpOption<HttpContext> result = await handler.Invoke(next).Invoke(ctx);
                if (saved == null) ctx.Items.Remove(RouteKey); else ctx.Items[RouteKey] = saved;
                return result;
            });
    }

    public static class HttpStatusCodeHandlers
    {
        public static class RequestErrors
        {
            /// <summary>404 with the value written as JSON (Giraffe's negotiation with no Accept header).</summary>
            public static HttpHandler NOT_FOUND<T>(T x) =>
                Core.Handler((next, ctx) => { ctx.Response.StatusCode = 404; return ctx.WriteJsonAsync(x); });
        }
    }

    /// <summary>Runs an HttpHandler as ASP.NET Core middleware; a request no handler takes goes on to the next middleware.</summary>
    public class GiraffeMiddleware
    {
        private readonly RequestDelegate next;
        private readonly HttpFunc func;

        public GiraffeMiddleware(RequestDelegate next, HttpHandler handler)
        {
            this.next = next;
            this.func = handler.Invoke(Core.earlyReturn);
        }

        public async Task Invoke(HttpContext ctx)
        {
            FSharpOption<HttpContext> result = await func.Invoke(ctx);
            if (result == null) await next(ctx);
        }
    }

    /// <summary>Turns an exception from the pipeline into the error handler's response.</summary>
    public class GiraffeErrorHandlerMiddleware
    {
        private readonly RequestDelegate next;
        private readonly FSharpFunc<Exception, FSharpFunc<ILogger, HttpHandler>> errorHandler;
        private readonly ILoggerFactory loggerFactory;

        public GiraffeErrorHandlerMiddleware(RequestDelegate next, FSharpFunc<Exception, FSharpFunc<ILogger, HttpHandler>> errorHandler, ILoggerFactory loggerFactory)
        {
            this.next = next;
            this.errorHandler = errorHandler;
            this.loggerFactory = loggerFactory;
        }

        public async Task Invoke(HttpContext ctx)
        {
            try
            {
                await next(ctx);
            }
            catch (Exception ex)
            {
                ILogger logger = loggerFactory.CreateLogger<GiraffeErrorHandlerMiddleware>();
                HttpHandler handler = FSharpFunc<Exception, ILogger>.InvokeFast(errorHandler, ex, logger);
                await handler.Invoke(Core.earlyReturn).Invoke(ctx);
            }
        }
    }

    public static class Middleware
    {
        public static void UseGiraffe(this IApplicationBuilder builder, HttpHandler handler) =>
            builder.UseMiddleware<GiraffeMiddleware>(handler);

        public static IApplicationBuilder UseGiraffeErrorHandler(this IApplicationBuilder builder, FSharpFunc<Exception, FSharpFunc<ILogger, HttpHandler>> handler) =>
            builder.UseMiddleware<GiraffeErrorHandlerMiddleware>(handler);
    }
}
