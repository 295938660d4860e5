/*
 * Reads the "response_xml_b64" entry of a gate response as text, using the invariant culture. It
 * returns null when the key is absent or its value is not a plain JSON value.
 */
using System;
using System.Globalization;
using Newtonsoft.Json.Linq;


namespace valvivex.zdravel.cgmserver.JsonAdaptors.ZdravelGate {
  public class GateResponseWrapper {

    private JObject obj;

    //Vytvoření instance
    public GateResponseWrapper(JObject obj) {
      this.obj = obj;
    }
    //Získání response
    public string ResponseXmlB64 {

      get {
        JValue value = this.obj.GetValue("response_xml_b64") as JValue;
        return (value != null ? Convert.ToString(value.Value, CultureInfo.InvariantCulture) : null);
      }
    }

  }
}
