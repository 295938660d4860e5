/*
 * Keeps a response body as plain text and returns it wrapped in XML, for results that are not
 * parsed into fields. Both load methods only store the text and return true. SaveToXml builds a
 * root element with one body child using LINQ to XML, then converts it to an XmlDocument for the
 * Xml wrapper.
 */
using valvivex.isin.logger;
using valvivex.isin.ocko;
using valvivex.isin.Tools.XmlAdaptor;
using valvivex.isin.Tools.XmlHelper;
using System.Runtime.InteropServices;
using System.Xml.Linq;

namespace valvivex.isin.ockovani.modules.pacient
{
	internal class PlainTextResult
	{
		/// <summary>
		/// Určuje, zda je již objekt uklizen z paměti.
		/// Nastavuje se v procedure Dispose().
		/// </summary>
		protected bool Disposing { get; set; }
		public string Body { get; protected set; }
		public string ID { get; set; }

		/// <summary>
		/// Does nothing, so Body survives Clear and Dispose.
		/// </summary>
		public void Clear()
		{
		}

		/// <summary>
		/// Obsahuje detailní informaci o výsledku
		/// </summary>
		public HttpResultProperty Result { get; set; } = new HttpResultProperty();
	}

	[ComVisible(false)]
	internal class PlainTextResultW : PlainTextResult, IOckoDataWrapper
	{
		#region Constructor and Destructor
		public PlainTextResultW() : base()
		{
			Logger.Method();
		}
		public void Dispose()
		{
			if (Disposing) return;
			Disposing = true;
			Clear();
			Result.Dispose();
			Result = null;
			Logger.Result();
		}
		#endregion

		public bool LoadFromString(string xml)
		{
			Body = xml;
			return true;
		}

		public bool LoadFromXml(Xml xml)
		{
			Body = xml.ToString();
			return true;
		}

		/// <summary>
		/// XElement escapes the text. A body such as "&lt;a/&gt;" is stored as &amp;lt;a/&amp;gt;
		/// inside body, not as a child element.
		/// </summary>
		public Xml SaveToXml(string root = "result")
		{
			return new Xml(new XDocument(
				new XElement(root,
					new XElement("body", Body))).ToXmlDocument());
		

		}
	}
}
