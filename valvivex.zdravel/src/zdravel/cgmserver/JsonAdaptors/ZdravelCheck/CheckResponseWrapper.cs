/*
 * Gives read-only access to a JSON check response: the processor ID, the insured-person entries
 * and a Base64 response document. Each property looks up its key again on every read, and missing
 * keys give null.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Newtonsoft.Json.Linq;


namespace valvivex.zdravel.cgmserver.JsonAdaptors.ZdravelCheck {
  public class CheckResponseWrapper {

    private JArray certificates;
    private JObject obj;

    //Vytvoření instance
    public CheckResponseWrapper(JObject obj) {
      this.obj = obj;
    }

    //Získání id zpracovatele
    public string IdZp {

      get {
        JValue value = this.obj.GetValue("idzp") as JValue;
        // Only a JSON string comes back; a number or boolean under "idzp" also gives null.
        return (value != null ? value.Value as string : null);
      }
    }

    //Získání pojištěnce
    public IEnumerable<KlWrapper> Kls {
      get {
        // Lazy: entries are wrapped only as the caller iterates. An element that is not a JSON
        // object throws on the cast.
        JArray kl = this.obj.GetValue("kls") as JArray;
        if (kl != null) {
          foreach (JObject value in kl) {
            yield return new KlWrapper(value);
          }
        }
      }
    }

    //Získání odpovědi
    public string ResponseXmlB64 {
      get {
        JValue value = this.obj.GetValue("response_xml_b64") as JValue;
        // The invariant culture turns a non-string value into text rather than null; for example,
        // 12 becomes "12".
        return (value != null ? Convert.ToString(value.Value, CultureInfo.InvariantCulture) : null);
      }
    }

  }
}
