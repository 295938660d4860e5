/*
 * Holds the address of an update source and an optional network credential, built either from an
 * XML node or from given values. Source derives a reduced address from them, and ToString and
 * ToXml write them out in two different text forms.
 */
using System;
using System.Xml;
using System.Text;
using System.Net;

namespace DialogUpgrade
{
	/// <summary>
	/// Detaily pro přístup k aktualizacím.
	/// </summary>
    public struct UrlInfo
    {
        /// <summary>
        /// Credentiala pro přístup.
        /// </summary>
        public readonly NetworkCredential Creditial;

        /// <summary>
        /// URL adresa aktualizací.
        /// </summary>
        public readonly System.Uri Url;

        public UrlInfo(XmlNode documentNode)
        {
            // The url child's text is required and is parsed with the Uri constructor; if it is
            // missing, an ArgumentException is thrown.
            XmlNode urlNode = documentNode.SelectSingleNode("url/text()");
            if (urlNode != null)
                Url = new Uri(urlNode.Value);
            else
                throw new ArgumentException("V UrlInfo je hodnota \"url\" povinná.");

            XmlNode userName = documentNode.SelectSingleNode("userName/text()");
            XmlNode userPassword = documentNode.SelectSingleNode("userPassword/text()");
            // A credential is made only when both user name and password text exist, and if either
            // one is missing the credential is null.
            if (userName != null && userPassword != null)
                Creditial = new NetworkCredential(userName.Value,userPassword.Value);
            else
                Creditial = null;
        }
        
        public UrlInfo(Uri url, NetworkCredential creditial)
        {
            Url = url;
            Creditial = creditial;
        }

        /// <summary>
        /// Adresa webu.
        /// </summary>
        public Uri Source 
        {
            get 
            {
                string url;
                
                // A file URI becomes its lowercased folder path; other URIs keep scheme, host,
                // path and query but drop port and fragment, with the user name and @ put before
                // the host when a credential is set.
                if (Url.IsFile)
                    url = System.IO.Path.GetDirectoryName(Url.LocalPath).ToLower();
                else if (Creditial == null)
                    url = Url.Scheme + Uri.SchemeDelimiter + Url.Host + Url.PathAndQuery;
                else
                    url = Url.Scheme + Uri.SchemeDelimiter + Creditial.UserName + "@" + Url.Host + Url.PathAndQuery;

                return new Uri(url);
            }
        }

        public override string ToString()
        {
            StringBuilder rc = new StringBuilder();
            rc.AppendFormat("Url: {0}|",Url.AbsoluteUri);
            rc.AppendFormat("Creditial.UserName: {0}|", (Creditial==null)? "(null)": Creditial.UserName);
            return rc.ToString();
        }

        public XmlNode ToXml(XmlDocument doc)
        {
            XmlElement rc = doc.CreateElement("urlInfo");
            // Only the user name is written, never the password, and it comes before the url
            // element.
            if (Creditial != null)
            {
                XmlElement creditial = doc.CreateElement("userName");
                creditial.InnerText = Creditial.UserName;
                rc.AppendChild(creditial);
            }
            XmlElement url = doc.CreateElement("url");
            url.InnerText = Url.AbsoluteUri;
            rc.AppendChild(url);
            return rc;
        }
    }
}
