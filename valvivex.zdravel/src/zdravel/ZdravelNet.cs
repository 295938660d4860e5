using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using valvivex.eRecept;
using valvivex.zdravel.cgmserver;
using valvivex.zdravel.cgmserver.JsonAdaptors.ZdravelCheck;
using valvivex.zdravel.cgmserver.JsonAdaptors.ZdravelGate;
using valvivex.zdravel.cgmserver.JsonAdaptors.ZdravelView;
using VALVIVEX.Tools.Alcatraz;

namespace valvivex.zdravel
{
    /// <summary>
    /// The zdravel calls of ComStarter, made through the functions of the server's /zdravel/
    /// context (ZdravelServiceClient). Each answers "1|…" when the server answered and the XML the
    /// server sent (response_xml_b64) goes to the given stream; ComStarter turns failures into "0|…".
    /// </summary>
    internal class ZdravelNet
    {
        private static BooleanSwitch ssIntf = new BooleanSwitch(typeof(ZdravelNet).Name.ToLowerInvariant(), "Protokoluje rozhrani " + typeof(ZdravelNet), "1");

        private readonly ModulCore core;

        /// <summary>
        /// The credential store the host handed in (SetAlcatrazService).
        /// </summary>
        private readonly IAlcatrazService alcatrazService;

        public ZdravelNet(ModulCore core, IAlcatrazService alcatrazService)
        {
            this.core = core;
            this.alcatrazService = alcatrazService;
        }

        /// <summary>
        /// Checks one insured person (cispoj) with the insurer idczp. Answers "1|akt|pv" of that
        /// person as the server found it, or "0|…" when the answer does not name the person.
        /// </summary>
        public string ZdravelCheckSingle(int dlgOwnerHandle, string from, string cispoj, string idczp, string pristHeslo, Stream outputXml)
        {
            Trace.WriteLineIf(ssIntf.Enabled, String.Format("[{0}]|{1}|+ZdravelCheckSingle|{2}|{3}", ssIntf.DisplayName, DateTime.Now.ToString("o"), from, cispoj));
            var request = new CheckRequestBuilder();
            request.setFrom(from);
            request.appendCisPoj(cispoj);
            request.setIdcZp(idczp);
            request.setPristHeslo(pristHeslo);
            var response = new ZdravelServiceClient(dlgOwnerHandle, core).Check(request);
            WriteXml(response.ResponseXmlB64, outputXml);

            var kl = response.Kls.FirstOrDefault(k => k.Id == cispoj);
            var result = kl == null
                ? "0|Pojištěnec " + cispoj + " není v odpovědi služby ZDRAVEL."
                : String.Join("|", "1", kl.Akt, kl.Pv);
            Trace.WriteLineIf(ssIntf.Enabled, String.Format("[{0}]|{1}|-ZdravelCheckSingle|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), result));
            return result;
        }

        /// <summary>
        /// Sends the DASTA file with its attachments (file paths separated by ';') to idczp.
        /// </summary>
        public string ZdravelGate(int dlgOwnerHandle, string from, string idczp, string pristHeslo, string dastaFilePath, string attachementFileNames, Stream outputXml)
        {
            Trace.WriteLineIf(ssIntf.Enabled, String.Format("[{0}]|{1}|+ZdravelGate|{2}|{3}|{4}", ssIntf.DisplayName, DateTime.Now.ToString("o"), from, dastaFilePath, attachementFileNames));
            var request = new GateRequestBuilder();
            request.setFrom(from);
            request.setIdcZp(idczp);
            request.setPristHeslo(pristHeslo);
            request.setDastaFile(File.ReadAllBytes(dastaFilePath));
            foreach (var file in (attachementFileNames ?? String.Empty).Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                request.addAttachment(File.ReadAllBytes(file.Trim()), Path.GetFileName(file.Trim()));
            }
            var response = new ZdravelServiceClient(dlgOwnerHandle, core).Gate(request);
            WriteXml(response.ResponseXmlB64, outputXml);
            Trace.WriteLineIf(ssIntf.Enabled, String.Format("[{0}]|{1}|-ZdravelGate", ssIntf.DisplayName, DateTime.Now.ToString("o")));
            return "1";
        }

        /// <summary>
        /// Answers "1|url" of the patient card idc_kl that the server shows to the user username.
        /// </summary>
        public string ZdravelView(int dlgOwnerHandle, string username, string idc_kl, string ico, string pcz)
        {
            Trace.WriteLineIf(ssIntf.Enabled, String.Format("[{0}]|{1}|+ZdravelView|{2}|{3}", ssIntf.DisplayName, DateTime.Now.ToString("o"), username, idc_kl));
            var request = new ViewRequestBuilder();
            request.setIdcZp(username);
            request.setCisPoj(idc_kl);
            request.setIco(ico);
            request.setPcz(pcz);
            var url = new ZdravelServiceClient(dlgOwnerHandle, core).View(request).Url;
            Trace.WriteLineIf(ssIntf.Enabled, String.Format("[{0}]|{1}|-ZdravelView|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), url));
            return String.IsNullOrEmpty(url) ? "0|Služba ZDRAVEL nevrátila adresu karty." : "1|" + url;
        }

        /// <summary>
        /// Writes the XML the server sent (Base64) to output; nothing when either is missing.
        /// </summary>
        private static void WriteXml(string responseXmlB64, Stream output)
        {
            if (output == null || String.IsNullOrEmpty(responseXmlB64))
                return;
            var data = Convert.FromBase64String(responseXmlB64);
            output.Write(data, 0, data.Length);
        }
    }
}
