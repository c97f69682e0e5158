// Stand-in for the OpenCL.Net package, which no registry serves. OpenCL and the GPU are a device
// this machine doesn't have: the stand-in finds no platform, and every call that needs a device
// answers with an error code.
using System;

namespace OpenCL.Net
{
    public enum ErrorCode { Success = 0, DeviceNotFound = -1, InvalidPlatform = -32, InvalidContext = -34, PlatformNotFoundKhr = -1001 }
    [Flags] public enum DeviceType : ulong { Default = 1, Cpu = 2, Gpu = 4, Accelerator = 8, All = 0xFFFFFFFF }
    public enum DeviceInfo : uint { Name = 0x102B }
    [Flags] public enum CommandQueueProperties : ulong { None = 0 }
    [Flags] public enum MemFlags : ulong { None = 0, ReadWrite = 1, WriteOnly = 2, ReadOnly = 4, CopyHostPtr = 32 }
    public enum Bool : uint { False = 0, True = 1 }

    public struct Platform { }
    public struct Device { }
    public struct Context { }
    public struct CommandQueue { }
    public struct Program { }
    public struct Kernel { }
    public struct Event { }
    public interface IMem { }
    public interface IMem<T> : IMem { }

    public sealed class InfoBuffer
    {
        public override string ToString() => string.Empty;
    }

    public static class Cl
    {
        public delegate void ContextNotify(string errInfo, byte[] data, IntPtr cb, IntPtr userData);

        public static Platform[] GetPlatformIDs(out ErrorCode error) { error = ErrorCode.PlatformNotFoundKhr; return Array.Empty<Platform>(); }
        public static Device[] GetDeviceIDs(Platform platform, DeviceType deviceType, out ErrorCode error) { error = ErrorCode.InvalidPlatform; return Array.Empty<Device>(); }
        public static InfoBuffer GetDeviceInfo(Device device, DeviceInfo paramName, out ErrorCode error) { error = ErrorCode.DeviceNotFound; return new InfoBuffer(); }
        public static Context CreateContext(object properties, uint numDevices, Device[] devices, ContextNotify pfnNotify, IntPtr userData, out ErrorCode error) { error = ErrorCode.DeviceNotFound; return default; }
        public static CommandQueue CreateCommandQueue(Context context, Device device, CommandQueueProperties properties, out ErrorCode error) { error = ErrorCode.InvalidContext; return default; }
        public static IMem<T> CreateBuffer<T>(Context context, MemFlags flags, T[] hostData, out ErrorCode error) where T : struct { error = ErrorCode.InvalidContext; return null; }
        public static IMem CreateBuffer(Context context, MemFlags flags, IntPtr size, out ErrorCode error) { error = ErrorCode.InvalidContext; return null; }
        public static ErrorCode EnqueueWriteBuffer<T>(CommandQueue commandQueue, IMem buffer, Bool blockingWrite, T[] data, int numEventsInWaitList, Event[] eventWaitList, out Event e) where T : struct { e = default; return ErrorCode.InvalidContext; }
        public static ErrorCode EnqueueReadBuffer<T>(CommandQueue commandQueue, IMem buffer, Bool blockingRead, T[] data, int numEventsInWaitList, Event[] eventWaitList, out Event e) where T : struct { e = default; return ErrorCode.InvalidContext; }
        public static Program CreateProgramWithSource(Context context, uint count, string[] strings, IntPtr[] lengths, out ErrorCode error) { error = ErrorCode.InvalidContext; return default; }
        public static Kernel CreateKernel(Program program, string kernelName, out ErrorCode error) { error = ErrorCode.InvalidContext; return default; }
        public static ErrorCode SetKernelArg(Kernel kernel, uint argIndex, IMem value) => ErrorCode.InvalidContext;
        public static ErrorCode SetKernelArg<T>(Kernel kernel, uint argIndex, T value) where T : struct => ErrorCode.InvalidContext;
        public static ErrorCode EnqueueNDRangeKernel(CommandQueue commandQueue, Kernel kernel, uint workDim, IntPtr[] globalWorkOffset, IntPtr[] globalWorkSize, IntPtr[] localWorkSize, uint numEventsInWaitList, Event[] eventWaitList, out Event e) { e = default; return ErrorCode.InvalidContext; }
        public static ErrorCode Finish(CommandQueue commandQueue) => ErrorCode.InvalidContext;
        public static ErrorCode ReleaseMemObject(IMem memObj) => ErrorCode.InvalidContext;
        public static ErrorCode ReleaseCommandQueue(CommandQueue commandQueue) => ErrorCode.InvalidContext;
    }
}

namespace OpenCL.Net.Extensions
{
    /// <summary>
    /// Base of a compiled kernel program: Compile builds the program from the kernel source on the
    /// context and then lets the derived class make its kernels.
    /// </summary>
    public abstract class KernelWrapperBase
    {
        protected KernelWrapperBase(Context context) { Context = context; }

        public Context Context { get; }
        public Program Program { get; private set; }
        protected abstract string KernelPath { get; }
        protected abstract string OriginalKernelPath { get; }
        protected abstract string KernelSource { get; }
        protected abstract string KernelName { get; }
        protected abstract void Initialize();

        public void Compile(string options = null)
        {
            Program = Cl.CreateProgramWithSource(Context, 1, new[] { KernelSource }, null, out ErrorCode error);
            if (error != ErrorCode.Success) throw new InvalidOperationException(error.ToString());
            Initialize();
        }
    }
}
