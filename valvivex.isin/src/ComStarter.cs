/*
 * Exposes one COM-creatable object whose operations forward each call to groups reached through
 * Isin (Ciselniky, Nrzp, Pacient, Vakcinace) or to Isin itself. COM clients therefore reach all of
 * those operations through this single class. Every operation comes as a pair. The Xml form passes
 * COM IStream objects through. The Str form takes strings and returns its result through an out
 * parameter. Both return the callee's int unchanged. Constructing an instance creates three
 * wrapper objects and publishes the instance in the static starter field. Dispose releases the
 * wrappers once and then calls the base class's Dispose.
 */
using System;
using System.ComponentModel;
using System.Reactive;
using System.Reactive.Linq;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using valvivex.isin.isin;
using valvivex.isin.reservatic;

namespace valvivex.isin
{
    /// <summary>
    /// ClassInterfaceType.AutoDual builds a dual class interface from the public members in the
    /// order they are declared, so early-bound COM clients depend on that order and on each
    /// signature. Adding, removing, reordering or changing the parameters of a public member
    /// changes the layout those clients were built against. The fixed Guid keeps the class identity
    /// the same across builds.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("C048EAF3-36E6-49A1-94CA-E9D3CBBB78CD")]
    [Description("Startovací třída pro COM rozhraní")]
    public class ComStarter : ComMainStarter
    {
        /// <summary>
        /// Holds the most recently constructed instance, because every constructor run overwrites
        /// it. Nothing in this class resets it, Dispose included, so the reference outlives
        /// disposal. EditorBrowsable(Never) only hides it from IntelliSense; it stays public and
        /// writable by any caller.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static ComStarter starter;

        /// <summary>
        /// Set when Dispose first runs and never cleared, so it reads true both during and after
        /// disposal. Dispose uses it as its re-entry guard. The private setter lets COM clients
        /// read it but not change it.
        /// </summary>
        [ComVisible(true)]
        public bool Disposing { get; private set; }

        /// <summary>
        /// Created with every instance even though it is marked obsolete. The Obsolete attribute
        /// only produces compile-time warnings for .NET callers; it does not remove the property
        /// from the COM interface. Dispose releases it after the two Isin wrappers.
        /// </summary>
        [Obsolete("Reservatic již není podporován a aktualizován.")]
        [ComVisible(true)] public ComReservatic Reservatic { get; } = new ComReservatic();

        /// <summary>
        /// Built by the property initializer for every instance and exposed get-only, so callers
        /// cannot replace it. It is the first object Dispose releases.
        /// </summary>
        [Obsolete("Pouze pro zpětnou kompaktibilitu. Nahrazuje metoda Isin.LekoveZadanky")]
        [ComVisible(true)] public ComIsinLekoveZadanky IsinLekoveZadanky { get; } = new ComIsinLekoveZadanky();

        /// <summary>
        /// Same lifetime as IsinLekoveZadanky: built at construction, get-only, and disposed
        /// immediately after it in Dispose.
        /// </summary>
        [Obsolete("Pouze pro zpětnou kompaktibilitu. Nahrazuje metoda Isin.CovidTesty")]
        [ComVisible(true)] public ComCovidTesty IsinCovidTesty { get; } = new ComCovidTesty();
        /// <summary>
        /// COM activation needs this public parameterless constructor. Property initializers run
        /// before the constructor body, so all three wrappers already exist when the instance is
        /// assigned to starter. A second instance replaces the first in starter without disposing
        /// it.
        /// </summary>
        public ComStarter()
        {
            starter = this;
        }
        /// <summary>
        /// Runs its work only once: the first call disposes the three wrappers and then the base
        /// class, and any later or nested call returns at the guard. Because the method is public,
        /// the AutoDual interface exposes it to COM clients as well.
        /// </summary>
        public void Dispose()
        {
            if (Disposing)
            {
                return;
            }

            // The flag is raised before any wrapper is released, so a wrapper whose Dispose calls
            // back into this method stops at the guard instead of starting a second pass.
            Disposing = true;

            // There is no try/finally around these calls. If one wrapper's Dispose throws, the
            // wrappers after it and base.Dispose are skipped. Disposing stays true, so a retry
            // returns at once without finishing the cleanup.
            IsinLekoveZadanky?.Dispose();
            IsinCovidTesty?.Dispose();
                
            Reservatic?.Dispose();
            base.Dispose();
        }

        /// <summary>
        /// Both COM streams go straight to Isin.Ciselniky, and this class never reads, writes or
        /// repositions them. The int comes back unchanged, so its meaning is whatever the callee
        /// defines.
        /// </summary>
        [ComVisible(true)]
        public int NactiAplikacniCestyXml(IStream xmlUser, IStream xmlOutput) => Isin.Ciselniky.NactiAplikacniCestyXml(xmlUser, xmlOutput);
        /// <summary>
        /// String counterpart of the stream call above: it reaches the matching Isin.Ciselniky
        /// method, and the reply arrives through the out parameter, which the callee must assign
        /// before returning.
        /// </summary>
        [ComVisible(true)]
        public int NactiAplikacniCestyStr(string xmlUser, out string xmlOutput) => Isin.Ciselniky.NactiAplikacniCestyStr(xmlUser, out xmlOutput);
        /// <summary>
        /// The lookups from here down to NactiLek all follow the same shape: the Xml form takes
        /// only xmlUser and xmlOutput, and the Str form takes xmlUser and returns through out.
        /// </summary>
        [ComVisible(true)]
        public int NactiIndikaceXml(IStream xmlUser, IStream xmlOutput) => Isin.Ciselniky.NactiIndikaceXml(xmlUser, xmlOutput);
        [ComVisible(true)]
        public int NactiIndikaceStr(string xmlUser, out string xmlOutput) => Isin.Ciselniky.NactiIndikaceStr(xmlUser, out xmlOutput);
        [ComVisible(true)]
        public int NactiOckovaciLatkyXml(IStream xmlUser, IStream xmlOutput) => Isin.Ciselniky.NactiOckovaciLatkyXml(xmlUser, xmlOutput);
        [ComVisible(true)]
        public int NactiOckovaciLatkyStr(string xmlUser, out string xmlOutput) => Isin.Ciselniky.NactiOckovaciLatkyStr(xmlUser, out xmlOutput);
        [ComVisible(true)]
        public int NactiTypyOckovaniXml(IStream xmlUser, IStream xmlOutput) => Isin.Ciselniky.NactiTypyOckovaniXml(xmlUser, xmlOutput);
        [ComVisible(true)]
        public int NactiTypyOckovaniStr(string xmlUser, out string xmlOutput) => Isin.Ciselniky.NactiTypyOckovaniStr(xmlUser, out xmlOutput);
        [ComVisible(true)]
        public int NactiTypyVykonuXml(IStream xmlUser, IStream xmlOutput) => Isin.Ciselniky.NactiTypyVykonuXml(xmlUser, xmlOutput);
        [ComVisible(true)]
        public int NactiTypyVykonuStr(string xmlUser, out string xmlOutput) => Isin.Ciselniky.NactiTypyVykonuStr(xmlUser, out xmlOutput);
        [ComVisible(true)]
        public int NactiMistoAplikaceXml(IStream xmlUser, IStream xmlOutput) => Isin.Ciselniky.NactiMistoAplikaceXml(xmlUser, xmlOutput);
        [ComVisible(true)]
        public int NactiMistoAplikaceStr(string xmlUser, out string xmlOutput) => Isin.Ciselniky.NactiMistoAplikaceStr(xmlUser, out xmlOutput);
        [ComVisible(true)]
        public int NactiZemeXml(IStream xmlUser, IStream xmlOutput) => Isin.Ciselniky.NactiZemeXml(xmlUser, xmlOutput);
        [ComVisible(true)]
        public int NactiZemeStr(string xmlUser, out string xmlOutput) => Isin.Ciselniky.NactiZemeStr(xmlUser, out xmlOutput);
        [ComVisible(true)]
        public int NactiLekXml(IStream xmlUser, IStream xmlOutput) => Isin.Ciselniky.NactiLekXml(xmlUser, xmlOutput);
        [ComVisible(true)]
        public int NactiLekStr(string xmlUser, out string xmlOutput) => Isin.Ciselniky.NactiLekStr(xmlUser, out xmlOutput);
        /// <summary>
        /// Unlike the lookups above, this pair takes an extra xmlData argument between xmlUser and
        /// the output. The arguments are forwarded in the same order, so the Xml and Str signatures
        /// must keep that order to match Isin.Ciselniky.
        /// </summary>
        [ComVisible(true)]
        public int NactiIcoIcpXml(IStream xmlUser, IStream xmlData, IStream xmlOutput) => Isin.Ciselniky.NactiIcoIcpXml(xmlUser, xmlData, xmlOutput);
        [ComVisible(true)]
        public int NactiIcoIcpStr(string xmlUser, string xmlData, out string xmlOutput) => Isin.Ciselniky.NactiIcoIcpStr(xmlUser, xmlData, out xmlOutput);
        /// <summary>
        /// Returns to the two-argument shape, taking xmlUser and the output only.
        /// </summary>
        [ComVisible(true)]
        public int NactiZdravotniPojistovnaXml(IStream xmlUser, IStream xmlOutput) => Isin.Ciselniky.NactiZdravotniPojistovnaXml(xmlUser, xmlOutput);
        [ComVisible(true)]
        public int NactiZdravotniPojistovnaStr(string xmlUser, out string xmlOutput) => Isin.Ciselniky.NactiZdravotniPojistovnaStr(xmlUser, out xmlOutput);
        /// <summary>
        /// Takes xmlData like NactiIcoIcp. Under AutoDual, changing a parameter list here changes
        /// the COM interface just as reordering members would.
        /// </summary>
        [ComVisible(true)]
        public int NactiMestoPscXml(IStream xmlUser, IStream xmlData, IStream xmlOutput) => Isin.Ciselniky.NactiMestoPscXml(xmlUser, xmlData, xmlOutput);
        [ComVisible(true)]
        public int NactiMestoPscStr(string xmlUser, string xmlData, out string xmlOutput) => Isin.Ciselniky.NactiMestoPscStr(xmlUser, xmlData, out xmlOutput);

        /// <summary>
        /// The lookups continue the two-argument Xml/Str pattern on Isin.Ciselniky; each pair is
        /// declared Xml first, then Str.
        /// </summary>
        [ComVisible(true)]
        public int NactiCovidTestTypPoctXml(IStream xmlUser, IStream xmlOutput) => Isin.Ciselniky.NactiCovidTestTypPoctXml(xmlUser, xmlOutput);
        [ComVisible(true)]
        public int NactiCovidTestTypPoctStr(string xmlUser, out string xmlOutput) => Isin.Ciselniky.NactiCovidTestTypPoctStr(xmlUser, out xmlOutput);

        [ComVisible(true)]
        public int NactiCovidTestOdberneMistoXml(IStream xmlUser, IStream xmlOutput) => Isin.Ciselniky.NactiCovidTestOdberneMistoXml(xmlUser, xmlOutput);
        [ComVisible(true)]
        public int NactiCovidTestOdberneMistoStr(string xmlUser, out string xmlOutput) => Isin.Ciselniky.NactiCovidTestOdberneMistoStr(xmlUser, out xmlOutput);

        [ComVisible(true)]
        public int NactiVyrobceTestuXml(IStream xmlUser, IStream xmlOutput) => Isin.Ciselniky.NactiVyrobceTestuXml(xmlUser, xmlOutput);
        [ComVisible(true)]
        public int NactiVyrobceTestuStr(string xmlUser, out string xmlOutput) => Isin.Ciselniky.NactiVyrobceTestuStr(xmlUser, out xmlOutput);
        /// <summary>
        /// Info goes through Isin.Ciselniky, whereas Status and TestService at the end of the class
        /// call Isin directly.
        /// </summary>
        [ComVisible(true)]
        public int InfoXml(IStream xmlUser, IStream xmlOutput) => Isin.Ciselniky.InfoXml(xmlUser, xmlOutput);
        [ComVisible(true)]
        public int InfoStr(string xmlUser, out string xmlOutput) => Isin.Ciselniky.InfoStr(xmlUser, out xmlOutput);

        /// <summary>
        /// The exposed name has a Nacti prefix that the target lacks. This forwards to
        /// Isin.Ciselniky.OckovaciLatkyKontraindikaceXml, and the Str form to
        /// OckovaciLatkyKontraindikaceStr, so searching the callee by the COM name finds nothing.
        /// </summary>
        [ComVisible(true)]
        public int NactiOckovaciLatkyKontraindikaceXml(IStream xmlUser, IStream xmlOutput) => Isin.Ciselniky.OckovaciLatkyKontraindikaceXml(xmlUser, xmlOutput);
        [ComVisible(true)]
        public int NactiOckovaciLatkyKontraindikaceStr(string xmlUser, out string xmlOutput) => Isin.Ciselniky.OckovaciLatkyKontraindikaceStr(xmlUser, out xmlOutput);

        /// <summary>
        /// The same naming split applies here: exposed with a Nacti prefix, forwarded to
        /// Isin.Ciselniky.KontraindikaceDocasneCisXml and KontraindikaceDocasneCisStr.
        /// </summary>
        [ComVisible(true)]
        public int NactiKontraindikaceDocasneCisXml(IStream xmlUser, IStream xmlOutput) => Isin.Ciselniky.KontraindikaceDocasneCisXml(xmlUser, xmlOutput);
        [ComVisible(true)]
        public int NactiKontraindikaceDocasneCisStr(string xmlUser, out string xmlOutput) => Isin.Ciselniky.KontraindikaceDocasneCisStr(xmlUser, out xmlOutput);

        /// <summary>
        /// These worker calls go to Isin.Nrzp rather than Isin.Ciselniky. The list pair takes only
        /// xmlUser, while the single-worker pair below also takes xmlData.
        /// </summary>
        [ComVisible(true)]
        public int NactiPracovnikyXml(IStream xmlUser, IStream xmlOutput) => Isin.Nrzp.NactiPracovnikyXml(xmlUser, xmlOutput);
        [ComVisible(true)]
        public int NactiPracovnikyStr(string xmlUser, out string xmlOutput) => Isin.Nrzp.NactiPracovnikyStr(xmlUser, out xmlOutput);
        [ComVisible(true)]
        public int NactiPracovnikaXml(IStream xmlUser, IStream xmlData, IStream xmlOutput) => Isin.Nrzp.NactiPracovnikaXml(xmlUser, xmlData, xmlOutput);
        [ComVisible(true)]
        public int NactiPracovnikaStr(string xmlUser, string xmlData, out string xmlOutput) => Isin.Nrzp.NactiPracovnikaStr(xmlUser, xmlData, out xmlOutput);

        #region Pacient
        /// <summary>
        /// Each operation in this region takes xmlUser, xmlData and an output, in that order, and
        /// forwards them unchanged to the method of the same name on Isin.Pacient.
        /// </summary>
        [ComVisible(true)]
        public int VyhledatPacientaDleIdXml(IStream xmlUser, IStream xmlData, IStream xmlOutput) => Isin.Pacient.VyhledatPacientaDleIdXml(xmlUser, xmlData, xmlOutput);

        [ComVisible(true)]
        public int VyhledatPacientaDleIdStr(string xmlUser, string xmlData, out string xmlOutput) => Isin.Pacient.VyhledatPacientaDleIdStr(xmlUser, xmlData, out xmlOutput);
        [ComVisible(true)]
        public int VyhledatDleJmenoPrijmeniRcXml(IStream xmlUser, IStream xmlData, IStream xmlOutput) => Isin.Pacient.VyhledatDleJmenoPrijmeniRcXml(xmlUser, xmlData, xmlOutput);

        [ComVisible(true)]
        public int VyhledatDleJmenoPrijmeniRcStr(string xmlUser, string xmlData, out string xmlOutput) => Isin.Pacient.VyhledatDleJmenoPrijmeniRcStr(xmlUser, xmlData, out xmlOutput);
        [ComVisible(true)]
        public int VyhledatDleJmenoPrijmeniDatumNarozeniXml(IStream xmlUser, IStream xmlData, IStream xmlOutput) => Isin.Pacient.VyhledatDleJmenoPrijmeniDatumNarozeniXml(xmlUser, xmlData, xmlOutput);

        [ComVisible(true)]
        public int VyhledatDleJmenoPrijmeniDatumNarozeniStr(string xmlUser, string xmlData, out string xmlOutput) => Isin.Pacient.VyhledatDleJmenoPrijmeniDatumNarozeniStr(xmlUser, xmlData, out xmlOutput);
        [ComVisible(true)]
        public int VyhledatDleJmenoPrijmeniMistoNarozeniTextXml(IStream xmlUser, IStream xmlData, IStream xmlOutput) => Isin.Pacient.VyhledatDleJmenoPrijmeniMistoNarozeniTextXml(xmlUser, xmlData, xmlOutput);

        [ComVisible(true)]
        public int VyhledatDleJmenoPrijmeniMistoNarozeniTextStr(string xmlUser, string xmlData, out string xmlOutput) => Isin.Pacient.VyhledatDleJmenoPrijmeniMistoNarozeniTextStr(xmlUser, xmlData, out xmlOutput);
        [ComVisible(true)]
        public int VyhledatDleJmenoPrijmeniObecNarozeniRuianIdXml(IStream xmlUser, IStream xmlData, IStream xmlOutput) => Isin.Pacient.VyhledatDleJmenoPrijmeniObecNarozeniRuianIdXml(xmlUser, xmlData, xmlOutput);

        [ComVisible(true)]
        public int VyhledatDleJmenoPrijmeniObecNarozeniRuianIdStr(string xmlUser, string xmlData, out string xmlOutput) => Isin.Pacient.VyhledatDleJmenoPrijmeniObecNarozeniRuianIdStr(xmlUser, xmlData, out xmlOutput);
        [ComVisible(true)]
        public int VyhledatDleJmenoPrijmeniObvodNarozeniRuianIdXml(IStream xmlUser, IStream xmlData, IStream xmlOutput) => Isin.Pacient.VyhledatDleJmenoPrijmeniObvodNarozeniRuianIdXml(xmlUser, xmlData, xmlOutput);

        [ComVisible(true)]
        public int VyhledatDleJmenoPrijmeniObvodNarozeniRuianIdStr(string xmlUser, string xmlData, out string xmlOutput) => Isin.Pacient.VyhledatDleJmenoPrijmeniObvodNarozeniRuianIdStr(xmlUser, xmlData, out xmlOutput);
        /// <summary>
        /// The Xml name here is spelled differently from the Str name below
        /// (AktualizujKontaktniUdajePacienaXml versus AktualizujKontaktniUdajePacientaStr). Each
        /// matches its own Isin.Pacient target. COM clients bind by name or by slot, so renaming
        /// either one changes the interface.
        /// </summary>
        [ComVisible(true)]
        public int AktualizujKontaktniUdajePacienaXml(IStream xmlUser, IStream xmlData, IStream xmlOutput) => Isin.Pacient.AktualizujKontaktniUdajePacienaXml(xmlUser, xmlData, xmlOutput);

        [ComVisible(true)]
        public int AktualizujKontaktniUdajePacientaStr(string xmlUser, string xmlData, out string xmlOutput) => Isin.Pacient.AktualizujKontaktniUdajePacientaStr(xmlUser, xmlData, out xmlOutput);
        /// <summary>
        /// Create, search and update operations share the same three-argument shape. This class
        /// adds no checks, so any validation of xmlData happens in Isin.Pacient.
        /// </summary>
        [ComVisible(true)]
        public int VytvorPacientaCizinceXml(IStream xmlUser, IStream xmlData, IStream xmlOutput) => Isin.Pacient.VytvorPacientaCizinceXml(xmlUser, xmlData, xmlOutput);

        [ComVisible(true)]
        public int VytvorPacientaCizinceStr(string xmlUser, string xmlData, out string xmlOutput) => Isin.Pacient.VytvorPacientaCizinceStr(xmlUser, xmlData, out xmlOutput);
        [ComVisible(true)]
        public int VyhledatCizinceDleCislaPojistenceXml(IStream xmlUser, IStream xmlData, IStream xmlOutput) => Isin.Pacient.VyhledatCizinceDleCislaPojistenceXml(xmlUser, xmlData, xmlOutput);

        [ComVisible(true)]
        public int VyhledatCizinceDleCislaPojistenceStr(string xmlUser, string xmlData, out string xmlOutput) => Isin.Pacient.VyhledatCizinceDleCislaPojistenceStr(xmlUser, xmlData, out xmlOutput);
        [ComVisible(true)]
        public int VyhledatCizinceDleCislaObcanskehoPrukazuXml(IStream xmlUser, IStream xmlData, IStream xmlOutput) => Isin.Pacient.VyhledatCizinceDleCislaObcanskehoPrukazuXml(xmlUser, xmlData, xmlOutput);

        [ComVisible(true)]
        public int VyhledatCizinceDleCislaObcanskehoPrukazuStr(string xmlUser, string xmlData, out string xmlOutput) => Isin.Pacient.VyhledatCizinceDleCislaObcanskehoPrukazuStr(xmlUser, xmlData, out xmlOutput);
        [ComVisible(true)]
        public int VyhledatCizinceDleCislaPasuXml(IStream xmlUser, IStream xmlData, IStream xmlOutput) => Isin.Pacient.VyhledatCizinceDleCislaPasuXml(xmlUser, xmlData, xmlOutput);

        [ComVisible(true)]
        public int VyhledatCizinceDleCislaPasuStr(string xmlUser, string xmlData, out string xmlOutput) => Isin.Pacient.VyhledatCizinceDleCislaPasuStr(xmlUser, xmlData, out xmlOutput);
        [ComVisible(true)]
        public int VyhledatMePacientyXml(IStream xmlUser, IStream xmlData, IStream xmlOutput) => Isin.Pacient.VyhledatMePacientyXml(xmlUser, xmlData, xmlOutput);

        [ComVisible(true)]
        public int VyhledatMePacientyStr(string xmlUser, string xmlData, out string xmlOutput) => Isin.Pacient.VyhledatMePacientyStr(xmlUser, xmlData, out xmlOutput);
        [ComVisible(true)]
        public int OsobaNesplnujePodminkyTestovaniXml(IStream xmlUser, IStream xmlData, IStream xmlOutput) => Isin.Pacient.OsobaNesplnujePodminkyTestovaniXml(xmlUser, xmlData, xmlOutput);

        [ComVisible(true)]
        public int OsobaNesplnujePodminkyTestovaniStr(string xmlUser, string xmlData, out string xmlOutput) => Isin.Pacient.OsobaNesplnujePodminkyTestovaniStr(xmlUser, xmlData, out xmlOutput);
        /// <summary>
        /// These four are declared as Xml, Xml, Str, Str rather than in Xml/Str pairs. Under
        /// AutoDual that declaration order is the interface order, so edits must keep it.
        /// </summary>
        [ComVisible(true)]
        public int VyhledatSeznamDleJmenoPrijmeniRcXml(IStream xmlUser, IStream xmlData, IStream xmlOutput) => Isin.Pacient.VyhledatSeznamDleJmenoPrijmeniRcXml(xmlUser, xmlData, xmlOutput);

        [ComVisible(true)]
        public int VyhledatSeznamDleJmenoPrijmeniDatumNarozeniXml(IStream xmlUser, IStream xmlData, IStream xmlOutput) => Isin.Pacient.VyhledatSeznamDleJmenoPrijmeniDatumNarozeniXml(xmlUser, xmlData, xmlOutput);

        [ComVisible(true)]
        public int VyhledatSeznamDleJmenoPrijmeniRcStr(string xmlUser, string xmlData, out string xmlOutput) => Isin.Pacient.VyhledatSeznamDleJmenoPrijmeniRcStr(xmlUser, xmlData, out xmlOutput);

        [ComVisible(true)]
        public int VyhledatSeznamDleJmenoPrijmeniDatumNarozeniStr(string xmlUser, string xmlData, out string xmlOutput) => Isin.Pacient.VyhledatSeznamDleJmenoPrijmeniDatumNarozeniStr(xmlUser, xmlData, out xmlOutput);

        /// <summary>
        /// This is another update call on Isin.Pacient. As with the searches, the int result and
        /// the output come straight from the callee.
        /// </summary>
        [ComVisible(true)]
        public int AktualizujCisloPojistenceXml(IStream xmlUser, IStream xmlData, IStream xmlOutput) => Isin.Pacient.AktualizujCisloPojistenceXml(xmlUser, xmlData, xmlOutput);

        [ComVisible(true)]
        public int AktualizujCisloPojistenceStr(string xmlUser, string xmlData, out string xmlOutput) => Isin.Pacient.AktualizujCisloPojistenceStr(xmlUser, xmlData, out xmlOutput);
        /// <summary>
        /// This is the last Pacient pair and has the same three-argument shape as the rest of the
        /// region.
        /// </summary>
        [ComVisible(true)]
        public int VyhledatDleNiaBsiXml(IStream xmlUser, IStream xmlData, IStream xmlOutput) => Isin.Pacient.VyhledatDleNiaBsiXml(xmlUser, xmlData, xmlOutput);
        [ComVisible(true)]
        public int VyhledatDleNiaBsiStr(string xmlUser, string xmlData, out string xmlOutput) => Isin.Pacient.VyhledatDleNiaBsiStr(xmlUser, xmlData, out xmlOutput);

        #endregion


        #region Vakcinace
        /// <summary>
        /// Operations in this region forward xmlUser, xmlData and the output to the method of the
        /// same name on Isin.Vakcinace, except NacistKontraindikaceDocasnePacientaXml at the end.
        /// </summary>
        [ComVisible(true)]
        public int NacistVakcinaciDleIdXml(IStream xmlUser, IStream xmlData, IStream xmlOutput) => Isin.Vakcinace.NacistVakcinaciDleIdXml(xmlUser, xmlData, xmlOutput);

        [ComVisible(true)]
        public int NacistVakcinaciDleIdStr(string xmlUser, string xmlData, out string xmlOutput) => Isin.Vakcinace.NacistVakcinaciDleIdStr(xmlUser, xmlData, out xmlOutput);
        [ComVisible(true)]
        public int NacistVakcinacePacientaXml(IStream xmlUser, IStream xmlData, IStream xmlOutput) => Isin.Vakcinace.NacistVakcinacePacientaXml(xmlUser, xmlData, xmlOutput);

        [ComVisible(true)]
        public int NacistVakcinacePacientaStr(string xmlUser, string xmlData, out string xmlOutput) => Isin.Vakcinace.NacistVakcinacePacientaStr(xmlUser, xmlData, out xmlOutput);
        [ComVisible(true)]
        public int NacistMojeOckovaniXml(IStream xmlUser, IStream xmlData, IStream xmlOutput) => Isin.Vakcinace.NacistMojeOckovaniXml(xmlUser, xmlData, xmlOutput);

        [ComVisible(true)]
        public int NacistMojeOckovaniStr(string xmlUser, string xmlData, out string xmlOutput) => Isin.Vakcinace.NacistMojeOckovaniStr(xmlUser, xmlData, out xmlOutput);
        /// <summary>
        /// Deletions use the same pass-through as reads. Nothing here confirms or checks the
        /// request before Isin.Vakcinace receives it.
        /// </summary>
        [ComVisible(true)]
        public int SmazatDavkuXml(IStream xmlUser, IStream xmlData, IStream xmlOutput) => Isin.Vakcinace.SmazatDavkuXml(xmlUser, xmlData, xmlOutput);

        [ComVisible(true)]
        public int SmazatDavkuStr(string xmlUser, string xmlData, out string xmlOutput) => Isin.Vakcinace.SmazatDavkuStr(xmlUser, xmlData, out xmlOutput);
        /// <summary>
        /// Create-or-update operations, like the delete above, hand the request straight to the
        /// callee; the int reports its outcome.
        /// </summary>
        [ComVisible(true)]
        public int VytvorNeboZmenVakcinaciXml(IStream xmlUser, IStream xmlData, IStream xmlOutput) => Isin.Vakcinace.VytvorNeboZmenVakcinaciXml(xmlUser, xmlData, xmlOutput);

        [ComVisible(true)]
        public int VytvorNeboZmenVakcinaciStr(string xmlUser, string xmlData, out string xmlOutput) => Isin.Vakcinace.VytvorNeboZmenVakcinaciStr(xmlUser, xmlData, out xmlOutput);
        [ComVisible(true)]
        public int VytvorNeboZmenDavkuXml(IStream xmlUser, IStream xmlData, IStream xmlOutput) => Isin.Vakcinace.VytvorNeboZmenDavkuXml(xmlUser, xmlData, xmlOutput);

        [ComVisible(true)]
        public int VytvorNeboZmenDavkuStr(string xmlUser, string xmlData, out string xmlOutput) => Isin.Vakcinace.VytvorNeboZmenDavkuStr(xmlUser, xmlData, out xmlOutput);
        [ComVisible(true)]
        public int ZmenStavVakcinaceXml(IStream xmlUser, IStream xmlData, IStream xmlOutput) => Isin.Vakcinace.ZmenStavVakcinaceXml(xmlUser, xmlData, xmlOutput);

        [ComVisible(true)]
        public int ZmenStavVakcinaceStr(string xmlUser, string xmlData, out string xmlOutput) => Isin.Vakcinace.ZmenStavVakcinaceStr(xmlUser, xmlData, out xmlOutput);
        /// <summary>
        /// The Xml and Str variants of this pair call the matching Isin.Vakcinace methods. Check both
        /// targets when changing either.
        /// </summary>
        [ComVisible(true)]
        public int NacistOckovaciPrukazPdfXml(IStream xmlUser, IStream xmlData, IStream xmlOutput) => Isin.Vakcinace.NacistOckovaciPrukazPdfXml(xmlUser, xmlData, xmlOutput);

        [ComVisible(true)]
        public int NacistOckovaciPrukazPdfStr(string xmlUser, string xmlData, out string xmlOutput) => Isin.Vakcinace.NacistOckovaciPrukazPdfStr(xmlUser, xmlData, out xmlOutput);

        /// <summary>
        /// This certificate pair forwards to Isin.Vakcinace under identical names, so the Xml and
        /// Str targets can be found by the COM name.
        /// </summary>
        [ComVisible(true)]
        public int NacistVakcinaceCertifikatPdfXml(IStream xmlUser, IStream xmlData, IStream xmlOutput) => Isin.Vakcinace.NacistVakcinaceCertifikatPdfXml(xmlUser, xmlData, xmlOutput);

        [ComVisible(true)]
        public int NacistVakcinaceCertifikatPdfStr(string xmlUser, string xmlData, out string xmlOutput) => Isin.Vakcinace.NacistVakcinaceCertifikatPdfStr(xmlUser, xmlData, out xmlOutput);
        /// <summary>
        /// The operations from here through OdebratPacientaZOckovacihoSeznamu add to, check,
        /// reschedule and remove entries through Isin.Vakcinace. Each one is a direct pass-through
        /// with no shared state in this class.
        /// </summary>
        [ComVisible(true)]
        public int PridatNaOckovaciSeznamXml(IStream xmlUser, IStream xmlData, IStream xmlOutput) => Isin.Vakcinace.PridatNaOckovaciSeznamXml(xmlUser, xmlData, xmlOutput);

        [ComVisible(true)]
        public int PridatNaOckovaciSeznamStr(string xmlUser, string xmlData, out string xmlOutput) => Isin.Vakcinace.PridatNaOckovaciSeznamStr(xmlUser, xmlData, out xmlOutput);
        [ComVisible(true)]
        public int JeMoznePridatPacientaNaOckovaciSeznamXml(IStream xmlUser, IStream xmlData, IStream xmlOutput) => Isin.Vakcinace.JeMoznePridatPacientaNaOckovaciSeznamXml(xmlUser, xmlData, xmlOutput);

        [ComVisible(true)]
        public int JeMoznePridatPacientaNaOckovaciSeznamStr(string xmlUser, string xmlData, out string xmlOutput) => Isin.Vakcinace.JeMoznePridatPacientaNaOckovaciSeznamStr(xmlUser, xmlData, out xmlOutput);
        [ComVisible(true)]
        public int ZmenitDatumPlanovanehoOckovaniXml(IStream xmlUser, IStream xmlData, IStream xmlOutput) => Isin.Vakcinace.ZmenitDatumPlanovanehoOckovaniXml(xmlUser, xmlData, xmlOutput);

        [ComVisible(true)]
        public int ZmenitDatumPlanovanehoOckovaniStr(string xmlUser, string xmlData, out string xmlOutput) => Isin.Vakcinace.ZmenitDatumPlanovanehoOckovaniStr(xmlUser, xmlData, out xmlOutput);
        [ComVisible(true)]
        public int OdebratPacientaZOckovacihoSeznamuXml(IStream xmlUser, IStream xmlData, IStream xmlOutput) => Isin.Vakcinace.OdebratPacientaZOckovacihoSeznamuXml(xmlUser, xmlData, xmlOutput);

        [ComVisible(true)]
        public int OdebratPacientaZOckovacihoSeznamuStr(string xmlUser, string xmlData, out string xmlOutput) => Isin.Vakcinace.OdebratPacientaZOckovacihoSeznamuStr(xmlUser, xmlData, out xmlOutput);
        [ComVisible(true)]
        public int NacistPacientyNaOckovacimSeznamuXml(IStream xmlUser, IStream xmlData, IStream xmlOutput) => Isin.Vakcinace.NacistPacientyNaOckovacimSeznamuXml(xmlUser, xmlData, xmlOutput);

        [ComVisible(true)]
        public int NacistPacientyNaOckovacimSeznamuStr(string xmlUser, string xmlData, out string xmlOutput) => Isin.Vakcinace.NacistPacientyNaOckovacimSeznamuStr(xmlUser, xmlData, out xmlOutput);
        /// <summary>
        /// List reads such as this one take xmlData like every other Vakcinace call, even where
        /// they may need few inputs, because the class keeps one signature shape per region.
        /// </summary>
        [ComVisible(true)]
        public int NacistMojePacientyOckovaniCovid19Xml(IStream xmlUser, IStream xmlData, IStream xmlOutput) => Isin.Vakcinace.NacistMojePacientyOckovaniCovid19Xml(xmlUser, xmlData, xmlOutput);

        [ComVisible(true)]
        public int NacistMojePacientyOckovaniCovid19Str(string xmlUser, string xmlData, out string xmlOutput) => Isin.Vakcinace.NacistMojePacientyOckovaniCovid19Str(xmlUser, xmlData, out xmlOutput);
        [ComVisible(true)]
        public int SeznamRegistraciARezervaciXml(IStream xmlUser, IStream xmlData, IStream xmlOutput) => Isin.Vakcinace.SeznamRegistraciARezervaciXml(xmlUser, xmlData, xmlOutput);

        [ComVisible(true)]
        public int SeznamRegistraciARezervaciStr(string xmlUser, string xmlData, out string xmlOutput) => Isin.Vakcinace.SeznamRegistraciARezervaciStr(xmlUser, xmlData, out xmlOutput);
        /// <summary>
        /// The Kontraindikace create, delete and read pairs that follow come in two sets: one set,
        /// and a second set whose names carry Docasn, which mirrors the first.
        /// </summary>
        [ComVisible(true)]
        public int VytvorKontraindikaciXml(IStream xmlUser, IStream xmlData, IStream xmlOutput) => Isin.Vakcinace.VytvorKontraindikaciXml(xmlUser, xmlData, xmlOutput);

        [ComVisible(true)]
        public int VytvorKontraindikaciStr(string xmlUser, string xmlData, out string xmlOutput) => Isin.Vakcinace.VytvorKontraindikaciStr(xmlUser, xmlData, out xmlOutput);
        [ComVisible(true)]
        public int SmazKontraindikaciXml(IStream xmlUser, IStream xmlData, IStream xmlOutput) => Isin.Vakcinace.SmazKontraindikaciXml(xmlUser, xmlData, xmlOutput);

        [ComVisible(true)]
        public int SmazKontraindikaciStr(string xmlUser, string xmlData, out string xmlOutput) => Isin.Vakcinace.SmazKontraindikaciStr(xmlUser, xmlData, out xmlOutput);
        [ComVisible(true)]
        public int NacistKontraindikacePacientaXml(IStream xmlUser, IStream xmlData, IStream xmlOutput) => Isin.Vakcinace.NacistKontraindikacePacientaXml(xmlUser, xmlData, xmlOutput);

        [ComVisible(true)]
        public int NacistKontraindikacePacientaStr(string xmlUser, string xmlData, out string xmlOutput) => Isin.Vakcinace.NacistKontraindikacePacientaStr(xmlUser, xmlData, out xmlOutput);
        [ComVisible(true)]
        public int VytvorKontraindikaciDocasnouXml(IStream xmlUser, IStream xmlData, IStream xmlOutput) => Isin.Vakcinace.VytvorKontraindikaciDocasnouXml(xmlUser, xmlData, xmlOutput);

        [ComVisible(true)]
        public int VytvorKontraindikaciDocasnouStr(string xmlUser, string xmlData, out string xmlOutput) => Isin.Vakcinace.VytvorKontraindikaciDocasnouStr(xmlUser, xmlData, out xmlOutput);
        [ComVisible(true)]
        public int SmazKontraindikaciDocasnouXml(IStream xmlUser, IStream xmlData, IStream xmlOutput) => Isin.Vakcinace.SmazKontraindikaciDocasnouXml(xmlUser, xmlData, xmlOutput);

        [ComVisible(true)]
        public int SmazKontraindikaciDocasnouStr(string xmlUser, string xmlData, out string xmlOutput) => Isin.Vakcinace.SmazKontraindikaciDocasnouStr(xmlUser, xmlData, out xmlOutput);
        /// <summary>
        /// Forwards to Isin.Vakcinace.NacistKontraindikaceDocasnePacientXml, whose name ends in
        /// Pacient rather than Pacienta. The Str form below calls a target spelled like its own
        /// name.
        /// </summary>
        [ComVisible(true)]
        public int NacistKontraindikaceDocasnePacientaXml(IStream xmlUser, IStream xmlData, IStream xmlOutput) => Isin.Vakcinace.NacistKontraindikaceDocasnePacientXml(xmlUser, xmlData, xmlOutput);

        [ComVisible(true)]
        public int NacistKontraindikaceDocasnePacientaStr(string xmlUser, string xmlData, out string xmlOutput) => Isin.Vakcinace.NacistKontraindikaceDocasnePacientaStr(xmlUser, xmlData, out xmlOutput);
        #endregion

        /// <summary>
        /// Status calls Isin directly instead of going through one of its groups. Like the other
        /// two-argument calls, it needs only xmlUser.
        /// </summary>
        [ComVisible(true)]
        public int StatusXml(IStream xmlUser, IStream xmlOutput) => Isin.StatusXml(xmlUser, xmlOutput);
        [ComVisible(true)]
        public int StatusStr(string xmlUser, out string xmlOutput) => Isin.StatusStr(xmlUser, out xmlOutput);
        /// <summary>
        /// TestService also calls Isin directly, with the same two-argument Xml and Str shapes as
        /// Status.
        /// </summary>
        [Description("Načtení dat instituce.  Varianta parametr prostý text (string).")]
        [ComVisible(true)] public int TestServiceXml(IStream xmlUser, IStream xmlOutput) => Isin.TestServiceXml(xmlUser, xmlOutput);
        [Description("Načtení dat instituce.  Varianta parametr prostý text (string).")]
        [ComVisible(true)] public int TestServiceStr(string xmlUser, out string xmlOutput) => Isin.TestServiceStr(xmlUser, out xmlOutput);
    }
}
