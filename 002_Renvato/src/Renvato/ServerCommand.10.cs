using static Renvato.ApiTypes;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Hosting;
using Microsoft.FSharp.Core;
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using static Renvato.State;

namespace Renvato
{
    public static partial class ServerCommand
    {
        internal sealed partial class UnscheduleRequestHandler : OptimizedClosures.FSharpFunc<FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>, HttpContext, Task<FSharpOption<HttpContext>>>
        {
            [DebuggerNonUserCode]
            internal UnscheduleRequestHandler(FSharpFunc<string, FSharpFunc<FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>, FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>>> parsingErrorHandler, FSharpFunc<UnscheduleRequest, FSharpFunc<FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>, FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>>> successHandler)
            {
                this.parsingErrorHandler = parsingErrorHandler;
                this.successHandler = successHandler;
            }
        }
        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        internal sealed class ProcessWatchdog
        {
            public string pid;

            public IHost host;

            public ProcessWatchdog(string pid, IHost host)
            {
                this.pid = pid;
                this.host = host;
            }
            /// <summary>
            /// Called with a state argument it ignores, so it fits a timer or thread-pool callback;
            /// each call is one liveness check of the launching process.
            /// </summary>
            internal void Invoke(object _arg1)
            {
                Task task;
                try
                {
                    // Only the exception matters: GetProcessById throws when no process has this
                    // id, and ParseInt32 throws when pid is not an integer, so both paths shut
                    // down.
                    Process.GetProcessById(LanguagePrimitives.ParseInt32(pid));
                }
                catch (Exception)
                {
                    // Stop the host and wait before exiting, so the server shuts down before the
                    // process ends.
                    task = host.StopAsync(default(CancellationToken));
                    task.Wait();
                    // Exit code 1 marks that the server ended because the launching process was
                    // gone, not by a normal shutdown.
                    Environment.Exit(1);
                }
            }
        }
        [Serializable]
        internal sealed class TestStateHandler2 : OptimizedClosures.FSharpFunc<FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>, HttpContext, Task<FSharpOption<HttpContext>>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public TestState dataObj;

            [DebuggerNonUserCode]
            internal TestStateHandler2(TestState dataObj)
            {
                this.dataObj = dataObj;
            }
        }
    }
}
