/*
 * Represents a patient's vaccination card as a list of OckovaniW records. LoadFromXml makes one
 * record from each "item" child of the root, and SaveToXml writes each record as an "ockovani"
 * element under the requested root. With no records, SaveToXml writes the raw HTTP response if
 * there is one and otherwise an empty root. Clear and Dispose clear and dispose every record, so
 * the list owns them.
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
	class VakcinaceOckovaciPrukazW : IOckoDataWrapper
	{
		public List<OckovaniW> OckovaniList { get; set; } = new List<OckovaniW>();
		public HttpResultProperty Result { get; set; } = new HttpResultProperty();
		public string ID { get; set; }

		public void Clear()
		{
			Logger.Method();

			Result.Clear();
			OckovaniList.ForEach(item => { item.Clear(); item.Dispose(); });
			OckovaniList.Clear();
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
				// Clearing first makes a load replace the previous records instead of adding to
				// them.
				Clear();

				foreach (XmlNode node in xml.DocumentElement.SelectNodes("item"))
				{
					// The card's ID is copied into each record so that a record without a date can
					// name the patient in its message.
					var ockovani = new OckovaniW{ID = ID};
					ockovani.LoadFromXml(node);
					Result.IsEmpty = Result.IsEmpty;
					OckovaniList.Add(ockovani);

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
				xml = new Xml("<" + root + " />");

				// A record with no Datum still produces an element here, but it is the stav
				// message rather than data.
				if (OckovaniList.Count > 0)
				{
					foreach (var item in OckovaniList)
						xml.InsertXml(item.SaveToXml("ockovani"));
				}
				else
				{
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
