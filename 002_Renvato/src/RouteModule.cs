using System;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Renvato;
using HttpHandler = Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<Microsoft.AspNetCore.Http.HttpContext, System.Threading.Tasks.Task<Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Http.HttpContext>>>, Microsoft.FSharp.Core.FSharpFunc<Microsoft.AspNetCore.Http.HttpContext, System.Threading.Tasks.Task<Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Http.HttpContext>>>>;

/// <summary>
/// Structure of the routes
/// </summary>
internal static class RouteModule
{
    internal static readonly HttpHandler Pipeline;

    internal static readonly HttpHandler ApiHandler;

    static RouteModule()
    {
        // Each method branch begins with a method filter, so a request of another method skips the
        // whole branch; inside a branch, routes are tried top to bottom and the first match wins.
        HttpHandler getRoutes = Compose(Giraffe.Core.GET, new ServerCommand.ChooseHandlers(Handlers(
            Compose(ServerCommand.RouteHandler.Instance, ServerCommand.ComposeHandler.Instance),
            Compose(ServerCommand.RouteKeyHandler.RouteKeyHandlerInstance, ServerCommand.ComposeRoutesHandler.ComposeRoutesHandlerInstance),
            Compose(ServerCommand.RouteKeyAltHandler.RouteKeyAltHandlerInstance, ServerCommand.ChainRoutesHandler.ChainRoutesHandlerInstance),
            Compose(ServerCommand.RouteKeyFinalHandler.RouteKeyFinalHandlerInstance, ServerCommand.FilterRoutesHandler.FilterRoutesHandlerInstance),
            Compose(ServerCommand.RouteKeyLastHandler.RouteKeyLastHandlerInstance, ServerCommand.MergeRoutesHandler.MergeRoutesHandlerInstance),
            GuidRoute(StringCache.abe(-388428858) + "/%O", ServerCommand.GuidHandlerFactory.GuidFactoryInstance))));

        HttpHandler postRoutes = Compose(Giraffe.Core.POST, new ServerCommand.ChooseHandler(Handlers(
            Compose(ServerCommand.RoutePathHandler.RoutePathInstance, ServerCommand.ParsingHandler.ParsingHandlerInstance),
            Compose(ServerCommand.RouteFallbackHandler.RouteFallbackInstance, ServerCommand.ComposedHandler.ComposedHandlerInstance),
            Compose(ServerCommand.ExportRouteInvoker.Instance, ServerCommand.ExportRouteComposer.Instance),
            Compose(ServerCommand.StressRouteInvoker.Instance, ServerCommand.StressRouteComposer.Instance),
            Compose(ServerCommand.StaticRouteHandler.Instance, ServerCommand.ComposedRouteHandler.Instance),
            Compose(ServerCommand.StaticRouteAltHandler.Instance, ServerCommand.ComposedRouteAltHandler.Instance))));

        HttpHandler putRoutes = Compose(Giraffe.Core.PUT, new ServerCommand.HandlerListChain(Handlers(
            Compose(ServerCommand.StaticRouteHandlerC.Instance, ServerCommand.ChainedHandler2.Instance))));

        HttpHandler patchRoutes = Compose(Giraffe.Core.PATCH, new ServerCommand.ChooseHandlerList(Handlers(
            Compose(ServerCommand.RouteHandler2.Instance, ServerCommand.ChainedRouteHandler.Instance),
            GuidRoute(StringCache.abe(-388428841) + "/%O", ServerCommand.GuidHandlerFactory2.Instance))));

        HttpHandler deleteRoutes = Compose(Giraffe.Core.DELETE, new ServerCommand.ChoiceHandler(Handlers(
            Compose(ServerCommand.FixedRouteHandler.Instance, ServerCommand.ComposedHandler2.Instance),
            GuidRoute(StringCache.abe(-388428858) + "/%O", ServerCommand.DeleteResultByIdHandler.Instance),
            Compose(ServerCommand.SecondaryRouteHandler.Instance, ServerCommand.ComposedFallbackHandler.Instance),
            Compose(ServerCommand.TertiaryRouteHandler.Instance, ServerCommand.ComposedTertiaryHandler.Instance))));

        // Tried in order until one handler returns a context; the not-found handler is last so it
        // only answers when no method branch matched.
        FSharpList<HttpHandler> methodRoutes = Handlers(
            getRoutes,
            postRoutes,
            putRoutes,
            patchRoutes,
            deleteRoutes,
            Giraffe.HttpStatusCodeHandlers.RequestErrors.NOT_FOUND<string>(StringCache.abe(-388428802)));

        // The key check is composed ahead of the method dispatch, so a request that fails it never
        // reaches any route or the not-found reply.
        Pipeline = Compose(ServerCommand.CheckKeyHandler.Instance, new ServerCommand.ChooseHandlersOptimized(methodRoutes));
        // Mounts the command routes under a path prefix, which is stripped before the inner routes
        // are matched.
        ApiHandler = Giraffe.Routing.subRoute(StringCache.abe(-388429042), ServerCommand.routes);
    }

    /// <summary>
    /// Giraffe's &gt;=&gt; operator: the second handler runs only if the first returns a context,
    /// and a skip from the first ends the pair.
    /// </summary>
    private static HttpHandler Compose(HttpHandler first, HttpHandler second) =>
        FSharpFunc<HttpHandler, HttpHandler>.InvokeFast<HttpHandler>(Giraffe.Core.op_GreaterEqualsGreater, first, second);

    private static FSharpList<HttpHandler> Handlers(params HttpHandler[] handlers) =>
        ListModule.OfArray(handlers);

    /// <summary>
    /// The format string is parsed as an F# printf format with one Guid placeholder; the matched
    /// segment is parsed to a Guid and passed to the handler, and a segment that is not a valid
    /// Guid does not match.
    /// </summary>
    private static HttpHandler GuidRoute(string format, FSharpFunc<Guid, HttpHandler> handler) =>
        Giraffe.Routing.routef<FSharpFunc<Guid, object>, object, object, object, Guid>(
            new PrintfFormat<FSharpFunc<Guid, object>, object, object, object, Guid>(format),
            handler);
}
