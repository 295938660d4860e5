/*
 * Exposes the "url" entry of a view response. It returns null when the key is missing or holds a
 * non-string value.
 */
using Newtonsoft.Json.Linq;


namespace valvivex.zdravel.cgmserver.JsonAdaptors.ZdravelView {
  public class ViewResponseWrapper {

    private JArray certificates;
    private JObject obj;

    //Vytvoření instance
    public ViewResponseWrapper(JObject obj) {
      this.obj = obj;
    }

	public string Url {

	      get {
		JValue value = this.obj.GetValue("url") as JValue;
	        return (value != null ? value.Value as string : null);
	      }
	    }
     
  }
}
