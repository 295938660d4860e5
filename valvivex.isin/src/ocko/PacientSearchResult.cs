/*
 * Holds the outcome of a patient search. LoadFromString takes the first item element of a reply
 * and hands it to a PacientView, and the XML is kept in inner. SaveToXml maps the status code in
 * Result onto a result document. Code 0 gives vysledek OK, plus the patient when its load found a
 * value. The not-found codes, 400 and any other code each produce an error document through
 * ErrorToXml.
 */
using System.Runtime.InteropServices;
using valvivex.isin.Tools;
using valvivex.isin.Tools.XmlAdaptor;
using valvivex.isin.logger;

namespace valvivex.isin.ocko
{
	[ComVisible(true)]
	public class PacientSearchResult : IOckoObjects
	{
		private Xml inner;



		public string ID { get; set; }

		PacientView pacient = new PacientView();


		public OckoCommonProperty Result { get; set; } = new OckoCommonProperty();

		public PacientSearchResult()
		{
			valvivex.isin.logger.Logger.Method();

		}

		public void Clear()
		{
			pacient.Clear();
		}
		public void Dispose()
		{
			pacient.Dispose();
			Logger.Result();
		}
		public bool LoadFromString(string xml)
		{
			var xmlTmp = new Xml(xml);
			// The item is re-parsed as its own document, so the patient fields are looked up
			// relative to that item.
			return LoadFromXml(new Xml(xmlTmp.DocumentElement.SelectSingleNode("item").OuterXml));
		}
		public bool LoadFromXml(Xml xml)
		{
			inner = xml;
			return pacient.LoadFromXml(xml);
		}

		public Xml SaveToXml(string root = "result")
		{
			if (Result.HttpResultCode == 0)
			{
				Xml output = new Xml($"<{root}/>");
				output.CreateOrEditSingleValue("vysledek", "OK");
				// The patient's own Result decides this: an item with no recognised field is left
				// out, and only vysledek OK remains.
				if (!pacient.Result.IsEmpty)
				{
					output.InsertXml(pacient.SaveToXml("pacient"));
				}
				pacient.SaveToXml(root);
				return output;
			}

			// The register's not-found reply comes as 4040 (with a body) or 4041 (without one).
			if (Result.HttpResultCode == 4040 || Result.HttpResultCode == (404 * 10 + 1))
			{
				return ErrorToXml("NENALEZEN", "Pacient nebyl podle zadaných kritérií nalezen.");
			}

			if (Result.HttpResultCode == 400)
			{
				return ErrorToXml("NENALEZEN", "Zadané kritéria nejsou validní.");
			}

			// inner is still null if nothing was loaded, and the data part is then left empty.
			return ErrorToXml("NENALEZEN", $"Server ÚZISu vrátil neočekáváný stav {Result.HttpResultCode}.\nData: " + inner?.ToString());
		}

		/// <summary>
		/// Builds the error shape with vysledek, message and an empty pacient element. The root is
		/// fixed as result, whatever root SaveToXml was given.
		/// </summary>
		private Xml ErrorToXml(string vysledek, string message)
		{
			Xml output = new Xml($"<result />");
			output.CreateOrEditSingleValue("vysledek", vysledek);
			output.CreateOrEditSingleValue("message", message);
			output.CreateOrEditSingleValue("pacient", "");

			return output;

		}

	}
}
