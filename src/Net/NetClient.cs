using System;
using System.Buffers.Binary;
using System.IO;
using System.Net.Sockets;
using System.Threading.Tasks;

namespace Net
{
    /// <summary>
    /// One TCP connection carrying frames: an Int32 big-endian length of the rest, an Int32
    /// big-endian ProtoID, then the body. Nothing runs on other threads' behalf: ConnectEvent and
    /// the proto handlers run inside ReceiveMsg.
    /// </summary>
    public class NetClient
    {
        public SocketConnectDelegate ConnectEvent;

        private TcpClient client;
        private Task connectTask;
        private bool connected;
        private byte[] buffer = new byte[4096];
        private int length;

        /// <summary>
        /// True from the ReceiveMsg that reported the connect until Close or a lost connection.
        /// </summary>
        public bool Connected
        {
            get { return connected; }
        }

        /// <summary>
        /// Starts connecting and returns at once; the next ReceiveMsg after it completes raises
        /// ConnectEvent with the result.
        /// </summary>
        public void Connect(string host, int port)
        {
            Close();
            client = new TcpClient();
            connectTask = client.ConnectAsync(host, port);
        }

        public void Close()
        {
            if (client != null)
            {
                client.Close();
            }
            client = null;
            connectTask = null;
            connected = false;
            length = 0;
        }

        /// <summary>
        /// Sends one frame; throws SocketException when not connected or the socket fails.
        /// </summary>
        public void SendMsg(IProto proto)
        {
            if (!connected)
            {
                throw new SocketException((int)SocketError.NotConnected);
            }
            var stream = new MemoryStream();
            stream.Write(new byte[8], 0, 8);
            proto.Encode(stream);
            byte[] frame = stream.ToArray();
            BinaryPrimitives.WriteInt32BigEndian(frame, frame.Length - 4);
            BinaryPrimitives.WriteInt32BigEndian(frame.AsSpan(4), proto.ProtoID);
            client.Client.Send(frame);
        }

        /// <summary>
        /// Reports a finished connect, reads what has arrived, and handles one complete frame if
        /// there is one (true). Otherwise false; a connection closed by the peer or broken is
        /// closed and reported to ConnectEvent as false once the frames before it are handled.
        /// </summary>
        public bool ReceiveMsg()
        {
            if (connectTask != null && connectTask.IsCompleted)
            {
                connected = connectTask.IsCompletedSuccessfully;
                connectTask = null;
                if (!connected)
                {
                    Close();
                }
                if (ConnectEvent != null)
                {
                    ConnectEvent(connected);
                }
            }
            if (!connected)
            {
                return false;
            }

            Socket socket = client.Client;
            bool lost = false;
            try
            {
                while (socket.Available > 0)
                {
                    if (length == buffer.Length)
                    {
                        Array.Resize(ref buffer, buffer.Length * 2);
                    }
                    length += socket.Receive(buffer, length, buffer.Length - length, SocketFlags.None);
                }
                lost = socket.Poll(0, SelectMode.SelectRead) && socket.Available == 0;
            }
            catch (SocketException)
            {
                lost = true;
            }

            if (length >= 8)
            {
                int size = BinaryPrimitives.ReadInt32BigEndian(buffer) + 4;
                if (length >= size)
                {
                    int protoID = BinaryPrimitives.ReadInt32BigEndian(buffer.AsSpan(4));
                    byte[] body = buffer.AsSpan(8, size - 8).ToArray();
                    length -= size;
                    Buffer.BlockCopy(buffer, size, buffer, 0, length);
                    ProtoFactory.Instance.Dispatch(protoID, body);
                    return true;
                }
            }

            if (lost)
            {
                Close();
                if (ConnectEvent != null)
                {
                    ConnectEvent(false);
                }
            }
            return false;
        }
    }
}
