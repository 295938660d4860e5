using System.IO;
using System.Xml;
using valvivex.isin.logger;
using valvivex.isin.Tools.XmlAdaptor;

namespace valvivex.isin.ockovani.modules.hlaseni
{
	internal partial class VypisRequestW
	{
		/// <inheritdoc />
		public Xml SaveToXml(string root = "result")
		{
			Logger.Method(ssIntf);
			var ser = new System.Xml.Serialization.XmlSerializer(typeof(VypisRequestData), new System.Xml.Serialization.XmlRootAttribute(root));
			using (var sw = new StringWriter())
			{
				using (XmlWriter writer = XmlWriter.Create(sw))
					ser.Serialize(writer, Data ?? new VypisRequestData());
				return new Xml(sw.ToString());
			}
		}
	}
}
