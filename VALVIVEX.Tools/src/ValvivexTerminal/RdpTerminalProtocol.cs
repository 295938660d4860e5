/*
 * Frames terminal messages as a header holding the data length and then the message type, each a
 * little-endian 32-bit integer, followed by the data. The byte-array writers build the whole frame
 * in one new array through Write. The stream writer emits the header and data directly. Reading
 * returns a MessageHeader through ReadStructure extensions, either on a stream or on a buffer with
 * an offset passed by reference.
 */
using System;
using VALVIVEX.Tools.Helpers;
using System.Runtime.InteropServices;
using System.IO;

namespace VALVIVEX.Tools.ValvivexTerminal
{
    /// <summary>
    /// The class that understands the protocol used to communicate with the VALVIVEX terminal.
    /// </summary>
    public static class RdpTerminalProtocol
    {
        #region Write
        /// <summary>
        /// Writes the given normal data and changes the specified buffer to enclose the normal data in the terminal message.
        /// </summary>
        /// <param name="data">The data to write.</param>
        /// <param name="buffer">The buffer builder - will be modified.</param>
        public static void WriteNormalData(byte[] data, out byte[] buffer)
        {
            if (data == null)
            {
                throw new ArgumentNullException("data");
            }

            Write(data, MessageType.NormalData, out buffer);
        }

        /// <summary>
        /// Writes the given OOB data and changes the specified buffer to enclose the OOB data in the terminal message.
        /// </summary>
        /// <param name="buffer">The buffer builder - will be modified.</param>
        public static void WriteOobData(byte[] data, out byte[] buffer)
        {
            if (data == null)
            {
                throw new ArgumentNullException("data");
            }

            Write(data, MessageType.OobData, out buffer);
        }

        /// <summary>
        /// Produces the same frame as the byte-array WriteNormalData, but sends it straight to the
        /// stream without an intermediate array.
        /// </summary>
        public static void WriteNormalData(Stream stream, byte[] data)
        {
            if (null == stream)
            {
                throw new ArgumentNullException("stream");
            }

            if (null == data)
            {
                throw new ArgumentNullException("data");
            }

            var header = new MessageHeader()
            {
                Length = data.Length,
                Type = MessageType.NormalData
            };

            WriteHeader(stream, header);
            stream.Write(data, 0, data.Length);
        }

        /// <summary>
        /// Shared by both byte-array writers: it fills the header from the type and data length,
        /// then serializes the header ahead of the data.
        /// </summary>
        private static void Write(byte[] data, MessageType type, out byte[] buffer)
        {
            MessageHeader header = default(MessageHeader);
            header.Type = type;
            header.Length = data.Length;

            // Allocates the header and data together, so the caller receives one complete frame.
            buffer = new byte[Marshal.SizeOf(header) + data.Length];
            int offset = 0;

            WriteHeader(header, buffer, ref offset);
            // The data starts at the offset WriteHeader leaves, just after the length and type
            // fields.
            Array.Copy(data, 0, buffer, offset, data.Length);
        }

        private static void WriteHeader(MessageHeader header, byte[] buffer, ref int offset)
        {
            WriteInt(header.Length, buffer, ref offset);
            WriteInt((int)header.Type, buffer, ref offset);
        }

        /// <summary>
        /// Writes least significant byte first and advances offset by four. Example: 300 (0x12C)
        /// becomes 2C 01 00 00.
        /// </summary>
        private static void WriteInt(int value, byte[] buffer, ref int offset)
        {
            uint val = (uint)value;
            buffer[offset++] = (byte)(val & 0xFF);
            buffer[offset++] = (byte)((val >> 8) & 0xFF);
            buffer[offset++] = (byte)((val >> 16) & 0xFF);
            buffer[offset++] = (byte)((val >> 24) & 0xFF);
        }

        private static void WriteHeader(Stream stream, MessageHeader header)
        {
            WriteInt(stream, header.Length);
            WriteInt(stream, (int)header.Type);
        }

        /// <summary>
        /// Same little-endian order as the array overload, with one WriteByte call per byte.
        /// </summary>
        private static void WriteInt(Stream stream, int value)
        {
            int val = value;
            byte b1 = (byte)(val & 0xFF);
            byte b2 = (byte)((val >> 8) & 0xFF);
            byte b3 = (byte)((val >> 16) & 0xFF);
            byte b4 = (byte)((val >> 24) & 0xFF);
            stream.WriteByte(b1);
            stream.WriteByte(b2);
            stream.WriteByte(b3);
            stream.WriteByte(b4);
        }
        #endregion

        #region Read
        public static MessageHeader ReadHeader(Stream stream)
        {
            if (null == stream)
            {
                throw new ArgumentNullException("stream");
            }

            return stream.ReadStructure<MessageHeader>();
        }

        public static MessageHeader ReadHeader(byte[] buffer, ref int offset)
        {
            if (buffer == null)
            {
                throw new ArgumentNullException("buffer");
            }

            // An offset at or past the end is rejected, so an empty buffer fails here. Whether
            // enough bytes remain for a full header is left to ReadStructure.
            if (offset < 0 || offset >= buffer.Length)
            {
                throw new ArgumentOutOfRangeException("offset", offset, string.Format("Offset must be >= 0 and < buffer.Lenght. Current offset={0}, buffer length={1}", offset, buffer.Length));
            }

            return buffer.ReadStructure<MessageHeader>(ref offset);
        }
        #endregion
    }
}
