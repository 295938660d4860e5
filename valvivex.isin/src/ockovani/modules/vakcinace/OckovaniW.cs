/*
 * Maps one vaccination record between an XmlNode and the properties inherited from Ockovani, and
 * back to XML. LoadFromXml fills the scalar fields, the Subjekt pair and the Nemoci list from
 * child elements of the node. SaveToXml writes them out again under mostly the same element names,
 * with each disease as its own repeated "nemoci" element. A record whose Datum is null is written
 * as a single "stav" message instead of data. Dispose empties and drops Nemoci and Subjekt, and
 * the Disposing flag makes later calls return at once.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml;
using System.Xml.Linq;
using Newtonsoft.Json;
using valvivex.isin.logger;
using valvivex.isin.Tools;
using valvivex.isin.Tools.XmlAdaptor;

namespace valvivex.isin.ockovani.modules.vakcinace
{
	[ComVisible(false)]
	class OckovaniW : Ockovani, System.IDisposable
	{
		/// <summary>
		/// Set by the first Dispose call and never reset, so a second call does nothing.
		/// </summary>
		public bool Disposing { get; private set; } = false;

		public OckovaniW()
		{
			Logger.Method();
		}

		public void Dispose()
		{
			if (Disposing) return;
			Disposing = true;

			Nemoci.Clear();
			Nemoci = null;
			Subjekt = null;

			Logger.Result();
		}

		public void LoadFromXml(XmlNode item)
		{
			Logger.Method();

			// Unlike the other fields, datum is read without a null-conditional, so a missing node
			// is handed straight to ToDateTime.
			Datum = item.SelectSingleNode("datum").ToDateTime();
			Id = item.SelectSingleNode("id")?.InnerText;
			Kod = item.SelectSingleNode("kod")?.InnerText;
			Nazev = item.SelectSingleNode("nazev")?.InnerText;
			Sarze = item.SelectSingleNode("sarze")?.InnerText;
			Typ = item.SelectSingleNode("typ")?.InnerText;
			KodSUKL = item.SelectSingleNode("kodSUKL")?.InnerText;
			AplikacniCesta = item.SelectSingleNode("aplikacniCesta")?.InnerText;
			MistoAplikace = item.SelectSingleNode("mistoAplikace")?.InnerText;
			Subjekt.Ico = item.SelectSingleNode("subjekt/ico")?.InnerText;
			Subjekt.Nazev = item.SelectSingleNode("subjekt/nazev")?.InnerText;
			Poznamka = item.SelectSingleNode("poznamka")?.InnerText;
			PoradiDavky = item.SelectSingleNode("poradiDavky")?.ToInt();
			// Each "nemoci" child becomes one Nemoc, appended to Nemoci in document order; the
			// list is not emptied here, so entries from an earlier load stay.
			foreach (XmlNode e in item.SelectNodes("nemoci"))
			{
				var nemoc = new Nemoc
				{
					Kod = e.SelectSingleNode("kod")?.InnerText,
					Nazev = e.SelectSingleNode("nazev")?.InnerText
				};

				Nemoci.Add(nemoc);
			}

		}

		public Xml SaveToXml(string root = "result")
		{
			Logger.Method();

			var xml = new Xml();

			try
			{
				XDocument x;
				// With no Datum the root argument is not used: the document is just a stav element
				// naming ID. For example, ID "123" gives "Očkovací průkaz pacienta '123'
				// nenalezen."
				if (Datum == null)
					x = new XDocument(new XElement("stav", "Očkovací průkaz pacienta '" + ID + "' nenalezen."));
				else
				{
					x = new XDocument(new XElement(root));
					x.AddElement("datum", Datum?.ToString("yyyy-MM-dd"));
					x.AddElement("id", Id);
					x.AddElement("kod", Kod);
					x.AddElement("nazev", Nazev);
					x.AddElement("sarze", Sarze);
					x.AddElement("typ", Typ);
					x.AddElement("kodSUKL", KodSUKL);
					x.AddElement("aplikacniCesta", AplikacniCesta);
					x.AddElement("mistoAplikace", MistoAplikace);

					if (Nemoci.Count > 0)
					{
						foreach (var nemoc in Nemoci)
						{
							var node = new XDocument(new XElement("nemoci"));
							node.Root.Add(new XElement("kod", nemoc.Kod));
							node.Root.Add(new XElement("nazev", nemoc.Nazev));
							x.Root.Add(node.Root);
						}
					}

					// Subjekt is always written as a nested element, even when both of its values
					// are null.
					x.Root.Add(
						new XElement("subjekt",
							new XElement("ico", Subjekt.Ico),
							new XElement("nazev", Subjekt.Nazev))
					);
					x.AddElement("poznamka", Poznamka);
					x.AddElement("poradiDavky", PoradiDavky?.ToString());
					// Expirace keeps the time of day, while datum is written as a date only.
					x.AddElement("expirace", Expirace?.ToString("yyyy-MM-ddTHH:mm:ss"));
				}
				xml = new Xml(x.ToXmlDocument());
			}
			catch (Exception ex)
			{
				// On any failure the caller gets the XML built by ExceptionWriter instead of a
				// partial record.
				Logger.Exception(ex);
				using (var w = new ExceptionWriter(ex))
					xml = new Xml(w.ToXmlAsString());
			}

			Logger.Result();
			return xml;
		}

	}
}
