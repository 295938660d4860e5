/*
 * Binds the ELP_CISELNIK_OBSAH service to DTO_ELP_Ciselniky request data. Requests are written
 * with ELP_JsonWriter, and replies go through a JSON transformer that is told to use "hodnota" as
 * its array name. No audit log is requested. FromXml fills ZadostData from the incoming XML.
 */
using System;
using System.Runtime.InteropServices;
using valvivex.bradelix.Common;
using valvivex.bradelix.Interfaces;
using valvivex.bradelix.Modules;
using valvivex.bradelix.ServerClient;

namespace valvivex.bradelix.ELP
{
    [ComVisible(false)]
    internal class Service_ELP_CiselnikObsah
        : ServiceData<DTO_ELP_Ciselniky>, IServiceExecutor, IServiceContract
    {
        protected override ServicesEnum AssignedService { get; set; }
            = ServicesEnum.ELP_CISELNIK_OBSAH;

        protected override IRequestSerializer<DTO_ELP_Ciselniky> RequestSerializer { get; set; }
            = new ELP_JsonWriter<DTO_ELP_Ciselniky>();
        
        protected override IContentTransformer ContentTransformer { get; set; }
            = new JsonContentTransformer() { ArrayName = "hodnota" };

        public override IServiceDataContractResolver ContractResolver {get;}

        public override DTO_ELP_Ciselniky ZadostData { get; set; }
            = new DTO_ELP_Ciselniky();        
        public override IRequestContext ZadostInfo { get; protected set; }

        public override bool? AuditLogRequired { get; protected set; }
            = false;

        /// <summary>
        /// Any exception is stored in LastException and reported as false, and the two catch
        /// branches behave the same. A null xml is handed to DeserializeXml as is, unlike the
        /// listing service, which substitutes an empty DTO. The method returns true only when
        /// deserialization yielded an object.
        /// </summary>
        public override bool FromXml(string xml)
        {
            try
            {
                ZadostData = DeserializeXml<DTO_ELP_Ciselniky>(xml);
            }
            catch (System.Xml.XmlException e)
            {
                LastException = e;
                return false;
            }
            catch (Exception e)
            {
                LastException = e;
                return false;
            }
            return ZadostData != null;
        }
    }
}
