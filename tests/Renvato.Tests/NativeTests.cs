using System;
using System.Runtime.InteropServices;
using Renvato;
using Xunit;

namespace Renvato.Tests;

/// <summary>
/// The native core (libnb.dll.so) through the program's own imports.
/// </summary>
[Collection("cli")]
public class NativeTests
{
    [Fact]
    public void CopyMovesTheBytesAndLatencyGrowsWithTheBlock()
    {
        // Unmanaged buffers give the native copy raw pointers. The finally frees them even when
        // the assert fails.
        var source = Marshal.AllocHGlobal(4096);
        var target = Marshal.AllocHGlobal(4096);
        try
        {
            var bytes = new byte[4096];
            // The fixed seed 7 makes every run copy the same bytes.
            new Random(7).NextBytes(bytes);
            Marshal.Copy(bytes, 0, source, bytes.Length);
            MemoryTest.CopyMemory(target, source, bytes.Length);
            var copied = new byte[4096];
            Marshal.Copy(target, copied, 0, copied.Length);
            Assert.Equal(bytes, copied);
        }
        finally
        {
            Marshal.FreeHGlobal(source);
            Marshal.FreeHGlobal(target);
        }
        // The larger block is 8192 times the smaller one (262144 / 32).
        Assert.True(MemoryTest.TouchBlock(32) < MemoryTest.TouchBlock(262144));
    }

    [Fact]
    public void TheStressStepFindsNoFault()
    {
        Assert.False(StressCommand.NativeStressProbe());
    }

    [Fact]
    public void RunExternalAnswersThroughTheGpuProbes()
    {
        // On this machine both probes answer with an empty JSON array.
        Assert.Equal("[]", Cli.Run("--runexternal", "-vk").output.Trim());
        Assert.Equal("[]", Cli.Run("--runexternal", "-m1").output.Trim());
    }
}
