// Part of the stand-in for the game's servers (stubs/GameServer).
namespace GameServer
{
    /// <summary>
    /// The server's side of the frame protection the client's Verify plug-in applies once the key
    /// is set: each byte plus (encode) or minus (decode) a key stream from the code and the frame
    /// index. Held per connection, so sessions with different keys don't disturb each other.
    /// </summary>
    public class FrameCipher
    {
        public const int Version = 1;
        public readonly short Code;

        public FrameCipher(short code)
        {
            Code = code;
        }

        public byte[] Encode(int index, byte[] data)
        {
            return Transform(index, data, 1);
        }

        public byte[] Decode(int index, byte[] data)
        {
            return Transform(index, data, -1);
        }

        private byte[] Transform(int index, byte[] data, int sign)
        {
            byte[] result = new byte[data.Length];
            uint state = ((uint)(ushort)Code * 2654435761u) ^ ((uint)index * 40503u) ^ 0x9E3779B9u;
            if (state == 0)
            {
                state = 1;
            }
            for (int i = 0; i < data.Length; i++)
            {
                state ^= state << 13;
                state ^= state >> 17;
                state ^= state << 5;
                result[i] = (byte)(data[i] + sign * (int)(state & 0xFF));
            }
            return result;
        }
    }
}
