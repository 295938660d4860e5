/*
 * Turns a response listing Hlaseni entries into caller XML. The constructor can record an HTTP
 * error taken from an exception. LoadFromXml reads the status and builds one VypisResultItem per
 * item/seznam element, and for a non-200 code it stores error text in Result.HttpErrorMessage.
 * SaveToXml chooses between the item list, the 400 field errors and a per-code message, using
 * Result.HttpResultCode, Result.IsEmpty and the raw body in Result.HttpResult.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Linq;
using System.Runtime.InteropServices;
using valvivex.isin.Tools;
using valvivex.isin.Tools.XmlAdaptor;
using valvivex.isin.Tools.XmlHelper;


namespace valvivex.isin.ockovani.modules.hlaseni
{
	using logger = valvivex.isin.logger.Logger;
  [Guid("EEF10A93-479B-4E85-B3D1-A09F44804E42")]
  [ComVisible(false)]
  internal class VypisResultW : VypisResult, ocko.IOckoDataWrapper
  {
    public string ID { get; set; }
    public bool Disposing { get; private set; }

    #region constructors, destructors

    public VypisResultW(int errorCode = 0, Exception e = null)
    {
      logger.Method(ssIntf);
      // Both a non-zero code and an exception are needed; otherwise Result is left untouched. With
      // outer message A and inner message B, LastErrorMessage becomes "A" and ErrorMessage becomes
      // "A B".
      if (errorCode != 0 && e != null)
      {
        Result.HttpResultCode = errorCode;
        Result.LastErrorMessage = Result.ErrorMessage = e.Message;
        if (e.InnerException != null) Result.ErrorMessage += " " + e.InnerException.Message;
      }
    }

    public void Dispose()
    {
      if (Disposing) return;
      Disposing = true;
      logger.Result(ssIntf);
    }

    #endregion

    public void Clear()
    {
      ID = null;
    }

    public bool LoadFromString(string xml)
    {
      return LoadFromXml(new Xml(xml));
    }

    public bool LoadFromXml(Xml xml)
    {
      logger.Method(ssIntf);
      try
      {
        var sRetVal = "";

        // Only the status lookup goes through this helper, so IsEmpty reflects the status element
        // alone, not whether any items were found.
        string SelectValue(string key)
        {
          var val = xml.SelectSingleValue(key);
          Result.IsEmpty = Result.IsEmpty && val == null;
          return val;
        }

        Clear();
        Status = SelectValue(".//*/status");
        Seznam = new List<VypisResultItem>();
        // The path is relative to the root element. Each match yields one item, and any missing
        // child leaves its property null.
        foreach (XmlElement element in xml.DocumentElement.SelectNodes("item/seznam"))
        {
          var itm = new VypisResultItem()
          {
            Stav = element.SelectSingleNode("stav")?.InnerText,
            Typ = element.SelectSingleNode("typ")?.InnerText,
            PacientRID = element.SelectSingleNode("pacientRID")?.InnerText,
            CisloHlaseni = element.SelectSingleNode("idHlaseni")?.InnerText,
            CisloEpizody = element.SelectSingleNode("idEpizody")?.InnerText,
            DatumHlaseni = element.SelectSingleNode("datumHlaseni")?.ToDateTime()
          };
          Seznam.Add(itm);
        }
        // Tests the code already held in Result, not a value read from this XML. Any code other
        // than 200, including 0, resets HttpErrorMessage.
        if (Result.HttpResultCode != 200)
        {
          Result.HttpErrorMessage = "";
          if (Result.HttpResultCode == 400)
          {
            // Field errors are joined with a vertical bar, for example "a: x|b: y", which
            // SaveToXml splits back into detail elements.
            foreach (XmlElement element in xml.DocumentElement.SelectNodes("errors"))
            {
              var message = element.SelectSingleNode("message")?.InnerXml;
              var fieldName = element.SelectSingleNode("fieldName")?.InnerXml;
              Result.HttpErrorMessage += $"{sRetVal}{fieldName}: {message}";
              sRetVal = "|";
            }
          }
          else
          {
            var code = xml.DocumentElement.SelectSingleNode("code")?.InnerXml;
            var description = xml.DocumentElement.SelectSingleNode("description")?.InnerXml;
            // A description D and a code C give "D: C".
            Result.HttpErrorMessage = $"{description}: {code}";
          }
        }
      }
      catch (Exception ex)
      {
        Result.LastErrorMessage = ex.Message;
        logger.Exception(ex, false);
        return false;
      }
      return true;
    }

    public Xml SaveToXml(string root = "result")
    {
      // The status element is always written first, whichever branch follows.
      XDocument doc = new XDocument(
        new XElement(root, new XElement("status", Status)));
      if (Result.HttpResultCode == 0 && !Result.IsEmpty)
      {
        foreach (var item in Seznam)
        {
          // XElement ignores null content, so the four optional children are omitted when missing.
          // datumHlaseni and cisloHlaseni are always present, and empty if null.
          doc.Root.Add(new XElement("hlaseni",
            new XElement("datumHlaseni", item.DatumHlaseni),
            new XElement("cisloHlaseni", item.CisloHlaseni),
            item.CisloEpizody != null ? new XElement("cisloEpizody", item.CisloEpizody) : null,
            item.PacientRID != null ? new XElement("pacientRID", item.PacientRID) : null,
            item.Typ != null ? new XElement("typ", item.Typ) : null,
            item.Stav != null ? new XElement("stav", item.Stav) : null));
        }
      }
      else if (Result.HttpResultCode == 400)
      {
        doc.Root.Add(new XElement("vysledek", "Vzdálený server vrátil chybu: (400) Chybný požadavek."));
        if (Result.HttpErrorMessage.IsNotNullOrEmpty())
        {
          foreach (var msg in Result.HttpErrorMessage.Split('|'))
          {
            doc.Root.Add(new XElement("detail", msg));
          }
        }
      }
      else
      {
        string originalContent = null;
        string errorMessage = null;
        string message = null;
        // Values found in an XML response body override the default texts below: description
        // becomes the vysledek text and errorMessage becomes the detail.
        if (Result.HttpResult.IsXml())
        {
          var xmlHttpResult = new Xml(Result.HttpResult);
          originalContent = xmlHttpResult.SelectSingleValue(".//*/description");
          errorMessage = xmlHttpResult.SelectSingleValue("errorMessage");
          message = xmlHttpResult.SelectSingleValue(".//*/message");
        }
        switch (Result.HttpResultCode)
        {
          case 401:
            doc.Root.Add(new XElement("vysledek", originalContent ?? "Error (401) Neoprávněný přístup."));
            break;
          case 403:
            doc.Root.Add(new XElement("vysledek", originalContent ?? "Error (403) Přístup byl odepřen."));
            break;
          case 404:
            if (Result.IsEmpty)
              doc.Root.Add(new XElement("vysledek", originalContent ?? "Error (404) Server ÚZISu je aktuálně nedostupný."));
            else
              doc.Root.Add(new XElement("vysledek", originalContent ?? "Error (404) Požadované údaje nebyly nalezeny."));
            break;
          // Also reached for a zero code with nothing found, giving "Error (0)" unless the body
          // has a description. Code 500 without a description gives "Error (500)".
          default:
            doc.Root.Add(new XElement("vysledek", originalContent ?? $"Error ({Result.HttpResultCode})"));
            break;
        }

        // Falls back to the message stored in Result, such as one set by the constructor from an
        // exception.
        doc.Root.Add(new XElement("detail", errorMessage ?? Result.ErrorMessage));
      }
      // Converts the LINQ document into the Xml type this method returns.
      return new Xml(doc.ToXmlDocument());
    }

  }
}
