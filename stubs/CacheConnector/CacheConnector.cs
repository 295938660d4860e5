// Plain stand-in for the connector to an AIS's Cache database server, which is a host program
// that is not here: altetro's PcdrArchiver (which nothing in this repository starts) compiles
// against it, and a call says that no such server is reachable.
using System;

namespace valvivex.servermanager.nt80
{
    public class CacheConnector
    {
        public enum MConnectorType
        {
            Server
        }

        public CacheConnector(MConnectorType connectorType)
        {
        }

        public void Do(string routine, ref object[] parameters)
        {
            throw new NotSupportedException("Server Cache zde není: " + routine);
        }
    }
}
