/*
 * Defines the KRPZS search, complaint and notification-URL services as ServiceData subclasses,
 * plus the DTO for the ICO search. Each service fixes its ServicesEnum value, a contract resolver
 * and a fresh request DTO, and FromXml parses incoming XML into ZadostData. FromXml never throws:
 * a failure is kept in LastException and reported as false, and it returns true only when
 * deserialization yields a non-null object. The classes differ in DTO type, service value and
 * resolver; Misto and Nazev also name their ZadostInfo zadostInfo in JSON and drop it when null.
 */
using System.Runtime.InteropServices;
using System;
using valvivex.bradelix.Modules;
using valvivex.bradelix.Interfaces;
using Newtonsoft.Json;
using System.Xml.Serialization;
using valvivex.bradelix.Helpers;

#region Service HledatIcoAsync
namespace valvivex.bradelix.KRPZS
{
    [Serializable]
    [ComVisible(false)]
    class Service_Ico : ServiceData<DTO_KRPZS_Hledat_Ico>
                                            , IServiceExecutor
    {
        /// <summary>
        /// Replaces the default ZadostData with the parsed request; on failure ZadostData keeps
        /// whatever it held before, because the assignment never completes.
        /// </summary>
        public override Boolean FromXml(String xml)
        {
            try
            {
                // DeserializeXml is inherited from ServiceData; its type argument must match this
                // class's own DTO, or the assignment to the typed ZadostData would not compile.
                this.ZadostData = this.DeserializeXml<DTO_KRPZS_Hledat_Ico>(xml);
            }
            catch (System.Xml.XmlException ex)
            {
                this.LastException = ex;
                return false;
            }
            catch (Exception ex)
            {
                this.LastException = ex;
                return false;
            }
            // Deserialization may return null without throwing; that case also counts as failure,
            // and LastException is left as it was.
            return this.ZadostData != null;
        }


        /// <summary>
        /// Identifies which service this instance handles; each class below sets a different value.
        /// </summary>
        protected override ServicesEnum AssignedService { get; set; } 
                                                    = ServicesEnum.KRPZS_HLEDAT_ICO;
        /// <summary>
        /// Ico, Misto and NastavitUrlNotifikace use KRPZS_ServiceZadostDataContractResolver, while
        /// Nazev and ReklamujUdaj use KRPZS_ServiceDataContractResolver; changing one changes how
        /// that service's data is resolved.
        /// </summary>
        public override IServiceDataContractResolver ContractResolver { get; } 
                                                    = new KRPZS_ServiceZadostDataContractResolver();

        /// <summary>
        /// Starts as an empty DTO, so the object is non-null before FromXml runs.
        /// </summary>
        public override DTO_KRPZS_Hledat_Ico ZadostData { get; set; } 
                                                    = new DTO_KRPZS_Hledat_Ico();
        public override IRequestContext ZadostInfo { get; protected set; }
                                                    = new DTO.DTO_Common_ZadostInfo();
    }
}
#endregion

#region Service HledatMistoAsync
namespace valvivex.bradelix.KRPZS
{
    /// <summary>
    /// Parses the same way as Service_Ico, for place searches.
    /// </summary>
    [Serializable]
    [ComVisible(false)]
    class Service_Misto : ServiceData<DTO_KRPZS_Hledat_Misto>
                                            , IServiceExecutor
    {
        public override Boolean FromXml(String xml)
        {
            try
            {
                this.ZadostData = this.DeserializeXml<DTO_KRPZS_Hledat_Misto>(xml);
            }
            catch (System.Xml.XmlException ex)
            {
                this.LastException = ex;
                return false;
            }
            catch (Exception ex)
            {
                this.LastException = ex;
                return false;
            }
            return this.ZadostData != null;
        }

        /// <summary>
        /// JsonIgnore keeps the service value and the resolver out of JSON built from this object.
        /// </summary>
        [JsonIgnore]
        protected override ServicesEnum AssignedService { get; set; } 
                                                    = ServicesEnum.KRPZS_HLEDAT_MISTO;
        [JsonIgnore]
        public override IServiceDataContractResolver ContractResolver { get; } 
                                                    = new KRPZS_ServiceZadostDataContractResolver();

        public override DTO_KRPZS_Hledat_Misto ZadostData { get; set; } 
                                                    = new DTO_KRPZS_Hledat_Misto();
        /// <summary>
        /// Written to JSON as zadostInfo and omitted when null.
        /// </summary>
        [JsonProperty(PropertyName = "zadostInfo", NullValueHandling = NullValueHandling.Ignore)]
        public override IRequestContext ZadostInfo { get; protected set; }
                                                    = new DTO.DTO_Common_ZadostInfo();
    }
}
#endregion

#region Service HledatNazevAsync
namespace valvivex.bradelix.KRPZS
{
    /// <summary>
    /// Handles name searches; unlike Service_Ico it uses KRPZS_ServiceDataContractResolver.
    /// </summary>
    [Serializable]
    [ComVisible(false)]
    class Service_Nazev : ServiceData<DTO_KRPZS_Hledat_Nazev>
                                            , IServiceExecutor
    {
        public override Boolean FromXml(String xml)
        {
            try
            {
                this.ZadostData = this.DeserializeXml<DTO_KRPZS_Hledat_Nazev>(xml);
            }
            catch (System.Xml.XmlException ex)
            {
                this.LastException = ex;
                return false;
            }
            catch (Exception ex)
            {
                this.LastException = ex;
                return false;
            }
            return this.ZadostData != null;
        }


        protected override ServicesEnum AssignedService { get; set; } 
                                        = ServicesEnum.KRPZS_HLEDAT_NAZEV;
        public override IServiceDataContractResolver ContractResolver { get; } 
                                        = new KRPZS_ServiceDataContractResolver();

        public override DTO_KRPZS_Hledat_Nazev ZadostData { get; set; } 
                                        = new DTO_KRPZS_Hledat_Nazev();
        [JsonProperty(PropertyName = "zadostInfo", NullValueHandling = NullValueHandling.Ignore)]
        public override IRequestContext ZadostInfo { get; protected set; }
                                        = new DTO.DTO_Common_ZadostInfo();
    }
}
#endregion

#region Service ReklamujUdajAsync
namespace valvivex.bradelix.KRPZS
{
    /// <summary>
    /// Handles the complaint service and parses it like the others, but none of its properties
    /// carry JSON attributes.
    /// </summary>
    [Serializable]
    [ComVisible(false)]
    class Service_ReklamujUdaj : ServiceData<DTO_KRPZS_Reklamuj_Udaj>
                                            , IServiceExecutor
    {
        public override Boolean FromXml(String xml)
        {
            try
            {
                this.ZadostData = this.DeserializeXml<DTO_KRPZS_Reklamuj_Udaj>(xml);
            }
            catch (System.Xml.XmlException ex)
            {
                this.LastException = ex;
                return false;
            }
            catch (Exception ex)
            {
                this.LastException = ex;
                return false;
            }
            return this.ZadostData != null;
        }

        protected override ServicesEnum AssignedService { get; set; } 
                                        = ServicesEnum.KRPZS_REKLAMUJ_UDAJ;
        public override IServiceDataContractResolver ContractResolver { get; } 
                                        = new KRPZS_ServiceDataContractResolver();

        public override DTO_KRPZS_Reklamuj_Udaj ZadostData { get; set; } 
                                        = new DTO_KRPZS_Reklamuj_Udaj();
        public override IRequestContext ZadostInfo { get; protected set; }
                                        = new DTO.DTO_Common_ZadostInfo();
    }
}
#endregion

#region Service NastavitUrlNotifikaceAsync
namespace valvivex.bradelix.KRPZS
{
    /// <summary>
    /// Handles KRPZS_NASTAVIT_URLPRONOTIFIKACE requests and shares
    /// KRPZS_ServiceZadostDataContractResolver with Ico and Misto.
    /// </summary>
    [Serializable]
    [ComVisible(false)]
    class Service_NastavitUrlNotifikace : ServiceData<DTO_KRPZS_Nastavit_UrlProNotifikace>
                                            , IServiceExecutor
    {
        public override Boolean FromXml(String xml)
        {
            try
            {
                this.ZadostData = this.DeserializeXml<DTO_KRPZS_Nastavit_UrlProNotifikace>(xml);
            }
            catch (System.Xml.XmlException ex)
            {
                this.LastException = ex;
                return false;
            }
            catch (Exception ex)
            {
                this.LastException = ex;
                return false;
            }
            return this.ZadostData != null;
        }

        protected override ServicesEnum AssignedService { get; set; } 
                                        = ServicesEnum.KRPZS_NASTAVIT_URLPRONOTIFIKACE;
        public override IServiceDataContractResolver ContractResolver { get; } 
                                        = new KRPZS_ServiceZadostDataContractResolver();

        public override DTO_KRPZS_Nastavit_UrlProNotifikace ZadostData { get; set; } 
                                        = new DTO_KRPZS_Nastavit_UrlProNotifikace();
        public override IRequestContext ZadostInfo { get; protected set; }
                                        = new DTO.DTO_Common_ZadostInfo();
    }
}
#endregion

#region DTO
#region Hledat_Ico
namespace valvivex.bradelix.KRPZS
{
    /// <summary>
    /// Request body for the ICO search: in XML it is one ico element under a data root, and in JSON
    /// an ico property that is left out when null.
    /// </summary>
    [Serializable]
    [ComVisible(false)]
    [XmlRoot(ElementName ="data")]
    public class DTO_KRPZS_Hledat_Ico
    {
        string _ico = null;
        [XmlElement(ElementName = "ico")]
        [JsonProperty(PropertyName = "ico", NullValueHandling = NullValueHandling.Ignore)]
        public string Ico
        {
            get
            {
                // Read through ToJsonValue with emptyAsNull: true; together with
                // NullValueHandling.Ignore, a value that reads back as null is absent from the
                // JSON.
                return this._ico.ToJsonValue(emptyAsNull: true);
            }
            set
            {
                _ico = value;
            }
        }
    }
}
#endregion
#endregion
