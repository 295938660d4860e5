/*
 * Holds one doctor or worker, filled from constructor arguments, from an XML element, or from a
 * Base64 string of JSON via Decode. DoktorHash writes the fields as JSON with the same keys that
 * Decode reads. Decode Base64-decodes its input first, so that JSON must be Base64-encoded before
 * it is passed back. Neither DoktorHash nor Decode carries Active.
 */
using System;
using valvivex.Tools;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;


namespace valvivex.clickbox.dto
{
    /// <summary>
    /// Třída pro uložení lékaře/pracovníka
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    [System.ComponentModel.Description("Třída pro uložení lékaře/pracovníka")]
    public class ParticipantDoktor : IDisposable
    {
        /// <summary>
        /// The last name comes first, and Trim removes the joining space when a part is null or
        /// empty: Lastname "A" with Firstname null gives "A " and then "A"; if both are null, the
        /// result is an empty string.
        /// </summary>
        public String FullName { get => (Lastname + " " + Firstname).Trim(); }
        public string Firstname { get; set; }
        public string Lastname { get; set; }
        public string IdClk { get; set; }
        public string IdAis { get; set; }
        public string Phone { get; set; }

        /// <summary>
        /// Příznak zda tento lékař má/nemá povolen přístup k poštovní schránce
        /// </summary>
        public Boolean Active { get; set; }

        /// <summary>
        /// Identifikátor odbornosti (pro lékaře)
        /// </summary>
        public string Odbornost { get; set; }

        /// <summary>
        /// ICP kod pro lékaře (zatím nelze dodat u všech zákazníků)
        /// </summary>
        public string Icp { get; set; }

        /// <summary>
        /// Lékař uložený ve formátu JSON, pro decode nutno použít Decode(string)
        /// </summary>
        public string DoktorHash
        {
            get
            {
                // Null properties are concatenated as empty text, so every key is always present,
                // with an empty string for a missing field.
                return "{ \"firstname\":\"" + Firstname + "\", \"lastname\":\"" + Lastname + "\", \"idclk\":\"" + IdClk + "\", \"idais\":\"" + IdAis + "\", \"phone\":\"" + Phone + "\", \"odb\":\"" + Odbornost + "\", \"icp\":\"" + Icp + "\"}";
            }
        }

        public ParticipantDoktor() { }

        /// <summary>
        /// Phone comes before idais in the argument list, unlike the property order; assigned
        /// becomes Active.
        /// </summary>
        public ParticipantDoktor(string firstname, string lastname, string idclk, string phone, string idais, string odbornost, string icp, Boolean assigned = false)
        {
            Firstname = firstname;
            Lastname = lastname;
            IdClk = idclk;
            Phone = phone;
            IdAis = idais;
            Odbornost = odbornost;
            Icp = icp;
            Active = assigned;
        }

        /// <summary>
        /// A missing child element leaves its property null; Active is true only when the
        /// participant text is exactly "1".
        /// </summary>
        public ParticipantDoktor(System.Xml.XmlElement doctorElement)
        {
            Firstname = doctorElement.SelectSingleNode("firstname")?.InnerText;
            Lastname = doctorElement.SelectSingleNode("lastname")?.InnerText;
            IdClk = doctorElement.SelectSingleNode("idclk")?.InnerText;
            Phone = doctorElement.SelectSingleNode("phone")?.InnerText;
            IdAis = doctorElement.SelectSingleNode("idais")?.InnerText;
            Odbornost = doctorElement.SelectSingleNode("odb")?.InnerText;
            Icp = doctorElement.SelectSingleNode("icp")?.InnerText;
            Active = doctorElement.SelectSingleNode("participant")?.InnerText == "1";
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// Returns false and logs a warning when the Base64 step or the JSON handling throws.
        /// doktor is always a non-null instance, even on false. A key for which SelectValue reports
        /// no value leaves its property null.
        /// </summary>
        public static Boolean Decode(string fromBase64, out ParticipantDoktor doktor)
        {
            doktor = new ParticipantDoktor();
            string jsonString;
            try
            {
                jsonString = Base64.Decode(fromBase64);
            }
            catch (Exception e)
            {
                logger.Logger.Warning("Nelze dekódovat text.", new logger.LoggerParams("jsonString", fromBase64),
                    new logger.LoggerParams("exception", e.Message));
                return false;
            }

            try
            {
                // JObject.Parse throws on malformed JSON or on a top-level value that is not an
                // object; the catch below turns that into a false result.
                var jsonObject = JObject.Parse(jsonString);
                if (JsonTool.SelectValue(jsonObject, "firstname", out string Value))
                {
                    doktor.Firstname = Value;
                }

                if (JsonTool.SelectValue(jsonObject, "lastname", out Value))
                {
                    doktor.Lastname = Value;
                }

                if (JsonTool.SelectValue(jsonObject, "idais", out Value))
                {
                    doktor.IdAis = Value;
                }

                if (JsonTool.SelectValue(jsonObject, "idclk", out Value))
                {
                    doktor.IdClk = Value;
                }

                if (JsonTool.SelectValue(jsonObject, "phone", out Value))
                {
                    doktor.Phone = Value;
                }

                if (JsonTool.SelectValue(jsonObject, "odb", out Value))
                {
                    doktor.Odbornost = Value;
                }

                if (JsonTool.SelectValue(jsonObject, "icp", out Value))
                {
                    doktor.Icp = Value;
                }

                // Active is set to false because the JSON carries no participant flag.
                doktor.Active = false;
            }
            catch (Exception e)
            {
                logger.Logger.Warning("Nelze načíst Participanta.",
                    new logger.LoggerParams("json", jsonString),
                    new logger.LoggerParams("exception", e.Message)
                    );
                return false;
            }
            return true;
        }
    }
}
