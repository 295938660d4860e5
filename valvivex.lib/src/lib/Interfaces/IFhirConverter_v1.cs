using valvivex.lib.cgmserver;
using Newtonsoft.Json.Linq;
using System;
using System.Runtime.InteropServices.ComTypes;
using System.Xml;

namespace valvivex.lib.Interfaces
{
    /// <summary>
    /// Interface XmlToFhirConverter2 to konvertoru hl7/xml do FhirBundle.
    /// </summary>
    [global::System.Runtime.InteropServices.ComVisible(false)]
    public interface IFhirConverter_v1 : IFhirConverter, IDisposable
    {
        /// <summary>
        /// The setter lets the server connection be swapped after construction, so the
        /// XmlEncodeById overloads have to use the current value at call time.
        /// </summary>
        IServerCoreService ServerCoreService { get; set; }

        /// <summary>
        /// Metoda pro konvertor hl7 XML na FhirBundle (json) za pomoci mapování umístěném ve stromu JSON.
        /// </summary>
        /// <param name="xmlData"></param>
        /// <param name="jsonMapping"></param>
        /// <returns></returns>
        JObject XmlEncode(string xmlData, JObject jsonMapping);
        /// <summary>
        /// This overload takes the mapping as a string rather than a JObject, so its text has to
        /// parse into the same shape as the JObject overload's mapping.
        /// </summary>
        JObject XmlEncode(string xmlData, string mappingData);
        /// <summary>
        /// Metoda pro konvertor hl7 XML na FhirBundle (json) za pomoci mapování na serveru v tabulkách MSH_MAPPING_FHIR_CONFIG a MSH_MAPPING_FHIR_COMPLECTS
        /// </summary>
        /// <param name="xmlData"></param>
        /// <param name="distributorId"></param>
        /// <returns></returns>
        JObject XmlEncodeById(string xmlData, string distributorId);

        /// <summary>
        /// Metoda pro konvertor hl7 XML na FhirBundle (json) za pomoci mapování umístěném v COM IStream.
        /// </summary>
        /// <param name="xmlData"></param>
        /// <param name="xmlMapping"></param>
        /// <returns></returns>
        JObject XmlEncode(IStream xmlData, IStream xmlMapping);
        /// <summary>
        /// Metoda pro konvertor hl7 XML na FhirBundle (json) za pomoci mapování na serveru v tabulkách MSH_MAPPING_FHIR_CONFIG a MSH_MAPPING_FHIR_COMPLECTS
        /// </summary>
        /// <param name="xmlData"></param>
        /// <param name="distributorId"></param>
        /// <returns></returns>
        JObject XmlEncodeById(IStream xmlData, string distributorId);

        /// <summary>
        /// Metoda pro konvertor hl7 XML na FhirBundle (json) za pomoci mapování umístěném v objektu XmlDocument.
        /// </summary>
        /// <param name="xmlData"></param>
        /// <param name="xmlMapping"></param>
        /// <returns></returns>
        JObject XmlEncode(XmlDocument xmlData, XmlDocument xmlMapping);
        /// <summary>
        /// This mixes an XmlDocument for the data with a JObject for the mapping, and the JObject
        /// mapping tree is the same form that XmlEncode(string, JObject) takes.
        /// </summary>
        JObject XmlEncode(XmlDocument xmlData, JObject jsonMapping);
        /// <summary>
        /// Metoda pro konvertor hl7 XML na FhirBundle (json) za pomoci mapování na serveru v tabulkách MSH_MAPPING_FHIR_CONFIG a MSH_MAPPING_FHIR_COMPLECTS
        /// </summary>
        /// <param name="xmlData"></param>
        /// <param name="distributorId"></param>
        /// <returns></returns>
        JObject XmlEncodeById(XmlDocument xmlData, string distributorId);
    }
}
