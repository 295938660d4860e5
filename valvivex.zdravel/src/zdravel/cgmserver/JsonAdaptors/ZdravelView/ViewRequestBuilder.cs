using Newtonsoft.Json.Linq;

namespace valvivex.zdravel.cgmserver.JsonAdaptors.ZdravelView {
  public class ViewRequestBuilder {

    private JObject obj;

    //Vytvoření instance
    public ViewRequestBuilder() {
      this.obj = new JObject();
    }


    //Získání vygenerovaného dokumentu
    public JObject getObject() {
      return this.obj;
    }

    //Vložení čísla karty klienta
    public void setCisPoj(string idc_kl) {
      // The parameter is stored under "idc_kl".
      this.obj["idc_kl"] = idc_kl;
    }

    //Vložení čísla pracoviště
    public void setPcz(string value) {
      this.obj["pcz"] = value;
    }
    /// <summary>
    /// Each setter overwrites its key, so only the last value set is sent.
    /// </summary>
    public void setIco(string value) {
      this.obj["ico"] = value;
    }


    //Nastavení ičz příjemce
    public void setIdcZp(string value) {
      this.obj["idczp"] = value;
    }
  }
}
