/*
 * Builds one shared gRPC client that talks over a named pipe, created once in a static
 * constructor. The channel gets a server name and a pipe name from StringCache.
 */
using Grpc.Core;
using GrpcDotNetNamedPipes;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Reflection;
using BraveBex;

static class NamedPipeRpcClient
{
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly RenvatoRpc.RenvatoRpcClient RpcClient;

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly NamedPipeChannelOptions PipeOptions;

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static int InitTrigger;
    static NamedPipeRpcClient()
    {
        PipeOptions = new NamedPipeChannelOptions();
        // The timeout must be set before the channel below is built, because that options object
        // is passed into the channel.
        global::Renvato.Sensors.L2Service.PipeChannelOptions.ConnectionTimeout = 200;
        RpcClient = new RenvatoRpc.RenvatoRpcClient(new GrpcDotNetNamedPipes.NamedPipeChannel(StringCache.abe(-388431819), StringCache.abe(-388431795), global::Renvato.Sensors.L2Service.PipeChannelOptions));
    }
}
