using System;
using valvivex.bradelix.Helpers;
using valvivex.bradelix.Interfaces;
using valvivex.bradelix.Modules.Common.Data;
using valvivex.bradelix.Common;
using valvivex.lib;
using Newtonsoft.Json.Linq;
using System.Data;
using valvivex.lib.cgmserver;
using System.Runtime.InteropServices;

namespace valvivex.bradelix.ServerClient
{
    /// <summary>
    /// Odesilací třída na VALVIVEX eZdravotnictví serveru
    /// </summary>
    [ComVisible(false)]
	internal class WebSender: IDisposable
    {
#region [== = Properties = == ]
        /// <summary>
        /// Název serveru, na kterém běží systém VALVIVEX eZápis
        /// </summary>
        private String serverName { get; set; } = ComStarterCore.ValvivexServerName;

        /// <summary>
        /// Port na kterém běží webový server
        /// </summary>
        private String serverPort { get; set; } = ComStarterCore.ValvivexServerPort;

        /// <summary>
        /// Kontrakt pro komunikaci s valvivex.lib.cgmserver.CgmserverInvoker_v2
        /// </summary>
        private ValvivexContract contract;

        /// <summary>
        /// Signalizuje zdali se := Dispose používá pro destrukci objektu
        /// </summary>
        public bool Disposing { get; private set; }

		private ICgmserverInvokerCore valvivexServerCore;
	    private ICgmserverInvokerFactory senderFaktory;
	    
		/// <summary>
	    /// Trida pro komunikaci s webovým serverem (knihovna valvivex.lib)
	    /// </summary>
		private valvivex.lib.cgmserver.ICgmserverInvoker_v2 sender;
		/// <summary>
		/// Only an ICgmserverInvoker_v2 is kept; any other value, including null, is logged as an
		/// InvalidCastException and leaves the sender null, so later HttpSend calls fail inside
		/// their catch blocks and return null.
		/// </summary>
		private valvivex.lib.cgmserver.ICgmserverInvoker _sender
	    {
	        get { return sender; }
	        set
	        {
	            if (value is valvivex.lib.cgmserver.ICgmserverInvoker_v2 v2)
	            {
	                this.sender = v2;
	                return;
                }

                var ex = new InvalidCastException($"[valvivex.bradelix] WebSender: očekáván ICgmserverInvoker_v2, ale přijat {value?.GetType().FullName ?? "null"}.");
                logger.Logger.Exception(ex, false);
	            this.sender = null;
            }
	    }

    /// <summary>
    /// ThreadStatic on an instance field gives one shared slot per thread, not per instance, so
    /// LastException can show an error raised by another WebSender on the same thread.
    /// </summary>
    [ThreadStatic] private Exception _lastException;
    
    /// <summary>
    /// Vrací poslední chybu, kterou vrátil cgmserver.
    /// </summary>
    public Exception LastException { get { return _lastException; } private set { _lastException = value; } }

#endregion
#region [== = Constructor = == ]
		
		/// <summary>
		/// Konstruktor
		/// </summary>
		/// <param name="coreService">data core serveru</param>
        /// <param name="contract">data kontraktu</param>
        /// <param name="contentType">typ obsahu</param>
        /// <param name="httpMethod">HTTP method atribut</param>
        public WebSender(IServerCoreService coreService, ValvivexContract contract, string contentType, HttpMethod httpMethod = HttpMethod.GET)
	    {
            this.contract = contract;
            // With a null coreService the core stays null; the invoker is still created with it,
            // and the empty-url branch of HttpSend would then fail on valvivexServerCore.
            if (coreService != null)
			    this.valvivexServerCore = ServerCore.Create(coreService, contentType, System.Enum.GetName(httpMethod.GetType(), httpMethod));
	        senderFaktory = new valvivex.lib.ValvivexContainer().Resolve<ICgmserverInvokerFactory>();
            _sender = senderFaktory.CreateCgmserverInvoker(0, this.valvivexServerCore);
		}
		
#endregion
#region [== Destructor & Interface Dispose pattern ==]

    /// <summary>
    /// Only drops references; a second call returns at once. After disposal sender is null, so
    /// sends end in the general catch.
    /// </summary>
    public void Dispose()
    {
        if (Disposing)
            return;
        Disposing = true;
        sender = null;
        valvivexServerCore = null;
    }

#endregion
#region [== Methods ==]

    /// <summary>
    /// Realizuje odeslání požadavku na server ve formátu JSON
    /// </summary>
    /// <param name="url">url na který bude odeslán požadavek</param>
    /// <param name="function">do URL využíváno jako funkce</param>
    /// <param name="data">data odeslaná v POST requestu</param>
    /// <returns>vrací text</returns>
    public string HttpSend(string url, string function, string data)
	{
		string result = null;
	    try
	    {
            string Url;
            if (url.IsNotNullOrEmpty())
			    Url = $"{Enum.GetName(contract.Protokol.GetType(), contract.Protokol).ToLower()}://{contract.ServerName}:{contract.ServerPort}{url}";
	        else Url = $"{Enum.GetName(contract.Protokol.GetType(), contract.Protokol).ToLower()}://{valvivexServerCore.ServerName}:{valvivexServerCore.ServerPort}";
	        result = sender.Invoke(0, Url, function, data);
	    }
		catch ( System.Net.WebException wex )
		{
            LastException = wex;
            result = wex.Message;
		}
        catch (Exception ex)
        {
            LastException = ex;
        }
        return result;
    }

    
    /// <summary>
    /// Realizuje odeslání požadavku na server ve formátu JSON
    /// </summary>
    /// <param name="url">url na který bude odeslán požadavek</param>
    /// <param name="function">do URL využíváno jako funkce</param>
    /// <param name="data">data odeslaná v POST requestu</param>
    /// <returns>vrací text</returns>
    public string HttpSend(string url, string function, byte[] data)
    {
        string result = null;
        try
        {
            string Url;
            if (url.IsNotNullOrEmpty())
                Url = $"{Enum.GetName(contract.Protokol.GetType(), contract.Protokol).ToLower()}://{contract.ServerName}:{contract.ServerPort}{url}";
	        else  Url = $"{Enum.GetName(contract.Protokol.GetType(), contract.Protokol).ToLower()}://{valvivexServerCore.ServerName}:{valvivexServerCore.ServerPort}";
	        var buffer = sender.Invoke(0, Url, function, data);
	        result = System.Text.Encoding.UTF8.GetString(buffer);
        }
        catch (System.Net.WebException wex)
        {
            LastException = wex;
            result = wex.Message;
        }
        catch (Exception ex)
        {
            LastException = ex;
        }
        return result;
    }

#endregion
    }

    [ComVisible(false)]
    class ValvivexContract
    {
        public string ServerName => ComStarterCore.ValvivexServerName;
        public string ServerPort => ComStarterCore.ValvivexServerPort;
        public string ServerPath { get; set; }

        /// <summary>
        /// Vráti URL adresu
        /// </summary>
        public string GetServerAddress()
        {
            return $"{Enum.GetName(Protokol.GetType(), Protokol).ToLower()}://{ServerName}:{ServerPort}/{ServerPath}";
        }

        public TransferProtocol Protokol { get; set; } = TransferProtocol.HTTPS;

        public ValvivexContract(string serverPath) { ServerPath = serverPath; }
    }
}
