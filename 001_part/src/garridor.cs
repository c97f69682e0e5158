/*
 * Benchmarks an OpenCL GPU. A static constructor picks the first GPU found, makes a context on it
 * and compiles the single kernel that KernelProgram carries as embedded source. RunKernel fills
 * seed, weight and factor buffers, queues that kernel ten times over pathCount × 16 work items,
 * and reports thousands of work items per second. RunTransfer times ten blocking 64 MB copies in
 * one direction. Both share the static context and device, which are set once, and both return -1
 * when setup failed or a checked step fails.
 */
using System.IO;
using System;
using OpenCL.Net.Extensions;
using OpenCL.Net;
using System.Collections.Generic;
using System.Diagnostics;

#pragma warning disable 1591
#pragma warning disable 0219

/// <summary> Represents the buffers/kernels for CL C# code. </summary>
public sealed class KernelProgram : OpenCL.Net.Extensions.KernelWrapperBase
{
	/// <summary> Constructor </summary>
	public KernelProgram(OpenCL.Net.Context context) : base(context)
	{
	}

	protected override string KernelPath
	{
		get
		{
			// Resolved against the application's base directory rather than the working directory,
			// giving BaseDirectory/win10-x64/garridor.cl.
			return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Path.Combine("win10-x64", "garridor.cl"));
		}
	}

	protected override string OriginalKernelPath
	{
		get
		{
			// Unlike KernelPath, this path is relative to the working directory and names a
			// different file.
			return Path.Combine("Resources", "privalor.cl");
		}
	}

	protected override string KernelSource
	{
		get
		{
			// Enables fp64 through either the KHR or the AMD extension. gbmExp uses fabs, so m and
			// -m give the same value; it scales by constants until the remainder is small, then
			// applies a cubic series. getNextRandom is a linear congruential step that wraps
			// modulo 2^32. randMax is the largest uint, so a draw of 0 maps to -1 and 4294967295
			// maps to 1. Each work item owns a row of arrayCount result slots starting at gID *
			// arrayCount. Each pass adds into slots i and (i + 1) % arrayCount, so the last pass
			// wraps to slot 0.
			return "#ifdef cl_khr_fp64" + "\n" + "#    pragma OPENCL EXTENSION cl_khr_fp64 : enable" + "\n" + "#else" + "\n" + "#    pragma OPENCL EXTENSION cl_amd_fp64 : enable" + "\n" + "#endif" + "\n" + "" + "\n" + "#define randMax \t4294967295.0f" + "\n" + "" + "\n" + "constant float lnSqr2Over2 = 0.11157177566217322100418981127491f;" + "\n" + "constant float sqrt32 = 4.89897948556635619639456814941178f; //sqrt(24.0f);" + "\n" + "constant float sqrt10 = 3.16227766016837933199889354443272f; //sqrt(10.0f);" + "\n" + "" + "\n" + "float gbmExp(float m)" + "\n" + "{" + "\n" + "\t" + "float x = fabs(m);" + "\n" + "\t" + "" + "\n" + "\t" + "// exp(x/2), 0 <= x <= 2" + "\n" + "\t" + "if (x <= 2.0f)" + "\n" + "\t" + "{" + "\n" + "\t\t" + "return 1.0f + x/2.0f + x*x/8.0f + x*x*x/48.0f;" + "\n" + "\t" + "}" + "\n" + "\t" + "" + "\n" + "\t" + "// exp(x/2), x > 2" + "\n" + "\t" + "if (x <= 5.0f)" + "\n" + "\t" + "{" + "\n" + "\t\t" + "float result = 3.0914057476022164048028148442383f;" + "\n" + "\t\t" + "" + "\n" + "\t\t" + "if (x > 4.0f)" + "\n" + "\t\t" + "{" + "\n" + "\t\t\t" + "result *= 2.4282568815004268825061402762656f;" + "\n" + "\t\t\t" + "x -= 4.0f;" + "\n" + "\t\t}" + "\n" + "\t\t" + "" + "\n" + "\t\t" + "else if (x > 3.0f)" + "\n" + "\t\t{" + "\n" + "\t\t\t" + "result *= 1.9140617548084584528239923920028f;" + "\n" + "\t\t\t" + "x -= 3.0f;" + "\n" + "\t\t}" + "\n" + "\t\t" + "" + "\n" + "\t\t" + "else if (x > 2.0f)" + "\n" + "\t\t{" + "\n" + "\t\t\t" + "result *= 1.5084423864545762175879903923793f;" + "\n" + "\t\t\t" + "x -= 2.0f;" + "\n" + "\t\t}" + "\n" + "\t\t" + "" + "\n" + "\t\t" + "// exp(x/2), 0 < x <= 1" + "\n" + "\t\t" + "return result * (1.0f + x/2.0f + x*x/8.0f + x*x*x/48.0f);" + "\n" + "\t}" + "\n" + "\t" + "" + "\n" + "\t" + "// exp(x/2), x > 5" + "\n" + "\t" + "float result = 148.41315910257660342111558004055f;" + "\n" + "\t" + "x -= 5.0f;" + "\n" + "\t" + ""
			    + "\n" + "\t" + "// take care so that x doesn't get too big, it will break down around 5.5" + "\n" + "\t" + "while (x > 0.5f)" + "\n" + "\t" + "{" + "\n" + "\t\t" + "result *= 1.6487212707001281468486507878142f;" + "\n" + "\t\t" + "x -= 1.0f;" + "\n" + "\t" + "}" + "\n" + "\t" + "" + "\n" + "\t" + "return result * (1.0f + x/2.0f + x*x/8.0f + x*x*x/48.0f);" + "\n" + "}" + "\n" + "" + "\n" + "uint getNextRandom(uint randIn)" + "\n" + "{" + "\n" + "\treturn randIn * 1664525 + 1013904223;" + "\n" + "}" + "\n" + "" + "\n" + "__kernel void kernelGetXIBar(" + "\n" + "\t__global uint* randIn," + "\n" + "\t__global float* arbreSurChol11Array," + "\n" + "\t__global float* linearPortionArray," + "\n" + "\tuint arrayCount," + "\n" + "\tuint pathCount," + "\n" + "\tfloat dtFactor," + "\n" + "\t__global float* result" + "\n" + ") {" + "\n" + "\tint gID = get_global_id(0);" + "\n" + "\t" + "\n" + "\tuint totalCount = pathCount * arrayCount;" + "\n" + "\tif (gID >= totalCount) return;" + "\n" + "\t" + "\n" + "\tfloat val = linearPortionArray[gID];" + "\n" + "\tuint _rand = randIn[gID];" + "\n" + "\t" + "\n" + "\tfor (uint i = 0; i < arrayCount; ++i)" + "\n" + "\t{" + "\n" + "\t\t" + "// produce 2 values for the normal distribution with Box-Muller sampling" + "\n" + "\t\t// y1^2 + y2^2 <= 1" + "\n" + "\t\twhile(true) {" + "\n" + "\t\t\t" + "_rand = getNextRandom(_rand);" + "\n" + "\t\t\t" + "float op1 = 2.0 * _rand / randMax - 1.0f;" + "\n" + "\t\t\t" + "" + "\n" + "\t\t\t" + "_rand = getNextRandom(_rand);" + "\n" + "\t\t\t" + "" + "\n" + "\t\t\t" + "float op2 = 2.0 * _rand / randMax - 1.0f;" + "\n" + "\t\t\t" + "" + "\n" + "\t\t\t" + "// (op1^2 + op2^2 <= 1 && op1 != op2) && op1 != 0 && op2 != 0" + "\n" + "\t\t\t" + "// equivalent to ensure that 0.01^2 (abs 1%) <= op1^2 + op2^2 <= 1 && op1 != op2" + "\n" + "\t\t\tif (0.0001f <= (op1*op1 + op2*op2) && (op1*op1 + op2*op2) <= 1 && op1 != op2) {" + "\n" + "\t\t\t\tfloat sqrt = sqrt(-2.0f*log(op1*op1 + op2*op2)/(op1*op1 + op2*op2));" + "\n" + "\t\t\t\tfloat y1 = op1 * sqrt;" + "\n" + "\t\t\t\tfloat y2 = op2 * sqrt;" + "\n" + "\t\t\t\t" + "\n" + "\t\t\t\t// reject values for which the the exponential is off the chart for exp/log, 609 chosen as the actual value is 667" + "\n" + "\t\t\t\t// we use lognormal distribution so the limit is for exp(2*y1*sqrt(dt))" + "\n" + "\t\t\t\tif (-lnSqr2Over2 <= y1 && y1 <= 609.0f && -lnSqr2Over2 <= y2 && y2 <= 609.0f) {" + "\n" + "\t\t\t\t\tresult[gID * arrayCount + i] += log(val * gbmExp(y1 * arbreSurChol11Array[i]));" + "\n" + "\t\t\t\t\tresult[gID * arrayCount + (i + 1) % arrayCount] += log(val * gbmExp(y2 * arbreSurChol11Array[i]));" + "\n" + "\t\t\t\t\t" + "\n" + "\t\t\t\t\tif (i == 0)" + "\n" + "\t\t\t\t\t{" + "\n" + "\t\t\t\t\t\t" + "\n" + "\t\t\t\t\t}" + "\n" + "\t\t\t\t\t" + "\n" + "\t\t\t\t\tbreak;" + "\n" + "\t\t\t\t}" + "\n" + "\t\t\t}" + "\n" + "\t\t}" + "\n" + "\t}" + "" + "\n" + "}" + "\n";
		}
	}

	protected override string KernelName
	{
		get
		{
			// Must equal the __kernel function name in KernelSource, because Initialize looks the
			// kernel up by this string.
			return "kernelGetXIBar";
		}
	}

	/// <summary>
	/// Null until Initialize runs, so kernelGetXIBar can only be used after compilation.
	/// </summary>
	private Kernel kernelGetXIBarKernel;

	/// <summary> Makes the kernel from the program that Compile built. </summary>
	protected override void Initialize()
	{
		kernelGetXIBarKernel = Cl.CreateKernel(Program, KernelName, out ErrorCode error);
		// A failed lookup throws rather than leaving a null kernel behind.
		if (error != ErrorCode.Success) throw new InvalidOperationException(error.ToString());
	}

	/// <summary> Queues one run of the kernel over globalWorkSize0 work items. </summary>
	public ErrorCode kernelGetXIBar(CommandQueue commandQueue, IMem randIn, IMem arbreSurChol11Array, IMem linearPortionArray, uint arrayCount, uint pathCount, float dtFactor, IMem result, uint globalWorkSize0)
	{
		// Argument indices follow the order of the __kernel parameters, from randIn at 0 to result
		// at 6. The uint and float overloads must match the kernel's scalar types.
		Cl.SetKernelArg(kernelGetXIBarKernel, 0, randIn);
		Cl.SetKernelArg(kernelGetXIBarKernel, 1, arbreSurChol11Array);
		Cl.SetKernelArg(kernelGetXIBarKernel, 2, linearPortionArray);
		Cl.SetKernelArg(kernelGetXIBarKernel, 3, arrayCount);
		Cl.SetKernelArg(kernelGetXIBarKernel, 4, pathCount);
		Cl.SetKernelArg(kernelGetXIBarKernel, 5, dtFactor);
		Cl.SetKernelArg(kernelGetXIBarKernel, 6, result);
		// Uses a one-dimensional range and lets the runtime choose the local size by passing null.
		// The call only queues the work and does not wait. Work items at or above pathCount *
		// arrayCount return at once inside the kernel.
		return Cl.EnqueueNDRangeKernel(commandQueue, kernelGetXIBarKernel, 1, null, new IntPtr[] { (IntPtr)globalWorkSize0 }, null, 0, null, out Event _);
	}
}

internal static partial class OpenClSetup
{
	/// <summary>
	/// Shared static state written by Initialize. errorCode is overwritten by every call that
	/// reports one.
	/// </summary>
	private static OpenCL.Net.Context context;
	private static List<OpenClSetup.DeviceInfo> devices;
	private static OpenCL.Net.Device device;
	/// <summary>
	/// Fixed once by the static constructor; both benchmarks check it first.
	/// </summary>
	private static readonly bool isAvailable;
	private static readonly KernelProgram kernelProgram;
	private static OpenCL.Net.ErrorCode errorCode;
	private static uint deviceCount;
	static OpenClSetup()
	{
		// The static constructor runs once, before the class is first used. If Compile or the
		// kernel lookup throws, the exception surfaces as a TypeInitializationException on that
		// use and on every later one.
		isAvailable = Initialize();
		if (isAvailable)
		{
			kernelProgram = new KernelProgram(context);
			kernelProgram.Compile();
		}
	}
	/// <summary>
	/// Holding the callback in a static field keeps the delegate reachable for as long as native
	/// OpenCL may call it.
	/// </summary>
	private static class NotifyHolder
	{
		public static OpenCL.Net.Cl.ContextNotify Callback;
	}
	/// <summary>
	/// Pairs a device with its name. Only the device is exposed.
	/// </summary>
	private struct DeviceInfo
	{
		private Device device;
		private string name;

		internal DeviceInfo(Device device, string name)
		{
			this.device = device;
			this.name = name;
		}

		internal Device Device => device;
	}

	/// <summary>
	/// Takes the first GPU of the first platforms that have one and makes a context on it. No
	/// platform, no GPU or a failed step leaves OpenCL unavailable.
	/// </summary>
	private static bool Initialize()
	{
		try
		{
			devices = new List<OpenClSetup.DeviceInfo>();
			// With no platform list, setup stops before any device search.
			Platform[] platforms = Cl.GetPlatformIDs(out errorCode);
			if (errorCode != ErrorCode.Success) return false;
			foreach (Platform platform in platforms)
			{
				foreach (Device found in Cl.GetDeviceIDs(platform, DeviceType.Gpu, out errorCode))
				{
					// The name is read from the device info buffer; the error code of this query
					// is not checked.
					devices.Add(new OpenClSetup.DeviceInfo(found, Cl.GetDeviceInfo(found, OpenCL.Net.DeviceInfo.Name, out errorCode).ToString()));
				}
			}
			deviceCount = (uint)devices.Count;
			// Without a GPU no context is made and isAvailable stays false.
			if (deviceCount == 0) return false;
			// Only the first GPU, in platform enumeration order, is used.
			device = devices[0].Device;
			NotifyHolder.Callback = (errInfo, data, cb, userData) => Console.Error.WriteLine(errInfo);
			// The context has a single device. Its notify callback writes the error text to
			// standard error.
			context = Cl.CreateContext(null, 1, new[] { device }, NotifyHolder.Callback, IntPtr.Zero, out errorCode);
			return errorCode == ErrorCode.Success;
		}
		catch (Exception)
		{
			// Any exception during setup counts as OpenCL being unavailable.
			return false;
		}
	}

	/// <summary>
	/// Runs the kernel ten times over pathCount paths and gives thousands of work items a second;
	/// -1 when OpenCL is unavailable or a step fails.
	/// </summary>
	internal static int RunKernel(uint pathCount)
	{
		if (!isAvailable) return -1;
		const uint arrayCount = 16;
		// For example, pathCount 1000 gives 16000 work items. The uint product wraps silently
		// above 268435455 paths.
		uint total = pathCount * arrayCount;
		var random = new Random();
		uint[] seeds = new uint[total];
		float[] linear = new float[total];
		float[] chol = new float[arrayCount];
		// Random.Next is non-negative, so every seed has its top bit clear. All weights are 1.0.
		for (int i = 0; i < total; i++) { seeds[i] = (uint)random.Next(); linear[i] = 1.0f; }
		for (int i = 0; i < arrayCount; i++) chol[i] = 0.1f;
		CommandQueue queue = Cl.CreateCommandQueue(context, device, CommandQueueProperties.None, out errorCode);
		if (errorCode != ErrorCode.Success) return -1;
		// CopyHostPtr copies the host arrays into the buffers when they are created.
		IMem randIn = Cl.CreateBuffer(context, MemFlags.CopyHostPtr | MemFlags.ReadOnly, seeds, out errorCode);
		IMem cholBuffer = Cl.CreateBuffer(context, MemFlags.CopyHostPtr | MemFlags.ReadOnly, chol, out errorCode);
		IMem linearBuffer = Cl.CreateBuffer(context, MemFlags.CopyHostPtr | MemFlags.ReadOnly, linear, out errorCode);
		// Holds total rows of arrayCount floats plus one spare. For 1000 paths that is 16000 * 16
		// + 1 = 256001 floats, or 1024004 bytes.
		IMem result = Cl.CreateBuffer(context, MemFlags.ReadWrite, (IntPtr)((total * arrayCount + 1) * sizeof(float)), out errorCode);
		var stopwatch = Stopwatch.StartNew();
		// Only the error code of the last buffer creation gates the loop. The loop stops at the
		// first failed enqueue.
		for (int i = 0; i < 10 && errorCode == ErrorCode.Success; i++)
		{
			errorCode = kernelProgram.kernelGetXIBar(queue, randIn, cholBuffer, linearBuffer, arrayCount, pathCount, 0.01f, result, total);
		}
		// Enqueues return before the work runs, so Finish is what makes the stopwatch cover
		// execution.
		if (errorCode == ErrorCode.Success) errorCode = Cl.Finish(queue);
		stopwatch.Stop();
		Cl.ReleaseMemObject(randIn);
		Cl.ReleaseMemObject(cholBuffer);
		Cl.ReleaseMemObject(linearBuffer);
		Cl.ReleaseMemObject(result);
		Cl.ReleaseCommandQueue(queue);
		// For example, 16000 items × 10 runs in 0.5 s gives 10 * 16000 / 0.5 / 1000 = 320.
		return errorCode == ErrorCode.Success ? (int)(10.0 * total / stopwatch.Elapsed.TotalSeconds / 1000.0) : -1;
	}

	/// <summary>
	/// Copies 64 MB to the device (or back when read is true) ten times and gives MB/s; -1 when
	/// OpenCL is unavailable or a step fails.
	/// </summary>
	internal static int RunTransfer(bool read)
	{
		if (!isAvailable) return -1;
		// 64 MiB of zero bytes, reused as the source or the destination on every pass.
		byte[] data = new byte[64 * 1024 * 1024];
		CommandQueue queue = Cl.CreateCommandQueue(context, device, CommandQueueProperties.None, out errorCode);
		if (errorCode != ErrorCode.Success) return -1;
		IMem buffer = Cl.CreateBuffer(context, MemFlags.ReadWrite, (IntPtr)data.Length, out errorCode);
		var stopwatch = Stopwatch.StartNew();
		for (int i = 0; i < 10 && errorCode == ErrorCode.Success; i++)
		{
			// Bool.True makes each copy blocking, so no Finish is needed before the stopwatch
			// stops.
			errorCode = read
				? Cl.EnqueueReadBuffer(queue, buffer, Bool.True, data, 0, null, out Event _)
				: Cl.EnqueueWriteBuffer(queue, buffer, Bool.True, data, 0, null, out Event _);
		}
		stopwatch.Stop();
		Cl.ReleaseMemObject(buffer);
		Cl.ReleaseCommandQueue(queue);
		// Uses decimal megabytes. For example, 10 × 67108864 bytes in 0.5 s gives 1342.
		return errorCode == ErrorCode.Success ? (int)(10.0 * data.Length / stopwatch.Elapsed.TotalSeconds / 1000000.0) : -1;
	}
}
