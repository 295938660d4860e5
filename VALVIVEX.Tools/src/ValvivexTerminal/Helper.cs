using System;
using System.Linq;
using System.Net.Sockets;

namespace VALVIVEX.Tools.ValvivexTerminal
{
    /// <summary>
    /// Wire framing for socket messages: a 4-byte big-endian length followed by that many payload
    /// bytes.
    /// </summary>
    internal static class Helper
    {
        private const int InitialReadBufferSize = 81920;

        #region Read
        /// <summary>
        /// Reads the raw message bytes.
        /// </summary>
        /// <param name="socket">The socket.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentNullException">client</exception>
        internal static byte[] ReadMessageBytes(Socket socket)
        {
            if (socket == null)
            {
                throw new ArgumentNullException("client");
            }
            // The length prefix must be read first; the payload read then consumes exactly that
            // many bytes, leaving the next message aligned.
            var len = ReadMessageLength(socket);
            return ReadBytes(socket, len);
        }

        /// <summary>
        /// Reads the length of the message from the stream.
        /// </summary>
        /// <param name="socket">The socket.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentNullException">stream</exception>
        private static int ReadMessageLength(Socket socket)
        {
            byte[] msg = ReadBytes(socket, 4);
            // Big-endian, e.g. 00 00 01 00 is 256. A top bit set gives a negative int and is
            // rejected below.
            int length = ((int)msg[0] << 24) | ((int)msg[1] << 16) | ((int)msg[2] << 8) | (int)msg[3];
            if (length < 0)
            {
                throw new InvalidOperationException("The remote host sent an invalid message length.");
            }
            return length;
        }

        /// <summary>
        /// Reads the specified number of bytes from the current stream.
        /// </summary>
        /// <param name="socket">The socket.</param>
        /// <param name="length">The length of the data to read.</param>
        /// <returns>A byte array containing the read data.</returns>
        private static byte[] ReadBytes(Socket socket, int length)
        {
            if (length < 0)
            {
                throw new ArgumentOutOfRangeException("length");
            }
            // The buffer grows with the data actually received instead of being allocated from the announced length up front.
            byte[] buffer = new byte[Math.Min(length, InitialReadBufferSize)];
            int received;
            // Receive may return fewer bytes than asked, so it loops until the full length has
            // arrived.
            for (int offset = 0; offset < length; offset += received)
            {
                if (offset == buffer.Length)
                {
                    Array.Resize(ref buffer, (int)Math.Min((long)length, (long)buffer.Length * 2));
                }
                received = socket.Receive(buffer, offset, buffer.Length - offset, SocketFlags.None);
                // Zero means the peer closed before the full message arrived; the partial buffer
                // is discarded.
                if (received < 1)
                {
                    throw new InvalidOperationException("The remote host unexpectedly closed the connection.");
                }
            }
            return buffer;
        }
        #endregion

        #region Write
        /// <summary>
        /// Writes the message bytes.
        /// </summary>
        /// <param name="socket">The socket.</param>
        /// <param name="data">The data.</param>
        /// <exception cref="System.ArgumentNullException">socket
        /// or
        /// data</exception>
        internal static void WriteMessageBytes(Socket socket, byte[] data)
        {
            if (socket == null)
            {
                throw new ArgumentNullException("socket");
            }
            if (data == null)
            {
                throw new ArgumentNullException("data");
            }
            // Big-endian length prefix matching what ReadMessageLength expects, e.g. 256 bytes
            // gives 00 00 01 00.
            byte[] buffer = new byte[4 + data.Length];
            buffer[0] = (byte)((0xFF000000 & data.Length) >> 24);
            buffer[1] = (byte)((0x00FF0000 & data.Length) >> 16);
            buffer[2] = (byte)((0x0000FF00 & data.Length) >> 8);
            buffer[3] = (byte)((0x000000FF & data.Length));
            Array.Copy(data, 0, buffer, 4, data.Length);

            // Sends prefix and payload as one buffer so they leave in a single call.
            socket.Send(buffer);
        }
        #endregion
    }
}
