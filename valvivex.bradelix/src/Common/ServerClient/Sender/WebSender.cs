/*
 * Sends text or bytes to a server through an invoker from a container-resolved factory and returns
 * the reply as a string. The constructor wraps the given core service with the content type and
 * HTTP method. Both HttpSend overloads build the address from the contract's protocol, host and
 * port plus a relative url, or from the core service's host and port when no url is given. Errors
 * do not propagate: they go to LastException, and the result is the message for web errors or null
 * otherwise.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using valvivex.bradelix.Common.HttpSender.ResponseReaders;
using valvivex.bradelix.Helpers;
using valvivex.bradelix.logger;
using valvivex.lib;
using valvivex.lib.cgmserver;

namespace valvivex.bradelix.Common.ServerClient.Sender
{
    [ComVisible(false)]
    class WebSender : IDisposable
    {
        private string serverName { get; set; } = ComStarterCore.ValvivexServerName;
        private string serverPort { get; set; } = ComStarterCore.ValvivexServerPort;
        private ICgmserverInvokerCore valvivexServerCore;
        private ValvivexContract contract;

        private ICgmserverInvokerFactory senderFaktory;
    
        private ICgmserverInvoker_v2 sender;
        /// <summary>
        /// The as-cast leaves sender null when the invoker does not implement ICgmserverInvoker_v2.
        /// </summary>
        private ICgmserverInvoker _sender
        {
            get { return sender; }
            set { sender = value as ICgmserverInvoker_v2; }
        }

        [ThreadStatic]
        Exception _lastException = null; 
        public Exception LastException
        {
            get { return _lastException; }
            private set { _lastException = value; }
        }
        public bool Disposing { get; private set; }

        public WebSender(IServerCoreService coreService, ValvivexContract contract, String contentType, HttpMethod httpMethod = HttpMethod.NONE)
        {
            this.contract = contract;
            var coreService2 = coreService as ICgmserverInvokerCore;
            if (coreService2 != null)
            {
                // A core service without ICgmserverInvokerCore leaves valvivexServerCore null, and
                // an empty url then fails in HttpSend.
                this.valvivexServerCore = ServerCore.Create(coreService2, contentType, Enum.GetName(httpMethod.GetType(), httpMethod));
            }
            // A new container resolves the factory for each sender; the invoker gets id 0 and the
            // core built above, which may be null.
            this.senderFaktory = (new ValvivexContainer()).Resolve<ICgmserverInvokerFactory>();
            this._sender = senderFaktory.CreateCgmserverInvoker(0, this.valvivexServerCore);
        }
        public void Dispose()
        {
            if (Disposing)
            {
                return;
            }
            Disposing = true;
            // Dispose only drops references; after it, HttpSend fails and records the error in
            // LastException.
            sender = null;
            this.valvivexServerCore = null;
        }

        public string HttpSend(string url, string function, string data)
        {
            string result = null;
            try
            {
                string urlAddres;
                if(url.IsNotNullOrEmpty())
                    urlAddres = $"{Enum.GetName(contract.Protokol.GetType(), contract.Protokol).ToLower()}://{contract.ServerName}:{contract.ServerPort}{url}";
                else
                    urlAddres = $"{Enum.GetName(contract.Protokol.GetType(), contract.Protokol).ToLower()}://{valvivexServerCore.ServerName}:{valvivexServerCore.ServerPort}";

                // The scheme argument passed is HTTPS, whatever protocol built the address.
                result = sender.Invoke(TransferProtokol.HTTPS, urlAddres, function, data);
            }
            catch(System.Net.WebException werr){
                LastException = werr;
                // For a web error the message is returned in place of a reply, so only
                // LastException tells it apart from server output.
                result = werr.Message;
            }
            catch (Exception err)
            {
                // Other errors give a null result.
                LastException = err;
            }
            return result;
        }

        /// <summary>
        /// Same addressing and error handling as the text overload; the byte reply is decoded as
        /// UTF-8.
        /// </summary>
        public string HttpSend(string url, string function, Byte[] data)
        {
            string result = null;
            string urlAddres = null;
            byte[] resultBytes = null;
            try
            {
                if (url.IsNotNullOrEmpty())
                    urlAddres = $"{Enum.GetName(contract.Protokol.GetType(), contract.Protokol).ToLower()}://{contract.ServerName}:{contract.ServerPort}{url}";
                else
                    urlAddres = $"{Enum.GetName(contract.Protokol.GetType(), contract.Protokol).ToLower()}://{valvivexServerCore.ServerName}:{valvivexServerCore.ServerPort}";

                resultBytes = sender.Invoke(TransferProtokol.HTTPS, urlAddres, function, data);
                // A null reply makes GetString throw, which ends in the general catch with a null
                // result.
                result = Encoding.UTF8.GetString(resultBytes);
            }
            catch (System.Net.WebException werr)
            {
                LastException = werr;
                result = werr.Message;
            }
            catch (Exception err)
            {
                LastException = err;
            }
            return result;
        }

    }
}
