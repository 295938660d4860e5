using System.Runtime.InteropServices;

namespace valvivex.clickbox
{
    /// <summary>Names of the service levels as the screens show them.</summary>
    [ComVisible(false)]
    public static class TarifHelper
    {
        public static string TarifToName(TarifEnum tarif)
        {
            switch (tarif)
            {
                case TarifEnum.Plus: return Localization.GetResource("Tarif.Plus.Name");
                case TarifEnum.Profi: return Localization.GetResource("Tarif.Profi.Name");
                default: return Localization.GetResource("Tarif.Basic.Name");
            }
        }
    }
}
