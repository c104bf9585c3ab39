// Stand-in for the native "Verify" frame-protection plug-in that NetVerify calls.
using System;
using System.Runtime.InteropServices;

/// <summary>
/// Keyed frame protection: once a version and code are set, Encode adds a key stream derived from
/// the code and the frame index to every byte, and Decode subtracts the same stream, so the two
/// are inverse for the same index and code. Each call writes exactly size bytes to outBuf.
/// </summary>
public static class Verify
{
    /// <summary>The only key version this plug-in knows.</summary>
    private const int Version = 1;

    private static readonly object _lock = new object();
    private static short _code;

    public static void Verify_Reset()
    {
        lock (_lock)
        {
            _code = 0;
        }
    }

    /// <summary>Takes the key of the given version; an unknown version leaves the key unset.</summary>
    public static bool Verify_SetCode(int ver, short code)
    {
        if (ver != Version)
        {
            return false;
        }
        lock (_lock)
        {
            _code = code;
        }
        return true;
    }

    public static int Verify_Encode(int index, byte[] buff, int size, IntPtr outBuf)
    {
        return Transform(index, buff, size, outBuf, 1);
    }

    public static int Verify_Decode(int index, byte[] buff, int size, IntPtr outBuf)
    {
        return Transform(index, buff, size, outBuf, -1);
    }

    private static int Transform(int index, byte[] buff, int size, IntPtr outBuf, int sign)
    {
        short code;
        lock (_lock)
        {
            code = _code;
        }
        byte[] data = new byte[size];
        // xorshift32 seeded from the code and the index; never zero.
        uint state = ((uint)(ushort)code * 2654435761u) ^ ((uint)index * 40503u) ^ 0x9E3779B9u;
        if (state == 0)
        {
            state = 1;
        }
        for (int i = 0; i < size; i++)
        {
            state ^= state << 13;
            state ^= state >> 17;
            state ^= state << 5;
            byte b = i < buff.Length ? buff[i] : (byte)0;
            data[i] = (byte)(b + sign * (int)(state & 0xFF));
        }
        Marshal.Copy(data, 0, outBuf, size);
        return size;
    }
}
