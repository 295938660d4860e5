/*
 * Exposes contract, tariff and organization-change operations. Most come as a pair: a stream
 * overload for COM-style callers and a string overload, each returning a code or flag and filling
 * an output XML. Most operations follow one path: log entry, build a TarifFaktory or
 * ContractService from the user and data XML, make one call, copy its ResponseXml to the output,
 * and log the result. Exceptions are caught only while ComStarter.ShowErrorRequested is true and
 * are then turned into error XML by ExceptionWriter; otherwise they reach the caller. The
 * ChangeIcoWin overloads feed one private Xml method that shows dialogs before calling the
 * service.
 */
using valvivex.clickbox.dto;
using valvivex.clickbox.logger;
using valvivex.clickbox.Services;
using valvivex.clickbox.Tools;
using valvivex.clickbox.UI.Forms;
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Linq;
using ComTypes = System.Runtime.InteropServices.ComTypes;

namespace valvivex.clickbox.Controllers
{
    /// <summary>
    /// Hidden from COM, so the public overloads below, including those taking IStream, are not
    /// exported as COM members of this class.
    /// </summary>
    [ComVisible(false)]
    class ContractController
    {
        /// <summary>
        /// Read on every access, so each catch filter sees the flag's current value; when it is
        /// false the filter does not match and the exception leaves the method without being logged
        /// here.
        /// </summary>
        private bool ShowErrorRequested => ComStarter.ShowErrorRequested;

        public bool ChangeTarif(ComTypes.IStream xmlUser, ComTypes.IStream xmlData, ComTypes.IStream xmlOutput)
        {
            // A true result comes only from the tariff dialog closing with OK; the response XML is
            // written to the output stream whatever the dialog returned.
            Logger.MethodAndTrace();
            bool result;
            try
            {
                using (TarifFaktory TarifFormService = new TarifFaktory(xmlUser, xmlData))
                {
                    result = TarifFormService.ShowModal() == DialogResult.OK;
                    // Written inside the using block, before the factory is disposed.
                    TarifFormService.ResponseXml.ToIStream(xmlOutput);
                }
            }
            catch (ApplicationException ex) when (ShowErrorRequested)
            {
                // An ApplicationException yields false and is logged, but writes nothing to
                // xmlOutput; this clause must stay before the general handler, which would
                // otherwise match first.
                result = false;
                Logger.Exception(ex, true);
            }
            catch (Exception ex) when (ShowErrorRequested)
            {
                Logger.Exception(ex);
                using (var exw = new ExceptionWriter(ex))
                {
                    result = false;
                    exw.ToIStream(xmlOutput);
                }
            }
            Logger.ResultAndTrace();
            return result;
        }

        public bool ChangeTarif(string xmlUser, string xmlData, out string xmlOutput)
        {
            // Unlike the stream overload, this one has no separate ApplicationException clause, so
            // every filtered exception produces error XML.
            Logger.MethodAndTrace();
            bool result;
            try
            {
                using (TarifFaktory TarifFormService = new TarifFaktory(xmlUser, xmlData))
                {
                    result = TarifFormService.ShowModal() == DialogResult.OK;
                    xmlOutput = TarifFormService.ResponseXml.ToString();
                }
            }
            catch (Exception ex) when (ShowErrorRequested)
            {
                Logger.Exception(ex);
                using (ExceptionWriter exw = new ExceptionWriter(ex))
                {
                    result = false;
                    xmlOutput = exw.ToString();
                }
            }
            Logger.ResultAndTrace();
            return result;
        }
        /// <summary>
        /// HESLProductManager I
        /// </summary>
        public int CheckTarif(ComTypes.IStream xmlUser, ComTypes.IStream xmlData, ComTypes.IStream xmlOutput)
        {
            // The start time returned here is handed back to ResultAndTrace at the end of the
            // method; the later methods follow the same pairing.
            DateTime datetime = Logger.MethodAndTrace();
            int result;
            try
            {
                using (ContractService Service = new ContractService(xmlUser, xmlData))
                {
                    // TarifCheck's return value is the method result; after a filtered exception
                    // the ExceptionWriter's ErrorCode takes its place.
                    result = Service.TarifCheck();
                    Service.ResponseXml.ToIStream(xmlOutput);
                }
            }
            catch (Exception ex) when (ShowErrorRequested)
            {
                Logger.Exception(ex);
                using (ExceptionWriter exw = new ExceptionWriter(ex))
                {
                    exw.ToIStream(xmlOutput);
                    result = exw.ErrorCode;
                }
            }
            Logger.ResultAndTrace(datetime);
            return result;
        }
        /// <summary>
        /// HESLProductManager I
        /// </summary>
        public int CheckTarif(string xmlUser, string xmlData, out string xmlOutput)
        {
            DateTime datetime = Logger.MethodAndTrace();
            int result;
            try
            {
                using (ContractService Service = new ContractService(xmlUser, xmlData))
                {
                    result = Service.TarifCheck();
                    xmlOutput = Service.ResponseXml.ToString();
                }
            }
            catch (Exception ex) when (ShowErrorRequested)
            {
                Logger.Exception(ex);
                using (ExceptionWriter exw = new ExceptionWriter(ex))
                {
                    // The error text comes from ToXmlAsString here, while the matching stream
                    // overload writes the writer straight to the stream.
                    xmlOutput = exw.ToXmlAsString();
                    result = exw.ErrorCode;
                }
            }
            Logger.ResultAndTrace(datetime);
            return result;
        }


        /// <summary>
        /// HESLProductManager II
        /// </summary>
        public int TarifInfo(ComTypes.IStream xmlUser, ComTypes.IStream xmlData, ComTypes.IStream xmlOutput)
        {
            DateTime datetime = Logger.MethodAndTrace();
            int result;
            try
            {
                using (ContractService Service = new ContractService(xmlUser, xmlData))
                {
                    // TarifInfo's return value is ignored; the result code is read from
                    // Service.ResultCode after the call.
                    Service.TarifInfo();
                    result = Service.ResultCode;
                    Service.ResponseXml.ToIStream(xmlOutput);
                }
            }
            catch (Exception ex) when (ShowErrorRequested)
            {
                Logger.Exception(ex);
                using (ExceptionWriter exw = new ExceptionWriter(ex))
                {
                    exw.ToIStream(xmlOutput);
                    result = exw.ErrorCode;
                }
            }
            Logger.ResultAndTrace(datetime);
            return result;
        }
        /// <summary>
        /// HESLProductManager II
        /// </summary>
        public int TarifInfo(string xmlUser, string xmlData, out string xmlOutput)
        {
            DateTime datetime = Logger.MethodAndTrace();
            int result;
            try
            {
                using (ContractService Service = new ContractService(xmlUser, xmlData))
                {
                    Service.TarifInfo();
                    result = Service.ResultCode;
                    xmlOutput = Service.ResponseXml.ToString();
                }
            }
            catch (Exception ex) when (ShowErrorRequested)
            {
                Logger.Exception(ex);
                using (ExceptionWriter exw = new ExceptionWriter(ex))
                {
                    xmlOutput = exw.ToString();
                    result = exw.ErrorCode;
                }
            }
            Logger.ResultAndTrace(datetime);
            return result;
        }

        internal int ContractNew(string xmlUser, string xmlData, out string xmlOutput)
        {
            // Exists only as a string overload and is internal, but otherwise follows the same
            // log, call, copy-response pattern.
            DateTime datetime = Logger.MethodAndTrace();
            int result;
            try
            {
                using (ContractService Service = new ContractService(xmlUser, xmlData))
                {
                    result = Service.ContractNew();
                    xmlOutput = Service.ResponseXml.ToString();
                }
            }
            catch (Exception ex) when (ShowErrorRequested)
            {
                Logger.Exception(ex);
                using (ExceptionWriter exw = new ExceptionWriter(ex))
                {
                    xmlOutput = exw.ToXmlAsString();
                    result = exw.ErrorCode;
                }
            }
            Logger.ResultAndTrace(datetime);
            return result;
        }

        public int ContractFetch(ComTypes.IStream xmlUser, ComTypes.IStream xmlData, ComTypes.IStream xmlOutput)
        {
            int nRet;
            DateTime datetime = Logger.MethodAndTrace();
            try
            {
                using (ContractService Service = new ContractService(xmlUser, xmlData))
                {
                    // The data XML is used twice: as the service's constructor input and again,
                    // wrapped in a new Xml, as the argument to ContractFetch.
                    nRet = Service.ContractFetch(new Xml(xmlData));
                    Service.ResponseXml.ToIStream(xmlOutput);
                }
            }
            catch (Exception ex) when (ShowErrorRequested)
            {
                Logger.Exception(ex);
                using (ExceptionWriter exw = new ExceptionWriter(ex))
                {
                    nRet = exw.ErrorCode;
                    exw.ToIStream(xmlOutput);
                }
            }
            Logger.ResultAndTrace(datetime);
            return nRet;
        }

        public int ContractFetch(string xmlUser, string xmlData, out string xmlOutput)
        {
            int nRet;
            DateTime datetime = Logger.MethodAndTrace();
            try
            {
                // Both inputs are wrapped in Xml before construction here, whereas the CheckTarif
                // and TarifInfo string overloads pass the raw strings.
                using (ContractService Service = new ContractService(new Xml(xmlUser), new Xml(xmlData)))
                {
                    nRet = Service.ContractFetch(new Xml(xmlData));
                    xmlOutput = Service.ResponseXml.ToString();
                }
            }
            catch (Exception ex) when (ShowErrorRequested)
            {
                Logger.Exception(ex);
                using (ExceptionWriter exw = new ExceptionWriter(ex))
                {
                    nRet = exw.ErrorCode;
                    xmlOutput = exw.ToString();
                }
            }
            Logger.ResultAndTrace(datetime);
            return nRet;
        }

        /// <summary>
        /// Load institution data from server, show form and save data
        /// </summary>
        public int ChangeICO(ComTypes.IStream xmlUser, ComTypes.IStream xmlData, ComTypes.IStream xmlOutput)
        {
            int nRet;
            DateTime datetime = Logger.MethodAndTrace();
            try
            {
                using (ContractService Service = new ContractService(xmlUser, xmlData))
                {
                    // Calls IcoChange directly on the caller's data without any dialog; the
                    // ChangeIcoWin overloads first collect the data through ChangeIcoForm.
                    nRet = Service.IcoChange();
                    Service.ResponseXml.ToIStream(xmlOutput);
                }
            }
            catch (Exception ex) when (ShowErrorRequested)
            {
                Logger.Exception(ex);
                using (ExceptionWriter exw = new ExceptionWriter(ex))
                {
                    nRet = exw.ErrorCode;
                    exw.ToIStream(xmlOutput);
                }
            }
            Logger.ResultAndTrace(datetime);
            return nRet;
        }
        /// <summary>
        /// Load institution data from server, show form and save data
        /// </summary>
        public int ChangeICO(string xmlUser, string xmlData, out string xmlOutput)
        {
            int nRet;
            DateTime datetime = Logger.MethodAndTrace();
            try
            {
                using (ContractService Service = new ContractService(new Xml(xmlUser), new Xml(xmlData)))
                {
                    nRet = Service.IcoChange();
                    xmlOutput = Service.ResponseXml.ToString();
                }
            }
            catch (Exception ex) when (ShowErrorRequested)
            {
                Logger.Exception(ex);
                using (ExceptionWriter exw = new ExceptionWriter(ex))
                {
                    nRet = exw.ErrorCode;
                    xmlOutput = exw.ToString();
                }
            }
            Logger.ResultAndTrace(datetime);
            return nRet;
        }


        internal int ChangeIcoWin(ComTypes.IStream xmlUser, ComTypes.IStream xmlData, ComTypes.IStream xmlOutput)
        {
            // This catch has no filter, so it returns an ErrorCode and error XML even when
            // ShowErrorRequested is false, including for the ApplicationException the private
            // overload throws when oldsapid is missing.
            var time = Logger.MethodAndTrace();
            int result;
            try
            {
                var _xmlOutput = new Xml();
                result = ChangeIcoWin(new Xml(xmlUser), new Xml(xmlData), out _xmlOutput);
                _xmlOutput.ToIStream(xmlOutput);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                using (ExceptionWriter exw = new ExceptionWriter(ex))
                {
                    result = exw.ErrorCode;
                    exw.ToIStream(xmlOutput);
                }
            }
            Logger.Result(time);
            return result;
        }

        internal int ChangeIcoWin(string xmlUser, string xmlData, out string xmlOutput)
        {
            var time = Logger.MethodAndTrace();
            int result;
            try
            {
                // Parses the data string once and passes the same Xml on; errors are handled the
                // same unfiltered way as in the stream overload.
                var _xmlData = new Xml(xmlData);

                _xmlData.SelectSingleValue("oldsapid");

                Xml _xmlOutput = new Xml();
                result = ChangeIcoWin(new Xml(xmlUser), _xmlData, out _xmlOutput);
                xmlOutput = _xmlOutput.ToString();

            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                using (ExceptionWriter exw = new ExceptionWriter(ex))
                {
                    result = exw.ErrorCode;
                    xmlOutput = exw.ToString();
                }
            }
            Logger.Result(time);
            return result;
        }

        private int ChangeIcoWin(Xml xmlUser, Xml xmlData, out Xml xmlOutput)
        {
            // Checks oldsapid, asks for a service login when the data requests it, shows
            // ChangeIcoForm, and on OK sends the saved form data to ContractService.IcoChange.
            // Returns -1 with cancel XML when either dialog is not confirmed; otherwise it returns
            // the service or error code.
            xmlOutput = null;

            // Checked before the try, so this ApplicationException leaves the method and becomes
            // error XML in the calling overload.
            if (xmlData.SelectSingleValue("oldsapid") == null)
                throw new ApplicationException("Změnu údajů o organizaci nelze provést.\nNení uveden původní identifikátor organizace.", new Exception("Položka 'oldsapid' není uvedená nebo je prázdná."));

            int result;
            try
            {

                // login defaults to false when the element is absent, so the service-access dialog
                // is shown only when the data asks for it.
                if (xmlData.SelectSingleBool("login", false))
                {
                    using (var servisniPristupForm = new ServisniPristupForm())
                    {
                        if (servisniPristupForm.ShowDialog() != DialogResult.OK)
                        {
                            result = -1;
                            xmlOutput = Xml.Cancel("LoginFailed", "Servisní přihlášení nebylo úspěšné.");
                            return result;
                        }
                    }
                }

                using (ChangeIcoForm changeIcoForm = new ChangeIcoForm())
                {
                    changeIcoForm.Load(xmlData);
                    if (changeIcoForm.ShowDialog() == DialogResult.OK)
                    {
                        try
                        {

                            // The saved form XML is both the request data for IcoChange and the
                            // output on success: with result 0 the caller gets the form data back,
                            // and with any non-zero result the service's ResponseXml replaces it.
                            xmlOutput = changeIcoForm.Save();
                            using (ContractService Service = new ContractService(new Xml(xmlUser), new Xml(xmlOutput)))
                            {
                                result = Service.IcoChange();
                                if (result != 0)
                                    xmlOutput = Service.ResponseXml;
                            }
                        }
                        catch (Exception ex) when (ShowErrorRequested)
                        {
                            // When ShowErrorRequested is false this filter lets the exception
                            // through to the outer catch, which converts it into error XML in the
                            // same way.
                            Logger.Exception(ex);
                            using (ExceptionWriter exw = new ExceptionWriter(ex))
                            {
                                result = exw.ErrorCode;
                                xmlOutput = exw.ToXml();
                            }
                        }
                    }
                    else
                    {
                        // -1 marks cancellation, the same value the failed-login path returns.
                        result = -1;
                        xmlOutput = Xml.Cancel("UserCancel");
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                using (ExceptionWriter exw = new ExceptionWriter(ex))
                {
                    result = exw.ErrorCode;
                    xmlOutput = exw.ToXml();
                }
            }
            return result;
        }
    }
}
