// Part of the stand-in for the game's servers (stubs/GameServer).
using System;
using System.IO;
using System.Net.Sockets;

namespace GameServer
{
    /// <summary>
    /// One client connection in the client's framing. Client to server:
    /// [int32 length = body + 4][int32 index][body]; server to client:
    /// [int32 length = body][int32 index][body]; all big-endian. The body is [int16 id][payload],
    /// protected by the connection's FrameCipher once the key has been sent.
    /// </summary>
    public class Session
    {
        public readonly TcpClient Client;
        public readonly bool IsGate;
        private readonly NetworkStream _stream;
        private readonly object _sendLock = new object();
        private int _sendIndex;
        private volatile FrameCipher _cipher;

        // Filled in by the gate once the login is accepted.
        public Account Account;
        public long RoleId;
        public long DeskId;
        public short Seat;

        public Session(TcpClient client, bool isGate)
        {
            Client = client;
            IsGate = isGate;
            _stream = client.GetStream();
        }

        public bool LoggedIn
        {
            get { return Account != null; }
        }

        /// <summary>From now on frames both ways are protected with this cipher.</summary>
        public void SetCipher(FrameCipher cipher)
        {
            _cipher = cipher;
        }

        public void Send(int msgid, byte[] payload)
        {
            payload = payload ?? new byte[0];
            byte[] body = new byte[payload.Length + 2];
            body[0] = (byte)(msgid >> 8);
            body[1] = (byte)msgid;
            Array.Copy(payload, 0, body, 2, payload.Length);
            lock (_sendLock)
            {
                int index = ++_sendIndex;
                FrameCipher cipher = _cipher;
                if (cipher != null)
                {
                    body = cipher.Encode(index, body);
                }
                byte[] frame = new byte[body.Length + 8];
                PutInt(frame, 0, body.Length);
                PutInt(frame, 4, index);
                Array.Copy(body, 0, frame, 8, body.Length);
                try
                {
                    _stream.Write(frame, 0, frame.Length);
                }
                catch (Exception)
                {
                    // The reader notices the closed connection.
                }
            }
        }

        /// <summary>Reads one frame; false when the connection is closed.</summary>
        public bool Receive(out int msgid, out byte[] payload)
        {
            msgid = 0;
            payload = null;
            byte[] head = ReadExactly(8);
            if (head == null)
            {
                return false;
            }
            int length = GetInt(head, 0);
            int index = GetInt(head, 4);
            if (length < 6)
            {
                return false;
            }
            byte[] body = ReadExactly(length - 4);
            if (body == null)
            {
                return false;
            }
            FrameCipher cipher = _cipher;
            if (cipher != null)
            {
                body = cipher.Decode(index, body);
            }
            msgid = (short)((body[0] << 8) | body[1]);
            payload = new byte[body.Length - 2];
            Array.Copy(body, 2, payload, 0, payload.Length);
            return true;
        }

        public void Close()
        {
            try
            {
                Client.Close();
            }
            catch (Exception)
            {
            }
        }

        private byte[] ReadExactly(int count)
        {
            byte[] buf = new byte[count];
            int read = 0;
            try
            {
                while (read < count)
                {
                    int n = _stream.Read(buf, read, count - read);
                    if (n <= 0)
                    {
                        return null;
                    }
                    read += n;
                }
            }
            catch (Exception)
            {
                return null;
            }
            return buf;
        }

        private static void PutInt(byte[] b, int at, int v)
        {
            b[at] = (byte)(v >> 24);
            b[at + 1] = (byte)(v >> 16);
            b[at + 2] = (byte)(v >> 8);
            b[at + 3] = (byte)v;
        }

        private static int GetInt(byte[] b, int at)
        {
            return (b[at] << 24) | (b[at + 1] << 16) | (b[at + 2] << 8) | b[at + 3];
        }
    }
}
