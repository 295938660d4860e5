/*
 * Turns a configuration XML fragment into a ContractConfigServer and owns it. An XmlElement
 * (through its OuterXml) or a COM IStream (through ConverterAdapter.ToString) is first turned into
 * text, and every constructor ends in the string one, which deserializes that text.
 */
using System;
using valvivex.bradelix.Helpers;
using System.IO;
using System.Xml.Serialization;
using valvivex.bradelix.Interfaces;
using System.Runtime.InteropServices;

namespace valvivex.bradelix
{
    [ComVisible(false)]
    public class ContractConfig : IDisposable
    {
        public bool Disposing { get; set; }

        public IContractConfig ConfigServer { get; private set; }

        public ContractConfig(System.Xml.XmlElement configElement) : this(configElement.OuterXml) { }

        public ContractConfig(System.Runtime.InteropServices.ComTypes.IStream configElement) : this(ConverterAdapter.ToString(configElement)) { }

        public ContractConfig(String configElement)
        {
            XmlSerializer configSrv = new XmlSerializer(typeof(ContractConfigServer));
            // Tag names are lowered before reading, and the element names bound in
            // ContractConfigServer are all lowercase.
            using (var reader = new System.IO.StringReader(ConverterAdapter.TagNameToLower(configElement)))
                ConfigServer = (ContractConfigServer)configSrv.Deserialize(reader);
        }

        public void Dispose()
        {
            // Repeated calls return here, so ConfigServer is disposed at most once.
            if (Disposing)
                return;
            Disposing = true;

            ConfigServer.Dispose();
        }
    }
}
