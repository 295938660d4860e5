using valvivex.bradelix.Helpers;
using System.Runtime.InteropServices;

namespace valvivex.bradelix.ServerClient.Server.Developer.Jwt
{
    /// <summary>
    ///     server kontrakt pro vývojové prostředí (JWT)
    /// </summary>
    [ComVisible(false)]
    public class ValvivexServerContract_DEV : ValvivexServerContract
    {
        /// <summary>
        /// Identifies the development environment; the same value is sent as X_VALVIVEX_INVOKE, so
        /// the two must be changed together.
        /// </summary>
        public override int ServerId => -3;

        /// <summary>
        /// Token endpoint used to obtain JWTs for every module contract that derives from this
        /// class.
        /// </summary>
        public override string JwtAuthServer { get; set; } = "https://jsuint-auth-t2.bradelix.cz/connect/token";

        /// <summary>
        ///     vyvojove prostredi
        /// </summary>
        public override string X_VALVIVEX_INVOKE { get; } = "-3";
    }

    /// <summary>
    ///     server kontrakt pro systém notifikací
    /// </summary>
    [ComVisible(false)]
    public class SN_DeveloperContract : ValvivexServerContract_DEV
    {
        /// <summary>
        ///     Id modulu (čísel, které je posílaný v hlavičce)
        /// </summary>
        public override ModulesEnum Module => ModulesEnum.SN;

        /// <summary>
        ///     Cesta na serveru pro daný modul
        /// </summary>
        public override string ServerPath { get; set; } = "bradelix/notifikace";

        /// <summary>
        /// Audit logging for this module is off unless the configuration key "sn_auditlog_t" says
        /// otherwise; each module reads its own key.
        /// </summary>
        public override bool AuditLogRequired { get; set; } = ConfigurationHelper.ReadBool("sn_auditlog_t", false);
    }

    /// <summary>
    ///     server kontrakt pro docasne uloziste
    /// </summary>
    [ComVisible(false)]
    public class DU_DeveloperContract : ValvivexServerContract_DEV
    {
        /// <summary>
        ///     Id modulu (čísel, které je posílaný v hlavičce)
        /// </summary>
        public override ModulesEnum Module => ModulesEnum.DU;

        /// <summary>
        ///     Cesta na serveru pro daný modul
        /// </summary>
        public override string ServerPath { get; set; } = "bradelix/docasneUloziste";

        /// <summary>
        /// Reads "du_auditlog_t" and defaults to false when the key is absent.
        /// </summary>
        public override bool AuditLogRequired { get; set; } = ConfigurationHelper.ReadBool("du_auditlog_t", false);
    }

    /// <summary>
    ///     server kontrakt pro elektronické posudky
    /// </summary>
    [ComVisible(false)]
    public class ELP_DeveloperContract : ValvivexServerContract_DEV
    {
        /// <summary>
        ///     Id modulu (čísel, které je posílaný v hlavičce)
        /// </summary>
        public override ModulesEnum Module => ModulesEnum.ELP;

        /// <summary>
        ///     Cesta na serveru pro daný modul
        /// </summary>
        public override string ServerPath { get; set; } = "bradelix/elektronickePosudky";

        /// <summary>
        /// Reads "elp_auditlog_t" and defaults to false when the key is absent.
        /// </summary>
        public override bool AuditLogRequired { get; set; } = ConfigurationHelper.ReadBool("elp_auditlog_t", false);
    }

    /// <summary>
    ///     server kontrakt pro registr oprávnění
    /// </summary>
    [ComVisible(false)]
    public class KRO_DeveloperContract : ValvivexServerContract_DEV
    {
        /// <summary>
        ///     Id modulu (čísel, které je posílaný v hlavičce)
        /// </summary>
        public override ModulesEnum Module => ModulesEnum.KRO;

        /// <summary>
        ///     Cesta na serveru pro daný modul
        /// </summary>
        public override string ServerPath { get; set; } = "bradelix/registrOpravneni";

        /// <summary>
        /// Reads "kro_auditlog_t" and defaults to false when the key is absent.
        /// </summary>
        public override bool AuditLogRequired { get; set; } = ConfigurationHelper.ReadBool("kro_auditlog_t", false);
    }

    /// <summary>
    ///     server kontrakt pro registr pacientů
    /// </summary>
    [ComVisible(false)]
    public class KRP_DeveloperContract : ValvivexServerContract_DEV
    {
        /// <summary>
        ///     Id modulu (čísel, které je posílaný v hlavičce)
        /// </summary>
        public override ModulesEnum Module => ModulesEnum.KRP;

        /// <summary>
        ///     Cesta na serveru pro daný modul
        /// </summary>
        public override string ServerPath { get; set; } = "bradelix/krp";

        /// <summary>
        /// Reads "krp_auditlog_t" and defaults to false when the key is absent.
        /// </summary>
        public override bool AuditLogRequired { get; set; } = ConfigurationHelper.ReadBool("krp_auditlog_t", false);
    }

    /// <summary>
    ///     server kontrakt pro registr pacientů ZS
    /// </summary>
    [ComVisible(false)]
    public class KRPZS_DeveloperContract : ValvivexServerContract_DEV
    {
        /// <summary>
        ///     Id modulu (čísel, které je posílaný v hlavičce)
        /// </summary>
        public override ModulesEnum Module => ModulesEnum.KRPZS;

        /// <summary>
        ///     Cesta na serveru pro daný modul
        /// </summary>
        public override string ServerPath { get; set; } = "bradelix/krpzs";

        /// <summary>
        /// Reads "krpzs_auditlog_t" and defaults to false when the key is absent.
        /// </summary>
        public override bool AuditLogRequired { get; set; } = ConfigurationHelper.ReadBool("krpzs_auditlog_t", false);
    }

    /// <summary>
    ///     server kontrakt pro registr zkrácených pacientů
    /// </summary>
    [ComVisible(false)]
    public class KRZP_DeveloperContract : ValvivexServerContract_DEV
    {
        /// <summary>
        ///     Id modulu (čísel, které je posílaný v hlavičce)
        /// </summary>
        public override ModulesEnum Module => ModulesEnum.KRZP;

        /// <summary>
        ///     Cesta na serveru pro daný modul
        /// </summary>
        public override string ServerPath { get; set; } = "bradelix/krzp";

        /// <summary>
        /// Reads "krzp_auditlog_t" and defaults to false when the key is absent.
        /// </summary>
        public override bool AuditLogRequired { get; set; } = ConfigurationHelper.ReadBool("krzp_auditlog_t", false);
    }

    /// <summary>
    ///     server kontrakt pro sdílený zdravotní záznam
    /// </summary>
    [ComVisible(false)]
    public class SZZ_DeveloperContract : ValvivexServerContract_DEV
    {
        /// <summary>
        ///     Id modulu (čísel, které je posílaný v hlavičce)
        /// </summary>
        public override ModulesEnum Module => ModulesEnum.SZZ;

        /// <summary>
        ///     Cesta na serveru pro daný modul
        /// </summary>
        public override string ServerPath { get; set; } = "bradelix/sdilenyZdravotniZaznam";

        /// <summary>
        /// Reads "szz_auditlog_t" and defaults to false when the key is absent.
        /// </summary>
        public override bool AuditLogRequired { get; set; } = ConfigurationHelper.ReadBool("szz_auditlog_t", false);
    }

    /// <summary>
    ///     server kontrakt pro TermixPrezentaci
    /// </summary>
    [ComVisible(false)]
    public class TERMIX_DeveloperContract : ValvivexServerContract_DEV
    {
        /// <summary>
        /// This contract sets no AuditLogRequired, so it keeps whatever the base contract provides.
        /// </summary>
        public override ModulesEnum Module => ModulesEnum.TERMIX;

        public override string ServerPath { get; set; } = "bradelix/termx";
    }
}
