using valvivex.isin.logger;
using valvivex.isin.ocko;
using valvivex.isin.Tools.XmlAdaptor;
using System;
using System.Runtime.InteropServices;


namespace valvivex.isin.ockovani.modules.pacient
{
	/// <summary>
	/// Result of a patient lookup by criteria, with a status, a message and an optional nested
	/// patient.
	/// </summary>
	internal class PacientVysledek
	{
		/// <summary>
		/// Určuje, zda je již objekt uklizen z paměti.
		/// Nastavuje se v procedure Dispose().
		/// </summary>
		protected bool Disposing { get; set; }

		/// <summary>
		/// ID pacienta, na kterého se zaměřujeme
		/// </summary>
		public string ID { get; set; }

		/// <summary>
		/// ID akutalizovaného Pacienta, pokud nedostaneme vracíme False
		/// </summary>
		public string Vysledek { get; protected set; }

		/// <summary>
		/// Popisek výsledku
		/// </summary>
		protected string VysledekZprava { get; set; }

		public virtual void Clear()
		{
			Logger.Method();
			Vysledek = null;
			VysledekZprava = null;
			Pacient.Clear();
			Result.Clear();
		}

		protected PacientView Pacient { get; set; } = new PacientView();

		/// <summary>
		/// Obsahuje detailní informaci o výsledku
		/// </summary>
		public HttpResultProperty Result { get; set; } = new HttpResultProperty();
	}


	[ComVisible(false)]
	internal class PacientVysledekW : PacientVysledek, IOckoDataWrapper
	{
		#region Constructor and Destructor
		public PacientVysledekW() : base()
		{
			Logger.Method();
		}
		public void Dispose()
		{
			if (Disposing) return;
			Disposing = true;
			Clear();
			Pacient?.Dispose();
			Logger.Result();
		}
		#endregion

		public Xml SaveToXml(string root = "result")
		{
			Logger.Method();
			var result = new Xml($"<{root} />");
			// The inner check repeats the outer condition, so its else branch is never reached.
			// With a nonzero code and an empty body, the output is an empty root.
			if (Result.HttpResultCode == 0)
			{
				try
				{
					if (Result.HttpResultCode == 0)
					{
						// A missing "vysledek" is reported as "PacientNenalezen", and a missing
						// message falls back to the last error message.
						result.CreateOrEditSingleValue("vysledek", Vysledek ?? "PacientNenalezen");
						result.CreateOrEditSingleValue("vysledekZprava", VysledekZprava ?? Result.LastErrorMessage);
						if (!Pacient.Result.IsEmpty)
						{
							result.InsertXml(Pacient.SaveToXml("pacient"));
						}
					}
					else
					{
						result = new Xml(Result.HttpResult);
					}
				}
				catch (Exception ex)
				{
					Logger.Exception(ex, true);
					return null;
				}
			}
			else
			{
				if (Tools.Helper.IsNotNullOrEmpty(Result.HttpResult))
				{
					result = new Xml(Result.HttpResult);
				}
			}
			Logger.Result();
			return result;
		}


		public bool LoadFromString(string xml)
		{
			return LoadFromXml(new Xml(xml));
		}

		public bool LoadFromXml(Xml xml)
		{
			// Pomocné metody, které prohledají dokument a sjednocují načítání. 
			string SelectValue(string key)
			{
				var value = xml.SelectSingleValue(key);
				Result.IsEmpty = Result.IsEmpty && value == null;
				return value;
			}

			Logger.Method();
			Clear();
			try
			{
				Vysledek = SelectValue("item/vysledek");
				VysledekZprava = SelectValue("item/vysledekZprava");

				// Pacient pokud je
				if (xml.DocumentElement.SelectSingleNode("item/pacient") != null)
				{
					Pacient.LoadFromXml(new Xml(xml.DocumentElement.SelectSingleNode("item/pacient").OuterXml));
				}

				Result.IsEmpty = Result.IsEmpty && Pacient.Result.IsEmpty;
			}
			catch (Exception ex)
			{
				// Parse errors are logged and false is returned, so callers can tell a failed
				// load from a good one.
				Logger.Exception(ex, true);
				return false;
			}
			Logger.Result();
			return true;
		}
	}
}
