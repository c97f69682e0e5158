/*
 * Builds the Giraffe request pipeline pieces for the notes routes out of F# function objects. Each
 * handler takes the next HttpFunc and the HttpContext and returns a task of an optional context,
 * where None means the request was not handled. Handlers with no fields are kept as one shared
 * Instance each, while factories create a fresh handler that holds its captured value. Route
 * handlers get an inner handler from RouteForHistory, RouteForCancel or RouteForNotes, giving it a
 * forwarder and the context, then run it with a fallback forwarder that leads to the same next
 * step. List handlers delegate to Giraffe's choose.
 */
using Microsoft.FSharp.Core;
using System;
using Microsoft.FSharp.Collections;
using Microsoft.AspNetCore.Http;
using System.Threading.Tasks;
using HttpFuncResult = System.Threading.Tasks.Task<Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Http.HttpContext>>;
using HttpFunc = Microsoft.FSharp.Core.FSharpFunc<Microsoft.AspNetCore.Http.HttpContext, System.Threading.Tasks.Task<Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Http.HttpContext>>>;
using HttpHandler = Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<Microsoft.AspNetCore.Http.HttpContext, System.Threading.Tasks.Task<Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Http.HttpContext>>>, Microsoft.FSharp.Core.FSharpFunc<Microsoft.AspNetCore.Http.HttpContext, System.Threading.Tasks.Task<Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Http.HttpContext>>>>;

namespace Renvato {
  public static partial class ServerCommand
  {
    internal sealed partial class HandlerListChain : FSharpFunc<HttpFunc, HttpFunc>
    {
      public override HttpFunc Invoke(HttpFunc next)
      {
        // choose tries the stored handlers in list order with the same next and returns the first
        // Some result; an empty list yields None, so the request falls through to whatever
        // follows.
        return Giraffe.Core.choose(handlers, next);
      }
    }

    internal sealed partial class ComposeHandlers : OptimizedClosures.FSharpFunc<HttpFunc, HttpContext, HttpFuncResult>
    {
      internal ComposeHandlers()
      {
      }

      /// <summary>
      /// The type holds no fields, so this one object serves every use.
      /// </summary>
      internal static readonly ComposeHandlers Instance = new ComposeHandlers();
    }

    internal sealed class ChainedHandler2 : OptimizedClosures.FSharpFunc<HttpFunc, HttpContext, HttpFuncResult>
    {
      internal ChainedHandler2()
      {
      }

      internal static readonly ChainedHandler2 Instance = new ChainedHandler2();

      public override HttpFuncResult Invoke(HttpFunc next, HttpContext ctx)
      {
        // InvokeFast applies the HttpHandler returned by RouteForHistory to the fallback forwarder
        // and ctx in one call. Both forwarders wrap the same next, so whichever one the inner
        // handler continues through, control reaches the same following step.
        return FSharpFunc<HttpFunc, HttpContext>.InvokeFast<HttpFuncResult>(
          RouteForHistory(new Tuple<HttpFunc, HttpContext>(new NextHandlerForwarder(next), ctx)),
          new FallbackForwarder(next),
          ctx);
      }
    }

    /// <summary>
    /// Wraps next so it can travel in the tuple given to RouteForHistory; Invoke only delegates to
    /// it.
    /// </summary>
    internal sealed class NextHandlerForwarder : HttpFunc
    {
      public HttpFunc next;

      internal NextHandlerForwarder(HttpFunc next)
      {
        this.next = next;
      }

      public override HttpFuncResult Invoke(HttpContext ctx)
      {
        return next.Invoke(ctx);
      }
    }

    internal sealed class FallbackForwarder : HttpFunc
    {
      public HttpFunc next;

      internal FallbackForwarder(HttpFunc next)
      {
        this.next = next;
      }

      public override HttpFuncResult Invoke(HttpContext ctx)
      {
        return next.Invoke(ctx);
      }
    }

    internal sealed class RouteHandler2 : OptimizedClosures.FSharpFunc<HttpFunc, HttpContext, HttpFuncResult>
    {
      internal RouteHandler2()
      {
      }

      internal static readonly RouteHandler2 Instance = new RouteHandler2();

      public override HttpFuncResult Invoke(HttpFunc next, HttpContext ctx)
      {
        // route passes the request on to next only when the request path equals the cached string
        // exactly; otherwise it returns None, letting an enclosing choose try another handler.
        return Giraffe.Routing.route(StringCache.abe(-388417854), next, ctx);
      }
    }

    /// <summary>
    /// Same behaviour as HandlerListChain, with the list supplied at construction.
    /// </summary>
    internal sealed class ChooseHandlerList : FSharpFunc<HttpFunc, HttpFunc>
    {
      public FSharpList<HttpHandler> handlers;

      internal ChooseHandlerList(FSharpList<HttpHandler> handlers)
      {
        this.handlers = handlers;
      }

      public override HttpFunc Invoke(HttpFunc next)
      {
        return Giraffe.Core.choose(handlers, next);
      }
    }

    internal sealed partial class PassThroughHandler3 : OptimizedClosures.FSharpFunc<HttpFunc, HttpContext, HttpFuncResult>
    {
      internal PassThroughHandler3()
      {
      }

      internal static readonly PassThroughHandler3 Instance = new PassThroughHandler3();
    }

    internal sealed class ChainedRouteHandler : OptimizedClosures.FSharpFunc<HttpFunc, HttpContext, HttpFuncResult>
    {
      internal ChainedRouteHandler()
      {
      }

      internal static readonly ChainedRouteHandler Instance = new ChainedRouteHandler();

      public override HttpFuncResult Invoke(HttpFunc next, HttpContext ctx)
      {
        // Same shape as ChainedHandler2, but the inner handler comes from RouteForCancel and the
        // two forwarders are its own types, both wrapping the same next.
        return FSharpFunc<HttpFunc, HttpContext>.InvokeFast<HttpFuncResult>(
          RouteForCancel(new Tuple<HttpFunc, HttpContext>(new NextHandlerForwarderB(next), ctx)),
          new FallbackForwarderB(next),
          ctx);
      }
    }

    internal sealed class NextHandlerForwarderB : HttpFunc
    {
      public HttpFunc next;

      internal NextHandlerForwarderB(HttpFunc next)
      {
        this.next = next;
      }

      public override HttpFuncResult Invoke(HttpContext ctx)
      {
        return next.Invoke(ctx);
      }
    }

    internal sealed class FallbackForwarderB : HttpFunc
    {
      public HttpFunc next;

      internal FallbackForwarderB(HttpFunc next)
      {
        this.next = next;
      }

      public override HttpFuncResult Invoke(HttpContext ctx)
      {
        return next.Invoke(ctx);
      }
    }

    internal sealed class GuidHandlerFactory2 : FSharpFunc<Guid, HttpHandler>
    {
      internal GuidHandlerFactory2()
      {
      }

      internal static readonly GuidHandlerFactory2 Instance = new GuidHandlerFactory2();

      /// <summary>
      /// Each call returns a new GuidHandler2 capturing this value, so concurrent requests never
      /// share a guid through the factory.
      /// </summary>
      public override HttpHandler Invoke(Guid guid)
      {
        return new GuidHandler2(guid);
      }
    }

    internal sealed class GuidHandler2 : OptimizedClosures.FSharpFunc<HttpFunc, HttpContext, HttpFuncResult>
    {
      public Guid guid;

      internal GuidHandler2(Guid guid)
      {
        this.guid = guid;
      }

      public override HttpFuncResult Invoke(HttpFunc next, HttpContext ctx)
      {
        // RouteForNotes also receives the captured guid, so the handler it returns acts on that
        // identifier; the fallback forwarder again reaches the same next.
        return FSharpFunc<HttpFunc, HttpContext>.InvokeFast<HttpFuncResult>(
          RouteForNotes(guid, new Tuple<HttpFunc, HttpContext>(new GuidForwarder(next), ctx)),
          new GuidFallbackForwarder(next),
          ctx);
      }
    }

    /// <summary>
    /// Passed inside the tuple to RouteForNotes; Invoke only delegates to next.
    /// </summary>
    internal sealed class GuidForwarder : HttpFunc
    {
      public HttpFunc next;

      internal GuidForwarder(HttpFunc next)
      {
        this.next = next;
      }

      public override HttpFuncResult Invoke(HttpContext ctx)
      {
        return next.Invoke(ctx);
      }
    }

    /// <summary>
    /// Supplied as the continuation when the RouteForNotes handler runs; Invoke only delegates to
    /// next.
    /// </summary>
    internal sealed class GuidFallbackForwarder : HttpFunc
    {
      public HttpFunc next;

      internal GuidFallbackForwarder(HttpFunc next)
      {
        this.next = next;
      }

      public override HttpFuncResult Invoke(HttpContext ctx)
      {
        return next.Invoke(ctx);
      }
    }

    internal sealed partial class PathHandlerFactory : FSharpFunc<string, HttpHandler>
    {
      internal PathHandlerFactory()
      {
      }

      /// <summary>
      /// One shared object; each call with a string yields an HttpHandler.
      /// </summary>
      internal static readonly PathHandlerFactory Instance = new PathHandlerFactory();
    }

    internal sealed partial class NotesGuidHandler : OptimizedClosures.FSharpFunc<ApiTypes.NotesRequest, HttpFunc, HttpContext, HttpFuncResult>
    {
      /// <summary>
      /// Captured at construction; the handler itself takes a NotesRequest, next and context as its
      /// three arguments.
      /// </summary>
      public Guid guid;

      internal NotesGuidHandler(Guid guid)
      {
        this.guid = guid;
      }
    }

    internal sealed partial class NotesRequestHandler : OptimizedClosures.FSharpFunc<HttpFunc, HttpContext, HttpFuncResult>
    {
      /// <summary>
      /// Makes an HttpHandler from a string; kept alongside successHandler, which makes one from a
      /// NotesRequest.
      /// </summary>
      public FSharpFunc<string, HttpHandler> parsingErrorHandler;

      public FSharpFunc<ApiTypes.NotesRequest, HttpHandler> successHandler;

      internal NotesRequestHandler(FSharpFunc<string, HttpHandler> parsingErrorHandler, FSharpFunc<ApiTypes.NotesRequest, HttpHandler> successHandler)
      {
        this.parsingErrorHandler = parsingErrorHandler;
        // Both handlers are stored as given, so the choice between them is made when the request
        // is handled, not here.
        this.successHandler = successHandler;
      }
    }
  }
}
