/*
 * Wraps one JSON object and reads its "akt", "id" and "pv" entries as strings on each access. A
 * key that is missing or not a string value gives null, so callers must handle null for every
 * property.
 */
using Newtonsoft.Json.Linq;


namespace valvivex.zdravel.cgmserver.JsonAdaptors.ZdravelGate {
  public class Dasta4AttachementWrapper {

    private JObject obj;

    //Vytvoření instance
    public Dasta4AttachementWrapper(JObject obj) {
      this.obj = obj;
    }
    //Získání response
    public string Akt {

      get {
        JValue value = this.obj.GetValue("akt") as JValue;
        return (value != null ? value.Value as string : null);
      }
    }

    //Získání response
    public string Id {

      get {
        JValue value = this.obj.GetValue("id") as JValue;
        return (value != null ? value.Value as string : null);
      }
    }

    //Získání response
    public string Pv {

      get {
        JValue value = this.obj.GetValue("pv") as JValue;
        return (value != null ? value.Value as string : null);
      }
    }

  }
}
