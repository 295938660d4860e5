/*
 * Holds the result of a patient-update call: a base class with the patient ID, the returned
 * vysledek text and an HttpResultProperty, and a wrapper that loads and saves that text through
 * IOckoDataWrapper. LoadFromXml tries the path vysledek first and then item/vysledek. SaveToXml
 * writes the value back under the root it is given.
 */
using valvivex.isin.ocko;
using valvivex.isin.Tools.XmlAdaptor;

namespace valvivex.isin.ockovani.modules.pacient
{
	internal class AktualizovatPacientaVysledek
	{
		public bool Disposing { get; protected set; }
		/// <summary>
		/// ID pacienta, na kterého se zaměřujeme
		/// </summary>
		public string ID { get; set; }
		/// <summary>
		/// ID akutalizovaného Pacienta, pokud nedostaneme vracíme False
		/// </summary>
		public string Vysledek { get; protected set; }

		/// <summary>
		/// Resets only ID. Vysledek and Result keep their values.
		/// </summary>
		public virtual void Clear()
		{
			ID = null;
		}

		/// <summary>
		/// Obsahuje detailní informaci o výsledku
		/// </summary>
		public HttpResultProperty Result { get; set; } = new HttpResultProperty();
	}


	internal class AktualizovatPacientaVysledekW : AktualizovatPacientaVysledek, IOckoDataWrapper
	{
		#region Constructor and Destructor
		public AktualizovatPacientaVysledekW() : base()
		{
			logger.Logger.Method();
		}
		public void Dispose()
		{
			if (Disposing) return;
			Disposing = true;
			Clear();
			Result.Dispose();
			Result = null;
			logger.Logger.Result();
		}
		#endregion

		public bool LoadFromString(string xml)
		{
			return LoadFromXml(new Xml(xml));
		}

		/// <summary>
		/// Returns false and leaves Vysledek unchanged when neither path yields a value.
		/// </summary>
		public bool LoadFromXml(Xml xml)
		{
			if (xml.SelectSingleValue("vysledek") != null)
			{
				Vysledek = xml.SelectSingleValue("vysledek");
				return true;
			}
			else
			{
				if (xml.SelectSingleValue("item/vysledek") != null)
				{
					Vysledek = xml.SelectSingleValue("item/vysledek");
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Example: Vysledek "123" with the default root gives a result element holding vysledek
		/// 123.
		/// </summary>
		public Xml SaveToXml(string root = "result")
		{
			var result = new Xml($"<{root} />");
			result.CreateOrEditSingleValue("vysledek", Vysledek);
			return result;
		}
	}
}
