/*
 * Carries one request to a remote service and holds its response. GetContract sets the server
 * contract and loads ZadostData and ZadostInfo through the overridable FromXml.
 * SendRequest(config, contract) then configures the core service in GetServerCoreService,
 * serializes this object as the body and sends it. The response bytes, type, headers and code are
 * kept on the instance and turned into text by a content transformer; GetResponse reads them back
 * and can add the ETag header into the XML. Errors the response handler reports go to
 * OnCommonExceptionHandler, which infers a code and passes the event to the first matching handler
 * found in the assembly. The last exception and the server contract are per-thread statics shared
 * by every instance with the same T on that thread, so GetContract must run before
 * GetServerCoreService reads ServerContract.
 */
using valvivex.bradelix.Common;
using valvivex.bradelix.DTO;
using valvivex.bradelix.Helpers;
using valvivex.bradelix.Interfaces;
using valvivex.bradelix.logger;
using valvivex.bradelix.Modules;
using valvivex.bradelix.ServerClient;
using valvivex.lib;
using valvivex.lib.cgmserver;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using ComTypes = System.Runtime.InteropServices.ComTypes;

namespace valvivex.bradelix
{
    [Serializable]
    [System.Runtime.InteropServices.ComVisible(false)]
    internal class ServiceData<T> : IServiceRequestData, IServiceContract, IDisposable
    {
        /// <summary>
        /// Thread-static and static in a generic class, so each thread has one slot for each closed
        /// ServiceData&lt;T&gt;, and every instance with the same T on that thread reads and writes
        /// the same exception through LastException.
        /// </summary>
        [ThreadStatic] private static Exception _threadLastException = null;
        #region Properties
        [ThreadStatic] private ServicesEnum _assignedService;
        [JsonIgnore] public bool Disposing { get; private set; }
        [JsonIgnore] protected virtual ServicesEnum AssignedService { get { return _assignedService; } set { _assignedService = value; } }
        [ThreadStatic] private IHttpResponseHandler _responseHandler = new JsonHttpResponseHandler();

        [JsonIgnore] protected virtual IHttpResponseHandler ResponseHandler { get { return _responseHandler; } set { _responseHandler = value; } }

        [ThreadStatic] private IRequestSerializer<T> _requestSerializer = new KR_JsonWriter<T>();

        [JsonIgnore] protected virtual IRequestSerializer<T> RequestSerializer { get { return _requestSerializer; } set { _requestSerializer = value; } }
        [ThreadStatic] private IContentTransformer _contentTransformer = null;
        [JsonIgnore] protected virtual IContentTransformer ContentTransformer { get { return _contentTransformer; } set { _contentTransformer = value; } }
        [ThreadStatic] private IServerCoreService _coreService = null;
        [JsonIgnore] protected IServerCoreService CoreService { get { return _coreService; } set { _coreService = value; } }

        [ThreadStatic] private string _responseAccept = "application/json";
        [JsonIgnore] protected virtual string ResponseAccept { get { return _responseAccept; } set { _responseAccept = value; } }
        [ThreadStatic] private string _contentType = "application/json";
        [JsonIgnore] protected virtual string ContentType { get { return _contentType; } set { _contentType = value; } }
        [ThreadStatic] private string _responseContentType = "*/*";
        [JsonIgnore] protected string ResponseContentType { get { return _responseContentType; } set { _responseContentType = value; } }

        [ThreadStatic] private NameValueCollection _responseHeaders = null;
        [JsonIgnore] protected NameValueCollection ResponseHeaders { get { return _responseHeaders; } set { _responseHeaders = value; } }

        [ThreadStatic] private byte[] _responseBytes = new byte[0];
        /// <summary>
        /// Null or empty input is stored as an empty array and also sets the text to null through
        /// the ResponseContent setter; non-empty bytes are stored as given, and nothing turns them
        /// into text until ResponseContent is assigned.
        /// </summary>
        [JsonIgnore] protected byte[] ResponseBytes { get { return _responseBytes; } set { if (value == null || value.Length == 0) { _responseBytes = new byte[0]; ResponseContent = null; } else { _responseBytes = value; } } }
        [ThreadStatic] private string _responseContent = string.Empty;

        /// <summary>
        /// Stores the assigned text, then, unless it is empty, replaces it with a converted form. A
        /// set ContentTransformer is tried on the current bytes decoded as UTF-8, then on the raw
        /// bytes, then on the assigned text, and the first non-null result is kept and re-encoded
        /// into the bytes. SendRequest(config, contract) assigns ResponseBytes and
        /// ResponseContentType before this property, and these steps depend on that order.
        /// </summary>
        [JsonIgnore]
        protected string ResponseContent
        {
            get { return _responseContent; }
            set
            {
                _responseContent = value;
                if (value.IsNullOrEmpty()) return;
                if (ContentTransformer != null)
                {
                    var valueString = Encoding.UTF8.GetString(_responseBytes);
                    valueString = ContentTransformer.ToContentData(valueString);
                    valueString = valueString ?? ContentTransformer.ToContentData(ResponseBytes);
                    _responseContent = valueString ?? ContentTransformer.ToContentData(value);
                    _responseBytes = _responseContent.ToBytes();
                    return;
                }
                // Without a fixed transformer, a resolver picks one from ResponseContentType and
                // the text; its reader converts the bytes, converts that result again (or the
                // assigned text when the first call gives null), and the bytes are rebuilt from
                // the outcome.
                using (var transformerResolver = new ContentTransformerResolver())
                {
                    if (transformerResolver.GetAllocationContent(ResponseContentType, value))
                    {
                        string result = transformerResolver.Reader.ToContentData(ResponseBytes);
                        _responseContent = transformerResolver.Reader.ToContentData(result ?? value);
                        _responseBytes = _responseContent.ToBytes();
                        return;
                    }
                    else if (_responseContent.IsJson() || _responseContent.IsJsonArray())
                    {
                        // Reached when no resolver matches but the text is a JSON object or array;
                        // the JSON transformer is applied in the same two steps, and any other
                        // text stays as assigned.
                        JsonContentTransformer jsonTransform = new JsonContentTransformer();
                        string result = jsonTransform.ToContentData(ResponseBytes);
                        _responseContent = jsonTransform.ToContentData(result ?? value);
                    }
                }
            }
        }
        /// <summary>
        /// int.MaxValue marks that no response code has been recorded yet.
        /// </summary>
        [ThreadStatic]
        private int _responseCode = int.MaxValue;
        /// <summary>
        /// The getter reports HTTP 200 as 0 and any other code unchanged: a stored 200 reads as 0,
        /// 404 reads as 404, and the untouched default reads as int.MaxValue.
        /// </summary>
        [JsonIgnore]
        protected int ResponseCode { get { return _responseCode != 200 ? _responseCode : 0; } set { _responseCode = value; } }

        /// <summary>
        /// Setting a non-null exception logs it and replaces the response with the exception's JSON
        /// form. The content type is set first, so the ResponseContent setter sees JSON. Setting
        /// null only clears the stored value and leaves the response alone.
        /// </summary>
        [JsonIgnore]
        public Exception LastException
        {
            get { return _threadLastException; }
            set
            {
                _threadLastException = value;
                if (value != null)
                {
                    Logger.Exception(value);
                    using (var handler = new ExceptionWriterWrapper(value))
                    {
                        this.ResponseContentType = "application/json";
                        this.ResponseContent = ((JToken)handler.ToJson()).Root.ToString();
                        this.ResponseBytes = this.ResponseContent.ToBytes();
                    }
                }
            }
        }
        /// <summary>
        /// Thread-static like the exception field, so GetContract on one instance sets the contract
        /// seen by every ServiceData&lt;T&gt; with the same T on that thread.
        /// </summary>
        [ThreadStatic] private static IServerContract _serverContract = null;
        [JsonIgnore]
        public IServerContract ServerContract
        {
            get { return _serverContract; }
            protected set { _serverContract = value; }
        }
        /// <summary>
        /// Static, so it reads the current thread's contract for this T; with no contract set it
        /// falls back to 1.
        /// </summary>
        [JsonIgnore] public static int ServerId { get { return _serverContract?.ServerId ?? 1; } }

        [ThreadStatic] private T _zadostData;
        /// <summary>
        /// Serialized as zadostData and omitted when null; SendRequest(config, contract) also walks
        /// it to hand the processing context to the documents it contains.
        /// </summary>
        [JsonProperty(PropertyName = "zadostData", NullValueHandling = NullValueHandling.Ignore)]
        public virtual T ZadostData { get { return _zadostData; } set { _zadostData = value; } }
        [ThreadStatic] private IRequestContext _zadostInfo;
        /// <summary>
        /// Serialized as zadostInfo and omitted when null; GetContract fills its Ucel, and the
        /// header, id, path and query helpers are called with it before they are called with
        /// ZadostData.
        /// </summary>
        [JsonProperty(PropertyName = "zadostInfo", NullValueHandling = NullValueHandling.Ignore)]
        public virtual IRequestContext ZadostInfo
        {
            get { return _zadostInfo; }
            protected set { _zadostInfo = value; }
        }
        public virtual IServiceDataContractResolver ContractResolver { get; } = null;
        /// <summary>
        /// Null leaves the server contract's audit setting unchanged; a value is copied into
        /// config.ServerContract by SendRequest(config, contract).
        /// </summary>
        private bool? _auditLogRequired;
        [JsonIgnore]
        public virtual bool? AuditLogRequired
        {
            get { return _auditLogRequired; }
            protected set { _auditLogRequired = value; }
        }
        /// <summary>
        /// When a subclass returns a path, ResolveServerPath uses it instead of the contract's
        /// ServerPath.
        /// </summary>
        [JsonIgnore]
        protected virtual string ServiceServerPath { get; } = null;
        /// <summary>
        /// Name of the XML element that FillElementFromETag adds with the ETag header value; null
        /// turns that step off.
        /// </summary>
        [JsonIgnore]
        protected virtual string ETagTargetElement { get; } = null;
        #endregion
        /// <summary>
        /// Subscribes to the handler's exception event so exceptions it reports reach
        /// OnExceptionHandler; Dispose removes the subscription.
        /// </summary>
        public ServiceData()
        {
            ResponseHandler.OnExceptionHandler += OnExceptionHandler;
        }
        /// <summary>
        /// Runs once, because the Disposing flag makes later calls return at once.
        /// </summary>
        public void Dispose()
        {
            if (Disposing) return;
            ResponseHandler.OnExceptionHandler -= OnExceptionHandler;
            ResponseHandler?.Dispose();
            Disposing = true;
            // The server contract belongs to the caller and is shared on this thread, so it is not
            // disposed here.
            // Clearing the exception resets the thread-wide value for the other instances on this
            // thread too.
            LastException = null;
        }
        /// <summary>
        /// Subclasses can override this to handle errors themselves; the default passes the event
        /// straight to the shared matcher logic.
        /// </summary>
        protected virtual void OnExceptionHandler(object sender, ExceptionMessageEvent e) { OnCommonExceptionHandler(sender, e); }
        /// <summary>
        /// Plní definovaný objekt daty XML pro datvou MIME.
        /// </summary>
        /// <param name="xml">XML data plnìní </param>
        /// <returns>true - pokud lze definovaný objekt naplnit daty XML</returns>
        public bool FromXml(ComTypes.IStream xml)
        {
            // Converts the COM stream to text and delegates to the string overload.
            return this.FromXml(ConverterAdapter.ToString(xml));
        }
        /// <summary>
        /// Returns false here, so GetContract returns null unless a subclass overrides this to load
        /// its data.
        /// </summary>
        public virtual bool FromXml(String xml)
        {
            return false;
        }
        /// <summary>
        /// Returns null for null input and throws for text that is not XML; the event handlers
        /// below make any member that C does not map fail instead of being skipped.
        /// </summary>
        protected C DeserializeXml<C>(String xml) where C : class
        {
            try
            {
                if (xml == null) return default(C);
                if (!XmlExtensions.IsXml(xml)) throw new XmlException(@"Zadaný řetězec neobsahuje platné XML data.");
                var serializer = new XmlSerializer(typeof(C));
                using (System.IO.StringReader reader = new System.IO.StringReader(xml.TagNameToLower()))
                {
                    using (XmlReader xmlReader = XmlReader.Create(reader))
                    {
                        XmlDeserializationEvents events = new XmlDeserializationEvents()
                        {
                            OnUnreferencedObject = (sender, e) => { throw new Exception(@"Neodkazovaný objekt během deserializace XML: " + e.UnreferencedId); },
                            OnUnknownElement = (sender, e) => { throw new Exception(string.Format(@"Neznámý element během deserializace XML: '{0}', řádek: {1}, sloupec: {2}", e.Element.Name, e.LineNumber, e.LinePosition)); },
                            OnUnknownAttribute = (sender, e) => { throw new Exception(string.Format(@"Neznámý atribut během deserializace XML: '{0}', řádek: {1}, sloupec: {2}", e.Attr.Name, e.LineNumber, e.LinePosition)); },
                            OnUnknownNode = (sender, e) => { throw new Exception(string.Format(@"Neznámý uzel během deserializace XML: '{0}',  řádek: {1}, sloupec: {2}", e.Name, e.LineNumber, e.LinePosition)); },
                        };
                        return (C)serializer.Deserialize(xmlReader, events);
                    }
                }
            }
            catch (System.Data.InvalidExpressionException ex)
            {
                // XML and serializer failures are wrapped in an XmlException that keeps the
                // original messages in its inner exception. The wrapper is logged and recorded in
                // LastException, which also replaces the response content, and then it is thrown.
                XmlException commonException = new XmlException("Nelze načíst data pro komunikaci s registry.", new Exception(ex.Message + " \n " + ex.InnerException?.Message));
                Logger.Exception(commonException);
                LastException = commonException;
                throw commonException;
            }
            catch (XmlException ex)
            {
                XmlException commonException = new XmlException("Nevalidní formát XML pro komunikaci.", new Exception(ex.Message + " \n " + ex.InnerException?.Message));
                Logger.Exception(commonException);
                LastException = commonException;
                throw commonException;
            }
            catch (InvalidOperationException ex)
            {
                XmlException commonException = new XmlException("Nevalidní formát XML pro komunikaci.", new Exception(ex.Message + " \n" + ex.InnerException?.Message));
                Logger.Exception(commonException);
                LastException = commonException;
                throw commonException;
            }
            catch (Exception ex)
            {
                // Any other failure is recorded in LastException and rethrown unchanged.
                LastException = ex; throw;
            }
        }
        /// <summary>
        /// Configures the core service for this request. ServerContract must already be set, since
        /// host, port, certificate and authorization come from it. The server path is the base path
        /// from ResolveServerPath plus the service path after path substitution and then query
        /// substitution. The method defaults to POST and the timeout to 30 * 1000, which
        /// SendRequest(config, contract) may replace with config.Timeout.
        /// </summary>
        protected virtual IServerCoreService GetServerCoreService(IServiceContract contract)
        {
            // Taken from ComStarterCore on first use and reused by later calls on this instance.
            if (CoreService == null)
                CoreService = ComStarterCore.ServerCoreService;
            CoreService.ServerPort = ServerContract.ServerPort;
            CoreService.ServerName = ServerContract.ServerHost;
            ((ICgmserverInvokerExtendedCore6)CoreService).ServerPath = "";
            // Service path template for this service and server id; it may start with a bracketed
            // marker or a dot, which ResolveServerPath handles.
            var servicePath = AssignedService.GetPath(ServerContract.ServerId);
            ResolveServerPath(ServerContract, ref servicePath, out var basePath);
            ((ICgmserverInvokerExtendedCore6)CoreService).ServerPath = basePath;
            ((ICgmserverInvokerExtendedCore6)CoreService).ServerPath = ((ICgmserverInvokerExtendedCore6)CoreService).ServerPath + (ModifyRequestQuery(ModifyRequestPath(servicePath)));
            CoreService.HttpMethod = AssignedService.GetMethod() ?? "POST";
            CoreService.Timeout = 30 * 1000;
            ((ICgmserverInvokerExtendedCore5)CoreService).SslCertificate = ServerContract.SslCertificate;
            CoreService.ResponseAccept = ResponseAccept;
            CoreService.ContentType = ContentType;
            CoreService.BaseAuthorization = ServerContract.Authorization;
            // The core's current headers are handed to the attribute helpers, which may change or
            // replace the dictionary.
            CoreService.Headers = ModifyRequestHeaders(CoreService.Headers);
            return CoreService;
        }
        /// <summary>
        /// Splits the final URL into a base path and a service path. A path like [marker][n]rest
        /// cuts the base path just before the n-th occurrence of marker (n defaults to 1) and keeps
        /// rest as the service path. A path starting with a dot drops the base path and prefixes
        /// the contract's FixPath. Any other path keeps the whole base path without trailing
        /// slashes.
        /// </summary>
        private void ResolveServerPath(IServerContract serverContract, ref string urlPath, out string basePath)
        {
            string contractBasePath = ServiceServerPath ?? serverContract.ServerPath;
            if (urlPath.StartsWith("["))
            {
                // Example: base "/api/v1/app/v1/x" and path "[v1][2]/items" give marker v1, index
                // 2 and rest "/items"; the second v1 is at position 12, so the base becomes
                // "/api/v1/app" and, before substitutions, the final path is "/api/v1/app/items".
                var match = Regex.Match(urlPath, @"^\[([^\]]+)\](?:\[(\d+)\])?(.*)$");
                if (match.Success)
                {
                    string markerSegment = match.Groups[1].Value;
                    int markerIndex = match.Groups[2].Success ? int.Parse(match.Groups[2].Value) : 1;
                    string remainingPath = match.Groups[3].Value;

                    int identifiedMarkerPosition = -1;
                    int lastMarkerPosition = 0;
                    // Each pass searches from one character after the previous hit, so overlapping
                    // occurrences count; an index of 0 runs no pass and leaves the position at -1.
                    for (int iteration = 0; iteration < markerIndex; iteration++)
                    {
                        identifiedMarkerPosition = contractBasePath.IndexOf(markerSegment, lastMarkerPosition, StringComparison.Ordinal);
                        if (identifiedMarkerPosition < 0)
                            break;
                        lastMarkerPosition = identifiedMarkerPosition + 1;
                    }

                    if (identifiedMarkerPosition >= 0)
                    {
                        basePath = contractBasePath.Substring(0, identifiedMarkerPosition).TrimEnd('/');
                        urlPath = remainingPath;
                    }
                    else
                    {
                        // Too few occurrences of the marker leave no base path, so only the rest
                        // is used.
                        basePath = string.Empty;
                        urlPath = remainingPath;
                    }
                    return;
                }
            }
            // Bracket paths that the pattern rejects fall through to the dot check and then to the
            // default.
            if (urlPath.StartsWith("."))
            {
                basePath = string.Empty;
                urlPath = serverContract.FixPath + urlPath.Substring(1);
                return;
            }
            basePath = contractBasePath.TrimEnd('/');
        }
        /// <summary>
        /// Header helpers run with ZadostInfo first and ZadostData second.
        /// </summary>
        protected virtual IDictionary<string, string> ModifyRequestHeaders(IDictionary<string, string> headers)
        {
            HeaderPropertyAttribute.ModifyHeader<T>(ref headers, this.ZadostInfo);
            HeaderPropertyAttribute.ModifyHeader<T>(ref headers, this.ZadostData);
            return headers;
        }
        /// <summary>
        /// Id placeholders are substituted before path placeholders, each from ZadostInfo and then
        /// ZadostData; a leading dot still in the result is dropped before the path is appended to
        /// the base path.
        /// </summary>
        protected virtual string ModifyRequestPath(string pathString)
        {
            IdPropertyAttribute.ModifyPath<T>(ref pathString, this.ZadostInfo);
            IdPropertyAttribute.ModifyPath<T>(ref pathString, this.ZadostData);
            PathPropertyAttribute.ModifyPath<T>(ref pathString, this.ZadostInfo);
            PathPropertyAttribute.ModifyPath<T>(ref pathString, this.ZadostData);
            if (pathString.StartsWith(".")) pathString = pathString.Substring(1);
            return pathString;
        }
        /// <summary>
        /// Runs after ModifyRequestPath in GetServerCoreService, so query values are added to the
        /// already substituted path.
        /// </summary>
        protected virtual string ModifyRequestQuery(string pathString)
        {
            QueryPropertyAttribute.ModifyQuery<T>(ref pathString, this.ZadostInfo);
            QueryPropertyAttribute.ModifyQuery<T>(ref pathString, this.ZadostData);
            return pathString;
        }
        /// <summary>
        /// Sends this object, serialized by RequestSerializer with ContractResolver, as the body,
        /// or an empty body when there is no serializer or it returns null. A missing ErrorCode
        /// becomes int.MinValue. The response type, headers, bytes and code are copied onto this
        /// instance, but the text is not set here. The returned code is raw, so a 200 is returned
        /// as 200 while ResponseCode later reads 0.
        /// </summary>
        public virtual int SendRequest(IServerCoreService core, IContractConfig config, ref IHttpResponseData responseSolver)
        {
            HttpRequestSender sender = new HttpRequestSender();
            sender.Send<IHttpResponseData>(core, config, new RequestContainer(this.ContentType, RequestSerializer?.PrepareData(this, ContractResolver) ?? new byte[0]), ref responseSolver);
            int requestResult = (responseSolver.ErrorCode ?? int.MinValue);
            this.ResponseContentType = responseSolver.ContentType;
            this.ResponseHeaders = responseSolver.Headers;
            this.ResponseBytes = responseSolver.ContentBytes;
            this.ResponseCode = requestResult;
            return requestResult;
        }
        public virtual string GetResponse(out int responseCode)
        {
            responseCode = ResponseCode;
            return FillElementFromETag(ResponseContent);
        }

        /// <summary>
        /// Adds the ETag response header as a child element at the end of the XML root. The content
        /// is returned unchanged when the element name is unset, the content is empty or not XML,
        /// there is no usable ETag, the element already exists, or parsing fails.
        /// </summary>
        protected virtual string FillElementFromETag(string content)
        {
            if (ETagTargetElement.IsNullOrEmpty() || content.IsNullOrEmpty() || !content.IsXml()) return content;

            string eTag = ResponseHeaders?["ETag"];  // nepatøí k atributùm - je øenet jako header neboli nezámý atribut.
            if (eTag.IsNullOrEmpty()) return content;

            // Example: the header W/"abc123" is trimmed, loses the W/ prefix and its quotes, and
            // is added as an element with the text abc123.
            eTag = eTag.Trim();
            if (eTag.StartsWith("W/", StringComparison.OrdinalIgnoreCase))
                eTag = eTag.Substring(2);
            eTag = eTag.Trim('"');

            if (eTag.IsNullOrEmpty()) return content;

            try
            {
                XDocument doc = XDocument.Parse(content);
                XElement root = doc.Root;
                if (root == null) return content;

                // rekurzivní vyhledání, pokud už prvek existuje, vrátíme content beze zmìny
                if (root.Descendants(ETagTargetElement).Any()) return content;

                root.Add(new XElement(ETagTargetElement, eTag));

                return doc.ToString();
            }
            catch (Exception ex)
            {
                // Parse failures are logged and the content is returned as it came.
                Logger.Exception(ex);
                return content;
            }
        }
        /// <summary>
        /// Runs the full request cycle: it hands the processing context to documents in ZadostData,
        /// copies an explicit audit setting into the config's server contract, builds the core,
        /// applies a positive config.Timeout over the 30 000 default, sends the request and lets
        /// ResponseHandler read the result.
        /// </summary>
        public virtual int SendRequest(IContractConfig config, IServiceContract contract)
        {
            if (ZadostData != null) { AttachContextToDokumenty(ZadostData, new ProcessingContextProvider(config)); }
            if (ResponseHandler == null) throw new ArgumentNullException("ResponseHandler", "Není inicializovan zpracovatel požadavku.");
            if (AuditLogRequired.HasValue) { config.ServerContract.AuditLogRequired = AuditLogRequired.Value; } // pøevzetí explicitnì nastaveného auditu
            var core = GetServerCoreService(contract);
            if (config != null && config.Timeout > 0)
            {
                core.Timeout = config.Timeout;
            }
            IHttpResponseData responseHandler = (IHttpResponseData)ResponseHandler ?? new ResponseData();
            var requestResult = SendRequest(core, config, ref responseHandler);
            ResponseHandler?.FromResponseData(responseHandler);
            // Bytes and content type are set before the text, because the ResponseContent setter
            // converts using them.
            this.ResponseBytes = responseHandler.ContentBytes;
            this.ResponseContentType = ResponseHandler.ContentType;
            this.ResponseContent = ResponseHandler.Content;
            // Returns the raw code from the inner SendRequest, not the 200-to-0 value of
            // ResponseCode.
            return requestResult;
        }
        public bool IsMain(Modules.ServicesEnum requiredService)
        {
            return requiredService == AssignedService;
        }

        #region IServiceContract
        /// <summary>
        /// Sets the thread's server contract, fills ZadostInfo.Ucel from config first, then the
        /// service default, then the current value, and loads the XML; it returns this on success
        /// or null when FromXml fails.
        /// </summary>
        public IServiceContract GetContract(IServerContract serverCore, ComTypes.IStream data, IContractConfig config)
        {
            ServerContract = serverCore;
            // Like the string overload, this one checks ZadostInfo and config for null.
            if (ZadostInfo != null)
                ZadostInfo.Ucel = config?.UcelZadosti ?? AssignedService.GetUcel() ?? ZadostInfo.Ucel;
            if (!FromXml(data))
                return null;
            return this;
        }
        public IServiceContract GetContract(IServerContract serverCore, string data, IContractConfig config)
        {
            ServerContract = serverCore;
            if (ZadostInfo != null)
                ZadostInfo.Ucel = config?.UcelZadosti ?? AssignedService.GetUcel() ?? ZadostInfo?.Ucel ?? "";
            if (!FromXml(data))
                return null;
            return this;
        }
        #endregion
        /// <summary>
        /// Built on first use, once per closed ServiceData&lt;T&gt;, and shared by all threads;
        /// Lazy's default mode lets only one thread run the builder.
        /// </summary>
        [JsonIgnore]
        private static readonly Lazy<IReadOnlyList<IExceptionHandler>> _textMatchers =
            new Lazy<IReadOnlyList<IExceptionHandler>>(BuildHandlers<IErrorTextMatcher>);

        [JsonIgnore]
        private static readonly Lazy<IReadOnlyList<IExceptionHandler>> _codeMatchers =
            new Lazy<IReadOnlyList<IExceptionHandler>>(BuildHandlers<IErrorCodeMatcher>);

        /// <summary>
        /// Creates one instance of each type in the executing assembly that implements TInterface,
        /// using its parameterless constructor; each such type must also implement
        /// IExceptionHandler or the cast fails. No ordering is applied, so the list follows
        /// whatever order GetTypes returns.
        /// </summary>
        private static IReadOnlyList<IExceptionHandler> BuildHandlers<TInterface>()
        {
            return Assembly.GetExecutingAssembly()
                           .GetTypes()
                           .Where(t => t.GetInterfaces().Contains(typeof(TInterface)))
                           .Select(t => (IExceptionHandler)Activator.CreateInstance(t))
                           .ToList()
                           .AsReadOnly();
        }
        // ENGLISH: Common handler for exceptions (message detection based on ErrorCode and ErrorText)
        // ČESKY:   Obecný handler pro zpracování výjimek (bližší vyhodnocení chybového hlášení pomocí ErrorCode a ErrorText)
        protected void OnCommonExceptionHandler(object sender, ExceptionMessageEvent e)
        {
            // Takes the first three-digit number that does not touch other digits; the match
            // includes the neighbouring characters, so parentheses are removed before parsing.
            // Example: "Error (404) Not Found" matches "(404)" and yields 404, while a match like
            // "x500y" fails to parse and the next match is tried. A message containing the fixed
            // phrase and no code maps to 401, and anything else gives null.
            int? TryGetErrorCode(string msg)
            {
                var regex = @"([^\d]|^)\d{3}([^\d]|$)";
                var options = RegexOptions.Multiline;
                foreach (var match in Regex.Matches(msg, regex, options))
                    if (int.TryParse(match.ToString().Replace("(", "").Replace(")", ""), out var code))
                        return code;
                if (msg.Contains(@"Nadřazené připojení bylo uzavřeno"))
                    return 401;
                return null;
            }

            // A code already set by the sender is kept; parsing only fills in a missing one.
            e.ErrorCode = e.ErrorCode ?? TryGetErrorCode(e.Message);

            // Text matchers are checked before code matchers, and the first handler whose IsMine
            // accepts the event handles it and ends the search; with no match, only the code may
            // have changed.
            foreach (var matchers in new[] { _textMatchers.Value, _codeMatchers.Value })
            {
                foreach (var handler in matchers)
                {
                    if (handler.IsMine(e))
                    {
                        handler.HandleMessage(ref e);
                        return;
                    }
                }
            }
        }
        /// <summary>
        /// Walks ZadostData and gives every reachable DTO_Common_Dokument the processing context;
        /// the visited set compares by reference, so cycles and shared objects are visited once.
        /// </summary>
        private void AttachContextToDokumenty(object rootDto, IDokumentProcessingContext ctx)
        {
            var visited = new HashSet<object>(ReferenceEqualityComparer.Instance);
            AttachContextToDokumenty(rootDto, ctx, visited);
        }

        private void AttachContextToDokumenty(object rootDto, IDokumentProcessingContext ctx, ISet<object> visited)
        {
            // Strings and value types are skipped before the visited set; strings would otherwise
            // be walked as collections of characters.
            if (rootDto == null || rootDto is string || rootDto.GetType().IsValueType) return;
            if (!visited.Add(rootDto)) return;

            // Pokud je to samotný dokument, nastav kontext a konèi vìtev
            if (rootDto is DTO_Common_Dokument doc)
            {
                // A document gets the context and its own properties are not walked, so documents
                // nested inside a document keep whatever context they already had.
                doc.ProcessingContext = ctx;
                return;
            }

            // Pokud je to kolekce, projdi všechny prvky
            if (rootDto is IEnumerable enumerable)
            {
                // Collections are walked by their items only; their own properties are not read.
                foreach (var item in enumerable)
                    AttachContextToDokumenty(item, ctx, visited);
            }
            else
            {
                // Fallback - projdi všechny public properties
                foreach (var prop in rootDto.GetType().GetProperties())
                {
                    // Write-only properties and indexers are skipped, since they cannot be read
                    // without an index.
                    if (!prop.CanRead || prop.GetIndexParameters().Length > 0)
                        continue;

                    object val;
                    try
                    {
                        // A getter that throws, or a property that cannot be read, is logged and
                        // skipped, so one bad property does not stop the walk.
                        val = prop.GetValue(rootDto);
                    }
                    catch (TargetInvocationException ex)
                    {
                        Logger.Exception(ex);
                        continue; // pro jistotu
                    }
                    catch (TargetParameterCountException ex)
                    {
                        Logger.Exception(ex);
                        continue; // pro jistotu
                    }
                    catch (MethodAccessException ex)
                    {
                        Logger.Exception(ex);
                        continue; // pro jistotu
                    }
                    catch (ArgumentException ex)
                    {
                        Logger.Exception(ex);
                        continue; // pro jistotu
                    }

                    if (val == null) continue;
                    AttachContextToDokumenty(val, ctx, visited);
                }
            }
        }
        /// <summary>
        /// Hashes and compares by object identity and ignores any Equals or GetHashCode overrides
        /// on the DTOs, so two equal but distinct objects are both visited.
        /// </summary>
        private sealed class ReferenceEqualityComparer : IEqualityComparer<object>
        {
            public static readonly ReferenceEqualityComparer Instance = new ReferenceEqualityComparer();
            public new bool Equals(object x, object y) => ReferenceEquals(x, y);
            public int GetHashCode(object obj) => RuntimeHelpers.GetHashCode(obj);
        }
    }
}
