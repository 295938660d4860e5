/*
 * Requests an SSO link from the login-sso service inside the constructor and leaves the outcome in
 * UrlLink, which holds either the decoded link or error text, so callers have to tell them apart
 * by content. The IStream constructor converts both streams to strings and chains to the string
 * constructor.
 */
namespace valvivex.clickbox
{
    using System;
    using System.Runtime.InteropServices.ComTypes;
    using System.Xml;

    using valvivex.logger;
    using valvivex.Tools;
    class LoginSsoService
    {
        public String UrlLink { get; private set; }
        public LoginSsoService(IStream xmlUser, IStream xmlData):this(StreamConventor.ToStr(xmlUser), StreamConventor.ToStr(xmlData)){}
        public LoginSsoService(string xmlUser, string xmlData)
        {
            string xmlOut;
            int res = SendToService.Json("login-sso", xmlUser, xmlData, out xmlOut);            
            Logger.MethodAndTrace();
            // A successful call whose reply lacks an sso element still yields a localized error
            // text, not a link.
            if (res == 0)
            {
                XmlDocument xml = new XmlDocument();

                try
                {
                    xml.LoadXml(xmlOut);
                    var sso = xml.DocumentElement.SelectSingleNode("sso")?.InnerText;
                    // The sso element's text is Base64-decoded to get the link.
                    UrlLink = (!String.IsNullOrEmpty(sso)) ? Base64.Decode(sso) : new ExceptionWriter(Localization.GetResource("Exception.VALVIVEXServerNotResponse")).ToString();
                }
                catch (Exception exc)
                {
                    Logger.Exception(exc, false, new LoggerParams("xmlOutput", xmlOut));
                    UrlLink = ExceptionMessage.ErrorMessageToString(exc);
                }
            }
            else
            {
                Logger.ResultAndTrace(new LoggerParams("return", xmlOut));
                // On a failed call, the service output itself becomes UrlLink.
                UrlLink = xmlOut;
            }
        }
    }
}
