/*
 * Keeps a thread-safe map from int keys to strings, plus the static fields used to produce those
 * strings. The constructor only creates the map, adds a computed value to Checksum and sets one
 * flag. The nested ReadBuffer pairs a stream with a four-byte scratch buffer.
 */
using System;
using System.IO;
using System.Collections.Concurrent;

static partial class StringCache
{
    private static int Offset;
    private static ReadBuffer Reader;
    private static int Seed;
    private static short Shift;
    private static da Flags;
    private static byte[] Data;
    private static ConcurrentDictionary<int, string> Cache;
    private static byte[] Key;
    private static int Checksum;
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static StringCache()
    {
        int mixValue = -1429543015;
        int offsetValue = -854943 - mixValue;
        Cache = new ConcurrentDictionary<int, string>();
        // Each -~~- wrapper cancels out, so the amount added is just the three-way XOR of the two
        // locals and the constant.
        Checksum = Checksum + -~~-(-~~-(-~~(mixValue ^ -1915838126 ^ offsetValue)));
        // The OR keeps any flags already set and adds this one.
        Flags = (da)16 | Flags;
    }

    private sealed class ReadBuffer
    {
        private Stream input;
        private byte[] buffer;
        public ReadBuffer(Stream stream)
        {
            input = stream;
            buffer = new byte[4];
        }
    }
}
