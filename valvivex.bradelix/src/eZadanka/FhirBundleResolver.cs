using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml.Linq;
using Newtonsoft.Json.Linq;
using valvivex.bradelix.Common;
using valvivex.bradelix.Helpers;
using valvivex.bradelix.logger;

namespace valvivex.bradelix.eZadanka
{
    /// <summary>
    /// Zajišťuje převod vstupu fhirbundle předaného v XML požadavku na JObject.
    /// Podporuje čtyři podoby vstupu:
    /// - obsah JSON FHIR Bundle předaný přímo v XML,
    /// - Base64 zakódovaný obsah FHIR Bundle,
    /// - cestu k souboru s obsahem FHIR Bundle,
    /// - cestu k XML souboru, který se převede na FHIR Bundle podle zadané šablony.
    /// </summary>
    [ComVisible(false)]
    internal class FhirBundleResolver
    {
        /// <summary>
        /// Identifikátor instance pro volání služby FHIR konvertoru. Výchozí hodnota je 1.
        /// </summary>
        public int ServerId { get; set; } = 1;

        /// <summary>
        /// Text chyby vzniklé při konverzi/dekódování z posledního volání a nebo null
        /// v případě, že nedošlo k chybě.
        /// </summary>
        public string Error
        {
            get;
            private set;
        }

        /// <summary>
        /// Z hodnoty elementu fhirbundle načte JSON FHIR Bundle jako JObject.
        /// </summary>
        /// <param name="bundleDTO">DTO s hodnotou elementu fhirbundle ze vstupního XML.</param>
        /// <returns>JObject s FHIR Bundle anebo null v případě chyby. V tom případě je text chyby v <see cref="Error"/>.</returns>
        public JObject Resolve(DTO_Zadanka_FhirBundle bundleDTO)
        {
            // Cleared on every call so that an error from an earlier call is not reported again.
            Error = null;

            if (bundleDTO == null || String.IsNullOrWhiteSpace(bundleDTO.Value))
            {
                Error = "FHIR Bundle nebyl předán - element 'fhirbundle' je prázdný.";
                return null;
            }

            // The content is trimmed before any check, so surrounding whitespace affects neither
            // the path test nor the Base64 length check.
            string content = bundleDTO.Value.Trim();
            // The format is matched case-insensitively; a missing attribute leaves it null, which
            // turns on auto-detection below.
            string format = bundleDTO.Format?.Trim().ToLowerInvariant();

            // The XML conversion path is taken only when a template id or template XML is given
            // and the content is a path to a .xml file. Otherwise the .xml file is read as JSON by
            // ResolveFromFile.
            if (!String.IsNullOrEmpty(bundleDTO.FhirTemplateID?.Trim() + bundleDTO.FhirTemplateXml?.Trim()) &&
                IsPath(content, format) &&
                Path.GetExtension(content).Equals(".xml", StringComparison.OrdinalIgnoreCase))
                return ResolveFromXml(bundleDTO, content);


            if (IsPath(content, format))
                return ResolveFromFile(content);

            // An explicit "base64" format always decodes. Without a format, Base64 is guessed, and
            // anything else falls through to plain JSON parsing.
            if (format == "base64" || (format == null && IsBase64(content)))
            {
                string decoded = DecodeBase64(content);
                return decoded == null ? null : Parse(decoded);
            }

            return Parse(content);
        }

        /// <summary>
        /// With an explicit format, only "path" counts as a path and the file system is never
        /// checked. Without a format, the value must be an existing file.
        /// </summary>
        private bool IsPath(string value, string format)
        {
            if (format != null)
                return format == "path";

            try
            {
                return value.IndexOfAny(Path.GetInvalidPathChars()) < 0 && File.Exists(value);
            }
            catch (Exception ex)
            {
                // Errors from File.Exists or the path check are logged, and the value is then
                // treated as not a path.
                Logger.Exception(ex, false);
                return false;
            }
        }

        private JObject ResolveFromXml(DTO_Zadanka_FhirBundle bundleDTO, string filePath)
        {
            // Checked before the file is read, so a missing converter is reported even when the
            // file exists.
            if (!FhirConverterAdapter.IsFhirAvailable)
            {
                Error = "Konverzi XML na FHIR nelze provést - FHIR konvertor není dostupný.";
                return null;
            }

            Soubor file = new Soubor(filePath);
            if (!file.Exists())
            {
                Error = "Soubor s daty Bundle nebyl nalezen: " + filePath;
                return null;
            }

            // The converter adapter gets this resolver's server id, set before the remote call.
            FhirConverterAdapter.ServerId = ServerId;
            XDocument configdoc = 
                        new XDocument(
                            new XElement("config",
						        new XElement("serverid", ServerId),
                                new XElement("token", ComStarter.Starter.Token)));
            

            // Převede předané XML na JSON-FHIR Bundle podle zadané šablony

            XDocument xmldoc =
                new XDocument(
                    new XElement("request",
                        new XElement("xml", new XCData(file.Content)),
                        new XElement("distributor", bundleDTO.FhirTemplateID),
                        bundleDTO.FhirTemplateXml != null ? new XElement("xmltemplate", bundleDTO.FhirTemplateXml) : null)
                );
            // The request sends the file content in CDATA with the template id as "distributor"
            // and the template XML, when given, as "xmltemplate".
            JObject result = FhirConverterAdapter.FromXmlEncodeRemote(configdoc.Root.ToString(), xmldoc.Root.ToString(), ComStarterCore.ServerCoreService);

            if (result == null)
            {
                Error = "Konverze XML na FHIR Bundle se nezdařila - ověřte vstupní data a šablonu.";
            }
            return result;
        }

        private JObject ResolveFromFile(string filePath)
        {
            Soubor file = new Soubor(filePath);
            if (!file.Exists())
            {
                Error = "Soubor s daty Bundle nebyl nalezen: " + filePath;
                return null;
            }
            return Parse(file.Content);
        }

        private bool IsBase64(string value)
        {
            // Obsah začínající složenou závorkou se za Base64 nepovažuje
            if (value.Length == 0 || value.Length % 4 != 0 || value.StartsWith("{"))
                return false;

            try
            {
                // Decoded only to test the format; the bytes are decoded again in DecodeBase64.
                Convert.FromBase64String(value);
                return true;
            }
            catch (FormatException)
            {
                return false;
            }
        }

        private string DecodeBase64(string value)
        {
            try
            {
                // The decoded bytes are read as UTF-8 text.
                return Encoding.UTF8.GetString(Convert.FromBase64String(value));
            }
            catch (Exception ex)
            {
                Logger.Exception(ex, false);
                Error = "Hodnotu FHIR Bundle se nepodařilo dekódovat z Base64.";
                return null;
            }
        }

        private JObject Parse(string content)
        {
            try
            {
                // Only a JSON object is accepted; an array or a scalar at the top level fails and
                // returns null with Error set.
                return JObject.Parse(content);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex, false);
                Error = "Data FHIR Bundle nejsou platný JSON objekt.";
                return null;
            }
        }
    }
}
