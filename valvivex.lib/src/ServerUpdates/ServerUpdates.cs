/*
 * A factory turns a web XML document into an object that says whether server updates can be
 * applied and returns them as XML.
 */
using System.Xml;

namespace ServerUpdates
{
	public interface IServerUpdatesFactory
	{
		IServerUpdates CreateServerUpdates(XmlDocument webXml);
	}

	public interface IServerUpdates
	{
		bool CanApplyServerUpdates();
		XmlElement GetServerUpdates();
	}
}
