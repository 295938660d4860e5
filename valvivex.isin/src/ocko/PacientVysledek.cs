/*
 * Parses a reply that carries a result code, a message and an optional embedded patient.
 * LoadFromXml reads item/vysledek, item/vysledekZprava and, if present, item/pacient into a
 * PacientView. The object counts as empty only when all three parts yield nothing. SaveToXml
 * writes these back when the status code is 0, filling in defaults for missing values, and
 * otherwise returns the raw reply body.
 */
using System;
using System.Runtime.InteropServices;
using valvivex.isin.logger;
using valvivex.isin.Tools;
using valvivex.isin.Tools.XmlAdaptor;

namespace valvivex.isin.ocko
{
	[ComVisible(false)]
	public class PacientVysledek : IOckoObjects
	{
		public string Vysledek { get; private set; }

		public string VysledekZprava { get; private set; }

		public string ID { get; set; }

		public PacientView Pacient { get; private set; } = new PacientView();

		public OckoCommonProperty Result { get; set; } = new OckoCommonProperty();

		public PacientVysledek()
		{
			Logger.Method();
		}

		public void Dispose()
		{
			Clear();
			Pacient?.Dispose();
			Logger.Result();
		}

		public void Clear()
		{
			valvivex.isin.logger.Logger.Method();
			Vysledek = null;
			VysledekZprava = null;
			Pacient.Clear();
			Result.Clear();
		}

		public Xml SaveToXml(string root = "result")
		{
			Logger.Method();
			Xml output = new Xml($"<{root} />");
			if (Result.HttpResultCode == 0)
			{
				try
				{
					if (Result.HttpResultCode == 0)
					{
						// A missing vysledek becomes PacientNenalezen, and a missing message falls
						// back to the last recorded error message.
						output.CreateOrEditSingleValue("vysledek", Vysledek ?? "PacientNenalezen");
						output.CreateOrEditSingleValue("vysledekZprava", VysledekZprava ?? Result.LastErrorMessage);


						// The patient is nested under a pacient element only if its own load found
						// a value.
						if (!Pacient.Result.IsEmpty)
						{
							output.InsertXml(Pacient.SaveToXml("pacient"));
						}

					}
					else
					{
						output = new Xml(Result.HttpResult);
					}


				}
				catch (Exception exception)
				{
					valvivex.isin.logger.Logger.Exception(exception, true);
					return null;
				}
			}
			else if (Helper.IsNotNullOrEmpty(Result.HttpResult))
			{
				// A non-zero code with no body leaves output as the empty root element.
				output = new Xml(Result.HttpResult);
			}
			Logger.Result();
			return output;
		}

		public bool LoadFromString(string xml)
		{
			return LoadFromXml(new Xml(xml));
		}

		public bool LoadFromXml(Xml xml)
		{
			String SelectValue(string key)
			{
				var res = xml.SelectSingleValue(key);
				Result.IsEmpty = Result.IsEmpty && (res == null);
				return res;
			}

			Logger.Method();
			// Clear comes first, so IsEmpty starts true and values from an earlier load are
			// dropped.
			Clear();
			try
			{
				Vysledek = SelectValue("item/vysledek");
				VysledekZprava = SelectValue("item/vysledekZprava");
				if (xml.DocumentElement.SelectSingleNode("item/pacient") != null)
				{
					Pacient.LoadFromXml(new Xml(xml.DocumentElement.SelectSingleNode("item/pacient").OuterXml));
				}

				// Combines this object's flag with the patient's. For example, with no vysledek
				// and no message but a patient that has a name, the flag becomes false.
				Result.IsEmpty = Result.IsEmpty && Pacient.Result.IsEmpty;
			}
			catch (Exception exception)
			{
				Logger.Exception(exception, true);
				return false;
			}

			Logger.Result();
			// Returns false when parsing throws; the exception details are written to the log.
			return true;
		}
	}
}
