/*
 * Builds the JSON request document for the gate service. The setters write top-level keys, and
 * calling a setter again overwrites its earlier value. addAttachment appends to an "attachement"
 * array. getObject returns the live object, not a copy, so calls made after it still change what
 * the caller holds.
 */
using System;
using System.Linq;
using Newtonsoft.Json.Linq;


namespace valvivex.zdravel.cgmserver.JsonAdaptors.ZdravelGate {
  public class GateRequestBuilder {

    private JObject obj;

    //Vytvoření instance
    public GateRequestBuilder() {
      this.obj = new JObject();
    }

    public void addAttachment(byte[] data, string fileName) {
	    // The array is created on the first attachment only. Later calls append to it, so two
	    // calls give an array of two objects.
	    JArray attachmentArr = this.obj["attachement"] as JArray;
	    if (attachmentArr == null) {  
		     attachmentArr = new JArray();
		     this.obj["attachement"] = attachmentArr;
	    }
	    JObject attachmentObj = new JObject();
	    attachmentObj["base64Data"] = Convert.ToBase64String(data);
	    attachmentObj["fileName"] = fileName;
	    attachmentArr.Add(attachmentObj);
	  }

    //Získání vygenerovaného dokumentu
    public JObject getObject() {
      return this.obj;
    }

    //Vložení dasta zprávy, v base64 kodovaní.
    public void setDastaFile(byte[] data) {
      // The message is stored at the top level. Each attachment carries its own "base64Data"
      // inside its array entry, so the two do not clash.
      this.obj["base64Data"] = Convert.ToBase64String(data);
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
