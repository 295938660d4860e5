/*
 * Connects a client socket to the opitunnel endpoint for request/response traffic and, separately,
 * listens on a fixed local port for connections opened by the terminal. Open must run first: it
 * resolves the endpoint, connects, then binds the listener and starts an accept loop. SendRequest
 * and ReceiveResponse use Helper's length-prefixed framing on the client socket. Each accepted
 * connection delivers one framed message through DeviceRequest, and failures arrive as the event's
 * Exception. Dispose releases both sockets.
 */
using System;
using System.Net;
using System.Net.Sockets;
using VALVIVEX.Tools.Exceptions;
using VALVIVEX.Tools.Properties;

namespace VALVIVEX.Tools.ValvivexTerminal
{
    public class TcpChannel : VALVIVEX.Tools.ValvivexTerminal.ICommunicationChannel, IDisposable
    {
        public const string DEFAULT_PREFIX = "tcp://";
        private const int DEFAULT_LISTENER_PORT = 11144;
        private const int DEFAULT_OPITUNNEL_PORT = 11143;   // this value is used only if the value parsed from enpointAddress failed

        private Socket _listener;
        private Socket _client;
        /// <summary>
        /// Addresses are cached on the first Open. Later GetOpitunnelAddress calls return them and
        /// ignore the endpoint, and Dispose does not clear them.
        /// </summary>
        private IPAddress[] _opitunnelAddress;
        /// <summary>
        /// Port paired with the cached addresses; it is replaced when an endpoint is parsed.
        /// </summary>
        private int _opitunnelPort = DEFAULT_OPITUNNEL_PORT;

        public TcpChannel() { }

        #region IDisposable Members
        /// <summary>
        /// Shutdown can throw if the peer already reset or the socket is disposed. Those errors are
        /// only traced, so the sockets are still closed and nulled.
        /// </summary>
        public void Dispose()
        {
            try
            {
                _client?.Shutdown(SocketShutdown.Both);
            }
            catch (SocketException e)
            {
                PrintLog(e.ToString());
            }
            catch (ObjectDisposedException e)
            {
                PrintLog(e.ToString());
            }
            _client?.Close();
            _client = null;

            // Closing the listener completes the pending accept callback; once _listener is null,
            // that callback's finally block starts no further accept.
            _listener?.Close();
            _listener = null;
        }
        #endregion

        public void Close()
        {
            Dispose();
        }

        #region ICommunicationChannel Members
        public event EventHandler<DataEventArgs> DeviceRequest;

        /// <summary>
        /// Runs on the thread-pool thread that completes an accept, not on the caller of Open, so
        /// handlers need their own synchronization.
        /// </summary>
        protected virtual void OnDeviceRequest(DataEventArgs e)
        {
            DeviceRequest?.Invoke(this, e);
        }

        public void Open(string endpointAddress)
        {
            // Only _client marks the channel open; a failed connect resets it to null so Open can
            // be retried.
            if (_client != null)
            {
                throw new InvalidOperationException("The channel is already open.");
            }

            #region Remove tcp:// prefix
            // Stripping the prefix leaves host[:port]. A null endpoint passes through, and
            // GetOpitunnelAddress then falls back to loopback.
            if (endpointAddress != null && endpointAddress.StartsWith(DEFAULT_PREFIX))
            {
                endpointAddress = endpointAddress.Substring(DEFAULT_PREFIX.Length);
            }
            #endregion

            #region Configure socket
            PrintLog("Socket configuring...");
            _client = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            _client.NoDelay = true;
            // These timeouts govern the blocking Send and Receive behind SendRequest and
            // ReceiveResponse; expiry surfaces as a SocketException.
            _client.SendTimeout = 10000;
            _client.ReceiveTimeout = 180000; // 3 minutes
            PrintLog("Socket configured.");
            #endregion

            #region Open socket
            PrintLog("Socket connecting...");
            int port;
            bool connected = false;
            try
            {
                IPAddress[] addresses = GetOpitunnelAddress(endpointAddress, out port);
                _client.Connect(addresses, port);
                connected = true;
            }
            catch (SocketException se)
            {
                // Connection refused becomes a UserException with a resource message; any other
                // socket error is rethrown unchanged.
                UserException ue = UserExceptionFromSocketException(se);
                if (ue != null)
                {
                    throw ue;
                }
                else
                {
                    throw;
                }
            }
            finally
            {
                // Also runs for validation and DNS exceptions from GetOpitunnelAddress, so a
                // socket that never connected does not stay in _client.
                if (!connected)
                {
                    _client.Close();
                    _client = null;
                }
            }
            PrintLog("Socket connected");
            #endregion

            #region Open listener
            PrintLog("Socket start listening...");
            _listener = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            _listener.Bind(new IPEndPoint(IPAddress.Any, DEFAULT_LISTENER_PORT));
            _listener.Listen(int.MaxValue);
            _listener.BeginAccept(HandleAsyncConnection, null);
            PrintLog("Socket is listening.");
            #endregion
        }

        public void SendRequest(byte[] request)
        {
            if (request == null)
            {
                throw new ArgumentNullException("request");
            }
            if (_client == null)
            {
                throw new InvalidOperationException("The channel is not open.");
            }
            try
            {
                PrintLog("Raw request writing...");
                // Helper sends a 4-byte big-endian length followed by the request in a single
                // Send.
                Helper.WriteMessageBytes(_client, request);
                PrintLog("Raw request written.");
            }
            catch (SocketException se)
            {
                UserException ue = UserExceptionFromSocketException(se);
                if (ue != null)
                {
                    throw ue;
                }
                else
                {
                    throw;
                }
            }
        }

        public byte[] ReceiveResponse()
        {
            if (_client == null)
            {
                throw new InvalidOperationException("The channel is not open.");
            }

            byte[] res;
            try
            {
                PrintLog("Raw response reading...");
                // Blocks until a 4-byte big-endian length and that many bytes arrive. The 3-minute
                // timeout raises a SocketException, and a connection closed by the peer raises
                // InvalidOperationException.
                res = Helper.ReadMessageBytes(_client);
                PrintLog("Raw response read.");
            }
            catch (SocketException se)
            {
                UserException ue = UserExceptionFromSocketException(se);
                if (ue != null)
                {
                    throw ue;
                }
                else
                {
                    throw;
                }
            }

            return res;
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Validates
        /// - enpoint in the form 'host[:port]' or '[host][:port]'
        /// - host as IPv4 or IPv6 address, or host can be path DNS-like hostname
        /// - port number if present
        /// </summary>
        /// <param name="endpoint"></param>
        /// <returns>Returns error reason if the format of the <paramref name="endpoint"/> is wrong. Othewise is null.</returns>
        public static string ValidateEndpoint(string endpoint)
        {
            string host;
            int? port;
            return ValidateEndpoint(endpoint, out host, out port);
        }

        /// <summary>
        /// Validates endpoint in the form 'host[:port]' or '[host][:port]'. Result of the validation is returned.
        /// </summary>
        /// <param name="endpoint"></param>
        /// <param name="host">Will be resolved host/address (if success).</param>
        /// <param name="port">Will be resolved port (if success).</param>
        /// <returns>Returns error reason if the format of the <paramref name="endpoint"/> is wrong. Othewise is null.</returns>
        private static string ValidateEndpoint(string endpoint, out string host, out int? port)
        {
            if (endpoint == null || (endpoint = endpoint.Trim()) == string.Empty)
            {
                throw new ArgumentNullException("endpoint");
            }

            host = null;
            port = null;

            // The three alternatives are tried in order. The first is a bracketed host with an
            // optional port, for example [::1]:80. The second is a host without colons plus an
            // optional port, so "terminal:8080" gives host terminal and port 8080. The last takes
            // the whole string as host, so an unbracketed IPv6 address carries no port.
            var m = System.Text.RegularExpressions.Regex.Match(endpoint, @"^\[(?<host>[^\[\]]*)\](:(?<port>\d+))?$|^(?<host>[^:]+)(:(?<port>\d+))?$|^(?<host>[\s\S]*)$");
            string hostStr = m.Result("${host}");
            string portStr = m.Result("${port}");

            // Rejects text that is neither a DNS name nor an IPv4 or IPv6 address, returning a
            // resource-built message instead of throwing.
            UriHostNameType hnType = Uri.CheckHostName(hostStr);
            if (hnType == UriHostNameType.Basic || hnType == UriHostNameType.Unknown)
            {
                return string.Format(Resources.EP_INVALID_FORMAT_OF_ADDRESS_0, endpoint) + " " + string.Format(Resources.EP_STRING_0_IS_NOT_VALID_IP_ADDRESS_NOR_PC_NAME, hostStr);
            }

            host = hostStr;

            if (!String.IsNullOrEmpty(portStr))
            {
                int parsedPort;
                // The regex captures digits only, so the value cannot be negative. The upper check
                // catches values such as 70000, and digit strings beyond int range fail TryParse
                // and are reported as invalid ports.
                if (int.TryParse(portStr, System.Globalization.NumberStyles.AllowLeadingWhite | System.Globalization.NumberStyles.AllowTrailingWhite, System.Globalization.CultureInfo.InvariantCulture, out parsedPort))
                {
                    if (parsedPort < 0 || parsedPort > 65535)
                    {
                        return string.Format(Resources.EP_INVALID_FORMAT_OF_ADDRESS_0, endpoint) + " " + string.Format(Resources.EP_PORT_0_IS_OUT_OF_ALLOWED_SCOPE, parsedPort);
                    }
                    port = parsedPort;
                }
                else
                {
                    return string.Format(Resources.EP_INVALID_FORMAT_OF_ADDRESS_0, endpoint) + " " + string.Format(Resources.EP_PORT_0_IS_NOT_VALID_PORT_NUMBER, portStr);
                }
            }

            return null;
        }
        /// <summary>
        /// Resolves only while nothing is cached. An endpoint that fails validation throws
        /// UserException, and an unknown host throws a plain Exception naming it. A blank endpoint
        /// falls back to loopback on the default port, as does the default port whenever the
        /// endpoint omits one.
        /// </summary>
        private IPAddress[] GetOpitunnelAddress(string endpoint, out int port)
        {
            if (_opitunnelAddress == null)
            {
                if (!String.IsNullOrWhiteSpace(endpoint))
                {
                    string endpointErrorReason;
                    string host;
                    int? endpointPort;
                    endpointErrorReason = ValidateEndpoint(endpoint, out host, out endpointPort);
                    if (!String.IsNullOrWhiteSpace(endpointErrorReason))
                    {
                        throw new UserException(Resources.EP_OPITUNNEL_CONNECTION_FAILED + " " + endpointErrorReason);
                    }

                    try
                    {
                        _opitunnelAddress = Dns.GetHostAddresses(host);
                        _opitunnelPort = endpointPort ?? DEFAULT_OPITUNNEL_PORT;
                    }
                    catch (SocketException e)
                    {
                        if (e.SocketErrorCode == SocketError.HostNotFound)
                        {
                            throw new Exception($"Host '{host}' was not found.", e);
                        }

                        throw;
                    }
                }

                // If there host was not parsed from <param name="endpoint"> the host will be set as loop back
                if (_opitunnelAddress == null)
                {
                    _opitunnelAddress = new IPAddress[] { IPAddress.Loopback };
                    _opitunnelPort = DEFAULT_OPITUNNEL_PORT;
                }
            }

            port = _opitunnelPort;
            return _opitunnelAddress;
        }

        private static void PrintLog(string msg)
        {
            System.Diagnostics.Trace.WriteLine(msg);
        }

        /// <summary>
        /// Accepts one terminal connection and reads a single framed message with a 10-second
        /// receive timeout. It closes that connection before raising the event. The finally block
        /// restarts the accept even when the read fails, so one bad connection does not end
        /// listening. Any failure, including a failing restart, reaches handlers as DataEventArgs
        /// with Exception set.
        /// </summary>
        private void HandleAsyncConnection(IAsyncResult ar)
        {
            try
            {
                byte[] buffer = null;
                try
                {
                    // Works on a local copy because Dispose can null the field during the
                    // callback; a null listener means the channel is closed and nothing is
                    // accepted.
                    Socket listener = _listener;
                    if (listener != null)
                    {
                        PrintLog("Handling async connection from terminal");
                        using (Socket client = listener.EndAccept(ar))
                        {
                            PrintLog("EndAcceptTcpClient");
                            client.NoDelay = true;
                            client.ReceiveTimeout = 10000;
                            buffer = Helper.ReadMessageBytes(client);
                            PrintLog($"ReadMessageBytes: {buffer.Length}");
                        }
                        PrintLog($"Device Request accepted.");
                    }
                }
                finally
                {
                    _listener?.BeginAccept(HandleAsyncConnection, null);
                }

                if (buffer != null)
                {
                    // By this point the connection is closed and the next accept has started. An
                    // exception thrown by a handler lands in the outer catch, which raises the
                    // event again with that exception.
                    OnDeviceRequest(new DataEventArgs(buffer));
                }
            }
            catch (Exception ex)
            {
                OnDeviceRequest(new DataEventArgs(ex));
            }
        }
        #endregion

        /// <summary>
        /// Maps only ConnectionRefused; null tells callers to rethrow the original exception with
        /// its stack trace.
        /// </summary>
        private static UserException UserExceptionFromSocketException(SocketException se)
        {
            if (se.SocketErrorCode == SocketError.ConnectionRefused)
            {
                return new UserException(Resources.EP_CONNECTION_REFUSED, se);
            }

            return null;
        }
    }
}
