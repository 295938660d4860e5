using valvivex.isin.logger;
using valvivex.isin.ocko;
using valvivex.isin.Tools.XmlAdaptor;
using System.Runtime.InteropServices;

namespace valvivex.isin.ockovani.modules.pacient
{
	/// <summary>
	/// inner keeps the last loaded item XML for error messages. It stays null until LoadFromXml
	/// runs.
	/// </summary>
	internal class PacientSearchResult
	{
		protected Xml inner;

		/// <summary>
		/// Určuje, zda je již objekt uklizen z paměti.
		/// Nastavuje se v procedure Dispose().
		/// </summary>
		protected bool Disposing { get; set; }

		/// <summary>
		/// ID pacienta, na kterého se zaměřujeme
		/// </summary>
		public string ID { get; set; }

		public void Clear()
		{
			this.pacient.Clear();
		}

		protected PacientView pacient = new PacientView();

		/// <summary>
		/// Obsahuje detailní informaci o výsledku
		/// </summary>
		public HttpResultProperty Result { get; set; } = new HttpResultProperty();
	}

	/// <summary>
	/// Konkretní wrapper
	/// </summary>
	[ComVisible(true)]
	internal class PacientSearchResultW : PacientSearchResult, IOckoDataWrapper
	{
		#region Constructor and Destructor
		public PacientSearchResultW() : base()
		{
			Logger.Method();
		}
		public void Dispose()
		{
			if (Disposing) return;
			Disposing = true;
			Clear();
			pacient.Dispose();
			Logger.Result();
		}
		#endregion

		#region  Override methods

		public bool LoadFromString(string xml)
		{
			var res = new Xml(xml);
			// The string must contain a root with an "item" child. Otherwise SelectSingleNode
			// returns null and OuterXml throws.
			return LoadFromXml(new Xml(res.DocumentElement.SelectSingleNode("item").OuterXml));
		}

		public bool LoadFromXml(Xml xml)
		{
			inner = xml;
			return pacient.LoadFromXml(xml);
		}

		public Xml SaveToXml(string root = "result")
		{
			// On success "vysledek" is always "OK". The patient is nested only when the load found
			// at least one value.
			if (Result.HttpResultCode == 0)
			{
				var returnXml = new Xml($"<{root}/>");
				returnXml.CreateOrEditSingleValue("vysledek", "OK");
				if (!pacient.Result.IsEmpty)
				{
					returnXml.InsertXml(pacient.SaveToXml("pacient"));
				}
				pacient.SaveToXml(root);
				return returnXml;
			}
			else
			{
				// 4040 (the registry's 404 with a body), 4041 and 400 get fixed messages. Any other
				// nonzero code includes the item XML when inner is set.
				if (Result.HttpResultCode == 4040 || Result.HttpResultCode == 4041)
				{
					return ErrorToXml("NENALEZEN", $"Pacient nebyl podle zadaných kritérií nalezen.");
				}
				if (Result.HttpResultCode == 400)
				{
					return ErrorToXml("NENALEZEN", $"Zadané kritéria nejsou validní.");
				}
				return ErrorToXml("NENALEZEN", $"Server ÚZISu vrátil neočekáváný stav {Result.HttpResultCode}.\nData: " + inner?.ToString());
			}
		}

		private Xml ErrorToXml(string vysledek, string message)
		{
			var respond = new Xml("<result />");
			respond.CreateOrEditSingleValue("vysledek", vysledek);
			respond.CreateOrEditSingleValue("message", message);
			// An empty "pacient" element is kept in the error output so the shape matches the
			// success case.
			respond.CreateOrEditSingleValue("pacient", "");
			return respond;
		}
		#endregion
	}
}
