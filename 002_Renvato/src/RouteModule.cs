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
            Compose(ServerCommand.GetRouteB.Instance, ServerCommand.GetActionB.Instance),
            Compose(ServerCommand.GetRouteC.Instance, ServerCommand.GetActionC.Instance),
            Compose(ServerCommand.GetRouteD.Instance, ServerCommand.GetActionD.Instance),
            Compose(ServerCommand.GetRouteE.Instance, ServerCommand.GetActionE.Instance),
            GuidRoute(StringCache.abe(-388428858), ServerCommand.GetRouteParamAction.Instance))));

        HttpHandler postRoutes = Compose(Giraffe.Core.POST, new ServerCommand.PostChooseHandlers(Handlers(
            Compose(ServerCommand.PostRouteA.Instance, ServerCommand.PostActionA.Instance),
            Compose(ServerCommand.PostRouteB.Instance, ServerCommand.PostActionB.Instance),
            Compose(ServerCommand.PostRouteC.Instance, ServerCommand.PostActionC.Instance),
            Compose(ServerCommand.PostRouteD.Instance, ServerCommand.PostActionD.Instance),
            Compose(ServerCommand.PostRouteE.Instance, ServerCommand.PostActionE.Instance),
            Compose(ServerCommand.ExportRouteInvoker.Instance, ServerCommand.ExportRouteComposer.Instance),
            Compose(ServerCommand.StressRouteInvoker.Instance, ServerCommand.StressRouteComposer.Instance),
            Compose(ServerCommand.StaticRouteHandler.Instance, ServerCommand.ComposedRouteHandler.Instance),
            Compose(ServerCommand.StaticRouteAltHandler.Instance, ServerCommand.ComposedRouteAltHandler.Instance))));

        HttpHandler putRoutes = Compose(Giraffe.Core.PUT, new ServerCommand.HandlerListChain(Handlers(
            Compose(ServerCommand.StaticRouteHandlerC.Instance, ServerCommand.ComposedRouteHandlerC.Instance))));

        HttpHandler patchRoutes = Compose(Giraffe.Core.PATCH, new ServerCommand.PatchChooseHandlers(Handlers(
            Compose(ServerCommand.PatchRouteA.Instance, ServerCommand.PatchActionA.Instance),
            GuidRoute(StringCache.abe(-388428841), ServerCommand.PatchRouteParamAction.Instance))));

        HttpHandler deleteRoutes = Compose(Giraffe.Core.DELETE, new ServerCommand.DeleteChooseHandlers(Handlers(
            Compose(ServerCommand.DeleteRouteA.Instance, ServerCommand.DeleteActionA.Instance),
            GuidRoute(StringCache.abe(-388428858), ServerCommand.DeleteRouteParamAction.Instance),
            Compose(ServerCommand.DeleteRouteB.Instance, ServerCommand.DeleteActionB.Instance),
            Compose(ServerCommand.DeleteRouteC.Instance, ServerCommand.DeleteActionC.Instance))));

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
