/*
 * Collects ChybaOdeslani entries, one per item element of a reply, and writes them back out.
 * LoadFromXml first clears the list, disposing the old entries. It then parses each item and marks
 * Result as non-empty once any item exists. SaveToXml emits each entry as an item element; with no
 * entries it emits the raw reply body, or an error element that holds ErrorMessage.
 */
using System;
using System.Collections.Generic;
using System.Reactive.Linq;
using System.Runtime.InteropServices;
using System.Xml;
using valvivex.isin.logger;
using valvivex.isin.Tools;
using valvivex.isin.Tools.XmlAdaptor;
using valvivex.lib;

namespace valvivex.isin.ocko
{

	[ComVisible(false)]
	class VakcinaceChybyOdeslani : IOckoObjects
	{
		public string ID { get; set; }
		public void Clear()
		{
			Logger.Method();
			Result.Clear();
			// Entries are disposed before the list is emptied, so Clear releases them as well as
			// dropping them.
			foreach (ChybaOdeslani var in SeznamChyb)
			{
				var.Dispose();
			}

			SeznamChyb.Clear();
		}




		public void Dispose()
		{
			Clear();
			Result.Dispose();
			valvivex.isin.logger.Logger.Result();
		}


		public bool LoadFromString(string xml)
		{
			return LoadFromXml(new Xml(xml));
		}
		public bool LoadFromXml(Xml xml)
		{
			Logger.Method();
			var res = true;
			try
			{
				Clear();
				foreach (XmlNode node in xml.DocumentElement.SelectNodes("item"))
				{
					ChybaOdeslani chyba = new ChybaOdeslani();
					chyba.LoadFromXml(node);
					// This is set for each item whatever its content, so a single item element is
					// enough to make the result non-empty.
					Result.IsEmpty = false;


					SeznamChyb.Add(chyba);
				}
			}
			catch (Exception exception)
			{
				// An exception stops the loop: items parsed before it stay in the list, the
				// message is recorded, and false is returned.
				Logger.Exception(exception);
				res = false;
				using (new ExceptionWriter(exception))
				{
					Result.LastErrorMessage = exception.Message;
				}
			}
			Logger.Result();
			return res;
		}
		public Xml SaveToXml(string root = "result")
		{
			Logger.Method();
			Xml resultXml = new Xml("<" + root + " />");
			try
			{
				if (SeznamChyb.Count > 0)
				{
					foreach (ChybaOdeslani chyba in SeznamChyb)
					{

						resultXml.InsertXml(chyba.SaveToXml("item"));
					}
				}
				else
				{
					// With no entries, the reply body takes precedence over ErrorMessage; if
					// neither is set, the empty root is returned.
					if (Helper.IsNotNullOrEmpty(Result.HttpResult))
					{
						resultXml = new Xml(Result.HttpResult);
					}
					else if (Helper.IsNotNullOrEmpty(Result.ErrorMessage))
					{
						resultXml.CreateOrEditSingleValue("error", Result.ErrorMessage);
					}
				}
			}
			catch (Exception exception)
			{
				Logger.Exception(exception);
				// On failure the partly built output is replaced by the exception written as XML.
				using (ExceptionWriter vyjimka = new ExceptionWriter(exception))
				{
					resultXml = new Xml(vyjimka.ToXmlAsString());
					Result.LastErrorMessage = exception.Message;
				}
			}

			Logger.Result();
			return resultXml;
		}

		public List<ChybaOdeslani> SeznamChyb { get; private set; } = new List<ChybaOdeslani>();

		public OckoCommonProperty Result { get; set; } = new OckoCommonProperty();
	}


}
