/*
 * Exposes two operations to COM, each in a string form and an IStream form, and hides the base
 * Dispose. Each string method logs entry and runs workflow.SpustitWorkflow with its own
 * ServicesEnum value. If that throws, it hands back the exception rendered as XML by
 * ExceptionWriter through response instead of the result. Each IStream method converts both input
 * streams to strings, calls its string twin and writes the resulting text into the response
 * stream.
 */
using valvivex.bradelix.Helpers;
using valvivex.bradelix.logger;
using System;
using System.Runtime.InteropServices.ComTypes;

namespace valvivex.bradelix.Modules.EZCA2.ServicesStarters
{
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.Guid("5338C0B1-B542-4362-811F-A3698FFFF84E")]
    public class EZCA2_Sluzby_Services : EZCA2_SPRAVA_Services
    {
        /// <summary>
        /// Hides rather than overrides the base Dispose. EZCA2_Services.Dispose reaches this method
        /// through its typed Sluzby property, but a call through a base-typed reference goes
        /// straight to the base version and skips this check.
        /// </summary>
        public new void Dispose()
        {
            if (Disposing)
            {
                return;
            }
            base.Dispose();
        }

        [System.Runtime.InteropServices.ComVisible(true)]
        public bool VystavitCertifikatStr(string config, string pozadavek, out string response)
        {
            Logger.Method(ComStarter.ssDebugLogOn);
            response = null;
            try
            {
                response = workflow.SpustitWorkflow(config, pozadavek, ServicesEnum.EZCA2_SPRAVA_VYSTAVIT);             
            }
            catch (Exception e)
            {
                Logger.Exception(e);
                using ExceptionWriter ew = new ExceptionWriter(e);
                response = ew.ToXml().OuterXml;
            }
            Logger.Result(ComStarter.ssDebugLogOn);
            // True whenever response is non-null, which includes the exception XML from the catch
            // block. False comes back when nothing was produced, such as a null workflow result.
            return response != null;
        }

        [System.Runtime.InteropServices.ComVisible(true)]
        public bool VystavitCertifikatXml(IStream config, IStream pozadavek, IStream response)
        {
            Logger.Method(ComStarter.ssDebugLogOn);
            bool res = false;
            try
            {
                res = VystavitCertifikatStr(ConverterAdapter.ToString(config), ConverterAdapter.ToString(pozadavek), out string resp);
                if (resp != null)
                {
                    response.ToIStream(resp);
                }                
            }
            catch (Exception e)
            {
                Logger.Exception(e);
                using ExceptionWriter ew = new ExceptionWriter(e);
                // Reached when something in the try throws, for example while converting the input
                // streams or writing resp. If the throw comes from writing, res already holds the
                // string method's result and is returned unchanged.
                response.ToIStream(ew.ToXml().OuterXml);
            }
            Logger.Result(ComStarter.ssDebugLogOn);
            return res;
        }

        [System.Runtime.InteropServices.ComVisible(true)]
        public bool ObnovitCertifikatStr(string config, string pozadavek, out string response)
        {
            Logger.Method(ComStarter.ssDebugLogOn);
            response = null;
            bool res = false;
            try
            {
                response = workflow.SpustitWorkflow(config, pozadavek, ServicesEnum.EZCA2_SPRAVA_OBNOVIT);
                // Unlike VystavitCertifikatStr, the result here is true only when the workflow did
                // not throw, even though response also carries exception XML on failure.
                res = true;
            }
            catch (Exception e)
            {
                res = false;
                Logger.Exception(e);
                using ExceptionWriter ew = new ExceptionWriter(e);
                response = ew.ToXml().OuterXml;
            }
            Logger.Result(ComStarter.ssDebugLogOn);
            return res;
        }

        [System.Runtime.InteropServices.ComVisible(true)]
        public bool ObnovitCertifikatXml(IStream config, IStream pozadavek, IStream response)
        {
            Logger.Method(ComStarter.ssDebugLogOn);
            bool res = false;
            try
            {
                res = ObnovitCertifikatStr(ConverterAdapter.ToString(config), ConverterAdapter.ToString(pozadavek), out string resp);
                if (resp != null)
                {
                    response.ToIStream(resp);
                }                
            }
            catch (Exception e)
            {
                Logger.Exception(e);
                using ExceptionWriter ew = new ExceptionWriter(e);
                response.ToIStream(ew.ToXml().OuterXml);
            }
            Logger.Result(ComStarter.ssDebugLogOn);
            return res;
        }
    }
}
