/*
 * Turns the response to an Hlaseni request into the XML handed back to callers. LoadFromXml reads
 * cisloHlaseni, the status code and the description, using SelectValue to track whether any
 * expected value was found. On a non-200 status it also joins the per-field errors into
 * Result.HttpErrorMessage. SaveToXml then picks its output from Result.HttpResultCode and that
 * emptiness flag, splitting the joined errors back into detail elements for code 400. The ssIntf
 * switch is passed to every logger call here.
 */
using System.Diagnostics;
using System.Runtime.InteropServices;
using valvivex.isin.ocko;
using valvivex.isin.Tools;
using valvivex.Tools;
using valvivex.isin.Tools.XmlAdaptor;
using valvivex.isin.Tools.XmlHelper;
using Newtonsoft.Json.Linq;

namespace valvivex.isin.ockovani.modules.hlaseni
{
	using logger = valvivex.isin.logger.Logger;
  [Guid("D44CAD7F-1789-4A61-A169-8759B35AA27A")]
  [ComVisible(false)]
  class HlaseniResultW : HlaseniResult, ocko.IOckoDataWrapper
  {
    internal static BooleanSwitch ssIntf = new BooleanSwitch(typeof(HlaseniResultW).Name.ToLowerInvariant(), $"Protokoluje rozhraní {typeof(HlaseniResultW)}", "1");

    #region constructors, destructors

    public HlaseniResultW()
    {
      logger.Method(ssIntf);
    }

    public void Dispose()
    {
      if (Disposing) return;
      Disposing = true;
      Clear();
      logger.Result(ssIntf);
    }

    #endregion

    public void Clear()
    {
      logger.Method(ssIntf);
      ID = null;
      StatusCode = null;
    }

    public bool LoadFromString(string xml)
    {
      return LoadFromXml(new Xml(xml));
    }

    string SelectValue(Xml xml, string key, string pattern = null)
    {
      var val = xml.SelectSingleValue(key, pattern);
      // IsEmpty stays true only while it was already true and this lookup also found nothing. Once
      // any lookup returns a value, it stays false for the rest of the load.
      Result.IsEmpty = Result.IsEmpty && val == null;
      return val;
    }

    public bool LoadFromXml(Xml xml)
    {
      logger.Method(ssIntf);
      try
      {
        var sRetVal = "";

        Clear();
        ID = SelectValue(xml, ".//*/cisloHlaseni");
        // Falls back to a plain code element when statusCode is missing. The description likewise
        // falls back to an errorMessage element.
        StatusCode = SelectValue(xml, ".//*/statusCode") ?? SelectValue(xml, ".//*/code");
        Description = SelectValue(xml, ".//*/description") ?? SelectValue(xml, "errorMessage");
        // A null status also takes this path. Errors are joined as fieldName: message with a
        // vertical bar between entries; for example, two errors give "a: x|b: y", which SaveToXml
        // splits again.
        if (StatusCode != "200")
        {
          Result.HttpErrorMessage = "";
          foreach (System.Xml.XmlElement element in xml.DocumentElement.SelectNodes("originalErrors/errors"))
          {
            var message = element.SelectSingleNode("message")?.InnerXml;
            var fieldName = element.SelectSingleNode("fieldName")?.InnerXml;
            Result.HttpErrorMessage += $"{sRetVal}{fieldName}: {message}";
            sRetVal = "|";
          }
        }
      }
      catch (System.Exception ex)
      {
        Result.LastErrorMessage = ex.Message;
        logger.Exception(ex, false);
        return false;
      }
      logger.Result(ssIntf);
      return true;
    }

    public Xml SaveToXml(string root = "result")
    {
      logger.Method(ssIntf);
      Xml xmlTmp;
      try
      {
        xmlTmp = new Xml($"<{root} />");
        // Branches are tested in order. A zero code with data found writes the three fields, while
        // a zero code with nothing found writes only a fixed error text.
        if (Result.HttpResultCode == 0 && !Result.IsEmpty)
        {
          xmlTmp.CreateOrEditSingleValue("cisloHlaseni", ID);
          xmlTmp.CreateOrEditSingleValue("statusCode", StatusCode);
          xmlTmp.CreateOrEditSingleValue("vysledek", Description);
        }
        else if (Result.HttpResultCode == 0 && Result.IsEmpty)
        {
          xmlTmp.CreateOrEditSingleValue("vysledek", "Error: Odpověd ze serveru ÚZISu neobsahuje očekávané údaje.");
        }
        else if (Result.HttpResultCode == 400)
        {
          xmlTmp.CreateSingleValue("vysledek", "Vzdálený server vrátil chybu: (400) Chybný požadavek.");
          if (Result.HttpErrorMessage.IsNotNullOrEmpty())
          {
            // Reverses the joining done in LoadFromXml, producing one detail element per field
            // error.
            foreach (var errMsg in Result.HttpErrorMessage.Split('|'))
            {
              xmlTmp.CreateSingleValue("detail", errMsg, true);
            }
          }
        }
        else if (Result.HttpResultCode == 403)
        {
          xmlTmp.CreateOrEditSingleValue("vysledek", $"Error (403): Zakázáno ({Result.ErrorMessage}).");
        }
        else if (Result.HttpResultCode == 404 && Result.IsEmpty)
        {
          xmlTmp.CreateOrEditSingleValue("vysledek", $"Error (404): Server ÚZISu není dostupný.");
        }
        else if (Result.HttpResultCode == 404 && !Result.IsEmpty)
        {
          xmlTmp.CreateOrEditSingleValue("vysledek", $"Error (404): Hlášení nenalezeno.");
        }
        else if (Result.HttpResultCode == 4040 && !Result.IsEmpty)
        {
          string response = $"Error (404): Hlášení nenalezeno.";
          // In the 4040 branch, the fixed text is replaced with the description from the JSON held
          // in the originalContent element when both exist; otherwise the fixed text stays.
          if (Result.HttpResult.IsXml())
          {
            var xmlResult = new Xml(Result.HttpResult);
            var originalContent = xmlResult.SelectSingleValue(".//*/originalContent");
            if (originalContent.IsNotNullOrEmpty() && originalContent.IsJson())
            {
              var jsonContent = originalContent.ToJson();
              response = jsonContent["description"] != null ? $"Error (404): {jsonContent["description"]}" : response;
            }
          }
          xmlTmp.CreateOrEditSingleValue("vysledek", response);
        }
        else if (Result.HttpResultCode == 409)
        {
          xmlTmp.CreateOrEditSingleValue("vysledek", $"Error (409): Hlášení bylo odmítnuto z důvodu konfliktu ({Result.ErrorMessage}).");
        }
        else if (Result.HttpResultCode != 0 && Result.HttpResult.IsNotNullOrEmpty())
        {
          // For any other non-zero code that has a response body, the raw response is returned as
          // is, so the requested root name is not used.
          xmlTmp = new Xml(Result.HttpResult);
        }
        else
        {
          // Reached only for a non-zero code not handled above when no response body is available.
          xmlTmp.CreateOrEditSingleValue("vysledek", Result.ErrorMessage);
        }
      }
      catch (System.Exception ex)
      {
        logger.Exception(ex, false);
        using (ExceptionWriter eWriter = new ExceptionWriter(ex))
        {
          Result.LastErrorMessage = ex.Message;
          xmlTmp = eWriter.ToXml();
        }
        // On failure the exception XML built above is returned.
        return xmlTmp;
      }
      logger.Result(ssIntf);
      return xmlTmp;
    }

  }
}
