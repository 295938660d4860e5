/*
 * Lists the server modules the library can address. Each named module carries a Czech Display
 * name, a display order and a group name, which can be read through DataAnnotations. Values are
 * spaced by hundreds, except KRP, which is 101. UNDEF takes the default value 0.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.InteropServices;

namespace valvivex.bradelix
{
    [ComVisible(false)]
    public enum ModulesEnum
    {
        /// <summary>
        /// UNDEF is 0, so a ModulesEnum field that is never assigned reads as UNDEF. It has no
        /// Display attribute, so no name, order or group can be read for it.
        /// </summary>
        UNDEF,

        [Display(Name = "Kmenový registr pacientů (verze 1).", Order = 1, GroupName = "KRP")]
        KRP = 101,

        [Display(Name = "Kmenový registr zdravotnických pracovníků (verze 1).", Order = 2, GroupName = "KRZP")]
        KRZP = 200,

        [Display(Name = "Kmenový registr poskytovatelů zdravotních služeb (verze 1).", Order = 3, GroupName = "KRPZS")]
        KRPZS = 300,

        [Display(Name = "Dočasné úložiště.", Order = 4, GroupName = "DU")]
        DU = 400,

        [Display(Name = "eŽádanka", Order = 5, GroupName = "EZ")]
        EZ = 500,

        [Display(Name = "Elektronické lékařské posudky", Order = 6, GroupName = "ELP")]
        ELP = 600,

        [Display(Name = "Sdílený zdravotní záznam", Order = 7, GroupName = "SZZ")]
        SZZ = 700,

        [Display(Name = "Terminologický server", Order = 8, GroupName = "TERMX")]
        TERMX = 800,

        [Display(Name = "Registr oprávnění", Order = 9, GroupName = "KRO")]
        KRO = 900,

        /// <summary>
        /// SN is the only member whose GroupName, Notifikace, differs from its member name, so
        /// lookups by group name must use Notifikace rather than SN.
        /// </summary>
        [Display(Name = "Notifikace", Order = 10, GroupName = "Notifikace")]
        SN = 1000,

        [Display(Name = "EZCA II - Správa certifikátů", Order = 11, GroupName = "EZCA2_SPRAVA")]
        EZCA2_SPRAVA = 1100,

        /// <summary>
        /// EZCA2_TOOLS has its own value, 1200, distinct from SN, so the two compare unequal and
        /// converting either value back to a name is unambiguous.
        /// </summary>
        [Display(Name = "EZCA II - Sign Tools", Order = 12, GroupName = "EZCA2_TOOLS")]
        EZCA2_TOOLS = 1200,

        [Display(Name = "DisplayTool – převod FHIR na PDF", Order = 13, GroupName = "DISPLAYTOOL")]
        DISPLAYTOOL = 1300

    }
}
