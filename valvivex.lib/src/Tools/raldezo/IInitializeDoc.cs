/*
 * Read access to connection settings kept in an initialize XML document: AIS id, type and URL,
 * network type, server name and port, plus a manifest. SetInitializeDoc supplies the document, and
 * each TryGet method returns a bool with its value in an out parameter.
 */
using System;
using System.Xml;

namespace VALVIVEX.Tools.raldezo {

	public interface IInitializeDoc {

		Guid AisDbid { get; }

		string AisType { get; }

		string AisUrl { get; }

		XmlElement InitializeDoc { get; }

		XmlElement Manifest { get; }

		string NetType { get; }

		string ServerName { get; }

		string ServerPort { get; }

		void SetInitializeDoc(XmlElement initializeDoc);

		string ToString();
		bool TryGetAisDbid(out Guid aisDbId);
		bool TryGetAisType(out string result);
		bool TryGetAisUrl(out string result);
		bool TryGetDentistConnectionString(out string result);
		bool TryGetDentistGuidZZ(out Guid result);
		bool TryGetNetType(out string result);
		bool TryGetServerName(out string serverName);
		bool TryGetServerPort(out string result);
	}
}
