// Stand-in for the GrpcDotNetNamedPipes package (gRPC over Windows named pipes), which no registry
// serves: the channel and its options with the members the program calls. No pipe is opened, so
// every call ends as the transport does when the sensor service is not there: Unavailable.
using Grpc.Core;

namespace GrpcDotNetNamedPipes
{
    public class NamedPipeChannelOptions
    {
        /// <summary>Milliseconds to wait for the pipe server.</summary>
        public int ConnectionTimeout { get; set; } = -1;
    }

    public class NamedPipeChannel : CallInvoker
    {
        public NamedPipeChannel(string serverName, string pipeName, NamedPipeChannelOptions options)
        {
            this.pipeName = pipeName;
        }

        private readonly string pipeName;

        private RpcException Unavailable() => new RpcException(new Status(StatusCode.Unavailable, "no named pipe " + pipeName));

        public override TResponse BlockingUnaryCall<TRequest, TResponse>(Method<TRequest, TResponse> method, string host, CallOptions options, TRequest request) => throw Unavailable();

        public override AsyncUnaryCall<TResponse> AsyncUnaryCall<TRequest, TResponse>(Method<TRequest, TResponse> method, string host, CallOptions options, TRequest request) => throw Unavailable();

        public override AsyncServerStreamingCall<TResponse> AsyncServerStreamingCall<TRequest, TResponse>(Method<TRequest, TResponse> method, string host, CallOptions options, TRequest request) => throw Unavailable();

        public override AsyncClientStreamingCall<TRequest, TResponse> AsyncClientStreamingCall<TRequest, TResponse>(Method<TRequest, TResponse> method, string host, CallOptions options) => throw Unavailable();

        public override AsyncDuplexStreamingCall<TRequest, TResponse> AsyncDuplexStreamingCall<TRequest, TResponse>(Method<TRequest, TResponse> method, string host, CallOptions options) => throw Unavailable();
    }
}
