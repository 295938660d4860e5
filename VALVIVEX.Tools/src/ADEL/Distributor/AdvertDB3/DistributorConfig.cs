/*
 * Wraps the config element of a distributor request and reads or writes its server identifier,
 * accepting several spellings of the element name. Dispose drops the node reference, after which
 * ServerID access throws a null reference.
 */
using VALVIVEX.Tools.Helpers;
using System;
using System.Xml;

namespace VALVIVEX.Tools.ADEL.Distributor.AdvertDB3
{
    internal class DistributorConfig:IDisposable
    {
        public XmlNode config { get { return _config; } private set { _config = value; } }
        XmlNode _config { get; set; }
        public bool Disposed { get; private set; }

        public DistributorConfig(XmlNode config)
        {
            this.config = config;
        }
        public DistributorConfig(XmlDocument config)
        {
            // Takes the root element named config; SelectSingleNode returns null when the root has
            // another name.
            this.config = config.SelectSingleNode("config");
        }

        public void Dispose()
        {
            if (Disposed)
                return;
            Disposed = true;
            this.config = null;
        }

        public int ServerID { get {
                var result = config.SelectSingleNode("serverID")?.InnerText
                    ?? config.SelectSingleNode("serverId")?.InnerText
                    ?? config.SelectSingleNode("ServerID")?.InnerText
                    ?? config.SelectSingleNode("ServerId")?.InnerText
                    ?? config.SelectSingleNode("serverid")?.InnerText
                    ?? "1";
                // The first spelling present in the listed order wins. When none is present, "1"
                // is used, and ToInt gets 1 as its fallback.
                return result.ToInt(1);
                }
            set {
                // Writes only to the first existing element in this order, which differs from the
                // getter's order. If no element exists, nothing is created and the value is
                // dropped.
                foreach (var itm in new[] { "serverid", "serverId", "serverID", "ServerId", "ServerID" })
                {
                if (config.SelectSingleNode(itm) != null)
                    { config.SelectSingleNode(itm).InnerText = value.ToString();
                        return;
                    }
                }
            }
        }

    }
}
