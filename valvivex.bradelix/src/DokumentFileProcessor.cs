/*
 * Fills a DTO_Common_Dokument with the content, hash, size, MIME type and format of a referenced
 * file. Process runs once per instance until ResetProcessStatus clears the flag. An XML file that
 * has a FHIR template ID or template XML goes to ProcessFhir, and every other file goes to
 * ProcessCommon. ProcessFhir sends the XML to a remote converter and stores the returned JSON
 * through a temporary file, falling back to ProcessCommon when the converter returns nothing.
 */
using valvivex.bradelix.Common;
using valvivex.bradelix.DTO;
using valvivex.bradelix.Helpers;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Xml.Linq;

using SOAP = valvivex.bradelix.ComStarterCore;

namespace valvivex.bradelix
{
    [ComVisible(false)]
    internal class DokumentFileProcessor
    {
        public bool Processed { get; private set; }

        internal void Process(DTO_Common_Dokument dokument, DTO_Common_DokumentSoubor fileDTO)
        {
            // idempotent
            if (Processed || fileDTO == null)
            {
                return;
            }
            // The flag is set before any work, so a later call returns early even if this run
            // stopped on a missing file or an exception.
            Processed = true;

            var context = dokument.ProcessingContext;

            // The trimmed template ID and template XML are joined, so when both are null or blank
            // the result is empty and the common path is taken. For example, ID "T1" with the file
            // "a.XML" takes the FHIR path, because the extension test ignores case.
            if (string.IsNullOrEmpty(fileDTO.FhirTemplateID?.Trim() + fileDTO.FhirTemplateXml?.Trim()) != true && Path.GetExtension(fileDTO.Value).Equals(".xml", StringComparison.OrdinalIgnoreCase))
            {
                ProcessFhir(dokument, fileDTO, context);
                return;
            }

            ProcessCommon(dokument, fileDTO);

            return;
        }

        private void ProcessFhir(DTO_Common_Dokument dokument, DTO_Common_DokumentSoubor fileDTO, IDokumentProcessingContext context)
        {
            var input = new Soubor(fileDTO.Value);
            // When the input file does not exist, the document is left untouched.
            if (input.Exists() != true)
            {
                return;
            }

            // The converter settings copy ServerID and the wait form values; a null Delay yields
            // an empty timeout element.
            XDocument configFhir = new XDocument
            (
                new XElement
                (
                    "config",
                    new XElement("serverid", context.config.ServerID),
                    new XElement("waitform",
                    new XElement("visible", context.config.WaitForm.Show),
                    new XElement("timeout", context.config.WaitForm.Delay))
                )
            );

            // XElement skips null content, so each template element appears only when its value is
            // set.
            XDocument inputFhir = new XDocument
            (
                new XElement
                (
                    "data",
                    new XElement("xml", input.Content),
                    fileDTO.FhirTemplateXml != null ? new XElement("xmltemplate", fileDTO.FhirTemplateXml) : null,
                    fileDTO.FhirTemplateID != null ? new XElement("templateid", fileDTO.FhirTemplateID) : null
                )
            );

            var jsonResult = FhirConverterAdapter.FromXmlEncodeRemote(configFhir.Root.ToString(), inputFhir.Root.ToString(), SOAP.ServerCoreService);

            // When the remote conversion returns null, the original file is described instead.
            if (jsonResult == null)
            {
                ProcessCommon(dokument, fileDTO);
                return;
            }

            // The temporary JSON file is registered in ComStarter.FileTrashCan, and its name
            // carries a new GUID so each run gets a distinct file.
            using (var outputFhir = new Soubor(Path.GetTempPath(), "VALVIVEX", "BRADELIX", $"fhir_{Guid.NewGuid()}.json") { AutoSave = true })
            {
                ComStarter.FileTrashCan.Add(outputFhir.FileName);

                outputFhir.Content = jsonResult.ToString(Newtonsoft.Json.Formatting.None);
                // The sent name keeps the source name with a .json extension, so Nazev
                // "zprava.xml" becomes "zprava.json"; Value is used when Nazev is null.
                dokument.SetSoubor(new DTO_Common_Soubor
                {
                    NazevSouboru = Path.GetFileName(Path.ChangeExtension(fileDTO.Nazev ?? fileDTO.Value, ".json")),
                    SouborContent = outputFhir.Content.ToBase64(),
                    CestaKSouboru = null
                });

                dokument.Hash = outputFhir.GetHash();
                dokument.Velikost = outputFhir.Size.GetValueOrDefault();
                dokument.Mime = new DTO_Common_PolozkaCiselniku()
                {
                    Kod = "application/fhir+json",
                    Verze = fileDTO.Version
                };
                dokument.Format = new DTO_Common_PolozkaCiselniku()
                {
                    Kod = "urn:ihe:iti:xds:2017:mimeTypeSufficient",
                    Verze = "1.0.0"
                };
            }
        }

        private void ProcessCommon(DTO_Common_Dokument dokument, DTO_Common_DokumentSoubor fileName)
        {
            // DetectedFileInfo supplies the hash, size, MIME type and Base64 content of the file
            // at fileName.Value.
            var fileInfo = new DetectedFileInfo(fileName.Value);

            dokument.Hash = fileInfo.Hash;
            dokument.Velikost = fileInfo.LongSize;
            dokument.Mime = new DTO_Common_PolozkaCiselniku()
            {
                Kod = fileInfo.MimeType.Mime,
                Verze = "1.0.0"
            };
            dokument.Format = new DTO_Common_PolozkaCiselniku()
            {
                Kod = "urn:ihe:iti:xds:2017:mimeTypeSufficient",
                Verze = "1.0.0"
            };
            dokument.SetSoubor(new DTO_Common_Soubor
            {
                NazevSouboru = Path.GetFileName(fileName.Value),
                SouborContent = fileInfo.ContentBase64,
                CestaKSouboru = null
            });
        }

        internal void ResetProcessStatus()
        {
            Processed = false;
        }
    }
}
