using System;

namespace VALVIVEX.Tools.ValvivexTerminal
{
    /// <summary>
    /// <see cref="EventArgs"/> related to <see cref="DataEventArgs.Data"/> binary data.
    /// </summary>
    public class DataEventArgs : EventArgs
    {
        /// <summary>
        /// Exactly one of Data or Exception is set; the other stays null.
        /// </summary>
        public DataEventArgs(byte[] data)
        {
            if (data == null)
            {
                throw new ArgumentNullException("data");
            }
            Data = data;
        }

        /// <summary>
        /// Contructor with exception as error transport mechanism
        /// </summary>
        /// <param name="exception"></param>
        public DataEventArgs(Exception exception)
        {
            if (exception == null)
            {
                throw new ArgumentNullException("exception");
            }
            Exception = exception;
        }

        /// <summary>
        /// Binary data.
        /// </summary>
        public byte[] Data { get; private set; }

        /// <summary>
        /// Error as exception.
        /// </summary>
        public Exception Exception { get; private set; }
    }
}
