using System.Linq;
using Newtonsoft.Json.Linq;


namespace valvivex.zdravel.cgmserver.JsonAdaptors.ZdravelCheck {
  /// <summary>
  /// getObject returns the live object, so setters called afterwards still change it.
  /// </summary>
  public class CheckRequestBuilder {

    private JObject obj;

    //Vytvoření instance
    public CheckRequestBuilder() {
      this.obj = new JObject();
    }

    //Přidání čísla pojištěnce
    public void appendCisPoj(string value) {
      // The first call creates the "kl" array and each call appends one {"id": value}. Duplicates
      // stay and order follows the calls.
      JArray kls = this.obj["kl"] as JArray;
      if (kls == null) {
        kls = new JArray();
        this.obj["kl"] = kls;
      }
      JObject kl = new JObject();
      kl["id"] = value;
      kls.Add(kl);
    }

    //Získání vygenerovaného dokumentu
    public JObject getObject() {
      return this.obj;
    }

    //Nastavení zdroje odpovědí
    public void setFrom(string value) {
      this.obj["from"] = value;
    }

    //Nastavení ičz příjemce
    public void setIdcZp(string value) {
      this.obj["idczp"] = value;
    }

    //Nastavení čísla pracoviště u přístupového hesla
    public void setPristHeslo(string value) {
      this.obj["pristheslo"] = value;
    }
  }
}
