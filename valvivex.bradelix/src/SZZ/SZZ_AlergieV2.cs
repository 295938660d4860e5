using valvivex.bradelix.Common;
using valvivex.bradelix.Helpers;
using valvivex.bradelix.Modules;
using valvivex.bradelix.SZZ;
using Newtonsoft.Json;
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace valvivex.bradelix.SZZ
{
    /// <summary>
    /// Web slu≈æby pro pr√°ci s alergiemi pacienta (Emergentn√≠ datab√°ze)
    /// </summary>
    [ComVisible(true), Guid("3A7C2D8F-91E4-4B5A-BC23-7F0E1D4A9C62")]
    public class SZZ_AlergieV2
    {
        /// <summary>
        /// Informace o tom, zda se pr√°vƒõ prob√≠h√° ukl√°d√°n√≠ do Dispose
        /// </summary>
        [ComVisible(false)]
        public bool Disposing { get; protected set; } = false;

        /// <summary>
        /// Uvolnƒõn√≠ pamƒõti a inicializac√≠ zastaven√≠ vyk√°n√≠ metody v dependentn√≠m vl√°knƒõ 
        /// </summary>
        public void Dispose()
        {
            // Repeated calls return at once, so Dispose may be called more than once without
            // effect.
            if (Disposing) { return; }

            // Only the flag is set here; nothing else is released, and the object can still be
            // used afterwards.
            Disposing = true;
        }

        #region V
        /// <summary>
        /// Vol√°n√≠ slu≈æby *Vyhledat* (strana Klient) (slu≈æba pro alergie V2)
        /// </summary>          
        /// <param name="config">Konfigurace</param>
        /// <param name="pozadavek">Xml vstupu</param>
        /// <param name="response">Xml v√Ωstupu</param>
        /// <returns><see cref="RequestErrorCode"/></returns>
        [ComVisible(true)]
        public int VyhledatXml(System.Runtime.InteropServices.ComTypes.IStream config,
             System.Runtime.InteropServices.ComTypes.IStream pozadavek,
             System.Runtime.InteropServices.ComTypes.IStream response)
        {
            // Every method in this class only routes to ServiceManager with a fixed module and
            // service; the service value decides which request type parses the input.
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_ALERGIE_V2_VYHLEDAT, config, pozadavek, response);
        }

        /// <summary>
        /// Vol√°n√≠ slu≈æby *Vyhledat* (strana Klient) (slu≈æba pro alergie V2)
        /// </summary>          
        /// <param name="config">Konfigurace</param>
        /// <param name="pozadavek">Json vstupu</param>
        /// <param name="response">Json v√Ωstupu</param>
        /// <returns><see cref="RequestErrorCode"/></returns>
        [ComVisible(true)]
        public int VyhledatStr(string config, string pozadavek, out string response)
        {
            // JSON variant of the call above; the result text comes back through the out parameter
            // instead of a stream.
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_ALERGIE_V2_VYHLEDAT, config, pozadavek, out response);
        }

        #endregion

        #region Z
        /// <summary>
        /// Vol√°n√≠ slu≈æby *Zalozit* (strana Klient)
        /// </summary>     
        /// <param name="config">Konfigurace</param>
        /// <param name="pozadavek">Xml vstupu</param>
        /// <param name="response">Xml v√Ωstupu</param>
        /// <returns><see cref="RequestErrorCode"/></returns>
        [ComVisible(true)]
        public int ZalozitXml(System.Runtime.InteropServices.ComTypes.IStream config,
             System.Runtime.InteropServices.ComTypes.IStream pozadavek,
             System.Runtime.InteropServices.ComTypes.IStream response)
        {
            // Same service as ZalozitStr; only the transport of input and output differs, streams
            // here and strings there.
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_ALERGIE_V2_ZALOZIT, config, pozadavek, response);
        }

        /// <summary>
        /// Vol√°n√≠ slu≈æby *Zalozit* (strana Klient)
        /// </summary>     
        /// <param name="config">Konfigurace</param>
        /// <param name="pozadavek">Json vstupu</param>
        /// <param name="response">Json v√Ωstupu</param>
        /// <returns><see cref="RequestErrorCode"/></returns>
        [ComVisible(true)]
        public int ZalozitStr(string config, string pozadavek, out string response)
        {
            // Result text is returned through response; the int is the RequestErrorCode from
            // ServiceManager.
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_ALERGIE_V2_ZALOZIT, config, pozadavek, out response);
        }

        #endregion

        #region Zm
        /// <summary>
        /// Vol√°n√≠ slu≈æby *Zmƒõnit* (strana Klient)
        /// </summary>    
        /// <param name="config">Konfigurace</param>
        /// <param name="pozadavek">Xml vstupu</param>
        /// <param name="response">Xml v√Ωstupu</param>
        /// <returns><see cref="RequestErrorCode"/></returns>
        [ComVisible(true)]
        public int ZmenitXml(System.Runtime.InteropServices.ComTypes.IStream config,
             System.Runtime.InteropServices.ComTypes.IStream pozadavek,
             System.Runtime.InteropServices.ComTypes.IStream response)
        {
            // Change uses the same record shape as create, so the fields accepted here match
            // ZalozitXml.
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_ALERGIE_V2_ZMENIT, config, pozadavek, response);
        }

        /// <summary>
        /// Vol√°n√≠ slu≈æby *Zmƒõnit* (strana Klient)
        /// </summary>    
        /// <param name="config">Konfigurace</param>
        /// <param name="pozadavek">Json vstupu</param>
        /// <param name="response">Json v√Ωstupu</param>
        /// <returns><see cref="RequestErrorCode"/></returns>
        [ComVisible(true)]
        public int ZmenitStr(string config, string pozadavek, out string response)
        {
            // JSON variant of ZmenitXml with the same service value.
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_ALERGIE_V2_ZMENIT, config, pozadavek, out response);
        }

        #endregion

        #region ZN
        /// <summary>
        /// Vol√°n√≠ slu≈æby *Zneplatnit* (strana Klient)
        /// </summary>     
        /// <param name="config">Konfigurace</param>
        /// <param name="pozadavek">Xml vstupu</param>
        /// <param name="response">Xml v√Ωstupu</param>
        /// <returns><see cref="RequestErrorCode"/></returns>
        [ComVisible(true)]
        public int ZneplatnitXml(System.Runtime.InteropServices.ComTypes.IStream config,
             System.Runtime.InteropServices.ComTypes.IStream pozadavek,
             System.Runtime.InteropServices.ComTypes.IStream response)
        {
            // Invalidate sends only the record identification, the same data as dispute and
            // restore.
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_ALERGIE_V2_ZNEPLATNIT, config, pozadavek, response);
        }

        /// <summary>
        /// Vol√°n√≠ slu≈æby *Zneplatnit* (strana Klient)
        /// </summary>     
        /// <param name="config">Konfigurace</param>
        /// <param name="pozadavek">Json vstupu</param>
        /// <param name="response">Json v√Ωstupu</param>
        /// <returns><see cref="RequestErrorCode"/></returns>
        [ComVisible(true)]
        public int ZneplatnitStr(string config, string pozadavek, out string response)
        {
            // JSON variant of ZneplatnitXml with the same service value.
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_ALERGIE_V2_ZNEPLATNIT, config, pozadavek, out response);
        }

        #endregion

        #region ZP
        /// <summary>
        /// Vol√°n√≠ slu≈æby *Zpochybnit* (strana Klient)
        /// </summary>     
        /// <param name="config">Konfigurace</param>
        /// <param name="pozadavek">Xml vstupu</param>
        /// <param name="response">Xml v√Ωstupu</param>
        /// <returns><see cref="RequestErrorCode"/></returns>
        [ComVisible(true)]
        public int ZpochybnitXml(System.Runtime.InteropServices.ComTypes.IStream config,
             System.Runtime.InteropServices.ComTypes.IStream pozadavek,
             System.Runtime.InteropServices.ComTypes.IStream response)
        {
            // Dispute and invalidate take the same input shape and differ only in the service
            // value passed here.
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_ALERGIE_V2_ZPOCHYBNIT, config, pozadavek, response);
        }

        /// <summary>
        /// Vol√°n√≠ slu≈æby *Zpochybnit* (strana Klient)
        /// </summary>     
        /// <param name="config">Konfigurace</param>
        /// <param name="pozadavek">Json vstupu</param>
        /// <param name="response">Json v√Ωstupu</param>
        /// <returns><see cref="RequestErrorCode"/></returns>
        [ComVisible(true)]
        public int ZpochybnitStr(string config, string pozadavek, out string response)
        {
            // JSON variant of ZpochybnitXml with the same service value.
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_ALERGIE_V2_ZPOCHYBNIT, config, pozadavek, out response);
        }

        #endregion

        #region O
        /// <summary>
        /// Vol√°n√≠ slu≈æby *Obnovit* (strana Klient)
        /// </summary>     
        /// <param name="config">Konfigurace</param>
        /// <param name="pozadavek">Xml vstupu</param>
        /// <param name="response">Xml v√Ωstupu</param>
        /// <returns><see cref="RequestErrorCode"/></returns>
        [ComVisible(true)]
        public int ObnovitXml(System.Runtime.InteropServices.ComTypes.IStream config,
             System.Runtime.InteropServices.ComTypes.IStream pozadavek,
             System.Runtime.InteropServices.ComTypes.IStream response)
        {
            // Restore sends only the record identification, like invalidate and dispute.
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_ALERGIE_V2_OBNOVIT, config, pozadavek, response);
        }

        /// <summary>
        /// Vol√°n√≠ slu≈æby *Obnovit* (strana Klient)
        /// </summary>     
        /// <param name="config">Konfigurace</param>
        /// <param name="pozadavek">Json vstupu</param>
        /// <param name="response">Json v√Ωstupu</param>
        /// <returns><see cref="RequestErrorCode"/></returns>
        [ComVisible(true)]
        public int ObnovitStr(string config, string pozadavek, out string response)
        {
            // JSON variant of ObnovitXml with the same service value.
            return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_ALERGIE_V2_OBNOVIT, config, pozadavek, out response);
        }
        #endregion


        /// <summary>
        /// Web slu≈æby pro pr√°ci s alergiemi pacienta (Emergentn√≠ datab√°ze) asynchronn√≠
        /// </summary>
        [ComVisible(true)]
        public SZZ_AlergieV2Async Async { get; set; } = new SZZ_AlergieV2Async();
    }
}
