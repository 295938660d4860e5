/*
 * Wraps a caught exception, usually a WebException, together with the request URI, and turns it
 * into an error code and message. The constructor builds a WebExceptionInfo and reclassifies its
 * code and message from the status code, the exception text and the response body. WebResponseBody
 * reads that body once, caching the parsed result and filling WebResponseText, WebResponseJson and
 * LastErrorMessage. It must run before WebResponseJson is read. toJson then emits either an error
 * object or, for code 200, the response JSON under "item".
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;

namespace valvivex.isin
{
  /// <summary>
  /// Is itself an Exception, so StackTrace in toJson is this wrapper's own trace, which is empty
  /// unless the wrapper was thrown.
  /// </summary>
  [ComVisible( false )]
  [ClassInterface( ClassInterfaceType.None )]
  [Guid( "75EB0295-38C2-488F-B748-5D6A725C77CE" )]
  public class WebExceptionWriter : Exception, IExceptionWriter, IDisposable
  {
    /// <summary>
    /// Cached parse of the response body, so later WebResponseBody calls skip rereading the stream.
    /// </summary>
    private dynamic webResponseBody;
    private String uri { get; set; } = "";
    private Exception inner { get; set; }
    private WebExceptionInfo result { get; set; }
    private string contentType { get; set; }
    public string WebResponseText
    {
      get { return _webResponseText; }
      private set
      {
        _webResponseText = value;
        // contentType must already be set here; WebResponseBody assigns it before this setter
        // runs. Only a JSON content type fills WebResponseJson, and a body that fails to parse
        // leaves it null.
        if( !contentType.StartsWith( "application/json" ) )
        {
          return;
        }

        try
        {
          WebResponseJson = JObject.Parse( value );
        }
        catch
        {
          WebResponseJson = null;
        }
      }
    }

    private string _webResponseText { get; set; }

    public string serviceUri
    {
      get
      {
        string result = null;
        if( WebException() != null )
        {
          if( WebException().Response != null )
          {
            result = WebException().Response.ResponseUri.OriginalString;
            if( result.LastIndexOf( '/' ) > -1 )
            {
              result = result.Substring( 0, result.LastIndexOf( '/' ) );
            }
          }
          else
          {
            // Without a response the stored uri is treated as a format string whose {0}
            // placeholder is filled with an empty string.
            result = String.Format( uri, "" );
          }
        }

        return result;
      }
    }

    public JObject WebResponseJson { get; private set; }

    public int ErrorCode
    {
      get
      {
        if( result == null )
        {
          // 600 stands for "no info"; the 600–999 range also selects the generic message and the
          // stack trace in toJson.
          return 600;
        }

        return result.ErrorCode;
      }
      set { result.ErrorCode = value; }
    }

    public WebExceptionWriter( Exception exc, String uri )
    {
      inner = exc;
      this.uri = uri;
      result = new WebExceptionInfo( exc );

      // Branches form an else-if chain, so only the first match changes the code. The later if
      // blocks then refine the result independently.
      if( exc.Message.Contains( "Ke vzdálenému serveru se nelze připojit." ) )
      {
        result.ErrorCode = 404;
        result.LastErrorMessage = String.Format( "Server '{0}' není dostupný.", result.ResponseUri() );
      }
      else if( result.ErrorCode == 404 )
      {
        if( WebResponseBody() != null )
        {
          // 404 with a readable body becomes 4040, and the message depends on whether that body
          // parsed as JSON. 404 without a body becomes 4041, for which toJson omits
          // "originalErrors".
          result.ErrorCode = 4040;
          result.LastErrorMessage = WebResponseJson != null ? "Požadovaný záznam nebyl nalezen." : inner.Message;
        }
        else
        {
          result.ErrorCode = 4041;
          result.LastErrorMessage = String.Format( "{0}\n Služba '{1}' neodpovídá.", inner.Message, result.ResponseUri() );
        }
      }
      else if( result.ErrorCode == 304 && WebResponseBody() == null )
      {
        result.LastErrorMessage = "NOT MODIFIED";
      }
      else if( result.ErrorCode == 400 && WebResponseBody() == null )
      {
        result.LastErrorMessage = "BAD REQUEST";
      }
      else if( result.ErrorCode == 400 && WebResponseJson != null && !String.IsNullOrEmpty( WebResponseJson.SelectToken( "centralniRegistraceResult" )?.ToString() ) )
      {
        // A 400 whose JSON carries a non-empty "centralniRegistraceResult" is treated as success,
        // so toJson returns the body as "item".
        ErrorCode = 200;
        result.LastErrorMessage = "";
      }
      else if( result.ErrorCode == 403 )
      {
        result.LastErrorMessage = "Nelze vytvořit zabezpečený kanál SSL/TLS. Zkontrolujte nastavení SSL certifikátu.";
      }
      else if( result.ErrorCode == 401 && WebResponseBody() == null )
      {
        result.LastErrorMessage = "UNAUTHORIZED";
      }
      else if( exc.Message.Contains( "Nadřízené připojení bylo uzavřeno" ) )
      {
        result.ErrorCode = 403;
        result.LastErrorMessage = exc.Message;
      }

      if( WebResponseBody() == null && result.ErrorCode >= 600 && result.ErrorCode < 1000 )
      {
        result.LastErrorMessage = "Došlo k neočekávané chybě při komunikaci (" + result.ErrorMessage + ").";
      }

      // Only the connection-failure branch leaves the code at 404, since the 404 branch always
      // switches to 4040 or 4041.
      if( result.ErrorCode == 404 && result.LastErrorMessage.Contains( "VALVIVEX" ) )
      {
        result.ErrorCode = 406;
      }

      if( result.ErrorCode == 500 && result.LastErrorMessage.Contains( "TimeoutException" ) )
      {
        result.ErrorCode = 408;
        result.LastErrorMessage = "Výpadek služeb systému ISIN od UZIS. Server neodpověděl v daném časovém limitu. Opakujte akci později.";
      }

      if( result.ErrorCode == 400 && result.LastErrorMessage.Contains( "Exception Pro uvedený test není možné vydat certifikát" ) )
      {
        // The "\\n" sequences are literal backslash-n characters, not line breaks. The known
        // server text is replaced in place by this longer explanation.
        string line1 = "Exception Pro uvedený test není možné vydat certifikát.\\n\\n";
        string line2 = "Možné příčiny nevydání certifikátu:\\n";
        string line3 = "• pro pozitivní testy nelze vydávat certifikát\\n";
        string line4 = "• pro již neplatné testy nelze vydávat certifikát.";
        string error = line1 + line2 + line3 + line4;
        result.LastErrorMessage = result.LastErrorMessage.Replace( "Exception Pro uvedený test není možné vydat certifikát", error );
      }

      if( result.ErrorCode == 400 && result.LastErrorMessage.Contains( "Všechny dávky vakcinace pro jednoho pacienta musí být stejného typu" ) )
      {
        string line1 = "Všechny dávky vakcinace pro jednoho pacienta musí být stejného typu.\\n\\n";
        string line2 = "Jedná se o omezení komunikačního rozhraní na straně ÚZIS (API rozhraní).\\n";
        string line3 = "Při zadávání vakcinace z programu musí být druhá dávka stejné vakcíny jako ta první.\\n";
        string line4 = "Teprve až třetí posilující dávka se může lišit. V případě, že potřebujete zadat druhou dávku ";
        string line5 = "jinou vakcínou, použijte prosím portál ISIN kde to zadat lze v sekci Pacienti COVID-19: https://ereg.ksrzis.cz/";
        string error = line1 + line2 + line3 + line4 + line5;
        result.LastErrorMessage = result.LastErrorMessage.Replace( "Všechny dávky vakcinace pro jednoho pacienta musí být stejného typu", error );
      }
    }

    public void Dispose()
    {
      // Only result is disposed; inner is just released. toJson and the ErrorCode setter use
      // result, so they belong before Dispose.
      if( result != null )
      {
        result.Dispose();
      }

      if( inner != null )
      {
        inner = null;
      }
    }

    public JObject toJson( String originalContent = null )
    {
      string errorMessage = null;
      // Message precedence: LastErrorMessage, then InnerMessage, then, on the error path only,
      // ErrorMessage.
      if( !String.IsNullOrEmpty( result.LastErrorMessage ) )
      {
        errorMessage = result.LastErrorMessage;
      }
      else if( !String.IsNullOrEmpty( result.InnerMessage ) )
      {
        errorMessage = result.InnerMessage;
      }

      JObject resultJson = (new JObject());
      if( ErrorCode != 200 )
      {
        if( String.IsNullOrEmpty( errorMessage ) )
        {
          errorMessage = result.ErrorMessage;
        }

        using( var exceptions = new InnerExceptionBuilder( result.inner, result.ErrorCode, errorMessage, WebResponseText ) )
        {
          resultJson.Add( new JProperty( "exception", ExceptionType() ) );
          resultJson.Add( new JProperty( "errorCode", result.ErrorCode.ToString() ) );
          if( !String.IsNullOrEmpty( result.ResponseUri() ) )
          {
            resultJson.Add( new JProperty( "responseUri", result.ResponseUri() ) );
          }
          if( !String.IsNullOrEmpty( result.ErrorMessage ) )
          {
            resultJson.Add( new JProperty( "errorMessage", result.ErrorMessage ) );
          }
          resultJson.Add( new JProperty( "errorInnerText", exceptions.ToString() ) );

          if( ErrorCode != 4041 )
          {
            resultJson.Add( new JProperty( "originalErrors", exceptions.ToJson() ) );
          }
        }
      }
      else
      {
        // Resets the code to 0, so a second toJson call takes the error path instead of returning
        // "item" again.
        ErrorCode = 0;
        // Re-parses the string form to emit a separate copy of WebResponseJson.
        resultJson.Add( new JProperty( "item", JObject.Parse( WebResponseJson.ToString() ) ) );
      }

      // Reads result.ErrorCode, which is 0 after the success path, so a trace is only added for
      // codes 600–999.
      if( !String.IsNullOrEmpty( StackTrace ) && result.ErrorCode >= 600 && result.ErrorCode < 1000 )
      {
        resultJson.Add( new JProperty( "trace", StackTrace ) );
      }

      return (resultJson);
    }

    private dynamic WebResponseBody()
    {
      if( webResponseBody != null )
      {
        return (webResponseBody);
      }

      if( WebException() != null && WebException().Response != null )
      {
        var response = WebException().Response;
        try
        {
          contentType = response.ContentType;
          var stream = response.GetResponseStream();
          // A seekable stream is rewound because an earlier read may have left its position at the
          // end.
          if( stream.CanSeek )
          {
            stream.Position = 0;
            WebResponseText = new StreamReader( stream ).ReadToEnd();
          }
          else
          {
            // A stream that cannot seek (Mono) was already read by WebExceptionInfo.
            WebResponseText = result.ExceptionContent;
          }
          // An empty body deserializes to null, so the member access below throws and the method
          // returns null. A successfully parsed body stays cached even if that line throws.
          dynamic body = JsonConvert.DeserializeObject( WebResponseText );
          webResponseBody = body;
          // Message precedence: the body's errorMessage, then error, then the raw text.
          result.LastErrorMessage = TokenText( body.errorMessage ) ?? (TokenText( body.error ) ?? WebResponseText);
          return (body);
        }
        catch
        {
          return (null);
        }
      }

      return (null);
    }

    public void WriteHeaderToLog()
    {
      result.WriteHeaderToLog();
    }
    private static string TokenText( JToken token )
    {
      // JSON null counts as absent, so the fallback chain above moves on to the next choice.
      return token == null || token.Type == JTokenType.Null ? null : token.ToString();
    }
    private string ExceptionType()
    {
      using( var exceptionType = new ExceptionTypeConvert( inner ) )
      {
        return exceptionType.ExceptionType();
      }
    }
    private WebException WebException()
    {
      // Null when inner is not a WebException; serviceUri and WebResponseBody both check for this.
      return inner as WebException;
    }
  }
}
