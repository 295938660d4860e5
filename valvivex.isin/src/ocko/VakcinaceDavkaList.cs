/*
 * Holds the vaccination doses of a reply as VakcinaceDavkaView objects, one per item element.
 * LoadFromXml clears and rebuilds the private list, and each entry parses the XML of its own item.
 * SaveToXml nests every entry under a vakcinace element, or falls back to the raw reply body when
 * the list is empty. Errors in either step are logged, and their message is kept in
 * Result.LastErrorMessage.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Xml;
using valvivex.isin.logger;
using valvivex.isin.Tools;
using valvivex.isin.Tools.XmlAdaptor;
using valvivex.lib;

namespace valvivex.isin.ocko
{
	[ComVisible(false)]
	class VakcinaceDavkaList : IOckoObjects
	{
		public string ID { get; set; }
		private List<VakcinaceDavkaView> VakcinaceList { get; set; } = new List<VakcinaceDavkaView>();

		public OckoCommonProperty Result { get; set; } = new OckoCommonProperty();

		public VakcinaceDavkaList()
		{
			Logger.Method();
		}

		public void Clear()
		{
			Logger.Method();
			Result.Clear();
			// Each dose is cleared and then disposed before the list itself is emptied.
			foreach (var vakcina in VakcinaceList)
			{
				vakcina.Clear();
				vakcina.Dispose();
			}

			VakcinaceList.Clear();
		}

		public void Dispose()
		{
			Clear();
			Logger.Result();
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
				// Clearing first also resets Result, so a reload drops the previous status code
				// and reply body.
				Clear();
				foreach (XmlNode node in xml.DocumentElement.SelectNodes("item"))
				{
					VakcinaceDavkaView pacient = new VakcinaceDavkaView();
					// Each item is serialised and parsed again as its own document, so the dose
					// fields are read relative to that item.
					pacient.LoadFromString(node.OuterXml);
					// This is AND, as in PacientView, so the list is empty only when every dose is
					// empty. Result.Clear resets it to true first, so a reply with no items
					// stays empty.
					Result.IsEmpty = Result.IsEmpty && pacient.Result.IsEmpty;


					VakcinaceList.Add(pacient);
				}
			}
			catch (Exception exception)
			{
				// Doses loaded before the failure remain in the list, and the method reports
				// false.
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
			Xml output = null;
			try
			{
				output = new Xml($"<{root} />");
				if (VakcinaceList.Count > 0)
				{
					foreach (var vakcinace in VakcinaceList)
					{
						output.InsertXml(vakcinace.SaveToXml("vakcinace"));
					}
				}
				else
				{
					// An empty list with no reply body yields just the empty root element.
					if (Helper.IsNotNullOrEmpty(Result.HttpResult))
					{
						output = new Xml(Result.HttpResult);
					}
				}


			}
			catch (Exception exception)
			{
				Logger.Exception(exception);
				// On failure the output becomes the exception written as XML, so the method still
				// returns a document.
				using (ExceptionWriter vyjimka = new ExceptionWriter(exception))
				{
					output = new Xml(vyjimka.ToXmlAsString());
					Result.LastErrorMessage = exception.Message;
				}

			}

			Logger.Result();
			return output;
		}
	}
}
