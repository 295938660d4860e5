using valvivex.isin.logger;
using valvivex.isin.ocko;
using valvivex.isin.Tools.XmlAdaptor;

namespace valvivex.isin.ockovani.modules.pacient
{
	internal class PacientResult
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

		public virtual void Clear()
		{
			Pacient.Clear();
			Result.Clear();
		}

		protected PacientView Pacient { get; set; } = new PacientView();

		/// <summary>
		/// Obsahuje detailní informaci o výsledku
		/// </summary>
		public HttpResultProperty Result { get; set; } = new HttpResultProperty();
	}

	internal class PacientResultW : PacientResult, IOckoDataWrapper
	{
		#region Constructor and Destructor
		public PacientResultW() : base()
		{
			Logger.Method();
		}
		public void Dispose()
		{
			if (Disposing) return;
			Disposing = true;
			Clear();
			Pacient.Dispose();
			Result.Dispose();
			Logger.Result();
		}
		#endregion

		public bool LoadFromString(string xml)
		{
			return LoadFromXml(new Xml(xml));
		}

		public bool LoadFromXml(Xml xml)
		{
			// Only the first "item" under the root is loaded. It returns false when there is no
			// item, so the caller must not treat an empty list as an error without checking.
			return xml.DocumentElement.SelectSingleNode("item") != null && Pacient.LoadFromXml(new Xml(xml.DocumentElement.SelectSingleNode("item").OuterXml));
		}

		public Xml SaveToXml(string root = "result")
		{
			// Code 0 means no HTTP error was recorded, and the patient is serialized. Otherwise
			// the raw HTTP body is returned as-is, or, when the body is null, empty or not XML, the
			// error message under "vysledek".
			if (Result.HttpResultCode == 0)
			{
				return Pacient.SaveToXml(root);
			}
			else
			{
				if (!string.IsNullOrEmpty(Result.HttpResult))
				{
					try
					{
						return new Xml(Result.HttpResult);
					}
					catch (System.Exception)
					{
						var result = new Xml($"<{root} />");
						result.CreateOrEditSingleValue("vysledek", Result.ErrorMessage);
						return result;
					}
				}
				else
				{
					var result = new Xml($"<{root} />");
					result.CreateOrEditSingleValue("vysledek", Result.ErrorMessage);
					return result;
				}
			}
		}
	}
}
