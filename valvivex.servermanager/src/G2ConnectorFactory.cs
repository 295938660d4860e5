using System;
using System.Net;
using System.Text;
using valvivex.lib;

namespace ixberen
{
    /// <summary>
    /// Creates connectors that call an AIS back end (G2) at the address of its database
    /// description: POST {aisUrl}/{function} with the JSON input, the JSON answer comes back.
    /// </summary>
    public class G2ConnectorFactory : IG2ConnectorIndependentFactory
    {
        private readonly bool throwOnError;

        /// <param name="throwOnError">true: an error answer of the back end throws; false: its
        /// body is returned as the result.</param>
        public G2ConnectorFactory(bool throwOnError)
        {
            this.throwOnError = throwOnError;
        }

        public G2ConnectorFactory()
            : this(true)
        {
        }

        public IG2InterfaceIndependent Create(IDatabaseAisInfo db)
        {
            if (db == null)
                throw new ArgumentNullException("db", "AIS nebyl nalezen.");
            if (db.AisUrl == null)
                throw new ArgumentException(string.Format("AIS {0} nemá adresu.", db.DbName), "db");
            return new G2Connector(db.AisUrl, throwOnError);
        }

        public void Dispose()
        {
        }

        private class G2Connector : IG2InterfaceIndependent
        {
            private readonly Uri aisUrl;
            private readonly bool throwOnError;

            public G2Connector(Uri aisUrl, bool throwOnError)
            {
                this.aisUrl = aisUrl;
                this.throwOnError = throwOnError;
            }

            public string Invoke(string g2Func, string inputJson)
            {
                using (var client = new WebClient())
                {
                    client.Encoding = Encoding.UTF8;
                    client.Headers[HttpRequestHeader.ContentType] = "application/json;charset=utf-8";
                    var address = new Uri(aisUrl.AbsoluteUri.TrimEnd('/') + "/" + Uri.EscapeDataString(g2Func));
                    try
                    {
                        return client.UploadString(address, inputJson ?? "{}");
                    }
                    catch (WebException e) when (!throwOnError && e.Response != null)
                    {
                        using (var reader = new System.IO.StreamReader(e.Response.GetResponseStream(), Encoding.UTF8))
                            return reader.ReadToEnd();
                    }
                }
            }

            public void Dispose()
            {
            }

            public override string ToString()
            {
                return aisUrl.ToString();
            }
        }
    }
}
