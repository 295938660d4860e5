/*
 * Wraps calls to the remote contract and tariff endpoints for one pair of user and data XML
 * documents. Each public method sends xmlUser through SendToService, together with a body or query
 * built from xmlData or from its own arguments. The service reply, or an error document produced
 * by ExceptionWriter, is left in ResponseXml, and most methods also store the service code in
 * ResultCode. Callers read ResponseXml after each call, and most calls replace it, so only the
 * latest reply is kept. ContractFetchAsync and TarifCheckForIcoAsync run the fetch or tariff check
 * on a worker task and report back through ContractFetchCompleted and OnTarifChecked.
 */
using System;
using valvivex.clickbox.Tools;
using valvivex.clickbox.logger;
using System.Runtime.InteropServices;
using valvivex.lib;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace valvivex.clickbox.Services
{
    /// <summary>
    /// Metody pro obsluhu služeb ehslayer.
    /// Sdílí metody pro ComApi i .Net.
    /// </summary>
    [ComVisible(false)]
    public class ContractService : IDisposable
    {
        /// <summary>
        /// Identity document passed to SendToService by every request of this class; nothing here
        /// reads its content.
        /// </summary>
        private Tools.Xml xmlUser;
        /// <summary>
        /// Input document that TarifCheck, TarifChange, TarifInfo, ContractNew and IcoChange read
        /// or post. The ContractFetch overloads and PutContractSignature take their body from their
        /// arguments instead.
        /// </summary>
        private Tools.Xml xmlData;
        /// <summary>
        /// Reply of the last call that set it: the raw service response, a replacement built here,
        /// or ExceptionWriter's error document. It stays null until a call sets it.
        /// </summary>
        public Tools.Xml ResponseXml = null;

        /// <summary>
        /// Service code of the last ContractFetch, TarifCheck, TarifChange or TarifCheckForIco
        /// call, and -1 before any of them has run. ContractNew, IcoChange and PutContractSignature
        /// return their code without storing it here.
        /// </summary>
        public int ResultCode = -1;

        /// <summary>
        /// Task of the most recent ContractFetchAsync call. Each call overwrites it, and Dispose
        /// looks only at this one.
        /// </summary>
        private Task t;

        /// <summary>
        /// Raised on the worker task started by TarifCheckForIcoAsync, so handlers do not run on
        /// the caller's thread.
        /// </summary>
        public event EventHandler<TarifCheckArgs> OnTarifChecked;

        /// <summary>
        /// Raised on the worker task stored in t, after ContractFetch has finished and set
        /// ResponseXml.
        /// </summary>
        public event EventHandler<ContractFetchArgs> ContractFetchCompleted;


        /// <summary>
        /// Services for ehslayer. 
        /// i.e.: Method to be used by clickbox
        /// </summary>
        /// <param name="xmlUser"></param>
        /// <param name="xmlData"></param>
        public ContractService(Tools.Xml xmlUser, Tools.Xml xmlData)
        {
            Logger.Method();
            this.xmlUser = xmlUser;
            this.xmlData = xmlData;
        }

        /// <summary>
        /// Parses both strings into Xml documents and forwards them to the main constructor.
        /// </summary>
        public ContractService(string xmlUser, string xmlData)
            : this(new Xml(xmlUser), new Xml(xmlData))
        { }

        /// <summary>
        /// Reads both COM streams into Xml documents and forwards them to the main constructor.
        /// </summary>
        public ContractService(System.Runtime.InteropServices.ComTypes.IStream xmlUser, System.Runtime.InteropServices.ComTypes.IStream xmlData)
            : this(new Xml(xmlUser), new Xml(xmlData))
        { }

        /// <summary>
        /// Shouldn't be used directly, implemented for COMAPI
        /// </summary>
        public void Dispose()
        {
            // Task.Dispose throws if the task has not completed, so a still running
            // ContractFetchAsync task is released without being disposed.
            if (t != null)
            {
                if (t.IsCompleted)
                    t.Dispose();
                t = null;
            }

            xmlUser = null;
            ResponseXml = null;
            Logger.Result();
        }

        /// <summary>
        /// Posts the given document, not the xmlData field, to contract-fetch. Any exception is
        /// turned by ExceptionWriter into an error code and XML, so the method returns a code
        /// instead of throwing.
        /// </summary>
        public int ContractFetch(Tools.Xml xmlData)
        {
            Logger.Method();
            try
            {
                Xml responseXml;
                ResultCode = SendToService.Json("contract-fetch", xmlUser, xmlData,
                    out responseXml, RequestMethod.POST);

                ResponseXml = responseXml;
            }
            catch (Exception e)
            {
                using (ExceptionWriter writer = new ExceptionWriter(e))
                {
                    ResultCode = writer.ErrorCode;
                    ResponseXml = writer.ToXml();
                }
            }
            Logger.Result();
            return ResultCode;
        }

        /// <summary>
        /// Builds a data/sapid body and delegates to the Xml overload; for example, sapId 12345678
        /// sends &lt;data&gt;&lt;sapid&gt;12345678&lt;/sapid&gt;&lt;/data&gt;. When
        /// Helper.IsNotNullOrEmpty rejects sapId, nothing is sent and the method returns the
        /// ResultCode an earlier call left, which is -1 on a new instance.
        /// </summary>
        public int ContractFetch(string sapId)
        {
            Logger.Method();
            try
            {
                if (Helper.IsNotNullOrEmpty(sapId))
                {
                    // The temporary body is disposed once the delegated call returns; the reply
                    // lives in ResponseXml, not in this document.
                    using (Xml xmlData = Tools.Xml.Root("data"))
                    {
                        xmlData.Add("sapid", sapId);
                        ResultCode = ContractFetch(xmlData);
                    }
                }
            }
            catch (Exception e)
            {
                using (ExceptionWriter writer = new ExceptionWriter(e))
                {
                    ResultCode = writer.ErrorCode;
                    ResponseXml = writer.ToXml();
                }
            }
            Logger.Result();
            return ResultCode;
        }

        /// <summary>
        /// Returns at once while the fetch runs on the thread pool. ContractFetchCompleted receives
        /// the code and the ResponseXml value read right after the fetch.
        /// </summary>
        public void ContractFetchAsync(string sapId)
        {
            t = Task.Run(() =>
            {
                int result = ContractFetch(sapId);
                ContractFetchCompleted?.Invoke(this, new ContractFetchArgs(result, ResponseXml));
            });
        }

        /// <summary>
        /// Zjisti jestli lze soucasny tarif zmenit
        /// </summary>
        /// <returns>
        /// Kod služby 0=OK
        /// </returns>
        public int TarifCheck()
        {
            Logger.Method();
            try
            {
                // The institution UID from xmlData is concatenated into the query as it stands and
                // sent with a GET that has no body.
                string institutionUid = xmlData.SelectSingleValue("vxinstitutionuid");
                string serviceMethod = "institution-tarif-check?institutionUid=" + institutionUid;
                Xml responseXml;
                ResultCode = SendToService.Json(serviceMethod, xmlUser, null,
                    out responseXml, RequestMethod.GET);

                ResponseXml = responseXml;
            }
            catch (Exception e)
            {
                Logger.Exception(e, false);
                using (ExceptionWriter writer = new ExceptionWriter(e))
                {
                    ResultCode = writer.ErrorCode;
                    ResponseXml = writer.ToXml();
                }
            }
            Logger.Result();
            return ResultCode;
        }

        /// <summary>
        /// Zmena tarifu a vygenerovani dodatku
        /// </summary>
        /// <returns>
        /// Kod služby 0=OK
        /// </returns>
        public int TarifChange()
        {
            Logger.Method();
            try
            {
                // Posts the whole xmlData document as the request body.
                string serviceMethod = "contract-tarif";
                Xml responseXml;
                ResultCode = SendToService.Json(serviceMethod, xmlUser, xmlData,
                    out responseXml, RequestMethod.POST);

                ResponseXml = responseXml;
            }
            catch (Exception e)
            {
                Logger.Exception(e, false);
                using (ExceptionWriter writer = new ExceptionWriter(e))
                {
                    ResultCode = writer.ErrorCode;
                    ResponseXml = writer.ToXml();
                }
            }
            return ResultCode;
        }

        /// <summary>
        /// Vrati informace o tarifu. Nejvetsi sazba podilu a nejvyssi uctovana cena. Kontaktni osoby.
        /// </summary>
        /// <returns></returns>
        internal int TarifInfo()
        {
            // Collects the text of every ico child of the root of xmlData; for example, two ico
            // elements 111 and 222 give [111, 222]. They are checked together with the sapid value
            // of xmlData, so the return is a tariff and not a service code.
            List<string> listIco = new List<string>();
            foreach (System.Xml.XmlElement node in xmlData.DocumentElement.SelectNodes("ico"))
            {
                listIco.Add(node.InnerText);
            }
            return TarifCheckForIco(xmlData.SelectSingleValue("sapid"), listIco.ToArray());
        }


        /// <summary>
        /// Ulozi smlouvu a vrati pdf
        /// </summary>
        /// <returns></returns>
        internal int ContractNew()
        {
            Logger.Method();
            int result;
            try
            {
                Xml responseXml;
                // Uses SendToService.PDF rather than Json. The code is only returned, and
                // ResultCode is not touched.
                result = SendToService.PDF("contract-new", xmlUser, xmlData, out responseXml, RequestMethod.POST);

                ResponseXml = responseXml;
            }
            catch (Exception e)
            {
                Logger.Exception(e, false);
                using (ExceptionWriter writer = new ExceptionWriter(e))
                {
                    result = writer.ErrorCode;
                    ResponseXml = writer.ToXml();
                }
            }
            return result;
        }

        public void TarifCheckForIcoAsync(string sapid, params string[] ico)
        {
            int res = -1;
            Action task = () =>
            {
                Logger.Method();
                res = TarifCheckForIco(sapid, ico);
                OnTarifChecked?.Invoke(this, new TarifCheckArgs(res, ico));
                Logger.Result();
            };

            // The started task is not stored, so Dispose never sees it. The method returns before
            // the check ends, and OnTarifChecked carries the tariff together with the same ico
            // array.
            Task.Factory.StartNew(task);
        }
        /// <summary>
        /// Zjisti tarif
        /// </summary>
        /// <param name="sapid"></param>
        /// <param name="ico"></param>
        /// <returns>vraci tarif</returns>
        public int TarifCheckForIco(string sapid, params string[] ico)
        {
            // When ComStarter.IsArmy() is true, returns tariff 11 before logging, without sending
            // a request and without changing ResultCode or ResponseXml.
            if (ComStarter.IsArmy()) { return 11; }
            Logger.Method();

            int result;
            try
            {
                // A null sapid is written as the text null, and the ico values are joined by
                // commas. For sapid 12345678 and ico 111 and 222 this gives
                // ico-tarif-check?sapid=12345678&ico=111,222, while no ico at all leaves the ico
                // parameter empty.
                string serviceMethod = "ico-tarif-check?sapid=" + (sapid ?? "null") + "&ico=";
                string delimiter = "";
                foreach (string oneIco in ico)
                {
                    serviceMethod += delimiter + oneIco;
                    delimiter = ",";
                }
                Xml responseXml;
                ResultCode = SendToService.Json(serviceMethod, xmlUser, null,
                    out responseXml, RequestMethod.GET);

                // The return value is the highest tariff, or -1 when the service fails or sends
                // none; the service code is kept apart in ResultCode.
                result = -1;
                if (ResultCode != 0)
                {
                    ResponseXml = responseXml;
                }
                else
                {
                    // A tarif node that Helper.ToInt cannot convert counts as -1. For tariffs 2, 5
                    // and x, the running maximum goes -1, 2, 5, 5.
                    foreach (System.Xml.XmlElement node in responseXml.SelectNodes("result/tarif"))
                    {
                        result = Math.Max(result, Helper.ToInt(node.InnerText) ?? -1);
                    }
                    // On success the raw reply is replaced by a document holding only result/tarif
                    // with the computed maximum.
                    ResponseXml = Tools.Xml.Root("result");
                    ResponseXml.Add("tarif", result);
                }
            }
            catch (Exception e)
            {
                // An exception returns -1 and leaves ResponseXml as it was.
                Logger.Exception(e, false);
                result = -1;
            }
            Logger.Result();
            return result;
        }

        /// <summary>
        /// Zmeni prirazeni smlouvy k jinemu IČ - preda k jinemu uctu
        /// </summary>
        /// <returns></returns>
        public int IcoChange()
        {
            int result;
            try
            {
                // All checks run before any request. An ico that is present must pass
                // ValidationHelper.ValidateICO, and a failure throws an ApplicationException,
                // which the catch below turns into the error code and XML the caller receives.
                int? ico = xmlData.SelectSingleInt("ico");
                if (ico.HasValue && !ValidationHelper.ValidateICO(ico.Value, false))
                { throw new ApplicationException("Požadavek nelze zpracovat.\nZadané IČ nemá platný formát."); }
                // A missing value gives a null length, which fails the > 0 test, so an absent
                // field is skipped. A present value must have exactly 8 characters: 1234567
                // throws, 12345678 passes. tenantsapid follows the same rule.
                if (xmlData.SelectSingleValue("newsapid")?.Length > 0)
                    if (xmlData.SelectSingleValue("newsapid")?.Length != 8)
                    { throw new ApplicationException("Požadavek nelze zpracovat.\nZadané nové SAP ID nemá platný formát (8 znaků)."); }
                if (xmlData.SelectSingleValue("tenantsapid")?.Length > 0)
                    if (xmlData.SelectSingleValue("tenantsapid")?.Length != 8)
                    { throw new ApplicationException("Požadavek nelze zpracovat.\nZadané nové Tenant SAP ID nemá platný formát (8 znaků)."); }

                string serviceMethod = "contract-organisation-change";
                Xml responseXml;
                // The code goes only to the return value; ResultCode is not updated.
                result = SendToService.Json(serviceMethod, xmlUser, xmlData,
                    out responseXml, RequestMethod.POST);

                ResponseXml = responseXml;

                // Code 429 replaces the reply with a cancel document whose message ends with the
                // error text taken from the service reply.
                if (result == 429)
                {
                    ResponseXml = Tools.Xml.Cancel("Application",
                        "Požadavek nelze zpracovat.\n Předchozí požadavek ještě není zpracován.\n " + ResponseXml.SelectSingleValue("error"));
                }
            }
            catch (Exception e)
            {
                Logger.Exception(e, false);
                using (ExceptionWriter writer = new ExceptionWriter(e))
                {
                    result = writer.ErrorCode;
                    ResponseXml = writer.ToXml();
                }
            }
            Logger.Result();
            return result;
        }

        /// <summary>
        /// Save digitaly signed PDF
        /// </summary>
        /// <param name="data"></param>
        /// <param name="uid"></param>
        /// <returns></returns>
        public int PutContractSignature(Xml data,
            out string uid)
        {
            Logger.Method();
            uid = null;
            int result;
            try
            {
                Xml responseXml;
                // Posts the data argument, not the xmlData field.
                result = SendToService.Json("contract-upload-signature", xmlUser, data,
                    out responseXml, RequestMethod.POST);
                // Only a zero code stores the reply and reads uid from the first uid element that
                // is a child of some descendant element. Any other code leaves ResponseXml
                // unchanged and uid null.
                if (result == 0)
                {
                    ResponseXml = responseXml;
                    uid = responseXml.SelectSingleNode(".//*/uid")?.InnerText;
                }
            }
            catch (Exception e)
            {
                // An exception returns -1 without touching ResponseXml.
                Logger.Exception(e, false);
                result = -1;
            }
            Logger.Result(new LoggerParams("uid", result));
            return result;
        }
    }
}
