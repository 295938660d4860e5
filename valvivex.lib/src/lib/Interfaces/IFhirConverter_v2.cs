using System;
using System.Runtime.InteropServices;


namespace valvivex.lib.Interfaces
{

    /// <summary>
    /// Interface XmlToFhirConverter_v2 je rozsíření XmlToFhirConverter2 o konvertor FhirBundle na PDF (s využitím API FhirPdf).
    /// </summary>
    [ComVisible(false)]
    public interface IFhirConverter_v2 : IFhirConverter_v1, IFhirConverter, IDisposable
    {

        /// <summary>
        /// Metoda pro konvertor FhirBundle na PDF (s využitím API FhirPdf) se serverovou konfigurací
        /// </summary>
        /// <param name="fhirBundle"></param>
        /// <param name="serverId"></param>
        /// <param name="outputFilePath"></param>
        /// <returns></returns>
        string ConvertToPdf(byte[] fhirBundle, int serverId, ref string outputFilePath);
    }



}
