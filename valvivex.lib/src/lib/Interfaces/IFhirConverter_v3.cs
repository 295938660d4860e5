/*
 * Declares a FHIR conversion contract that, unlike IFhirConverter_v2, does not extend
 * IFhirConverter_v1; every call takes an IInitializeDoc, and ConvertRemote takes the server core
 * as an argument rather than as a property.
 */
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using Newtonsoft.Json.Linq;
using System;
using valvivex.lib.cgmserver;
using System.Xml;
using VALVIVEX.Tools.raldezo;

namespace valvivex.lib.Interfaces
{

    [ComVisible(false)]
    public interface IFhirConverter_v3 : IFhirConverter, IDisposable
    {
        /// <summary>
        /// The two overloads take configuration and data either as COM streams or as strings.
        /// </summary>
        JObject ConvertRemote(IStream xmlConfig, IStream xmlData, IServerCoreService serverCore, IInitializeDoc initializeDoc);
        JObject ConvertRemote(string xmlConfig, string xmlData, IServerCoreService serverCore, IInitializeDoc initializeDoc);


        /// <summary>
        /// outputFilePath is passed by ref, so the implementation can hand a different path back to
        /// the caller.
        /// </summary>
        string ConvertToPdf(byte[] fhirBundle, int serverId, ref string outputFilePath, IInitializeDoc initializeDoc);


        /// <summary>
        /// These overloads supply PDF metadata directly instead of a server id.
        /// </summary>
        string ConvertToPdf(byte[] fhirBundle, JObject metadata, ref string outputFilePath, IInitializeDoc initializeDoc);
        string ConvertToPdf(byte[] fhirBundle, XmlDocument metadata, ref string outputFilePath, IInitializeDoc initializeDoc);
        string ConvertToPdf(byte[] fhirBundle, IFhirConvertMetadata metadata, ref string outputFilePath, IInitializeDoc initializeDoc);

    }



}
