using valvivex.bradelix.DTO;
using System;
using System.Runtime.InteropServices;
using System.Xml;
using valvivex.bradelix.Common;
using valvivex.bradelix.Helpers;
using valvivex.bradelix.Interfaces;
using valvivex.bradelix.Modules;
using valvivex.bradelix.ServerClient;

namespace valvivex.bradelix.SN
{
    /// <summary>
    /// These are the search filters. Every field is ignored for JSON and sent as a query string
    /// parameter, so this request has no JSON body.
    /// </summary>
    [Serializable]
    [ComVisible(false)]
    [System.Xml.Serialization.XmlRoot(ElementName = "data")]
    public class DTO_SN_Notifikace_Vyhledat
    {
        /// <summary>
        /// ID příjemce. 
        /// </summary>
        [System.Xml.Serialization.XmlElement(ElementName = "idprijemce")]
        [Newtonsoft.Json.JsonIgnore]
        [QueryProperty(QueryName = "idPrijemce", ChangeKeyToValue = false)]
        public string IdPrijemce { get; set; }

        /// <summary>
        /// This typed date is not read from the request XML directly. The _odData property below
        /// sets it.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        [Newtonsoft.Json.JsonIgnore]
        [Newtonsoft.Json.JsonConverter(typeof(DateTimeConverter))]
        public DateTime? OdData { get; set; }

        /// <summary>
        /// The result limit is sent as the query parameter limit. A null value means the caller did
        /// not give one.
        /// </summary>
        [System.Xml.Serialization.XmlElement(ElementName = "limit")]
        [Newtonsoft.Json.JsonIgnore]
        [QueryProperty(QueryName = "limit")]
        public int? Limit { get; set; }


        /// <summary>
        /// Datum od xml (jako string pro serializaci platnou v REST).
        /// </summary>
        [System.Xml.Serialization.XmlElement(ElementName = "oddata")]
        [QueryProperty(QueryName = "odData", ChangeKeyToValue = false)]
        [Newtonsoft.Json.JsonIgnore]
        public string _odData
        {
            // The date is written with seven fractional digits and a literal Z, using the
            // invariant culture, so the format does not depend on the machine's locale. For
            // example, 2024-03-05 14:30:00 UTC becomes 2024-03-05T14:30:00.0000000Z. The value is
            // converted to UTC first.
            get
            {
                // A null date gives a null string, so the odData parameter carries no date.
                return (OdData == null) ? null : OdData.Value.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ss.fffffffZ", System.Globalization.CultureInfo.InvariantCulture);
            }
            // A null or empty string clears the date. Otherwise TryToDateTime decides the result,
            // and a value it cannot convert is not raised as an error at this point.
            set
            {
                // Pokusi se konvertovat hodnotu
                OdData = value.IsNotNullOrEmpty() ? value.TryToDateTime() : (DateTime?)null;
            }
        }
    }

    /// <summary>
    /// Wrapper metamodulu a sluzby.
    /// </summary>
    [ComVisible(false)]
    class Service_Notifikace_Vyhledat : ServiceData<DTO_SN_Notifikace_Vyhledat>, IServiceExecutor
    {
        /// <inheritdoc/>
        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.NOTIFIKACE_VYHLEDAT;

        /// <inheritdoc/>
        protected override IRequestSerializer<DTO_SN_Notifikace_Vyhledat> RequestSerializer { get; set; }

        /// <inheritdoc/>
        protected override IContentTransformer ContentTransformer { get; set; } = new JsonContentTransformer();

        /// <inheritdoc/>
        public override IServiceDataContractResolver ContractResolver { get; }

        /// <inheritdoc/>
        public override DTO_SN_Notifikace_Vyhledat ZadostData { get; set; } = new DTO_SN_Notifikace_Vyhledat();

        /// <inheritdoc/>
        public override IRequestContext ZadostInfo { get; protected set; }

        /// <inheritdoc/>
        public override bool FromXml(string xml)
        {
            // Search XML that fails to parse ends with false and the exception stored in
            // LastException. This includes an error thrown by the _odData setter during
            // deserialization.
            try
            {
                ZadostData = this.DeserializeXml<DTO_SN_Notifikace_Vyhledat>(xml);
            }
            catch (XmlException exc)
            {
                // For an XmlException, meaning malformed XML, the exception is kept and false is
                // returned.
                LastException = exc;
                return false;
            }
            catch (Exception ex)
            {
                // Other deserialization errors are stored and reported the same way.
                LastException = ex;
                return false;
            }
            // A null result counts as a parse failure.
            return ZadostData != null;
        }
    }
}
