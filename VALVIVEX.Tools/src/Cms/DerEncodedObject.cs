/*
 * Provides a base for objects that encode themselves as DER tag-length-value bytes. Subclasses
 * supply CreateRawData, which RawData calls on first access and then caches, so later length
 * queries and copies reuse the same array. TotalLength and both CopyRawData overloads read through
 * RawData. The static EncodeRawData helpers build a tag, a definite length and the contents.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;

namespace VALVIVEX.Tools.Cms
{
    /// <summary>
    /// Base class for DER encodable data types
    /// </summary>
    internal abstract class DerEncodedObject
    {
        /// <summary>
        /// Cache of the encoded bytes; it stays null until RawData first runs CreateRawData.
        /// </summary>
        private byte[] _rawData;

        #region Interface to derivates
        /// <summary>
        /// Called once to retrieve the actual encoded object
        /// </summary>
        /// <returns>Encoded object</returns>
        protected abstract byte[] CreateRawData();

        protected byte[] RawData
        {
            get
            {
                // CreateRawData runs only while the cache is null, so a subclass must have its
                // state ready before the first length or copy request.
                if (_rawData == null)
                {
                    _rawData = CreateRawData();
                }

                return _rawData;
            }
        }
        #endregion

        #region public interface
        public int TotalLength
        {
            get
            {
                return RawData.Length; // Lazy invocation of CreateRawData
            }
        }

        public void CopyRawData(byte[] buffer, int offset)
        {
            if (buffer == null)
            {
                throw new ArgumentNullException("buffer");
            }
            if (offset < 0)
            {
                throw new ArgumentOutOfRangeException("offset", offset, "must be >= 0");
            }
            // The checked sum makes an offset near int.MaxValue throw OverflowException instead of
            // wrapping to a negative value that would pass the test. Example: a 10-byte object at
            // offset 5 needs a buffer of at least 15 bytes.
            if (checked(offset + TotalLength) > buffer.Length)
            {
                throw new ArgumentOutOfRangeException("offset", offset, "Insufficient buffer length");
            }

            RawData.CopyTo(buffer, offset); // Lazy invocation of CreateRawData
        }

        public byte[] CopyRawData()
        {
            // Returns a fresh array, so callers cannot alter the cached encoding.
            byte[] copy = new byte[RawData.Length];
            RawData.CopyTo(copy, 0);
            return copy;
        }
        #endregion

        #region Protected Helpers
        protected static byte[] EncodeRawData(CmsTags tag, byte[] data)
        {
            return EncodeRawData((byte)tag, data);
        }

        /// <summary>
        /// Writes the tag, a DER definite length and the data. Lengths up to 127 use a single
        /// short-form byte. Longer lengths use 0x80 plus the count of the big-endian length bytes
        /// that follow. Example: 300 bytes give tag, 0x82, 0x01, 0x2C, then the data, 304 bytes in
        /// all.
        /// </summary>
        protected static byte[] EncodeRawData(byte tag, byte[] data)
        {
            // No data -> empty byte array -> nothing to encode
            if (data == null)
            {
                // Null data yields the same two bytes, tag and zero, that an empty array produces
                // through the short-form branch.
                return new byte[] { tag, 0 };
            }

            byte[] encoded;
            int dataLen = data.Length;
            if (dataLen <= 127)
            {
                /// 7 bits: encoding of length
                encoded = new byte[checked(dataLen + 2)];
                encoded[0] = tag;
                encoded[1] = checked((byte)dataLen);
                data.CopyTo(encoded, 2);
            }
            else if (dataLen <= 0xFF) // octet
            {
                /// 8 bits: indication of additonal bytes to encode length (1)
                encoded = new byte[checked(dataLen + 3)];
                encoded[0] = tag;
                encoded[1] = 0x81;
                encoded[2] = (byte)dataLen;
                data.CopyTo(encoded, 3);
            }
            else if (dataLen <= 0xFFFF) // 2 octets
            {
                /// 8 bits: indication of additonal bytes to encode length (2)
                encoded = new byte[checked(dataLen + 4)];
                encoded[0] = tag;
                encoded[1] = 0x82;
                encoded[2] = (byte)((dataLen >> 8) & 0xFF);// MSB
                encoded[3] = (byte)(dataLen & 0xFF);  // LSB
                data.CopyTo(encoded, 4);
            }
            else if (dataLen <= 0xFFFFFF) // 3 octets
            {
                encoded = new byte[checked(dataLen + 5)];
                /// 8 bits: indication of additonal bytes to encode length (3)
                encoded[0] = tag;
                encoded[1] = 0x83;
                encoded[2] = (byte)((dataLen >> 16) & 0xFF);// MSB
                encoded[3] = (byte)((dataLen >> 8) & 0xFF);
                encoded[4] = (byte)(dataLen & 0xFF);  // LSB
                data.CopyTo(encoded, 5);
            }
            else    // 4 octets
            {
                // Reached above 0xFFFFFF; for a length near int.MaxValue, adding 6 overflows and
                // the checked expression throws.
                encoded = new byte[checked(dataLen + 6)];
                /// 8 bits: indication of additonal bytes to encode length (4)
                encoded[0] = tag;
                encoded[1] = 0x84;
                encoded[2] = (byte)((dataLen >> 24) & 0xFF);// 2^3
                encoded[3] = (byte)((dataLen >> 16) & 0xFF);// 2^2
                encoded[4] = (byte)((dataLen >> 8) & 0xFF);
                encoded[5] = (byte)(dataLen & 0xFF);// 2^0
                data.CopyTo(encoded, 6);
            }

            return encoded;
        }
        #endregion
    }
}
