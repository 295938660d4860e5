/*
 * Request/response channel to a terminal endpoint: open it, send request bytes, receive response
 * bytes, then close or dispose. Requests raised by the device arrive through an event, and
 * MessageHeader pairs a length with a message type.
 */
using System;
using System.Net.Sockets;

namespace VALVIVEX.Tools.ValvivexTerminal
{
    public struct MessageHeader
    {
        public int Length;
        public MessageType Type;
    }

    public enum MessageType
    {
        NormalData,
        OobData
    }

    public interface ICommunicationChannel : IDisposable
    {
        void Open(string endpointAddress);

        void Close();

        void SendRequest(byte[] request);

        byte[] ReceiveResponse();

        event EventHandler<DataEventArgs> DeviceRequest;
    }
}
