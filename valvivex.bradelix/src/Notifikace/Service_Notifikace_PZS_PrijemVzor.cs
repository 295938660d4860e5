/*
 * Service wrapper for NOTIFIKACE_PZS_PRIJEM_VZOR, built on ServiceData over
 * DTO_Notifikace_PZS_Prijem, plus an empty DTO_Ping that serializes to a bare "data" element. The
 * constructor hooks the exception-message event to the base handler, and FromXml fills ZadostData
 * from request XML.
 */
using System;
using System.Data;
using valvivex.bradelix.CommonData;
using valvivex.bradelix.Modules;
using valvivex.bradelix.Helpers;
using valvivex.bradelix.interfaces;
using valvivex.bradelix.DTO;
using valvivex.lib;
using System.Xml;
using Newtonsoft.Json;

namespace valvivex.bradelix.Notifikace
{
    [Serializable()]
    [System.Runtime.InteropServices.ComVisible(false)]
    [System.Xml.Serialization.XmlRoot(ElementName = "data")]
    public class DTO_Ping
    {

    }


    [System.Runtime.InteropServices.ComVisible(false)]
    internal class Service_Notifikace_PZS_PrijemVzor : ServiceData<DTO_Notifikace_PZS_Prijem>, IContractClient, IServiceContract, IDisposable
    {
        [JsonIgnore]
        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.NOTIFIKACE_PZS_PRIJEM_VZOR;

        [JsonIgnore]
        public override IServiceDataContractResolver ContractResolver { get; } 

        /// <summary>
        /// Starts as an SN_JsonWriter for the request type; of the four notification wrappers, only
        /// this one gives DataWriter an initializer.
        /// </summary>
        [JsonIgnore]
        protected override IDataWriter<DTO_Notifikace_PZS_Prijem> DataWriter { get; set; } = new SN_JsonWriter<DTO_Notifikace_PZS_Prijem>();
        [JsonIgnore]
        protected override IDataReader DataReader { get; set; }
        [JsonIgnore]
        public override valvivex.bradelix.interfaces.IZadostInfo ZadostInfo { get; protected set; } 

        public override DTO_Notifikace_PZS_Prijem ZadostData { get; set; } = new DTO_Notifikace_PZS_Prijem();

        public Service_Notifikace_PZS_PrijemVzor() : base()
        {
           
            ResponseModifier.OnExceptionMessage += OnExceptionMessageHandler;
        }

        #region IDisposable impl

        /// <summary>
        /// Because the class lists IDisposable again, IDisposable.Dispose maps to this method,
        /// while a call through a base-typed reference goes straight to the base Dispose.
        /// </summary>
        public new void Dispose()
        {
            base.Dispose();
        }

        #endregion

        private void OnExceptionMessageHandler(object sender, valvivex.lib.ExceptionMessageEvent e)
        {
            this.OnCommonExceptionMessageHandler(sender, e);
        }

        /// <summary>
        /// On any exception the assignment never runs, so ZadostData keeps its previous value,
        /// LastException records the error and the call returns false. XmlException must be caught
        /// before Exception, or the code would not compile.
        /// </summary>
        public override bool FromXml(string xml)
        {
            try
            {
                ZadostData = this.DeserializeXml<DTO_Notifikace_PZS_Prijem>(xml);
            }
            catch(XmlException errXml)
            {
                LastException = errXml;
                return false;
            }
            catch(Exception err)
            {
                LastException = err;
                return false;
            }
            return ZadostData != null;
        }
    }
}
