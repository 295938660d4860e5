using System.Xml;

namespace ServerUpdates
{
    /// <summary>
    /// Created by ValvivexContainer for IServerUpdatesFactory.
    /// </summary>
    public class ServerUpdatesFactory : IServerUpdatesFactory
    {
        public IServerUpdates CreateServerUpdates(XmlDocument webXml)
        {
            return new ServerUpdates(webXml);
        }
    }
}
