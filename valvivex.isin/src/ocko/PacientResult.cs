/*
 * Wraps one PacientView parsed from the first item element of a reply, and turns it back into XML
 * according to the status in Result. A zero code emits the patient fields; otherwise it emits the
 * raw reply body, or, with no body, a root that holds only a vysledek error message.
 */
using valvivex.isin.Tools;
using valvivex.isin.Tools.XmlAdaptor;
using System.Xml;

namespace valvivex.isin.ocko
{
	class PacientResult : IOckoObjects
	{
		public string ID { get; set; }

		PacientView Pacient { get; set; } = new PacientView();

		public OckoCommonProperty Result { get; set; } = new OckoCommonProperty();

		public void Clear()
		{
			Pacient.Clear();
			Result.Clear();
		}
		public void Dispose()
		{
			Pacient.Dispose();
			Result.Dispose();

		}
		public bool LoadFromString(string xml)
		{
			return LoadFromXml(new Xml(xml));
		}
		public bool LoadFromXml(Xml xml)
		{
			// Returns false without parsing when the document element has no item child, and only
			// the first item is read.
			return (xml.DocumentElement.SelectSingleNode("item") != null && Pacient.LoadFromXml(new Xml(xml.DocumentElement.SelectSingleNode("item").OuterXml)));
		}

		public Xml SaveToXml(string root = "result")
		{
			if (Result.HttpResultCode == 0)
			{
				return Pacient.SaveToXml(root);
			}

			if (Result.HttpResult!=null)
			{
				return new Xml(Result.HttpResult);
			}

			

			Xml output = new Xml($"<{root} />");
			output.CreateOrEditSingleValue("vysledek", Result.ErrorMessage);
			return output;

		}
	}
}
