using System;
using System.Threading.Tasks;
using Microsoft.FSharp.Core;
using Microsoft.AspNetCore.Http;
using Giraffe;

namespace Renvato
{
    public static partial class Extensions
    {
        public static async Task<FSharpOption<HttpContext>> tryBindJson<T>(FSharpFunc<string, FSharpFunc<FSharpFunc<HttpContext,Task<FSharpOption<HttpContext>>>, FSharpFunc<HttpContext,Task<FSharpOption<HttpContext>>>>> parsingErrorHandler, FSharpFunc<T,FSharpFunc<FSharpFunc<HttpContext,Task<FSharpOption<HttpContext>>>,FSharpFunc<HttpContext,Task<FSharpOption<HttpContext>>>>> successHandler, FSharpFunc<HttpContext,Task<FSharpOption<HttpContext>>> next, HttpContext ctx)
        {
            T canGet;
            try
            {
                // Any exception from binding, not only a JSON syntax error, lands in the catch;
                // only its message text reaches the error step. The success step runs outside it,
                // so its own exceptions go on to the server's error handler.
                canGet = await ctx.BindJsonAsync<T>();
            }
            catch (Exception ex)
            {
                // The error step gets the same next and ctx as the success step, so either one
                // decides how the pipeline continues.
                return await parsingErrorHandler.Invoke(ex.Message).Invoke(next).Invoke(ctx);
            }
            return await successHandler.Invoke(canGet).Invoke(next).Invoke(ctx);
        }
    }
}
