/*
 * Frames outgoing messages and splits the incoming TCP byte stream back into messages, using
 * background threads. Connect starts an asynchronous connect plus a watcher thread that reports
 * failure after 10 seconds. On success, ConnectCallback opens the stream, starts the receive and
 * write threads, and reports through onConnect. Send only appends a complete frame to sendBuffer
 * under its lock, and BeginWrite drains that list onto the stream. BeginReceive reads chunks, and
 * ProcessRecvData joins each chunk with the bytes kept in dataStream, decodes every full frame and
 * hands its id and payload to onData.
 */
using System.IO;
using System.Net;
using System;
using System.Net.Sockets;
using System.Threading;
using System.Collections.Generic;
using Google.Protobuf;

namespace NorvaBex.GameClient.Network
{
    [System.Serializable]
    public class ClientSocket
    {
        private TcpClient tcpClient;
        /// <summary>
        /// Holds fully framed messages waiting for the write thread; the list object itself is the
        /// lock shared by Send, ConnectCallback and BeginWrite.
        /// </summary>
        private List<byte[]> sendBuffer = new List<byte[]>();
        private object _lock;
        private NetworkStream networkStream;
        private byte[] receiveBuffer;
        /// <summary>
        /// 131072 bytes: the size of each read into receiveBuffer and the largest body size
        /// ProcessRecvData accepts.
        /// </summary>
        private const int MAX_MESSAGE_SIZE = 1024 * 128;
        /// <summary>
        /// Incremented once per framed message, so the first message carries 1; the same value goes
        /// to NetVerify.Verify_Encode and into the frame header.
        /// </summary>
        private int sendIndex;
        private int recvIndex;
        /// <summary>
        /// Carries the bytes of an unfinished frame from one read to the next; its Position, not
        /// its Length, is the carried byte count, which is why it is rewound rather than truncated.
        /// </summary>
        private MemoryStream dataStream;
        /// <summary>
        /// Must be assigned before Connect, Send or any receive, since its flags are read without a
        /// null check.
        /// </summary>
        public LogControl logCtrl;
        /// <summary>
        /// Called on the receive thread, not Unity's main thread.
        /// </summary>
        public Action<int, byte[]> onData;
        /// <summary>
        /// Set before each Connect: ConnectCallback or the 10-second watcher calls it with true or
        /// false and then sets it to null.
        /// </summary>
        public Action<bool> onConnect;
        public Action<Exception> onException;

        private Thread connectThread;
        private bool connectFlag;
        private Thread recvThread;
        private bool recvFlag;
        private IAsyncResult connectResult;
        private DateTime waitStartTime;
        private Thread writeThread;
        private bool writeFlag;
        public ClientSocket()
        {
            this.tcpClient = new TcpClient();
            this._lock = new object();
            this.receiveBuffer = new byte[MAX_MESSAGE_SIZE];
            this.dataStream = new MemoryStream();
            // A no-op default, so ProcessRecvData can call onData without a null check.
            this.onData = HandleData_Default;
        }

        /// <summary>
        /// Polls every 100 ms. Example: with no callback by 10 s after Connect, the span reaches
        /// 10000, onConnect(false) is reported and the loop ends; a callback before then clears
        /// connectFlag and the loop exits without reporting.
        /// </summary>
        private void _connectWait()
        {
            try
            {
                while (this.connectFlag)
                {

                    int span = (int)(DateTime.Now - this.waitStartTime).TotalMilliseconds;
                    if (span >= 10000)
                    {
                        // Close nulls tcpClient, so a closed socket ends the wait without
                        // reporting.
                        if (this.tcpClient == null)
                        {
                            break;
                        }
                        if (this.onConnect != null)
                        {
                            this.onConnect(false);
                        }
                        // Nulled so ConnectCallback, when the attempt completes, finds nothing to
                        // report.
                        this.onConnect = null;
                        // Waits for the attempt to finish, so the failure is reported first.
                        this.tcpClient.EndConnect(this.connectResult);
                        break;
                    }
                    Thread.Sleep(100);
                }
            }
            catch (Exception e)
            {
                //连接取消会异常
            }


            if (this.connectThread != null)
            {
                this.connectThread.Abort();
                this.connectThread = null;
            }
        }
        /// <summary>
        /// An exception from starting the connect goes to onException as Connect fail, not to
        /// onConnect. After Close, tcpClient is null, so a later Connect on the same object takes
        /// that path.
        /// </summary>
        public void Connect(string host, int port)
        {
            if (this.logCtrl.Debug)
            {
                NetManager.Log("ClientSocket>Connect");
            }
            try
            {
                this.connectResult = this.tcpClient.BeginConnect(host, port,
                    this.ConnectCallback, this);
                this.connectFlag = true;
                this.waitStartTime = DateTime.Now;
                this.connectThread = new Thread(this._connectWait);
                this.connectThread.IsBackground = true;
                this.connectThread.Start();
            }
            catch (Exception e)
            {
                this.HandleException(new Exception("Connect fail"));
            }

        }
        /// <summary>
        /// Builds a frame and queues it without writing. The plain body is a 2-byte big-endian id
        /// (msgid cast to Int16) followed by msgBytes, if any. The body returned by Verify_Encode
        /// is prefixed by two big-endian 32-bit fields: its length plus 4, then sendIndex. Example:
        /// id 5 with 3 payload bytes gives a 5-byte plain body; if Verify_Encode returns 5 bytes,
        /// the length field is 9 and the frame is 13 bytes.
        /// </summary>
        public void Send(int msgid, byte[] msgBytes)
        {
            try
            {
                MemoryStream msgStream = new MemoryStream();
                BinaryWriter bw = new BinaryWriter(msgStream);
                bw.Write(BitConverter.GetBytes(IPAddress.HostToNetworkOrder((Int16)msgid)));
                if (msgBytes != null)
                {
                    bw.Write(msgBytes);
                }
                byte[] bodyBytes = msgStream.ToArray();
                this.sendIndex += 1;
                bodyBytes = NetVerify.Verify_Encode(this.sendIndex, bodyBytes, bodyBytes.Length);
                MemoryStream st = new MemoryStream();
                BinaryWriter writer = new BinaryWriter(st);
                writer.Write(BitConverter.GetBytes(IPAddress.HostToNetworkOrder(bodyBytes.Length + 4)));
                writer.Write(BitConverter.GetBytes(IPAddress.HostToNetworkOrder(this.sendIndex)));
                writer.Write(bodyBytes);
                byte[] sendBytes = st.ToArray();
                // Any exception while framing leaves the message unqueued and unreported.
                lock (this.sendBuffer)
                {
                    if (this.logCtrl.Send)
                    {
                        NetManager.Log("Send NetMag msgId = " + msgid);
                    }
                    this.sendBuffer.Add(sendBytes);
                }
                bw.Close();
                msgStream.Close();
                writer.Close();
                st.Close();
            }
            catch (Exception e)
            {
            }
        }
        /// <summary>
        /// The write's state object must be the NetworkStream; any failure goes to onException.
        /// </summary>
        private void WriteCallback(IAsyncResult ar)
        {
            if (this.logCtrl.Debug)
            {
                UnityEngine.Debug.Log("WriteCallback");
            }
            try
            {
                if (!ar.IsCompleted)
                {
                    throw new Exception("WriteCallback is not completed");
                }
                NetworkStream stream = (NetworkStream)ar.AsyncState;
                stream.EndWrite(ar);
            }
            catch (Exception e)
            {
                this.HandleException(e);
            }
        }
        /// <summary>
        /// onException is dropped first, so a reader or writer that the close wakes does not
        /// report it as a broken connection.
        /// </summary>
        public void Close()
        {
            this.onException = null;
            if (this.tcpClient != null)
            {
                this.tcpClient.Dispose();
                this.tcpClient.Close();
                this.tcpClient = null;
            }
            if (this.connectThread != null)
            {
                this.connectThread.Abort();
                this.connectThread = null;
                this.connectFlag = false;
                this.connectResult = null;
            }
            if (this.recvThread != null)
            {
                this.recvThread.Abort();
                this.recvThread = null;
                this.recvFlag = false;
            }
            if (this.writeThread != null)
            {
                this.writeThread.Abort();
                this.writeFlag = false;
                this.writeThread = null;
            }
            if (this.networkStream != null)
            {
                this.networkStream.Close();
                this.networkStream = null;
            }
        }

        /// <summary>
        /// On success, the receive thread starts, the queue is cleared, the write thread starts and
        /// onConnect(true) is reported. An exception in any of these steps, including a failed
        /// connect surfacing from EndConnect, reports false. Either way, connectFlag is cleared,
        /// which stops the watcher, and onConnect is nulled.
        /// </summary>
        private void ConnectCallback(IAsyncResult ar)
        {
            if (ar.IsCompleted)
            {
                try
                {
                    this.tcpClient.EndConnect(ar);
                    this.networkStream = this.tcpClient.GetStream();
                    this.recvThread = new Thread(this.BeginReceive);
                    this.recvThread.IsBackground = true;
                    this.recvFlag = true;
                    this.recvThread.Start();
                    lock (this.sendBuffer)
                    {
                        // Frames queued by Send before the connection existed are discarded here.
                        this.sendBuffer.Clear();
                    }
                    this.writeThread = new Thread(this.BeginWrite);
                    this.writeThread.IsBackground = true;
                    this.writeFlag = true;
                    this.writeThread.Start();

                    if (this.onConnect != null)
                    {
                        this.onConnect(true);
                    }
                }
                catch (Exception e)
                {
                    if (this.onConnect != null)
                    {
                        this.onConnect(false);
                    }
                }
            }
            else
            {
                if (this.onConnect != null)
                {
                    this.onConnect(false);
                }
            }
            this.connectFlag = false;
            this.onConnect = null;
        }

        /// <summary>
        /// Blocks until data arrives, and throws once the stream or client has been closed.
        /// </summary>
        private int ReceiveData()
        {
            return this.networkStream.Read(this.receiveBuffer, 0, MAX_MESSAGE_SIZE);
        }

        /// <summary>
        /// Every 1 ms, drains the whole queue while holding the lock, so Send blocks during a
        /// write. A write error ends the loop and reports the broken connection.
        /// </summary>
        private void BeginWrite()
        {
            while (this.writeFlag)
            {
                try
                {
                    lock (this.sendBuffer)
                    {
                        // While the stream cannot write, frames stay queued for a later pass.
                        if (this.networkStream.CanWrite)
                        {
                            for (int i = 0; i < this.sendBuffer.Count; i++)
                            {
                                byte[] buffer = this.sendBuffer[i];
                                this.networkStream.Write(buffer, 0, buffer.Length);
                            }
                            this.sendBuffer.Clear();
                        }
                    }
                    Thread.Sleep(1);
                }
                catch (Exception e)
                {
                    //发送异常
                    break;
                }
            }
            // The loop ended by itself; the report below closes the socket, and Close must not
            // abort this thread before the report is done.
            this.writeThread = null;
            this.HandleException(new Exception("End WriteData"));
        }
        /// <summary>
        /// A zero-byte read, meaning the peer closed, or a read error ends the loop and reports the
        /// broken connection.
        /// </summary>
        private void BeginReceive()
        {
            while (this.recvFlag)
            {
                try
                {
                    if (!this.networkStream.CanRead)
                    {
                        if (this.logCtrl.Recv)
                        {
                            NetManager.Error("can not read Data From net");
                        }
                        continue;
                    }
                    int bytesRead = this.ReceiveData();
                    if (bytesRead > 0)
                    {
                        this.ProcessRecvData(bytesRead, this.receiveBuffer);
                        Array.Clear(this.receiveBuffer, 0, this.receiveBuffer.Length);
                    }
                    else
                    {
                        break;
                    }
                }
                catch (Exception e)
                {
                    //接收异常
                    break;
                }
            }
            // As in BeginWrite: Close, called by the report, must not abort this thread.
            this.recvThread = null;
            this.HandleException(new Exception("End ReceiveData"));
        }
        /// <summary>
        /// Expects the read to have filled receiveBuffer; a zero-byte result returns without
        /// processing or reporting.
        /// </summary>
        private void ReadCallback(IAsyncResult ar)
        {
            lock (this._lock)
            {
                if (!ar.IsCompleted)
                {
                    throw new Exception("networkStream.BeginRead is not completed");
                }
                int bytesRead = this.networkStream.EndRead(ar);
                if (bytesRead == 0)
                {
                    return;
                }
                this.ProcessRecvData(bytesRead, this.receiveBuffer);
                this.BeginReceive();//接收下一批数据
            }
        }
        private void HandleException(Exception ex)
        {
            // Read once: Close may drop it on another thread.
            Action<Exception> handler = this.onException;
            if (handler != null)
            {
                handler(ex);
            }
        }
        /// <summary>
        /// Each frame is a big-endian 32-bit body size, a big-endian 32-bit index, then body-size
        /// bytes that Verify_Decode turns into a 2-byte id plus payload. Example: with 30 bytes and
        /// a first size of 10, position goes to 8 and then 18. The next size of 20 needs 26+20=46
        /// &gt; 30, so bytes 18 to 29 are stored, and the next call starts with 12 carried bytes.
        /// </summary>
        private void ProcessRecvData(int bytesRead, byte[] bytes)
        {
            //容错判断
            MemoryStream ms = new MemoryStream();
            // The rewind below makes the next carry overwrite dataStream from its start.
            int preSize = (int)this.dataStream.Position;
            if (preSize != 0)
            {
                ms.Write(this.dataStream.GetBuffer(), 0, preSize);//先将上次不完整的字节放进ms
                this.dataStream.Seek(0, SeekOrigin.Begin);
            }
            ms.Write(this.receiveBuffer, 0, bytesRead);
            ms.Seek(0, SeekOrigin.Begin);

            BinaryReader br = new BinaryReader(ms);
            int buffLen = (int)ms.Length;//总体长度 就是当前接收到数据长度

            if (this.logCtrl.Recv)
            {
                NetManager.Log("RecvData buffLen = " + buffLen + " preSize = " + preSize + " nowSize= " + bytesRead);
            }
            int headSize = sizeof(Int32) * 2;
            int position = 0;
            // Strictly more than the 8-byte head must remain; with 8 or fewer bytes left, they go
            // to the tail copy after the loop.
            while (buffLen > position + headSize)//至少有一个长度
            {
                int bodySize = IPAddress.HostToNetworkOrder(br.ReadInt32());
                position += headSize;
                // A size that is zero, negative or over 131072 stops decoding this chunk. The
                // rewind drops the carried bytes, while the bytes after the rejected header still
                // reach the tail copy, since position has moved past it.
                if (bodySize <= 0 || bodySize > MAX_MESSAGE_SIZE)
                {
                    if (this.logCtrl.Recv)
                    {
                        NetManager.Error("wrong bodySize!");
                    }
                    this.dataStream.Seek(0, SeekOrigin.Begin);
                    break;
                }
                if ((bodySize + position) > buffLen)//不足以解析出一个包
                {
                    byte[] tempBytes = ms.GetBuffer();
                    // Backs up to the size field so the whole frame, head included, is stored;
                    // position then becomes buffLen, so the tail copy adds nothing.
                    int start = (position - headSize);//容错判断，要放进buffer流的起始位置
                    this.dataStream.Write(tempBytes, start, buffLen - start);
                    if (this.logCtrl.Recv)
                    {
                        NetManager.Log(string.Format("buffLen = {0} bodySize = {1}  start = {2} ", buffLen, bodySize, start));
                    }
                    position = buffLen;
                    break;
                }
                int index = IPAddress.HostToNetworkOrder(br.ReadInt32());
                byte[] bodyBytes = br.ReadBytes(bodySize);
                bodyBytes = NetVerify.Verify_Decode(index, bodyBytes, bodyBytes.Length);//解密
                position += bodySize;

                MemoryStream msgStream = new MemoryStream();
                msgStream.Write(bodyBytes, 0, bodyBytes.Length);
                msgStream.Seek(0, SeekOrigin.Begin);
                BinaryReader msgBr = new BinaryReader(msgStream);
                // A signed 16-bit read, so ids above 32767 arrive as negative ints.
                int msgId = IPAddress.HostToNetworkOrder(msgBr.ReadInt16());
                // A decoded body under 2 bytes makes these reads throw, which ends the receive
                // loop through its catch.
                byte[] msgBytes = msgBr.ReadBytes(bodyBytes.Length - 2);

                this.onData(msgId, msgBytes);

                msgStream.Close();
                msgBr.Close();
                if (this.logCtrl.Recv)
                {
                    int left = buffLen - position;
                    NetManager.Log(string.Format("decode one succ >> position = {0} left = {1}", position, left));
                }
            }
            if (position < buffLen)
            {
                byte[] tempBytes = ms.GetBuffer();
                this.dataStream.Write(tempBytes, position, buffLen - position);
            }

            br.Close();
        }
        private void HandleData_Default(int msgid, byte[] msgBuffer)
        {
        }
    }

    public class NetMessage //消息处理
    {
        ///<summary>
        ///消息id
        ///</summary>
        public int msgid;
        ///<summary>
        ///消息体数据
        ///</summary>
        public byte[] data;

        public NetMessage(int msgid, byte[] data)
        {
            this.msgid = msgid;
            this.data = data;
        }
    }

    public class CustomMsgInfo
    {
        public int msgid;
        public byte[] data;
        public CustomMsgInfo(int msgid, byte[] data)
        {
            this.msgid = msgid;
            this.data = data;
        }
        public CustomMsgInfo()
        {
        }
    }

    public class ResponseMsgInfo
    {
        public int reqid;
        public int msgid;
        public byte[] data;
        public ResponseMsgInfo(int reqid, byte[] data)
        {
            this.reqid = reqid;
            this.data = data;
        }
    }

    public class RequestMsgInfo
    {
        public int reqid;
        public int msgid;
        public byte[] data;
    }
}
