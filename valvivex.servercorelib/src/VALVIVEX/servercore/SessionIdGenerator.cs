using System;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using valvivex.servercorelib;

namespace valvivex.servercore
{
    /// <summary>
    /// A Class to Generate random hexadecimal Session Ids
    /// </summary>
    internal class SessionIdGenerator
    {
        /// <summary>
        /// 16 random bytes give a 32-character upper-case hex session id.
        /// </summary>
        const int sessionIdLength = 16;                                 /// The number of random bytes of the session id

        /// <summary>
        /// Genrerates the Session Id
        /// <returns>the session id</returns>
        /// </summary>
        public string GenerateSessionId()
        {
            byte[] rbytes = new byte[sessionIdLength];                  // Array to hold random bytes
            StringBuilder sb = new StringBuilder();                     // String to hold the Session Id
            int createdLen = 0;                                         // Length of Session ID created
            while (createdLen < sessionIdLength)                        // Not yet created
            {
                getRandomBytes(rbytes);                                 // Get random bytes
                // Each byte adds two characters, high nibble first. For example, byte 0xA7 appends
                // "A7".
                for (int i = 0; i < rbytes.Length && createdLen < sessionIdLength; createdLen++, i++)
                {
                    byte hexNibToLeft = (byte)((rbytes[i] & 0xF0) >> 4);// Move bits from -Hex:(using nibbles) the nibble on the left side .. to right side
                    byte hexNibToRight = (byte)(rbytes[i] & 0x0F);      // All the bits on the left set to zero now
                    if (hexNibToLeft < 10) sb.Append((char)(48 + hexNibToLeft));    // Ascii values of character from 0-9
                    else sb.Append((char)(65 + (hexNibToLeft - 10)));               // Ascii values of character from A-F
                    if (hexNibToRight < 10) sb.Append((char)(48 + hexNibToRight));  // Ascii values of character from 0-9
                    else sb.Append((char)(65 + (hexNibToRight - 10)));              // Ascii values of character from A-F
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Function to get random bytes
        /// <param name="bytes">array to store the bytes</param>
        /// </summary>
        private void getRandomBytes(byte[] bytes)
        {
            // A new provider is created on every call and is never disposed.
            RNGCryptoServiceProvider rngCsp = new RNGCryptoServiceProvider();
            rngCsp.GetBytes(bytes);
        }

    }
}
