using valvivex.bradelix.Common;
using valvivex.bradelix.Modules;
using valvivex.bradelix.SZZ;
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace valvivex.bradelix.SZZ
{
    /// <summary>
    /// Web slu≈æby pro pr√°ci s alergiemi pacienta (Emergentn√≠ datab√°ze) asynchronn√≠
    /// </summary>
    [ComVisible(true), Guid("4C27354D-F609-4EB7-B8CF-DD5124FEF723")]
    public class SZZ_AlergieV2Async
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
            // Repeated calls return at once; only the flag is set, and nothing else is released.
            if (Disposing) { return; }

            // Setting the flag does not stop calls already handed to
            // ServiceManager.StartServiceAsync.
            Disposing = true;
        }

        #region V
        /// <summary>
        /// Vol√°n√≠ slu≈æby *Vyhledat* (strana Klient) (slu≈æba pro alergie V2)
        /// </summary>        
        /// <param name="config">Konfigurace</param>
        /// <param name="pozadavek">Xml vstupu</param>
        /// <returns><see cref="RequestErrorCode"/></returns>
        [ComVisible(true)]
        public string VyhledatXml(System.Runtime.InteropServices.ComTypes.IStream config,
             System.Runtime.InteropServices.ComTypes.IStream pozadavek)
        {
            // Unlike the synchronous class, there is no response argument; the caller gets back
            // only the text form of what StartServiceAsync returns and must fetch the result
            // separately.
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_ALERGIE_V2_VYHLEDAT, config, pozadavek).ToString();
        }

        /// <summary>
        /// Vol√°n√≠ slu≈æby *Vyhledat* (strana Klient) (slu≈æba pro alergie V2)
        /// </summary>         
        /// <param name="config">Konfigurace</param>
        /// <param name="pozadavek">Json vstupu</param>
        /// <returns><see cref="RequestErrorCode"/></returns>
        [ComVisible(true)]
        public string VyhledatStr(string config, string pozadavek)
        {
            // JSON variant; the return value is the text form of the StartServiceAsync result, not
            // the response body.
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_ALERGIE_V2_VYHLEDAT, config, pozadavek).ToString();
        }
        #endregion

        #region Z
        /// <summary>
        /// Vol√°n√≠ slu≈æby *Zalozit* (strana Klient)
        /// </summary>     
        /// <param name="config">Konfigurace</param>
        /// <param name="pozadavek">Xml vstupu</param>
        /// <returns><see cref="RequestErrorCode"/></returns>
        [ComVisible(true)]
        public string ZalozitXml(System.Runtime.InteropServices.ComTypes.IStream config,
             System.Runtime.InteropServices.ComTypes.IStream pozadavek)
        {
            // Starts creation without waiting for it and returns the text form of the
            // StartServiceAsync result.
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_ALERGIE_V2_ZALOZIT, config, pozadavek).ToString();
        }

        /// <summary>
        /// Vol√°n√≠ slu≈æby *Zalozit* (strana Klient)
        /// </summary>     
        /// <param name="config">Konfigurace</param>
        /// <param name="pozadavek">Json vstupu</param>
        /// <returns><see cref="RequestErrorCode"/></returns>
        [ComVisible(true)]
        public string ZalozitStr(string config, string pozadavek)
        {
            // JSON variant of ZalozitXml; no response is returned here.
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_ALERGIE_V2_ZALOZIT, config, pozadavek).ToString();
        }
        #endregion

        #region Zm
        /// <summary>
        /// Vol√°n√≠ slu≈æby *Zmƒõnit* (strana Klient)
        /// </summary>    
        /// <param name="config">Konfigurace</param>
        /// <param name="pozadavek">Xml vstupu</param>
        /// <returns><see cref="RequestErrorCode"/></returns>
        [ComVisible(true)]
        public string ZmenitXml(System.Runtime.InteropServices.ComTypes.IStream config,
             System.Runtime.InteropServices.ComTypes.IStream pozadavek)
        {
            // Starts the change without waiting for it and returns the text form of the
            // StartServiceAsync result.
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_ALERGIE_V2_ZMENIT, config, pozadavek).ToString();
        }

        /// <summary>
        /// Vol√°n√≠ slu≈æby *Zmƒõnit* (strana Klient)
        /// </summary>    
        /// <param name="config">Konfigurace</param>
        /// <param name="pozadavek">Json vstupu</param>
        /// <returns><see cref="RequestErrorCode"/></returns>
        [ComVisible(true)]
        public string ZmenitStr(string config, string pozadavek)
        {
            // JSON variant of ZmenitXml; no response is returned here.
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_ALERGIE_V2_ZMENIT, config, pozadavek).ToString();
        }
        #endregion

        #region ZN
        /// <summary>
        /// Vol√°n√≠ slu≈æby *Zneplatnit* (strana Klient)
        /// </summary>     
        /// <param name="config">Konfigurace</param>
        /// <param name="pozadavek">Xml vstupu</param>
        /// <returns><see cref="RequestErrorCode"/></returns>
        [ComVisible(true)]
        public string ZneplatnitXml(System.Runtime.InteropServices.ComTypes.IStream config,
             System.Runtime.InteropServices.ComTypes.IStream pozadavek)
        {
            // Starts invalidation without waiting for it and returns the text form of the
            // StartServiceAsync result.
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_ALERGIE_V2_ZNEPLATNIT, config, pozadavek).ToString();
        }

        /// <summary>
        /// Vol√°n√≠ slu≈æby *Zneplatnit* (strana Klient)
        /// </summary>     
        /// <param name="config">Konfigurace</param>
        /// <param name="pozadavek">Json vstupu</param>
        /// <returns><see cref="RequestErrorCode"/></returns>
        [ComVisible(true)]
        public string ZneplatnitStr(string config, string pozadavek)
        {
            // JSON variant of ZneplatnitXml; no response is returned here.
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_ALERGIE_V2_ZNEPLATNIT, config, pozadavek).ToString();
        }
        #endregion

        #region ZP
        /// <summary>
        /// Vol√°n√≠ slu≈æby *Zpochybnit* (strana Klient)
        /// </summary>     
        /// <param name="config">Konfigurace</param>
        /// <param name="pozadavek">Xml vstupu</param>
        /// <returns><see cref="RequestErrorCode"/></returns>
        [ComVisible(true)]
        public string ZpochybnitXml(System.Runtime.InteropServices.ComTypes.IStream config,
             System.Runtime.InteropServices.ComTypes.IStream pozadavek)
        {
            // Starts the dispute without waiting for it and returns the text form of the
            // StartServiceAsync result.
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_ALERGIE_V2_ZPOCHYBNIT, config, pozadavek).ToString();
        }

        /// <summary>
        /// Vol√°n√≠ slu≈æby *Zpochybnit* (strana Klient)
        /// </summary>     
        /// <param name="config">Konfigurace</param>
        /// <param name="pozadavek">Json vstupu</param>
        /// <returns><see cref="RequestErrorCode"/></returns>
        [ComVisible(true)]
        public string ZpochybnitStr(string config, string pozadavek)
        {
            // JSON variant of ZpochybnitXml; no response is returned here.
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_ALERGIE_V2_ZPOCHYBNIT, config, pozadavek).ToString();
        }

        #endregion

        #region O
        /// <summary>
        /// Vol√°n√≠ slu≈æby *Obnovit* (strana Klient)
        /// </summary>     
        /// <param name="config">Konfigurace</param>
        /// <param name="pozadavek">Xml vstupu</param>
        /// <returns><see cref="RequestErrorCode"/></returns>
        [ComVisible(true)]
        public string ObnovitXml(System.Runtime.InteropServices.ComTypes.IStream config,
             System.Runtime.InteropServices.ComTypes.IStream pozadavek)
        {
            // Starts the restore without waiting for it and returns the text form of the
            // StartServiceAsync result.
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_ALERGIE_V2_OBNOVIT, config, pozadavek).ToString();
        }

        /// <summary>
        /// Vol√°n√≠ slu≈æby *Obnovit* (strana Klient)
        /// </summary>     
        /// <param name="config">Konfigurace</param>
        /// <param name="pozadavek">Json vstupu</param>
        /// <returns><see cref="RequestErrorCode"/></returns>
        [ComVisible(true)]
        public string ObnovitStr(string config, string pozadavek)
        {
            // JSON variant of ObnovitXml; no response is returned here.
            return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_EMERGENCY_ALERGIE_V2_OBNOVIT, config, pozadavek).ToString();
        }
        #endregion
    }
}
