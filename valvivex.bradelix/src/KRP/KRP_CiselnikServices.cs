using System;
using System.Runtime.InteropServices;
using valvivex.bradelix.Ciselniky;
using valvivex.bradelix.Interfaces;
using valvivex.bradelix.Modules;

namespace valvivex.bradelix.KRP
{
    // The code lists of the patient registry (KRP_Ciselniky): the same calls as the shared code-list
    // services, under the KRP service entries that the ServerManager sends to the KRP server.

    [Serializable, ComVisible(false)]
    class Service_KRP_Ciselnik_DruhDokladu : Service_Ciselnik_DruhDokladu, IServiceExecutor
    {
        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.KRP_CISELNIK_DRUHDOKLADU;
    }

    [Serializable, ComVisible(false)]
    class Service_KRP_Ciselnik_DruhDokladuEu : Service_Ciselnik_DruhDokladuEu, IServiceExecutor
    {
        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.KRP_CISELNIK_DRUHDOKLADU_EU;
    }

    [Serializable, ComVisible(false)]
    class Service_KRP_Ciselnik_Stat : Service_Ciselnik_Stat, IServiceExecutor
    {
        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.KRP_CISELNIK_STAT;
    }

    [Serializable, ComVisible(false)]
    class Service_KRP_Ciselnik_Pohlavi : Service_Ciselnik_Pohlavi, IServiceExecutor
    {
        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.KRP_CISELNIK_POHLAVI;
    }

    [Serializable, ComVisible(false)]
    class Service_KRP_Ciselnik_ZdravotniPojistovna : Service_Ciselnik_ZdravotniPojistovna, IServiceExecutor
    {
        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.KRP_CISELNIK_ZP;
    }
}
