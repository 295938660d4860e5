/*
 * Collapses the invoker core chain, login info and server configuration into one interface.
 * IServerCoreService redeclares inherited read-only settings with new and get/set, so code holding
 * it can write them, while a module receives it as a plain object through
 * IServerCoreServiceClient.
 */
using valvivex.lib.service;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices.ComTypes;

namespace valvivex.lib.cgmserver
{
    public interface IServerCoreService : 
        IGlobalApplicationConfigurationSet,
        ICgmserverInvokerCore4, ICgmserverInvokerCore3, ICgmserverInvokerCore2, ICgmserverInvokerCore, service.ILoginInfo, service.ILoginInfoGlobal, ICgmserverInvokerExtendedCore1Set, ICgmserverInvokerExtendedCore1, ICgmserverInvokerExtendedCore2Set, ICgmserverInvokerExtendedCore2, ICgmserverInvokerExtendedCore3, ICgmserverInvokerExtendedCore4Set, ICgmserverInvokerExtendedCore5, ICgmserverInvokerExtendedCore6, ICgmserverInvokerExtendedCore7
    {
        string AisAuthUserId { get; set; }
        Guid AisDbId { get; set; }
        int AisUserId { get; set; }
        string ClientId { get; set; }
        /// <summary>
        /// CompName stays read-only, unlike the other login members redeclared here.
        /// </summary>
        string CompName { get; }
        string G2ExtendedInfo { get; set; }
        string ClientVer { get; set; }
        /// <summary>
        /// One public read-write property in an implementing class satisfies this declaration and
        /// every inherited one of the same name and type.
        /// </summary>
        new string ServerName { get; set; }
        new string ServerPort { get; set; }
        new string BaseAuthorization { get; set; }
        new string HttpMethod { get; set; }
        new string AisType { get; set; }
        new string AisUrl { get; set; }
        new int Timeout { get; set; }
        new System.Collections.Generic.IDictionary<string, string> Headers { get; set; }
        new string ContentType { get; set; }
        new string ResponseAccept { get; set; }
    }

    public interface IServerCoreServiceClient
    {
        [Description("Metoda pomocí které je předán odkaz na IServerCoreService z cgmclienlib.dll.")]
        void SetServerCoreService(Object service);
    }
    /// <summary>
    /// Adds InvokeMember, which takes the starter as an untyped object.
    /// </summary>
    public interface IServerCoreServiceMember : IServerCoreService
    {
        [Description("Pokud je to možné, vyvolá událost SetSetServerCoreService v modulName")]
        void InvokeMember(object starter);
    }
}
