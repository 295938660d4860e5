/*
 * Holds the list of send errors returned by the server. LoadFromXml turns each "item" child of the
 * root into a ChybaOdeslani, and SaveToXml writes them back under a given root. When the list is
 * empty, SaveToXml falls back first to the raw HTTP response text, then to an "error" element, and
 * otherwise yields an empty root. Failures are logged and recorded in Result.LastErrorMessage.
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
	class VakcinaceChybyOdeslaniW : IOckoDataWrapper
	{
		public List<ChybaOdeslani> SeznamChyb { get; private set; } = new List<ChybaOdeslani>();
		public HttpResultProperty Result { get; set; } = new HttpResultProperty();
		public string ID { get; set; }

		public void Clear()
		{
			Logger.Method();

			Result.Clear();
			// Each error item is disposed before the list is emptied, so this wrapper owns the
			// items it loaded.
			SeznamChyb.ForEach(item => item.Dispose());
			SeznamChyb.Clear();
		}

		public void Dispose()
		{
			Clear();
			// Result is disposed only after Clear has finished using it.
			Result.Dispose();
			Logger.Result();
		}

		public bool LoadFromString(string xml) => LoadFromXml(new Xml(xml));

		public bool LoadFromXml(Xml xml)
		{
			Logger.Method();
			var result = true;

			try
			{
				// Clearing first makes a load replace an earlier load rather than add to it.
				Clear();

				foreach (XmlNode node in xml.DocumentElement.SelectNodes("item"))
				{
					var ockoChyba = new ChybaOdeslani();
					ockoChyba.LoadFromXml(node);
					// A loaded error item makes the result non-empty.
					Result.IsEmpty = false;
					SeznamChyb.Add(ockoChyba);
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

			var xml = new Xml("<" + root + " />");

			try
			{
				// Example: two errors give a result root holding two item elements; no errors, no
				// HTTP text and no message give an empty result root.
				if (SeznamChyb.Count > 0)
				{
					foreach (var item in SeznamChyb)
						xml.InsertXml(item.SaveToXml("item"));
				}
				else
				{
					// The HTTP text replaces the whole document, so the root name passed in is not
					// kept.
					if (Result.HttpResult.IsNotNullOrEmpty())
						xml = new Xml(Result.HttpResult);
					else
					{
						if (Result.ErrorMessage.IsNotNullOrEmpty())
							xml.CreateOrEditSingleValue("error", Result.ErrorMessage);
					}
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
