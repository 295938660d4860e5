/*
 * Wraps a list of vaccine doses. LoadFromXml builds one VakcinaceDavkaW for each "item" child of
 * the root and combines their emptiness into Result.IsEmpty. SaveToXml writes each dose as a
 * "vakcinace" element under the requested root. An empty list is saved as the raw HTTP response
 * when there is one, and otherwise as an empty root. Clear and Dispose clear and dispose every
 * dose, so the list owns them.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Xml;
using Newtonsoft.Json;
using valvivex.isin.ocko;
using valvivex.isin.logger;
using valvivex.isin.Tools;
using valvivex.isin.Tools.XmlAdaptor;

namespace valvivex.isin.ockovani.modules.vakcinace
{
	[ComVisible(false)]
	class VakcinaceDavkaList : IOckoDataWrapper
	{
		public string ID { get; set; }
		private List<VakcinaceDavkaW> VakcinaceList { get; set; } = new List<VakcinaceDavkaW>();
		public HttpResultProperty Result { get; set; } = new HttpResultProperty();

		public VakcinaceDavkaList()
		{
			Logger.Method();
		}

		public void Clear()
		{
			Logger.Method();

			Result.Clear();
			VakcinaceList.ForEach(item => { item.Clear(); item.Dispose(); });
			VakcinaceList.Clear();
		}

		public void Dispose()
		{
			Clear();
			Logger.Result();
		}

		public bool LoadFromString(string xml) => LoadFromXml(new Xml(xml));

		public bool LoadFromXml(Xml xml)
		{
			Logger.Method();
			var result = true;

			try
			{
				// Clear runs before reading, so doses from a previous load never mix with new
				// ones.
				Clear();

				foreach (XmlNode node in xml.DocumentElement.SelectNodes("item"))
				{
					var davka = new VakcinaceDavkaW();
					// Each dose parses its own item's OuterXml, and VakcinaceDavkaW.LoadFromString
					// then unwraps a nested item if there is one. Its boolean return is not used;
					// the dose's own Result.IsEmpty is what feeds the list's flag.
					davka.LoadFromString(node.OuterXml);
					// The list counts as empty only while every dose came back empty.
					Result.IsEmpty = Result.IsEmpty && davka.Result.IsEmpty;
					VakcinaceList.Add(davka);
				}
			}
			catch (Exception ex)
			{
				Logger.Exception(ex);
				result = false;
				using (new ExceptionWriter(ex))
					Result.LastErrorMessage = ex.Message;
			}

			Logger.Result();
			return result;
		}

		public Xml SaveToXml(string root = "result")
		{
			Logger.Method();

			Xml xml = null;

			try
			{
				// The root is built inside the try, so a root name that cannot be parsed also ends
				// in the ExceptionWriter XML.
				xml = new Xml("<" + root + " />");

				if (VakcinaceList.Count > 0)
				{
					foreach (var item in VakcinaceList)
						xml.InsertXml(item.SaveToXml("vakcinace"));
				}
				else
				{
					// The HTTP text replaces the document outright, dropping the requested root
					// name.
					if (Result.HttpResult.IsNotNullOrEmpty())
						xml = new Xml(Result.HttpResult);
				}
			}
			catch (Exception ex)
			{
				Logger.Exception(ex);
				using (var w = new ExceptionWriter(ex))
				{
					xml = new Xml(w.ToXmlAsString());
					Result.LastErrorMessage = ex.Message;
				}
			}

			Logger.Result();
			return xml;
		}
	}
}
