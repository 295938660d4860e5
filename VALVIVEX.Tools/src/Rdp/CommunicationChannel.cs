using System;
using System.Net.Sockets;

namespace VALVIVEX.Tools.Rdp
{
    /// <summary>
    /// Same shape as the terminal header, but MessageType here has different members.
    /// </summary>
    public struct MessageHeader
    {
        public int Length;
        public MessageType Type;
    }

    /// <summary>
    /// The numbers 1 and 2 differ in meaning from the terminal MessageType.
    /// </summary>
    public enum MessageType
    {
        /// <summary> The rest of the message contains normal data. </summary>
        NormalData,
        /// <summary> The rest of the message contains a plain text error message. </summary>
        ErrorText,
        /// <summary> The rest of the message contains the detailed message of an exception (including stack trace) formatted as plain text. </summary>
        ExceptionText
    }
}
