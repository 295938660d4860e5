/*
 * Wraps institution operations for callers. Registration and account change go through
 * RegisterExecutor; status, property detail, activation link, account check, existence and SAP ID
 * count go through InstitutionServices. Most public operations have an IStream overload and an
 * out-string overload. InstitutionDetailAccount adds a third overload that also returns the loaded
 * Institution, and the two internal methods take only strings or only Xml objects. Each call
 * creates one disposable executor or service, runs a single operation whose int becomes the return
 * value, serializes the response, then passes the MethodAndTrace value to ResultAndTrace.
 * Exceptions become ExceptionWriter output only while ShowErrorRequested is set, except in
 * InstitutionDetailAccount, whose handlers catch every exception.
 */
using valvivex.clickbox.Services;
using valvivex.clickbox.Tools;
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Xml;
using valvivex.clickbox.logger;
using static valvivex.clickbox.ComStarter;
using static valvivex.clickbox.logger.Logger;

namespace valvivex.clickbox.Controllers
{
    /// <summary>
    /// ComVisible(false) keeps this type out of what COM clients can see.
    /// </summary>
    [ComVisible(false)]
    class InstitutionController
    {
        /// <summary>
        /// Evaluated each time a catch filter runs, so it follows the current static
        /// ComStarter.ShowErrorRequested value.
        /// </summary>
        private bool ShowErrorRequested => ComStarter.ShowErrorRequested;

        /// <summary>
        /// dlgParent is passed straight to RegisterExecutor. FormMode.ADD is what separates
        /// registering from InstitutionChangeAccount, which runs the same executor with EDIT.
        /// </summary>
        public int Register(int dlgParent, IStream xmlUser, IStream xmlInput, IStream xmlOutput)
        {
            var now = MethodAndTrace();
            int ret;

            try
            {
                // The executor takes the raw streams itself and is disposed by the using block,
                // including when Run or the output write throws.
                using (var register = new RegisterExecutor(dlgParent, xmlUser, xmlInput))
                {
                    ret = register.Run(FormMode.ADD);
                    // The executor writes its own output into the stream, rather than exposing a
                    // ResponseXml as the service-based methods do.
                    register.ToIStream(xmlOutput);
                }
            }
            catch (Exception e) when(ShowErrorRequested)
            {
                // The exception is passed to Exception with false before ExceptionWriter builds
                // the error stream and code.
                Exception(e, false);
                using (var writer = new ExceptionWriter(e) )
                {
                    ret = writer.ErrorCode;
                    writer.ToIStream(xmlOutput);
                }
            }

            ResultAndTrace(now);
            return ret;
        }

        public int Register(int dlgParent, string xmlUser, string xmlInput, out String xmlOutput)
        {
            var now = MethodAndTrace();
            int ret;

            try
            {
                using (var register = new RegisterExecutor(dlgParent, xmlUser, xmlInput))
                {
                    ret = register.Run(FormMode.ADD);
                    // OutputToString is read after Run and before disposal, so it holds what Run
                    // produced.
                    xmlOutput = register.OutputToString;
                }
            }
            catch (Exception e) when (ShowErrorRequested)
            {
                Exception(e, false);
                using (var writer = new ExceptionWriter(e))
                {
                    ret = writer.ErrorCode;
                    xmlOutput = writer.ToString();
                }
            }

            ResultAndTrace(now);
            return ret;
        }

        /// <summary>
        /// Returns the code from InstitutionServices.Status and writes that service's ResponseXml.
        /// If a failure happens while the flag is off, it escapes without reaching ResultAndTrace.
        /// </summary>
        public int InstitutionStatus(IStream xmlUser, IStream xmlData, IStream xmlOutput)
        {
            int ret;
            var now = MethodAndTrace();

            try
            {
                // The service is created from the user and data streams and lives only for the one
                // Status call and its output.
                using (InstitutionServices inst = new InstitutionServices(xmlUser, xmlData))
                {
                    ret = inst.Status();

                    inst.ResponseXml.ToIStream(xmlOutput);
                }
            }
            catch (Exception e) when (ShowErrorRequested)
            {
                Exception(e, false);
                using (var writer = new ExceptionWriter(e))
                {
                    ret = writer.ErrorCode;
                    writer.ToIStream(xmlOutput);
                }
            }

            ResultAndTrace(now);
            return ret;
        }

        public int InstitutionStatus(string xmlUser, string xmlData, out string xmlOutput)
        {
            int ret;
            var now = MethodAndTrace();

            try
            {
                // Same service and operation as the IStream overload; only the output form
                // differs.
                using (InstitutionServices inst = new InstitutionServices(xmlUser, xmlData))
                {
                    ret = inst.Status();

                    xmlOutput = inst.ResponseXml.ToString();
                }
            }
            catch (Exception e) when (ShowErrorRequested)
            {
                Exception(e, false);
                using (var writer = new ExceptionWriter(e))
                {
                    ret = writer.ErrorCode;
                    xmlOutput = writer.ToString();
                }
            }

            ResultAndTrace(now);
            return ret;
        }

        public int InstitutionChangeAccount(Int32 dlgParent, IStream xmlUser, IStream xmlInput, IStream xmlOutput)
        {
            var now = MethodAndTrace();
            int ret;

            try
            {
                using (var register = new RegisterExecutor(dlgParent, xmlUser, xmlInput))
                {
                    // EDIT mode is the only difference from Register; input, output and error
                    // handling are the same.
                    ret = register.Run(FormMode.EDIT);
                    register.ToIStream(xmlOutput);
                }
            }
            catch (Exception e) when (ShowErrorRequested)
            {
                Exception(e, false);
                using (var writer = new ExceptionWriter(e))
                {
                    ret = writer.ErrorCode;
                    writer.ToIStream(xmlOutput);
                }
            }

            ResultAndTrace(now);
            return ret;
        }

        public int InstitutionChangeAccount(Int32 dlgParent, string xmlUser, string xmlInput, out String xmlOutput)
        {
            var now = MethodAndTrace();
            int ret;

            try
            {
                using (var register = new RegisterExecutor(dlgParent, xmlUser, xmlInput))
                {
                    ret = register.Run(FormMode.EDIT);
                    // Read inside the using block, before the executor is disposed.
                    xmlOutput = register.OutputToString;
                }
            }
            catch (Exception e) when (ShowErrorRequested)
            {
                Exception(e, false);
                using (var writer = new ExceptionWriter(e))
                {
                    ret = writer.ErrorCode;
                    xmlOutput = writer.ToString();
                }
            }

            ResultAndTrace(now);
            return ret;
        }

        /// <summary>
        /// The catch here has no filter, so every exception becomes an error code and error XML
        /// regardless of ShowErrorRequested.
        /// </summary>
        public int InstitutionDetailAccount(IStream xmlUser, IStream xmlData, IStream xmlOutput)
        {
            var now = MethodAndTrace();
            int ret;
            try
            {
                using (InstitutionServices inst = new InstitutionServices(xmlUser, xmlData))
                {
                    // GetInstitutionProperties supplies both the return code and the response that
                    // is written out.
                    ret = inst.GetInstitutionProperties();

                    inst.ResponseXml.ToIStream(xmlOutput);
                }
            }
            catch (Exception e)
            {
                // Logging and error output run for any exception type, because no filter limits
                // this handler.
                Exception(e, false);
                using (var ew = new ExceptionWriter(e))
                {
                    ret = ew.ErrorCode;
                    ew.ToIStream(xmlOutput);
                }
            }

            ResultAndTrace(now);
            return ret;
        }

        public int InstitutionDetailAccount(string xmlUser, string xmlData, out string xmlOutput)
        {
            var now = MethodAndTrace();
            int ret;
            try
            {
                using (InstitutionServices inst = new InstitutionServices(xmlUser, xmlData))
                {
                    ret = inst.GetInstitutionProperties();

                    // A null ResponseXml is replaced by a new Xml built from "<result />", so the
                    // caller still gets an XML string instead of null.
                    if (inst.ResponseXml != null)
                        xmlOutput = inst.ResponseXml.ToString();
                    else
                        xmlOutput = new Xml("<result />").ToString();
                }
            }
            catch (Exception e)
            {
                Exception(e, false);
                using (var writer = new ExceptionWriter(e))
                {
                    ret = writer.ErrorCode;
                    // Error text comes from ToXmlAsString here, while the filtered string
                    // overloads use ToString.
                    xmlOutput = writer.ToXmlAsString();
                }
            }

            ResultAndTrace(now);
            return ret;
        }

        /// <summary>
        /// Same lookup as the other string overload, but it also returns the service's Institution
        /// as a second out value.
        /// </summary>
        public int InstitutionDetailAccount(string xmlUser, string xmlData, out string xmlOutput, out Institution instituce)
        {
            var now = MethodAndTrace();
            int ret;
            try
            {
                using (InstitutionServices inst = new InstitutionServices(xmlUser, xmlData))
                {
                    ret = inst.GetInstitutionProperties();

                    xmlOutput = inst.ResponseXml.ToString();
                    // instituce is taken from the service's Instituce after
                    // GetInstitutionProperties has run.
                    instituce = inst.Instituce;
                }
            }
            catch (Exception e)
            {
                Exception(e, false);
                using (var writer = new ExceptionWriter(e))
                {
                    ret = writer.ErrorCode;
                    xmlOutput = writer.ToXmlAsString();
                    // instituce is null on every failure, so callers must test it before use even
                    // when they do not inspect the return code.
                    instituce = null;
                }
            }

            ResultAndTrace(now);
            return ret;
        }

        /// <summary>
        /// Returns the code from the service's SendActivateLink and writes that service's response
        /// XML to the stream.
        /// </summary>
        public int SendActivateLink(IStream xmlUser, IStream xmlData, IStream xmlOutput)
        {
            int ret;
            var now = MethodAndTrace();

            try
            {
                using (InstitutionServices inst = new InstitutionServices(xmlUser, xmlData))
                {
                    ret = inst.SendActivateLink();

                    inst.ResponseXml.ToIStream(xmlOutput);
                }
            }
            catch (Exception e) when (ShowErrorRequested)
            {
                Exception(e, false);
                using (var writer = new ExceptionWriter(e))
                {
                    ret = writer.ErrorCode;
                    writer.ToIStream(xmlOutput);
                }
            }

            ResultAndTrace(now);
            return ret;
        }

        public int SendActivateLink(string xmlUser, string xmlData, out string xmlOutput)
        {
            int ret;
            var now = MethodAndTrace();

            try
            {
                using (InstitutionServices inst = new InstitutionServices(xmlUser, xmlData))
                {
                    // Serialized before the service is disposed; an exception while the flag is
                    // off leaves xmlOutput unassigned for the caller.
                    ret = inst.SendActivateLink();

                    xmlOutput = inst.ResponseXml.ToString();
                }
            }
            catch (Exception e) when (ShowErrorRequested)
            {
                Exception(e, false);
                using (var writer = new ExceptionWriter(e))
                {
                    ret = writer.ErrorCode;
                    xmlOutput = writer.ToString();
                }
            }

            ResultAndTrace(now);
            return ret;
        }

        public int InstitutionCheckAccount(IStream xmlUser, IStream xmlData, IStream xmlOutput)
        {
            int ret;
            var now = MethodAndTrace();

            try
            {
                using (InstitutionServices inst = new InstitutionServices(xmlUser, xmlData))
                {
                    // AccountCheck supplies both the return code and the response XML.
                    ret = inst.AccountCheck();

                    inst.ResponseXml.ToIStream(xmlOutput);
                }
            }
            catch (Exception e) when (ShowErrorRequested)
            {
                Exception(e, false);
                using (var writer = new ExceptionWriter(e))
                {
                    ret = writer.ErrorCode;
                    writer.ToIStream(xmlOutput);
                }
            }

            ResultAndTrace(now);
            return ret;
        }

        public int InstitutionCheckAccount(string xmlUser, string xmlData, out string xmlOutput)
        {
            int ret;
            var now = MethodAndTrace();

            try
            {
                using (InstitutionServices inst = new InstitutionServices(xmlUser, xmlData))
                {
                    // Same AccountCheck call as the IStream overload; the response is returned as
                    // a string.
                    ret = inst.AccountCheck();

                    xmlOutput = inst.ResponseXml.ToString();
                }
            }
            catch (Exception e) when (ShowErrorRequested)
            {
                Exception(e, false);
                using (var writer = new ExceptionWriter(e))
                {
                    ret = writer.ErrorCode;
                    xmlOutput = writer.ToString();
                }
            }

            ResultAndTrace(now);
            return ret;
        }

        /// <summary>
        /// Internal and string-only. It returns the code from Exists and serializes the service's
        /// response.
        /// </summary>
        internal int InstitutionExists(string xmlUser, string xmlData, out string xmlOutput)
        {
            int ret;
            var now = MethodAndTrace();

            try
            {
                using (var inst = new InstitutionServices(xmlUser, xmlData))
                {
                    // Exists supplies the return code, and ResponseXml is read after it has run.
                    ret = inst.Exists();

                    xmlOutput = inst.ResponseXml.ToString();
                }
            }
            catch (Exception e) when (ShowErrorRequested)
            {
                Exception(e, false);
                using (var writer = new ExceptionWriter(e))
                {
                    ret = writer.ErrorCode;
                    xmlOutput = writer.ToString();
                }
            }

            ResultAndTrace(now);
            return ret;
        }

        /// <summary>
        /// Works with Xml objects end to end: the service is built from Xml inputs, and the out
        /// value is an Xml (the service's ResponseXml or ExceptionWriter.ToXml), not a string.
        /// </summary>
        internal int InstitutionCountBySapID(Xml xmlUser, Xml xmlData, out Xml xmlOutput)
        {
            int ret;
            // xmlOutput starts as null. Both the success path and the caught-error path overwrite
            // it.
            xmlOutput = null;
            var now = MethodAndTrace();

            try
            {
                using (var inst = new InstitutionServices(xmlUser, xmlData))
                {
                    // CountBySapID supplies the return code; its response is taken as an Xml
                    // without serializing.
                    ret = inst.CountBySapID();

                    xmlOutput = inst.ResponseXml;
                }
            }
            catch (Exception e) when (ShowErrorRequested)
            {
                Exception(e, false);
                using (var writer = new ExceptionWriter(e))
                {
                    ret = writer.ErrorCode;
                    // ToXml gives the error as an Xml, matching the type of the success path.
                    xmlOutput = writer.ToXml();
                }
            }

            ResultAndTrace(now);
            return ret;
        }
    }
    
}
