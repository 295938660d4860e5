/*
 * Wraps one insured-person object from a check response and exposes its "akt", "id" and "pv"
 * entries as strings. A key that is missing or holds a non-string value gives null.
 */
using Newtonsoft.Json.Linq;


namespace valvivex.zdravel.cgmserver.JsonAdaptors.ZdravelCheck {
  public class KlWrapper {
    private JObject obj;

    //Vytvoření instance
    public KlWrapper(JObject obj) {
      this.obj = obj;
    }

    //Získání id
    public string Akt {
      get {
        JValue value = this.obj.GetValue("akt") as JValue;
        // The "as string" cast is the reason a number stored under "akt" gives null here instead
        // of its text.
        return (value != null ? value.Value as string : null);
      }
    }

    //Získání id
    public string Id {

      get {
        JValue value = this.obj.GetValue("id") as JValue;
        return (value != null ? value.Value as string : null);
      }
    }

    //Získání id
    public string Pv {

      get {
        JValue value = this.obj.GetValue("pv") as JValue;
        return (value != null ? value.Value as string : null);
      }
    }

  }
}
