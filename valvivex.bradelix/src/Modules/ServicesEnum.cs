/*
 * Each enum member names one remote operation and carries a ServiceSettings attribute with its
 * HTTP verb (Method) and route (Path). The code-list and registry entries also carry a Ucel text,
 * and Modul appears only on the code-list entries. Members are grouped by name prefix: code lists
 * first, then the KRP, KRZP, KRPZS, DU, ZADANKA, ELP, SZZ, KRO, NOTIFIKACE, TERMX and EZCA2
 * groups, and finally the repeats. Verb and path are not unique across members: several operations
 * share both, so the member itself, not its Path, is what tells one operation from another. With
 * no underlying type or explicit values given, members are int values numbered by declaration
 * order from zero.
 */
using System;

namespace valvivex.bradelix.Modules
{
	/// <summary>
	/// Hides this enum from COM even when the assembly as a whole is exposed to COM.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public enum ServicesEnum
	{
		/// <summary>
		/// This is member value 0. Each later member is one higher than the member before it, so
		/// inserting a member anywhere above another renumbers everything after it. That matters
		/// wherever a member is stored or passed as a number rather than by name.
		/// </summary>
		[ServiceSettings(Method = "POST", Path = "/ciselnik/druh_dokladu", Ucel = "Vyhledání údaje z číselníku za účelem aktualizace kmenových údajů.", Modul = "KRZP")]
		CISELNIK_DRUHDOKLADU,

		/// <summary>
		/// CISELNIK_STAT is value 1. It shares its Ucel text with every other code-list entry, so
		/// only Path and Modul vary within this run.
		/// </summary>
		[ServiceSettings(Method = "POST", Path = "/ciselnik/stat", Ucel = "Vyhledání údaje z číselníku za účelem aktualizace kmenových údajů.", Modul = "KRZP")]
		CISELNIK_STAT,

		/// <summary>
		/// Same verb and Ucel as its neighbours, so this entry differs from them only in the last
		/// path segment.
		/// </summary>
		[ServiceSettings(Method = "POST", Path = "/ciselnik/pohlavi", Ucel = "Vyhledání údaje z číselníku za účelem aktualizace kmenových údajů.", Modul = "KRZP")]
		CISELNIK_POHLAVI,

		/// <summary>
		/// The member name abbreviates, while the path spells out zdravotni_pojistovna. Search by
		/// the Path string, not by the name, when looking for a route.
		/// </summary>
		[ServiceSettings(Method = "POST", Path = "/ciselnik/zdravotni_pojistovna", Ucel = "Vyhledání údaje z číselníku za účelem aktualizace kmenových údajů.", Modul = "KRZP")]
		CISELNIK_ZP,

		/// <summary>
		/// Despite the DRUHDOKLADU_EU name, the path is /ciselnik/country_service_context, so the
		/// route cannot be derived from the member name.
		/// </summary>
		[ServiceSettings(Method = "POST", Path = "/ciselnik/country_service_context", Ucel = "Vyhledání údaje z číselníku za účelem aktualizace kmenových údajů.", Modul = "KRZP")]
		CISELNIK_DRUHDOKLADU_EU,

		/// <summary>
		/// Modul changes to KRPZS for this entry and the next three, through
		/// CISELNIK_TYP_ROZHODNUTI. The KRPZS code lists therefore sit between two runs of KRZP
		/// entries, and anything grouping by Modul gets them out of declaration order.
		/// </summary>
		[ServiceSettings(Method = "POST", Path = "/ciselnik/druh_pece", Ucel = "Vyhledání údaje z číselníku za účelem aktualizace kmenových údajů.", Modul = "KRPZS")]
		CISELNIK_DRUH_PECE,

		/// <summary>
		/// Still Modul KRPZS, same POST verb and Ucel as the rest of the code lists.
		/// </summary>
		[ServiceSettings(Method = "POST", Path = "/ciselnik/kategorie_pristrojove_techniky", Ucel = "Vyhledání údaje z číselníku za účelem aktualizace kmenových údajů.", Modul = "KRPZS")]
		CISELNIK_KATEGORIE_PT,

		/// <summary>
		/// Modul KRPZS, third of the four entries in that run.
		/// </summary>
		[ServiceSettings(Method = "POST", Path = "/ciselnik/spravni_organ", Ucel = "Vyhledání údaje z číselníku za účelem aktualizace kmenových údajů.", Modul = "KRPZS")]
		CISELNIK_SPRAVNI_ORGAN,

		/// <summary>
		/// Last KRPZS code list. The member after it returns to Modul KRZP.
		/// </summary>
		[ServiceSettings(Method = "POST", Path = "/ciselnik/typ_rozhodnuti", Ucel = "Vyhledání údaje z číselníku za účelem aktualizace kmenových údajů.", Modul = "KRPZS")]
		CISELNIK_TYP_ROZHODNUTI,

		/// <summary>
		/// Modul returns to KRZP from here to the end of the code-list run.
		/// </summary>
		[ServiceSettings(Method = "POST", Path = "/ciselnik/certifikovany_kurz", Ucel = "Vyhledání údaje z číselníku za účelem aktualizace kmenových údajů.", Modul = "KRZP")]
		CISELNIK_CERTIFIKOVANY_KURZ,

		/// <summary>
		/// KRZP code list under /ciselnik/komory, same Ucel as the others.
		/// </summary>
		[ServiceSettings(Method = "POST", Path = "/ciselnik/komory", Ucel = "Vyhledání údaje z číselníku za účelem aktualizace kmenových údajů.", Modul = "KRZP")]
		CISELNIK_KOMORY,

		/// <summary>
		/// KRZP code list under /ciselnik/obor.
		/// </summary>
		[ServiceSettings(Method = "POST", Path = "/ciselnik/obor", Ucel = "Vyhledání údaje z číselníku za účelem aktualizace kmenových údajů.", Modul = "KRZP")]
		CISELNIK_OBOR,

		/// <summary>
		/// KRZP code list under /ciselnik/specializace.
		/// </summary>
		[ServiceSettings(Method = "POST", Path = "/ciselnik/specializace", Ucel = "Vyhledání údaje z číselníku za účelem aktualizace kmenových údajů.", Modul = "KRZP")]
		CISELNIK_SPECIALIZACE,

		/// <summary>
		/// Path keeps the underscore spelling typ_vykonu_povolani, matching the snake-case style of
		/// the other /ciselnik routes.
		/// </summary>
		[ServiceSettings(Method = "POST", Path = "/ciselnik/typ_vykonu_povolani", Ucel = "Vyhledání údaje z číselníku za účelem aktualizace kmenových údajů.", Modul = "KRZP")]
		CISELNIK_TYP_VYKONU_POVOLANI,

		/// <summary>
		/// Fifteenth code-list entry, value 14. Counting the run as 0 to 14 puts KRP_HEALTH, just
		/// below, at value 15.
		/// </summary>
		[ServiceSettings(Method = "POST", Path = "/ciselnik/zakladni_kmen", Ucel = "Vyhledání údaje z číselníku za účelem aktualizace kmenových údajů.", Modul = "KRZP")]
		CISELNIK_ZAKLADNI_KMEN,

		//Služby KRP
		[ServiceSettings(Method = "GET", Path = "./krp/health")]
		KRP_HEALTH,

		/// <summary>
		/// From here the KRP operations carry Ucel but no Modul. KRP_HEALTH above, like every
		/// group's health entry except EZCA2's, has a Path beginning with "./" and no Ucel, while
		/// operation paths begin with "/".
		/// </summary>
		[ServiceSettings(Method = "POST", Path = "/notifikace/zalozit/odber", Ucel = "Odběr notifikace pro aktualizaci kmenových údajů pacienta v kartotéce AIS")]
		KRP_NOTIFIKACE_ZALOZIT_ODBER,

		/// <summary>
		/// One of only two members using DELETE. The other is KRPZS_NOTIFIKACE_ZRUSIT_ODBER, which
		/// has this same verb and path.
		/// </summary>
		[ServiceSettings(Method = "DELETE", Path = "/notifikace/zrusit/odber", Ucel = "Zrušení odběru notifikací")]
		KRP_NOTIFIKACE_ZRUSIT_ODBER,

		/// <summary>
		/// Subscription search uses POST on /notifikace/vyhledat/odber.
		/// KRPZS_NOTIFIKACE_VYHLEDAT_ODBER repeats this verb and path exactly.
		/// </summary>
		[ServiceSettings(Method = "POST", Path = "/notifikace/vyhledat/odber", Ucel = "Vyhledání aktivních notifikací")]
		KRP_NOTIFIKACE_VYHLEDAT_ODBER,

		/// <summary>
		/// Start of twelve /pacient/hledat/ searches, ending at KRP_HLEDAT_AIFOULOZENKA. All twelve
		/// share one Ucel string word for word, so Ucel cannot tell which search was meant.
		/// </summary>
		[ServiceSettings(Method = "POST", Path = "/pacient/hledat/uni", Ucel = "Uložení RID pacienta pro vedení zdravotnické dokumentace")]
		KRP_HLEDAT_UNI,

		/// <summary>
		/// Same verb and Ucel as the other /pacient/hledat/ searches; only the cizinec_cp segment
		/// differs.
		/// </summary>
		[ServiceSettings(Method = "POST", Path = "/pacient/hledat/cizinec_cp", Ucel = "Uložení RID pacienta pro vedení zdravotnické dokumentace")]
		KRP_HLEDAT_CIZINEC_CP,

		/// <summary>
		/// Search under /pacient/hledat/historie_pojisteni, shaped like the other KRP searches.
		/// </summary>
		[ServiceSettings(Method = "POST", Path = "/pacient/hledat/historie_pojisteni", Ucel = "Uložení RID pacienta pro vedení zdravotnické dokumentace")]
		KRP_HLEDAT_HISTORIE_POJISTENI,

		/// <summary>
		/// The member name shortens the path's historie_registrujicich_lekaru segment, so match on
		/// Path, not on the name.
		/// </summary>
		[ServiceSettings(Method = "POST", Path = "/pacient/hledat/historie_registrujicich_lekaru", Ucel = "Uložení RID pacienta pro vedení zdravotnické dokumentace")]
		KRP_HLEDAT_HISTORIE_REG_LEKARU,

		/// <summary>
		/// Search under /pacient/hledat/mapovani_rid.
		/// </summary>
		[ServiceSettings(Method = "POST", Path = "/pacient/hledat/mapovani_rid", Ucel = "Uložení RID pacienta pro vedení zdravotnické dokumentace")]
		KRP_HLEDAT_MAPOVANI_RID,

		/// <summary>
		/// Search under /pacient/hledat/doklady.
		/// </summary>
		[ServiceSettings(Method = "POST", Path = "/pacient/hledat/doklady", Ucel = "Uložení RID pacienta pro vedení zdravotnické dokumentace")]
		KRP_HLEDAT_DOKLADY,

		/// <summary>
		/// First of three name-based searches that differ only in the last part of the segment:
		/// _cp, _datum_narozeni and _rc.
		/// </summary>
		[ServiceSettings(Method = "POST", Path = "/pacient/hledat/jmeno_prijmeni_cp", Ucel = "Uložení RID pacienta pro vedení zdravotnické dokumentace")]
		KRP_HLEDAT_JMENO_PRIJMENI_CP,

		/// <summary>
		/// Name and date-of-birth variant of the searches in this run.
		/// </summary>
		[ServiceSettings(Method = "POST", Path = "/pacient/hledat/jmeno_prijmeni_datum_narozeni", Ucel = "Uložení RID pacienta pro vedení zdravotnické dokumentace")]
		KRP_HLEDAT_JMENO_PRIJMENI_DATUM_NAROZENI,

		/// <summary>
		/// Third name-based variant, ending in _rc.
		/// </summary>
		[ServiceSettings(Method = "POST", Path = "/pacient/hledat/jmeno_prijmeni_rc", Ucel = "Uložení RID pacienta pro vedení zdravotnické dokumentace")]
		KRP_HLEDAT_JMENO_PRIJMENI_RC,

		/// <summary>
		/// Search under /pacient/hledat/niabsi.
		/// </summary>
		[ServiceSettings(Method = "POST", Path = "/pacient/hledat/niabsi", Ucel = "Uložení RID pacienta pro vedení zdravotnické dokumentace")]
		KRP_HLEDAT_NIABSI,

		/// <summary>
		/// Search under /pacient/hledat/rid.
		/// </summary>
		[ServiceSettings(Method = "POST", Path = "/pacient/hledat/rid", Ucel = "Uložení RID pacienta pro vedení zdravotnické dokumentace")]
		KRP_HLEDAT_RID,

		/// <summary>
		/// Last of the twelve searches sharing the /pacient/hledat/ prefix and one Ucel.
		/// </summary>
		[ServiceSettings(Method = "POST", Path = "/pacient/hledat/aifoulozenka", Ucel = "Uložení RID pacienta pro vedení zdravotnické dokumentace")]
		KRP_HLEDAT_AIFOULOZENKA,

		/// <summary>
		/// Uses a /pacient/generovat/ route, unlike the hledat searches above.
		/// </summary>
		[ServiceSettings(Method = "POST", Path = "/pacient/generovat/docasny_rid", Ucel = "Získání DRID pro evidenci osob")]
		KPR_GENEROVAT_DOCASNY_RID,

		/// <summary>
		/// Same /pacient/.../docasny_rid tail as the entry above, but under priradit instead of
		/// generovat.
		/// </summary>
		[ServiceSettings(Method = "POST", Path = "/pacient/priradit/docasny_rid", Ucel = "Přiřazení DRID dané osobě")]
		KRP_PRIRADIT_DOCASNY_RID,

		/// <summary>
		/// POST to /pacient/zalozit/pacient, with its own Ucel.
		/// </summary>
		[ServiceSettings(Method = "POST", Path = "/pacient/zalozit/pacient", Ucel = "Založení nového cizince")]
		KRP_ZALOZIT_PACIENT,

		/// <summary>
		/// POST to /pacient/zmenit/pacient. Note that a change is sent with POST here, while SZZ
		/// changes use PUT.
		/// </summary>
		[ServiceSettings(Method = "POST", Path = "/pacient/zmenit/pacient", Ucel = "Aktualizace kmenových údajů pacienta v KRP")]
		KRP_ZMENIT_PACIENT,

		/// <summary>
		/// POST to /pacient/zruseni/zadost.
		/// </summary>
		[ServiceSettings(Method = "POST", Path = "/pacient/zruseni/zadost", Ucel = "Návrh na zrušení záznamu pacienta z KRP")]
		KRP_ZRUSIT_ZADOST,

		/// <summary>
		/// POST to /pacient/reklamuj/udaj. The KRZP and KRPZS groups have entries with the same
		/// reklamuj/udaj tail under their own path roots.
		/// </summary>
		[ServiceSettings(Method = "POST", Path = "/pacient/reklamuj/udaj", Ucel = "Reklamace údaje pacienta v KRP")]
		KRP_REKLAMUJ_UDAJ,

		/// <summary>
		/// The request path uses the segment ztotoznihromadne, while the two result paths below use
		/// ztotoznenihromadne. All three share one Ucel.
		/// </summary>
		[ServiceSettings(Method = "POST", Path = "/pacient/ztotoznihromadne/zadost", Ucel = "Hromadná aktualizace kmenových údajů pacientů v kartotéce AIS")]
		KRP_ZTOTOZNIHROMADNE_ZADOST,

		/// <summary>
		/// Results path. Same verb and Ucel as the request entry above.
		/// </summary>
		[ServiceSettings(Method = "POST", Path = "/pacient/ztotoznenihromadne/vysledky", Ucel = "Hromadná aktualizace kmenových údajů pacientů v kartotéce AIS")]
		KRP_ZTOTOZNIHROMADNE_VYSLEDKY,

		/// <summary>
		/// Extends the results path above by the segment /soubor, with the same verb and Ucel.
		/// </summary>
		[ServiceSettings(Method = "POST", Path = "/pacient/ztotoznenihromadne/vysledky/soubor", Ucel = "Hromadná aktualizace kmenových údajů pacientů v kartotéce AIS")]
		KRP_ZTOTOZNIHROMADNE_VYSLEDKY_FILE,

		/// <summary>
		/// Last KRP member. The KRZP group follows, starting with its health entry.
		/// </summary>
		[ServiceSettings(Method = "POST", Path = "/pacient/slouceni/zadost", Ucel = "Sloučení duplicitního pacienta v KRP")]
		KRP_SLOUCENI_ZADOST,

		//Služby KRZP
		[ServiceSettings(Method = "GET", Path = "./krzp/health")]
		KRZP_HEALTH_CHECK,

		/// <summary>
		/// KRZP's subscription route is /notifikace/zalozit without the /odber tail that KRP and
		/// KRPZS use.
		/// </summary>
		[ServiceSettings(Method = "POST", Path = "/notifikace/zalozit", Ucel = "Odběr notifikace pro aktualizaci kmenových údajů pacienta v kartotéce AIS")]
		KRZP_NOTIFIKACE_ZALOZIT_ODBER,

		/// <summary>
		/// Cancelling here uses POST on /notifikace/zrusit, while the KRP and KRPZS cancels use
		/// DELETE. The verb for the same kind of action cannot be inferred across groups.
		/// </summary>
		[ServiceSettings(Method = "POST", Path = "/notifikace/zrusit", Ucel = "Zrušení odběru notifikací")]
		KRZP_NOTIFIKACE_ZRUSIT_ODBER,

		/// <summary>
		/// Subscription search path is /notifikace/stav, not /notifikace/vyhledat/odber as in KRP
		/// and KRPZS.
		/// </summary>
		[ServiceSettings(Method = "POST", Path = "/notifikace/stav", Ucel = "Vyhledání aktivních notifikací")]
		KRZP_NOTIFIKACE_VYHLEDAT_ODBER,

		/// <summary>
		/// The member name ends in KRZP, but the path segment is krzpid.
		/// </summary>
		[ServiceSettings(Method = "POST", Path = "/pracovnik/hledat/krzpid", Ucel = "Vyhledání pracovníka a zaměstnavatele v KRZP pro aktualizaci v AIS")]
		KRZP_HLEDAT_KRZP,

		/// <summary>
		/// The path segment is camelCase (jmenoPrijmeniDatumNarozeni), while KRP's similar search
		/// uses underscores.
		/// </summary>
		[ServiceSettings(Method = "POST", Path = "/pracovnik/hledat/jmenoPrijmeniDatumNarozeni", Ucel = "Vyhledání pracovníka a zaměstnavatele v KRZP pro aktualizaci v AIS")]
		KRZP_HLEDAT_JMENO_PRIJMENI_DATUM_NAROZENI,

		/// <summary>
		/// Search under /pracovnik/hledat/personalistika, with the same Ucel as the other KRZP
		/// searches.
		/// </summary>
		[ServiceSettings(Method = "POST", Path = "/pracovnik/hledat/personalistika", Ucel = "Vyhledání pracovníka a zaměstnavatele v KRZP pro aktualizaci v AIS")]
		KRZP_HLEDAT_PERSONALISTIKA,

		/// <summary>
		/// Last of four KRZP searches sharing one Ucel.
		/// </summary>
		[ServiceSettings(Method = "POST", Path = "/pracovnik/hledat/zamestnavatel", Ucel = "Vyhledání pracovníka a zaměstnavatele v KRZP pro aktualizaci v AIS")]
		KRZP_HLEDAT_ZAMESTNAVATEL,

		/// <summary>
		/// Same reklamuj/udaj tail as KRP_REKLAMUJ_UDAJ, but under /pracovnik.
		/// </summary>
		[ServiceSettings(Method = "POST", Path = "/pracovnik/reklamuj/udaj", Ucel = "Reklamace údaje v KRZP")]
		KRZP_REKLAMUJ_UDAJ,

		//Služby KRPZS
		[ServiceSettings(Method = "GET", Path = "./krpzs/health")]
		KRPZS_HEALTH,

		/// <summary>
		/// The KRPZS notification entries here and in the next two members repeat the KRP ones
		/// exactly in verb, path and Ucel. Only the member distinguishes them.
		/// </summary>
		[ServiceSettings(Method = "POST", Path = "/notifikace/zalozit/odber", Ucel = "Odběr notifikace pro aktualizaci kmenových údajů pacienta v kartotéce AIS")]
		KRPZS_NOTIFIKACE_ZALOZIT_ODBER,

		/// <summary>
		/// The second DELETE member, identical in verb and path to KRP_NOTIFIKACE_ZRUSIT_ODBER.
		/// </summary>
		[ServiceSettings(Method = "DELETE", Path = "/notifikace/zrusit/odber", Ucel = "Zrušení odběru notifikací")]
		KRPZS_NOTIFIKACE_ZRUSIT_ODBER,

		/// <summary>
		/// Same verb, path and Ucel as KRP_NOTIFIKACE_VYHLEDAT_ODBER.
		/// </summary>
		[ServiceSettings(Method = "POST", Path = "/notifikace/vyhledat/odber", Ucel = "Vyhledání aktivních notifikací")]
		KRPZS_NOTIFIKACE_VYHLEDAT_ODBER,

		/// <summary>
		/// KRPZS paths start with a capital P (/Poskytovatel), as written. The Ucel text is the
		/// same string used by the KRZP searches.
		/// </summary>
		[ServiceSettings(Method = "POST", Path = "/Poskytovatel/hledat/ico", Ucel = "Vyhledání pracovníka a zaměstnavatele v KRZP pro aktualizaci v AIS")]
		KRPZS_HLEDAT_ICO,

		/// <summary>
		/// Second /Poskytovatel/hledat search, same Ucel as the first.
		/// </summary>
		[ServiceSettings(Method = "POST", Path = "/Poskytovatel/hledat/misto", Ucel = "Vyhledání pracovníka a zaměstnavatele v KRZP pro aktualizaci v AIS")]
		KRPZS_HLEDAT_MISTO,

		/// <summary>
		/// Third /Poskytovatel/hledat search, same Ucel.
		/// </summary>
		[ServiceSettings(Method = "POST", Path = "/Poskytovatel/hledat/nazev", Ucel = "Vyhledání pracovníka a zaměstnavatele v KRZP pro aktualizaci v AIS")]
		KRPZS_HLEDAT_NAZEV,

		/// <summary>
		/// Shares its Ucel string with KRZP_REKLAMUJ_UDAJ, though the path root differs.
		/// </summary>
		[ServiceSettings(Method = "POST", Path = "/Poskytovatel/reklamuj/udaj", Ucel = "Reklamace údaje v KRZP")]
		KRPZS_REKLAMUJ_UDAJ,

		/// <summary>
		/// Last KRPZS member. It has its own Ucel, not shared with any other member.
		/// </summary>
		[ServiceSettings(Method = "POST", Path = "/Poskytovatel/nastavit/urlpronotifikace", Ucel = "Nastavení URL pro notifikace poskytovatele")]
		KRPZS_NASTAVIT_URLPRONOTIFIKACE,

		//Dočasné úložiště
		[ServiceSettings(Method = "GET", Path = "./docasneUloziste/health")]
		DU_HEALTH_CHECK,

		/// <summary>
		/// From this group on, no member sets Ucel or Modul, so only Method and Path are available
		/// for them.
		/// </summary>
		[ServiceSettings(Method = "POST", Path = "/Zasilka/UlozZasilku")]
		DU_ZASILKA_ULOZIT_ZASILKU,

		/// <summary>
		/// The only member whose path uses a numbered placeholder, {0}. Other parameterised paths
		/// use named ones such as {id}, {kod} and {verze}.
		/// </summary>
		[ServiceSettings(Method = "GET", Path = "/Zasilka/DejZasilku/{0}")]
		DU_ZASILKA_DEJ_ZASILKU,

		/// <summary>
		/// POST search with no placeholder in the path.
		/// </summary>
		[ServiceSettings(Method = "POST", Path = "/Zasilka/VyhledejZasilku")]
		DU_ZASILKA_VYHLEDAT_ZASILKU,

		/// <summary>
		/// Path carries a query string with two named placeholders, {id} and {verze}, so route and
		/// query both live in the one Path value.
		/// </summary>
		[ServiceSettings(Method = "PATCH", Path = "/Zasilka/ZneplatniZasilku?Id={id}&VerzeRadku={verze}")]
		DU_ZASILKA_ZNEPLATNIT_ZASILKU,

		/// <summary>
		/// Same query shape as the entry above, but with PUT instead of PATCH.
		/// </summary>
		[ServiceSettings(Method = "PUT", Path = "/Zasilka/ZmenZasilku?Id={id}&VerzeRadku={verze}")]
		DU_ZASILKA_ZMENIT_ZASILKU,

		/// <summary>
		/// PATCH with no placeholder, so nothing is substituted into this path.
		/// </summary>
		[ServiceSettings(Method = "PATCH", Path = "/Zasilka/PotvrdVyzvednutiZasilky")]
		DU_ZASILKA_POTVRD_ZASILKU,

		//eŽádanka
		[ServiceSettings(Method = "GET", Path = "./eZadanky/health")]
		ZADANKA_HEALTH_CHECK,

		/// <summary>
		/// Saving is a POST to the bare /zadanka root. The searches below add a segment to that
		/// root.
		/// </summary>
		[ServiceSettings(Method = "POST", Path = "/zadanka")]
		ZADANKA_ULOZIT,

		/// <summary>
		/// POST search on /zadanka/vyhledat.
		/// </summary>
		[ServiceSettings(Method = "POST", Path = "/zadanka/vyhledat")]
		ZADANKA_VYHLEDAT,

		/// <summary>
		/// A second search, differing from the one above only in the segment vyhledatAktivni.
		/// </summary>
		[ServiceSettings(Method = "POST", Path = "/zadanka/vyhledatAktivni")]
		ZADANKA_VYHLEDAT_AKTIVNI,

		/// <summary>
		/// First of five PATCH state changes shaped /zadanka/{id}/&lt;action&gt;, ending at
		/// ZADANKA_VYRID.
		/// </summary>
		[ServiceSettings(Method = "PATCH", Path = "/zadanka/{id}/stornovat")]
		ZADANKA_STORNOVAT,

		/// <summary>
		/// PATCH state change under /zadanka/{id}/prijmout.
		/// </summary>
		[ServiceSettings(Method = "PATCH", Path = "/zadanka/{id}/prijmout")]
		ZADANKA_PRIJMOUT,

		/// <summary>
		/// PATCH state change under /zadanka/{id}/zaznacitNeproveditelnost.
		/// </summary>
		[ServiceSettings(Method = "PATCH", Path = "/zadanka/{id}/zaznacitNeproveditelnost")]
		ZADANKA_ZAZNAC_NEPROVEDITELNOST,

		/// <summary>
		/// PATCH state change under /zadanka/{id}/vratitDoObehu.
		/// </summary>
		[ServiceSettings(Method = "PATCH", Path = "/zadanka/{id}/vratitDoObehu")]
		ZADANKA_VRAT_DO_OBEHU,

		/// <summary>
		/// Last of the five PATCH state changes.
		/// </summary>
		[ServiceSettings(Method = "PATCH", Path = "/zadanka/{id}/vyridit")]
		ZADANKA_VYRID,

		/// <summary>
		/// Code referencing this member gets an Obsolete warning with this message. Its path root,
		/// /eZadanka, also differs from the /zadanka root of its neighbours. Removing the member
		/// instead would shift the value of every later member down by one.
		/// </summary>
		[Obsolete("Operace není v API eŽádanky v2 podporována.")]
		[ServiceSettings(Method = "PATCH", Path = "/eZadanka/UpravZadanku")]
		ZADANKA_UPRAVIT,

		/// <summary>
		/// Loading by {id} is a POST here, while ELP_RO_NACIST loads with GET.
		/// </summary>
		[ServiceSettings(Method = "POST", Path = "/zadanka/{id}/nacist")]
		ZADANKA_NACIST,

		/// <summary>
		/// The PDF route /v1/display is outside the /zadanka root used by the rest of this group.
		/// </summary>
		[ServiceSettings(Method = "POST", Path = "/v1/display")]
		ZADANKA_PDF,

		//eElektronické posudky
		[ServiceSettings(Method = "GET", Path = "./elektronickePosudky/health")]
		ELP_HEALTH_CHECK,

		/// <summary>
		/// The same GET path as SZZ_CISELNIKY_SEZNAM. Only the group prefix in the member name
		/// separates them.
		/// </summary>
		[ServiceSettings(Method = "GET", Path = "/ciselniky")]
		ELP_CISELNIKY_SEZNAM,

		/// <summary>
		/// The {kod} placeholder is used only here and in SZZ_CISELNIK_OBSAH.
		/// </summary>
		[ServiceSettings(Method = "GET", Path = "/ciselniky/{kod}/polozky")]
		ELP_CISELNIK_OBSAH,

		/// <summary>
		/// The invalidate operation is declared before load and create. Declaration order here is
		/// not grouped by verb.
		/// </summary>
		[ServiceSettings(Method = "PATCH", Path = "/posudky/ridicskeOpravneni/{id}/zneplatnit")]
		ELP_RO_ZNEPLATNIT,

		/// <summary>
		/// GET by {id}. The pdf and historie entries below append one segment to this path.
		/// </summary>
		[ServiceSettings(Method = "GET", Path = "/posudky/ridicskeOpravneni/{id}")]
		ELP_RO_NACIST,

		/// <summary>
		/// The path keeps a trailing slash, which the sibling paths in this run do not have. Any
		/// exact string comparison has to include it.
		/// </summary>
		[ServiceSettings(Method = "POST", Path = "/posudky/ridicskeOpravneni/")]
		ELP_RO_ZALOZIT,

		/// <summary>
		/// POST search on the ridicskeOpravneni root.
		/// </summary>
		[ServiceSettings(Method = "POST", Path = "/posudky/ridicskeOpravneni/vyhledat")]
		ELP_RO_VYHLEDAT,

		/// <summary>
		/// GET on /posudky/ridicskeOpravneni/{id}/pdf.
		/// </summary>
		[ServiceSettings(Method = "GET", Path = "/posudky/ridicskeOpravneni/{id}/pdf")]
		ELP_RO_PDF,

		/// <summary>
		/// GET on the same {id} path with /historie appended.
		/// </summary>
		[ServiceSettings(Method = "GET", Path = "/posudky/ridicskeOpravneni/{id}/historie")]
		ELP_RO_HISTORIE,

		/// <summary>
		/// POST to the deeper /zalozeni/opravneni route, without an {id} placeholder.
		/// </summary>
		[ServiceSettings(Method = "POST", Path = "/posudky/ridicskeOpravneni/zalozeni/opravneni")]
		ELP_RO_OPRAVNENI,

		//eSdílený zdravotní záznam
		[ServiceSettings(Method = "GET", Path = "./sdilenyZdravotniZaznam/health")]
		SZZ_HEALTH_CHECK,

		/// <summary>
		/// Identical in verb and path to ELP_CISELNIKY_SEZNAM.
		/// </summary>
		[ServiceSettings(Method = "GET", Path = "/ciselniky")]
		SZZ_CISELNIKY_SEZNAM,

		/// <summary>
		/// Identical in verb and path to ELP_CISELNIK_OBSAH.
		/// </summary>
		[ServiceSettings(Method = "GET", Path = "/ciselniky/{kod}/polozky")]
		SZZ_CISELNIK_OBSAH,

		/// <summary>
		/// POST to /ciselniky/reindex, a route no ELP member has.
		/// </summary>
		[ServiceSettings(Method = "POST", Path = "/ciselniky/reindex")]
		SZZ_CISELNIK_REINDEX,

		/// <summary>
		/// Reading the emergency record is a POST to /emergentniZaznam/vyhledat.
		/// </summary>
		[ServiceSettings(Method = "POST", Path = "/emergentniZaznam/vyhledat")]
		SZZ_EMERGENCY_NACIST,

		/// <summary>
		/// POST to /emergentniZaznam/pdf, beside the search above.
		/// </summary>
		[ServiceSettings(Method = "POST", Path = "/emergentniZaznam/pdf")]
		SZZ_EMERGENCY_NACIST_PDF,

		/// <summary>
		/// The blood-group search path ends in /detail rather than /vyhledat. Otherwise this kind
		/// follows the same create, change and PATCH-action set as the kinds below.
		/// </summary>
		[ServiceSettings(Method = "POST", Path = "/emergentniZaznam/krevniSkupina/detail")]
		SZZ_EMERGENCY_KREVNISKUPINA_VYHLEDAT,

		/// <summary>
		/// Create is a POST to the bare kind path.
		/// </summary>
		[ServiceSettings(Method = "POST", Path = "/emergentniZaznam/krevniSkupina")]
		SZZ_EMERGENCY_KREVNISKUPINA_ZALOZIT,

		/// <summary>
		/// Change is a PUT to the kind path plus {id}.
		/// </summary>
		[ServiceSettings(Method = "PUT", Path = "/emergentniZaznam/krevniSkupina/{id}")]
		SZZ_EMERGENCY_KREVNISKUPINA_ZMENIT,

		/// <summary>
		/// First of three PATCH actions on {id}: zneplatnit, zpochybnit, obnovit.
		/// </summary>
		[ServiceSettings(Method = "PATCH", Path = "/emergentniZaznam/krevniSkupina/{id}/zneplatnit")]
		SZZ_EMERGENCY_KREVNISKUPINA_ZNEPLATNIT,

		/// <summary>
		/// PATCH zpochybnit on the blood-group {id}.
		/// </summary>
		[ServiceSettings(Method = "PATCH", Path = "/emergentniZaznam/krevniSkupina/{id}/zpochybnit")]
		SZZ_EMERGENCY_KREVNISKUPINA_ZPOCHYBNIT,

		/// <summary>
		/// PATCH obnovit closes the blood-group set.
		/// </summary>
		[ServiceSettings(Method = "PATCH", Path = "/emergentniZaznam/krevniSkupina/{id}/obnovit")]
		SZZ_EMERGENCY_KREVNISKUPINA_OBNOVIT,

		/// <summary>
		/// Each record kind from here on, through the last screening entry, gets six members in a
		/// fixed order. VYHLEDAT is a POST to base/vyhledat, ZALOZIT a POST to base, ZMENIT a PUT
		/// to base/{id}. ZNEPLATNIT, ZPOCHYBNIT and OBNOVIT are PATCHes to base/{id}/zneplatnit,
		/// /zpochybnit and /obnovit.
		/// </summary>
		[ServiceSettings(Method = "POST", Path = "/emergentniZaznam/nezadouciPrihody/vyhledat")]
		SZZ_EMERGENCY_NEZADOUCI_PRIHODA_VYHLEDAT,

		/// <summary>
		/// Create, following the six-member pattern.
		/// </summary>
		[ServiceSettings(Method = "POST", Path = "/emergentniZaznam/nezadouciPrihody")]
		SZZ_EMERGENCY_NEZADOUCI_PRIHODA_ZALOZIT,

		/// <summary>
		/// Change, PUT with {id}.
		/// </summary>
		[ServiceSettings(Method = "PUT", Path = "/emergentniZaznam/nezadouciPrihody/{id}")]
		SZZ_EMERGENCY_NEZADOUCI_PRIHODA_ZMENIT,

		/// <summary>
		/// PATCH zneplatnit on {id}.
		/// </summary>
		[ServiceSettings(Method = "PATCH", Path = "/emergentniZaznam/nezadouciPrihody/{id}/zneplatnit")]
		SZZ_EMERGENCY_NEZADOUCI_PRIHODA_ZNEPLATNIT,

		/// <summary>
		/// PATCH zpochybnit on {id}.
		/// </summary>
		[ServiceSettings(Method = "PATCH", Path = "/emergentniZaznam/nezadouciPrihody/{id}/zpochybnit")]
		SZZ_EMERGENCY_NEZADOUCI_PRIHODA_ZPOCHYBNIT,

		/// <summary>
		/// PATCH obnovit on {id}.
		/// </summary>
		[ServiceSettings(Method = "PATCH", Path = "/emergentniZaznam/nezadouciPrihody/{id}/obnovit")]
		SZZ_EMERGENCY_NEZADOUCI_PRIHODA_OBNOVIT,

		/// <summary>
		/// The nezadouciReakce kind, same six-member pattern.
		/// </summary>
		[ServiceSettings(Method = "POST", Path = "/emergentniZaznam/nezadouciReakce/vyhledat")]
		SZZ_EMERGENCY_NEZADOUCI_REAKCE_VYHLEDAT,

		[ServiceSettings(Method = "POST", Path = "/emergentniZaznam/nezadouciReakce")]
		SZZ_EMERGENCY_NEZADOUCI_REAKCE_ZALOZIT,

		[ServiceSettings(Method = "PUT", Path = "/emergentniZaznam/nezadouciReakce/{id}")]
		SZZ_EMERGENCY_NEZADOUCI_REAKCE_ZMENIT,

		[ServiceSettings(Method = "PATCH", Path = "/emergentniZaznam/nezadouciReakce/{id}/zneplatnit")]
		SZZ_EMERGENCY_NEZADOUCI_REAKCE_ZNEPLATNIT,

		[ServiceSettings(Method = "PATCH", Path = "/emergentniZaznam/nezadouciReakce/{id}/zpochybnit")]
		SZZ_EMERGENCY_NEZADOUCI_REAKCE_ZPOCHYBNIT,

		[ServiceSettings(Method = "PATCH", Path = "/emergentniZaznam/nezadouciReakce/{id}/obnovit")]
		SZZ_EMERGENCY_NEZADOUCI_REAKCE_OBNOVIT,

		/// <summary>
		/// The nezadouciUcinky kind, same six-member pattern.
		/// </summary>
		[ServiceSettings(Method = "POST", Path = "/emergentniZaznam/nezadouciUcinky/vyhledat")]
		SZZ_EMERGENCY_NEZADOUCI_UCINEK_VYHLEDAT,

		[ServiceSettings(Method = "POST", Path = "/emergentniZaznam/nezadouciUcinky")]
		SZZ_EMERGENCY_NEZADOUCI_UCINEK_ZALOZIT,

		[ServiceSettings(Method = "PUT", Path = "/emergentniZaznam/nezadouciUcinky/{id}")]
		SZZ_EMERGENCY_NEZADOUCI_UCINEK_ZMENIT,

		[ServiceSettings(Method = "PATCH", Path = "/emergentniZaznam/nezadouciUcinky/{id}/zneplatnit")]
		SZZ_EMERGENCY_NEZADOUCI_UCINEK_ZNEPLATNIT,

		[ServiceSettings(Method = "PATCH", Path = "/emergentniZaznam/nezadouciUcinky/{id}/zpochybnit")]
		SZZ_EMERGENCY_NEZADOUCI_UCINEK_ZPOCHYBNIT,

		[ServiceSettings(Method = "PATCH", Path = "/emergentniZaznam/nezadouciUcinky/{id}/obnovit")]
		SZZ_EMERGENCY_NEZADOUCI_UCINEK_OBNOVIT,

		/// <summary>
		/// The nezadouciUdalosti kind, same six-member pattern.
		/// </summary>
		[ServiceSettings(Method = "POST", Path = "/emergentniZaznam/nezadouciUdalosti/vyhledat")]
		SZZ_EMERGENCY_NEZADOUCI_UDALOST_VYHLEDAT,

		[ServiceSettings(Method = "POST", Path = "/emergentniZaznam/nezadouciUdalosti")]
		SZZ_EMERGENCY_NEZADOUCI_UDALOST_ZALOZIT,

		[ServiceSettings(Method = "PUT", Path = "/emergentniZaznam/nezadouciUdalosti/{id}")]
		SZZ_EMERGENCY_NEZADOUCI_UDALOST_ZMENIT,

		[ServiceSettings(Method = "PATCH", Path = "/emergentniZaznam/nezadouciUdalosti/{id}/zneplatnit")]
		SZZ_EMERGENCY_NEZADOUCI_UDALOST_ZNEPLATNIT,

		[ServiceSettings(Method = "PATCH", Path = "/emergentniZaznam/nezadouciUdalosti/{id}/zpochybnit")]
		SZZ_EMERGENCY_NEZADOUCI_UDALOST_ZPOCHYBNIT,

		[ServiceSettings(Method = "PATCH", Path = "/emergentniZaznam/nezadouciUdalosti/{id}/obnovit")]
		SZZ_EMERGENCY_NEZADOUCI_UDALOST_OBNOVIT,

		/// <summary>
		/// This POST "/lecivePripravky/vyhledat" path differs from SZZ_LECIVE_PRIPRAVKY_ZALOZIT below
		/// only by the "/vyhledat" suffix.
		/// </summary>
		[ServiceSettings(Method = "POST", Path = "/lecivePripravky/vyhledat")]
		SZZ_LECIVE_PRIPRAVKY_VYHLEDAT,

		/// <summary>
		/// Unlike the surrounding emergency kinds, the lecivePripravky paths sit at the root, not
		/// under /emergentniZaznam.
		/// </summary>
		[ServiceSettings(Method = "POST", Path = "/lecivePripravky")]
		SZZ_LECIVE_PRIPRAVKY_ZALOZIT,

		/// <summary>
		/// PUT with {id} on the root-level lecivePripravky path.
		/// </summary>
		[ServiceSettings(Method = "PUT", Path = "/lecivePripravky/{id}")]
		SZZ_LECIVE_PRIPRAVKY_ZMENIT,

		/// <summary>
		/// PATCH zneplatnit on the root-level lecivePripravky path.
		/// </summary>
		[ServiceSettings(Method = "PATCH", Path = "/lecivePripravky/{id}/zneplatnit")]
		SZZ_LECIVE_PRIPRAVKY_ZNEPLATNIT,

		[ServiceSettings(Method = "PATCH", Path = "/lecivePripravky/{id}/zpochybnit")]
		SZZ_LECIVE_PRIPRAVKY_ZPOCHYBNIT,

		[ServiceSettings(Method = "PATCH", Path = "/lecivePripravky/{id}/obnovit")]
		SZZ_LECIVE_PRIPRAVKY_OBNOVIT,

		/// <summary>
		/// Each of the six zdravotniZaznamy members carries the same Obsolete message, so
		/// referencing any of them draws the warning. They stay in place, keeping every later
		/// member's value unchanged.
		/// </summary>
		[Obsolete("Použijte v2 API – samostatné moduly Prevence a Screeningy.")]
		[ServiceSettings(Method = "POST", Path = "/zdravotniZaznamy/vyhledat")]
		SZZ_ZDRAVOTNI_ZAZNAM_VYHLEDAT,

		/// <summary>
		/// Obsolete create, POST to /zdravotniZaznamy.
		/// </summary>
		[Obsolete("Použijte v2 API – samostatné moduly Prevence a Screeningy.")]
		[ServiceSettings(Method = "POST", Path = "/zdravotniZaznamy")]
		SZZ_ZDRAVOTNI_ZAZNAM_ZALOZIT,

		/// <summary>
		/// Obsolete change, PUT with {id}.
		/// </summary>
		[Obsolete("Použijte v2 API – samostatné moduly Prevence a Screeningy.")]
		[ServiceSettings(Method = "PUT", Path = "/zdravotniZaznamy/{id}")]
		SZZ_ZDRAVOTNI_ZAZNAM_ZMENIT,

		/// <summary>
		/// Obsolete PATCH zneplatnit.
		/// </summary>
		[Obsolete("Použijte v2 API – samostatné moduly Prevence a Screeningy.")]
		[ServiceSettings(Method = "PATCH", Path = "/zdravotniZaznamy/{id}/zneplatnit")]
		SZZ_ZDRAVOTNI_ZAZNAM_ZNEPLATNIT,

		/// <summary>
		/// Obsolete PATCH zpochybnit.
		/// </summary>
		[Obsolete("Použijte v2 API – samostatné moduly Prevence a Screeningy.")]
		[ServiceSettings(Method = "PATCH", Path = "/zdravotniZaznamy/{id}/zpochybnit")]
		SZZ_ZDRAVOTNI_ZAZNAM_ZPOCHYBNIT,

		/// <summary>
		/// Last obsolete member of the zdravotniZaznamy run.
		/// </summary>
		[Obsolete("Použijte v2 API – samostatné moduly Prevence a Screeningy.")]
		[ServiceSettings(Method = "PATCH", Path = "/zdravotniZaznamy/{id}/obnovit")]
		SZZ_ZDRAVOTNI_ZAZNAM_OBNOVIT,

		/// <summary>
		/// The allergy set follows the six-member pattern. The V2 members at the end repeat all six
		/// attributes exactly.
		/// </summary>
		[ServiceSettings(Method = "POST", Path = "/emergentniZaznam/alergie/vyhledat")]
		SZZ_EMERGENCY_ALERGIE_VYHLEDAT,

		[ServiceSettings(Method = "POST", Path = "/emergentniZaznam/alergie")]
		SZZ_EMERGENCY_ALERGIE_ZALOZIT,

		[ServiceSettings(Method = "PUT", Path = "/emergentniZaznam/alergie/{id}")]
		SZZ_EMERGENCY_ALERGIE_ZMENIT,

		[ServiceSettings(Method = "PATCH", Path = "/emergentniZaznam/alergie/{id}/zneplatnit")]
		SZZ_EMERGENCY_ALERGIE_ZNEPLATNIT,

		[ServiceSettings(Method = "PATCH", Path = "/emergentniZaznam/alergie/{id}/zpochybnit")]
		SZZ_EMERGENCY_ALERGIE_ZPOCHYBNIT,

		[ServiceSettings(Method = "PATCH", Path = "/emergentniZaznam/alergie/{id}/obnovit")]
		SZZ_EMERGENCY_ALERGIE_OBNOVIT,

		/// <summary>
		/// A search across the whole /prevence root. It has no create, change or PATCH members of
		/// its own.
		/// </summary>
		[ServiceSettings(Method = "POST", Path = "/prevence/vyhledat")]
		SZZ_PREVENCE_VYHLEDAT,

		/// <summary>
		/// The first prevence kind, at /prevence/preventivniProhlidky.
		/// </summary>
		[ServiceSettings(Method = "POST", Path = "/prevence/preventivniProhlidky/vyhledat")]
		SZZ_PREVENCE_PP_VYHLEDAT,

		[ServiceSettings(Method = "POST", Path = "/prevence/preventivniProhlidky")]
		SZZ_PREVENCE_PP_ZALOZIT,

		[ServiceSettings(Method = "PUT", Path = "/prevence/preventivniProhlidky/{id}")]
		SZZ_PREVENCE_PP_ZMENIT,

		[ServiceSettings(Method = "PATCH", Path = "/prevence/preventivniProhlidky/{id}/zneplatnit")]
		SZZ_PREVENCE_PP_ZNEPLATNIT,

		[ServiceSettings(Method = "PATCH", Path = "/prevence/preventivniProhlidky/{id}/zpochybnit")]
		SZZ_PREVENCE_PP_ZPOCHYBNIT,

		[ServiceSettings(Method = "PATCH", Path = "/prevence/preventivniProhlidky/{id}/obnovit")]
		SZZ_PREVENCE_PP_OBNOVIT,

		/// <summary>
		/// Its path extends the previous kind's segment with Gynekologie, so a prefix match on
		/// preventivniProhlidky would also catch these routes.
		/// </summary>
		[ServiceSettings(Method = "POST", Path = "/prevence/preventivniProhlidkyGynekologie/vyhledat")]
		SZZ_PREVENCE_PP_GYNEK_VYHLEDAT,

		[ServiceSettings(Method = "POST", Path = "/prevence/preventivniProhlidkyGynekologie")]
		SZZ_PREVENCE_PP_GYNEK_ZALOZIT,

		[ServiceSettings(Method = "PUT", Path = "/prevence/preventivniProhlidkyGynekologie/{id}")]
		SZZ_PREVENCE_PP_GYNEK_ZMENIT,

		[ServiceSettings(Method = "PATCH", Path = "/prevence/preventivniProhlidkyGynekologie/{id}/zneplatnit")]
		SZZ_PREVENCE_PP_GYNEK_ZNEPLATNIT,

		[ServiceSettings(Method = "PATCH", Path = "/prevence/preventivniProhlidkyGynekologie/{id}/zpochybnit")]
		SZZ_PREVENCE_PP_GYNEK_ZPOCHYBNIT,

		[ServiceSettings(Method = "PATCH", Path = "/prevence/preventivniProhlidkyGynekologie/{id}/obnovit")]
		SZZ_PREVENCE_PP_GYNEK_OBNOVIT,

		/// <summary>
		/// The Pldd variant, again extending the preventivniProhlidky segment.
		/// </summary>
		[ServiceSettings(Method = "POST", Path = "/prevence/preventivniProhlidkyPldd/vyhledat")]
		SZZ_PREVENCE_PP_PLDD_VYHLEDAT,

		[ServiceSettings(Method = "POST", Path = "/prevence/preventivniProhlidkyPldd")]
		SZZ_PREVENCE_PP_PLDD_ZALOZIT,

		[ServiceSettings(Method = "PUT", Path = "/prevence/preventivniProhlidkyPldd/{id}")]
		SZZ_PREVENCE_PP_PLDD_ZMENIT,

		[ServiceSettings(Method = "PATCH", Path = "/prevence/preventivniProhlidkyPldd/{id}/zneplatnit")]
		SZZ_PREVENCE_PP_PLDD_ZNEPLATNIT,

		[ServiceSettings(Method = "PATCH", Path = "/prevence/preventivniProhlidkyPldd/{id}/zpochybnit")]
		SZZ_PREVENCE_PP_PLDD_ZPOCHYBNIT,

		[ServiceSettings(Method = "PATCH", Path = "/prevence/preventivniProhlidkyPldd/{id}/obnovit")]
		SZZ_PREVENCE_PP_PLDD_OBNOVIT,

		/// <summary>
		/// The kardiovaskularniRizika kind, same six-member pattern.
		/// </summary>
		[ServiceSettings(Method = "POST", Path = "/prevence/kardiovaskularniRizika/vyhledat")]
		SZZ_PREVENCE_KV_RIZIKA_VYHLEDAT,

		[ServiceSettings(Method = "POST", Path = "/prevence/kardiovaskularniRizika")]
		SZZ_PREVENCE_KV_RIZIKA_ZALOZIT,

		[ServiceSettings(Method = "PUT", Path = "/prevence/kardiovaskularniRizika/{id}")]
		SZZ_PREVENCE_KV_RIZIKA_ZMENIT,

		[ServiceSettings(Method = "PATCH", Path = "/prevence/kardiovaskularniRizika/{id}/zneplatnit")]
		SZZ_PREVENCE_KV_RIZIKA_ZNEPLATNIT,

		[ServiceSettings(Method = "PATCH", Path = "/prevence/kardiovaskularniRizika/{id}/zpochybnit")]
		SZZ_PREVENCE_KV_RIZIKA_ZPOCHYBNIT,

		[ServiceSettings(Method = "PATCH", Path = "/prevence/kardiovaskularniRizika/{id}/obnovit")]
		SZZ_PREVENCE_KV_RIZIKA_OBNOVIT,

		/// <summary>
		/// The ockovaniHpv kind, last of the prevence kinds.
		/// </summary>
		[ServiceSettings(Method = "POST", Path = "/prevence/ockovaniHpv/vyhledat")]
		SZZ_PREVENCE_OCKOVANI_HPV_VYHLEDAT,

		[ServiceSettings(Method = "POST", Path = "/prevence/ockovaniHpv")]
		SZZ_PREVENCE_OCKOVANI_HPV_ZALOZIT,

		[ServiceSettings(Method = "PUT", Path = "/prevence/ockovaniHpv/{id}")]
		SZZ_PREVENCE_OCKOVANI_HPV_ZMENIT,

		[ServiceSettings(Method = "PATCH", Path = "/prevence/ockovaniHpv/{id}/zneplatnit")]
		SZZ_PREVENCE_OCKOVANI_HPV_ZNEPLATNIT,

		[ServiceSettings(Method = "PATCH", Path = "/prevence/ockovaniHpv/{id}/zpochybnit")]
		SZZ_PREVENCE_OCKOVANI_HPV_ZPOCHYBNIT,

		[ServiceSettings(Method = "PATCH", Path = "/prevence/ockovaniHpv/{id}/obnovit")]
		SZZ_PREVENCE_OCKOVANI_HPV_OBNOVIT,

		/// <summary>
		/// A search across the whole /screeningy root, outside the six-member pattern like the
		/// prevence one.
		/// </summary>
		[ServiceSettings(Method = "POST", Path = "/screeningy/vyhledat")]
		SZZ_SCREENINGY_VYHLEDAT,

		/// <summary>
		/// Screening member names abbreviate their paths inconsistently, so find an entry by its
		/// Path string when matching a route.
		/// </summary>
		[ServiceSettings(Method = "POST", Path = "/screeningy/kolorektalniKarcinomToks/vyhledat")]
		SZZ_SCREENING_TOKS_VYHLEDAT,

		[ServiceSettings(Method = "POST", Path = "/screeningy/kolorektalniKarcinomToks")]
		SZZ_SCREENING_TOKS_ZALOZIT,

		[ServiceSettings(Method = "PUT", Path = "/screeningy/kolorektalniKarcinomToks/{id}")]
		SZZ_SCREENING_TOKS_ZMENIT,

		[ServiceSettings(Method = "PATCH", Path = "/screeningy/kolorektalniKarcinomToks/{id}/zneplatnit")]
		SZZ_SCREENING_TOKS_ZNEPLATNIT,

		[ServiceSettings(Method = "PATCH", Path = "/screeningy/kolorektalniKarcinomToks/{id}/zpochybnit")]
		SZZ_SCREENING_TOKS_ZPOCHYBNIT,

		[ServiceSettings(Method = "PATCH", Path = "/screeningy/kolorektalniKarcinomToks/{id}/obnovit")]
		SZZ_SCREENING_TOKS_OBNOVIT,

		/// <summary>
		/// The prostate kinds are spread over separate runs (Psa, Mri, Ucast, VstupniPsa,
		/// UrologickeVysetreni, BioptickeVysetreni) rather than declared together.
		/// </summary>
		[ServiceSettings(Method = "POST", Path = "/screeningy/karcinomProstatyPsa/vyhledat")]
		SZZ_SCREENING_PROSTATY_PSA_VYHLEDAT,

		[ServiceSettings(Method = "POST", Path = "/screeningy/karcinomProstatyPsa")]
		SZZ_SCREENING_PROSTATY_PSA_ZALOZIT,

		[ServiceSettings(Method = "PUT", Path = "/screeningy/karcinomProstatyPsa/{id}")]
		SZZ_SCREENING_PROSTATY_PSA_ZMENIT,

		[ServiceSettings(Method = "PATCH", Path = "/screeningy/karcinomProstatyPsa/{id}/zneplatnit")]
		SZZ_SCREENING_PROSTATY_PSA_ZNEPLATNIT,

		[ServiceSettings(Method = "PATCH", Path = "/screeningy/karcinomProstatyPsa/{id}/zpochybnit")]
		SZZ_SCREENING_PROSTATY_PSA_ZPOCHYBNIT,

		[ServiceSettings(Method = "PATCH", Path = "/screeningy/karcinomProstatyPsa/{id}/obnovit")]
		SZZ_SCREENING_PROSTATY_PSA_OBNOVIT,

		/// <summary>
		/// First of three kinds sharing the karcinomDeloznihoHrdla path prefix: Cytologie, Hpv and
		/// ExpertniKolposkopie.
		/// </summary>
		[ServiceSettings(Method = "POST", Path = "/screeningy/karcinomDeloznihoHrdlaCytologie/vyhledat")]
		SZZ_SCREENING_DHC_CYTOLOGIE_VYHLEDAT,

		[ServiceSettings(Method = "POST", Path = "/screeningy/karcinomDeloznihoHrdlaCytologie")]
		SZZ_SCREENING_DHC_CYTOLOGIE_ZALOZIT,

		[ServiceSettings(Method = "PUT", Path = "/screeningy/karcinomDeloznihoHrdlaCytologie/{id}")]
		SZZ_SCREENING_DHC_CYTOLOGIE_ZMENIT,

		[ServiceSettings(Method = "PATCH", Path = "/screeningy/karcinomDeloznihoHrdlaCytologie/{id}/zneplatnit")]
		SZZ_SCREENING_DHC_CYTOLOGIE_ZNEPLATNIT,

		[ServiceSettings(Method = "PATCH", Path = "/screeningy/karcinomDeloznihoHrdlaCytologie/{id}/zpochybnit")]
		SZZ_SCREENING_DHC_CYTOLOGIE_ZPOCHYBNIT,

		[ServiceSettings(Method = "PATCH", Path = "/screeningy/karcinomDeloznihoHrdlaCytologie/{id}/obnovit")]
		SZZ_SCREENING_DHC_CYTOLOGIE_OBNOVIT,

		[ServiceSettings(Method = "POST", Path = "/screeningy/karcinomDeloznihoHrdlaHpv/vyhledat")]
		SZZ_SCREENING_DHC_HPV_VYHLEDAT,

		[ServiceSettings(Method = "POST", Path = "/screeningy/karcinomDeloznihoHrdlaHpv")]
		SZZ_SCREENING_DHC_HPV_ZALOZIT,

		[ServiceSettings(Method = "PUT", Path = "/screeningy/karcinomDeloznihoHrdlaHpv/{id}")]
		SZZ_SCREENING_DHC_HPV_ZMENIT,

		[ServiceSettings(Method = "PATCH", Path = "/screeningy/karcinomDeloznihoHrdlaHpv/{id}/zneplatnit")]
		SZZ_SCREENING_DHC_HPV_ZNEPLATNIT,

		[ServiceSettings(Method = "PATCH", Path = "/screeningy/karcinomDeloznihoHrdlaHpv/{id}/zpochybnit")]
		SZZ_SCREENING_DHC_HPV_ZPOCHYBNIT,

		[ServiceSettings(Method = "PATCH", Path = "/screeningy/karcinomDeloznihoHrdlaHpv/{id}/obnovit")]
		SZZ_SCREENING_DHC_HPV_OBNOVIT,

		[ServiceSettings(Method = "POST", Path = "/screeningy/karcinomDeloznihoHrdlaExpertniKolposkopie/vyhledat")]
		SZZ_SCREENING_DHC_KOLPOSKOPIE_VYHLEDAT,

		[ServiceSettings(Method = "POST", Path = "/screeningy/karcinomDeloznihoHrdlaExpertniKolposkopie")]
		SZZ_SCREENING_DHC_KOLPOSKOPIE_ZALOZIT,

		[ServiceSettings(Method = "PUT", Path = "/screeningy/karcinomDeloznihoHrdlaExpertniKolposkopie/{id}")]
		SZZ_SCREENING_DHC_KOLPOSKOPIE_ZMENIT,

		[ServiceSettings(Method = "PATCH", Path = "/screeningy/karcinomDeloznihoHrdlaExpertniKolposkopie/{id}/zneplatnit")]
		SZZ_SCREENING_DHC_KOLPOSKOPIE_ZNEPLATNIT,

		[ServiceSettings(Method = "PATCH", Path = "/screeningy/karcinomDeloznihoHrdlaExpertniKolposkopie/{id}/zpochybnit")]
		SZZ_SCREENING_DHC_KOLPOSKOPIE_ZPOCHYBNIT,

		[ServiceSettings(Method = "PATCH", Path = "/screeningy/karcinomDeloznihoHrdlaExpertniKolposkopie/{id}/obnovit")]
		SZZ_SCREENING_DHC_KOLPOSKOPIE_OBNOVIT,

		/// <summary>
		/// Two breast-screening kinds follow, Mamografie and Biopsie.
		/// </summary>
		[ServiceSettings(Method = "POST", Path = "/screeningy/karcinomPrsuMamografie/vyhledat")]
		SZZ_SCREENING_PRSU_MAMOGRAFIE_VYHLEDAT,

		[ServiceSettings(Method = "POST", Path = "/screeningy/karcinomPrsuMamografie")]
		SZZ_SCREENING_PRSU_MAMOGRAFIE_ZALOZIT,

		[ServiceSettings(Method = "PUT", Path = "/screeningy/karcinomPrsuMamografie/{id}")]
		SZZ_SCREENING_PRSU_MAMOGRAFIE_ZMENIT,

		[ServiceSettings(Method = "PATCH", Path = "/screeningy/karcinomPrsuMamografie/{id}/zneplatnit")]
		SZZ_SCREENING_PRSU_MAMOGRAFIE_ZNEPLATNIT,

		[ServiceSettings(Method = "PATCH", Path = "/screeningy/karcinomPrsuMamografie/{id}/zpochybnit")]
		SZZ_SCREENING_PRSU_MAMOGRAFIE_ZPOCHYBNIT,

		[ServiceSettings(Method = "PATCH", Path = "/screeningy/karcinomPrsuMamografie/{id}/obnovit")]
		SZZ_SCREENING_PRSU_MAMOGRAFIE_OBNOVIT,

		[ServiceSettings(Method = "POST", Path = "/screeningy/karcinomPrsuBiopsie/vyhledat")]
		SZZ_SCREENING_PRSU_BIOPSIE_VYHLEDAT,

		[ServiceSettings(Method = "POST", Path = "/screeningy/karcinomPrsuBiopsie")]
		SZZ_SCREENING_PRSU_BIOPSIE_ZALOZIT,

		[ServiceSettings(Method = "PUT", Path = "/screeningy/karcinomPrsuBiopsie/{id}")]
		SZZ_SCREENING_PRSU_BIOPSIE_ZMENIT,

		[ServiceSettings(Method = "PATCH", Path = "/screeningy/karcinomPrsuBiopsie/{id}/zneplatnit")]
		SZZ_SCREENING_PRSU_BIOPSIE_ZNEPLATNIT,

		[ServiceSettings(Method = "PATCH", Path = "/screeningy/karcinomPrsuBiopsie/{id}/zpochybnit")]
		SZZ_SCREENING_PRSU_BIOPSIE_ZPOCHYBNIT,

		[ServiceSettings(Method = "PATCH", Path = "/screeningy/karcinomPrsuBiopsie/{id}/obnovit")]
		SZZ_SCREENING_PRSU_BIOPSIE_OBNOVIT,

		/// <summary>
		/// Lung-screening kinds start here. The pneumologicke kind comes later, after the prostate
		/// runs.
		/// </summary>
		[ServiceSettings(Method = "POST", Path = "/screeningy/karcinomPlicLdct/vyhledat")]
		SZZ_SCREENING_PLIC_LDCT_VYHLEDAT,

		[ServiceSettings(Method = "POST", Path = "/screeningy/karcinomPlicLdct")]
		SZZ_SCREENING_PLIC_LDCT_ZALOZIT,

		[ServiceSettings(Method = "PUT", Path = "/screeningy/karcinomPlicLdct/{id}")]
		SZZ_SCREENING_PLIC_LDCT_ZMENIT,

		[ServiceSettings(Method = "PATCH", Path = "/screeningy/karcinomPlicLdct/{id}/zneplatnit")]
		SZZ_SCREENING_PLIC_LDCT_ZNEPLATNIT,

		[ServiceSettings(Method = "PATCH", Path = "/screeningy/karcinomPlicLdct/{id}/zpochybnit")]
		SZZ_SCREENING_PLIC_LDCT_ZPOCHYBNIT,

		[ServiceSettings(Method = "PATCH", Path = "/screeningy/karcinomPlicLdct/{id}/obnovit")]
		SZZ_SCREENING_PLIC_LDCT_OBNOVIT,

		[ServiceSettings(Method = "POST", Path = "/screeningy/karcinomPlicUcast/vyhledat")]
		SZZ_SCREENING_PLIC_UCAST_VYHLEDAT,

		[ServiceSettings(Method = "POST", Path = "/screeningy/karcinomPlicUcast")]
		SZZ_SCREENING_PLIC_UCAST_ZALOZIT,

		[ServiceSettings(Method = "PUT", Path = "/screeningy/karcinomPlicUcast/{id}")]
		SZZ_SCREENING_PLIC_UCAST_ZMENIT,

		[ServiceSettings(Method = "PATCH", Path = "/screeningy/karcinomPlicUcast/{id}/zneplatnit")]
		SZZ_SCREENING_PLIC_UCAST_ZNEPLATNIT,

		[ServiceSettings(Method = "PATCH", Path = "/screeningy/karcinomPlicUcast/{id}/zpochybnit")]
		SZZ_SCREENING_PLIC_UCAST_ZPOCHYBNIT,

		[ServiceSettings(Method = "PATCH", Path = "/screeningy/karcinomPlicUcast/{id}/obnovit")]
		SZZ_SCREENING_PLIC_UCAST_OBNOVIT,

		/// <summary>
		/// The Mri prostate kind, declared apart from the Psa run above.
		/// </summary>
		[ServiceSettings(Method = "POST", Path = "/screeningy/karcinomProstatyMri/vyhledat")]
		SZZ_SCREENING_PROSTATY_MRI_VYHLEDAT,

		[ServiceSettings(Method = "POST", Path = "/screeningy/karcinomProstatyMri")]
		SZZ_SCREENING_PROSTATY_MRI_ZALOZIT,

		[ServiceSettings(Method = "PUT", Path = "/screeningy/karcinomProstatyMri/{id}")]
		SZZ_SCREENING_PROSTATY_MRI_ZMENIT,

		[ServiceSettings(Method = "PATCH", Path = "/screeningy/karcinomProstatyMri/{id}/zneplatnit")]
		SZZ_SCREENING_PROSTATY_MRI_ZNEPLATNIT,

		[ServiceSettings(Method = "PATCH", Path = "/screeningy/karcinomProstatyMri/{id}/zpochybnit")]
		SZZ_SCREENING_PROSTATY_MRI_ZPOCHYBNIT,

		[ServiceSettings(Method = "PATCH", Path = "/screeningy/karcinomProstatyMri/{id}/obnovit")]
		SZZ_SCREENING_PROSTATY_MRI_OBNOVIT,

		[ServiceSettings(Method = "POST", Path = "/screeningy/karcinomProstatyUcast/vyhledat")]
		SZZ_SCREENING_PROSTATY_UCAST_VYHLEDAT,

		[ServiceSettings(Method = "POST", Path = "/screeningy/karcinomProstatyUcast")]
		SZZ_SCREENING_PROSTATY_UCAST_ZALOZIT,

		[ServiceSettings(Method = "PUT", Path = "/screeningy/karcinomProstatyUcast/{id}")]
		SZZ_SCREENING_PROSTATY_UCAST_ZMENIT,

		[ServiceSettings(Method = "PATCH", Path = "/screeningy/karcinomProstatyUcast/{id}/zneplatnit")]
		SZZ_SCREENING_PROSTATY_UCAST_ZNEPLATNIT,

		[ServiceSettings(Method = "PATCH", Path = "/screeningy/karcinomProstatyUcast/{id}/zpochybnit")]
		SZZ_SCREENING_PROSTATY_UCAST_ZPOCHYBNIT,

		[ServiceSettings(Method = "PATCH", Path = "/screeningy/karcinomProstatyUcast/{id}/obnovit")]
		SZZ_SCREENING_PROSTATY_UCAST_OBNOVIT,

		/// <summary>
		/// Two aorta kinds share the aneurysmaAbdominalniAorty prefix, Usg and Ucast.
		/// </summary>
		[ServiceSettings(Method = "POST", Path = "/screeningy/aneurysmaAbdominalniAortyUsg/vyhledat")]
		SZZ_SCREENING_AAA_USG_VYHLEDAT,

		[ServiceSettings(Method = "POST", Path = "/screeningy/aneurysmaAbdominalniAortyUsg")]
		SZZ_SCREENING_AAA_USG_ZALOZIT,

		[ServiceSettings(Method = "PUT", Path = "/screeningy/aneurysmaAbdominalniAortyUsg/{id}")]
		SZZ_SCREENING_AAA_USG_ZMENIT,

		[ServiceSettings(Method = "PATCH", Path = "/screeningy/aneurysmaAbdominalniAortyUsg/{id}/zneplatnit")]
		SZZ_SCREENING_AAA_USG_ZNEPLATNIT,

		[ServiceSettings(Method = "PATCH", Path = "/screeningy/aneurysmaAbdominalniAortyUsg/{id}/zpochybnit")]
		SZZ_SCREENING_AAA_USG_ZPOCHYBNIT,

		[ServiceSettings(Method = "PATCH", Path = "/screeningy/aneurysmaAbdominalniAortyUsg/{id}/obnovit")]
		SZZ_SCREENING_AAA_USG_OBNOVIT,

		[ServiceSettings(Method = "POST", Path = "/screeningy/aneurysmaAbdominalniAortyUcast/vyhledat")]
		SZZ_SCREENING_AAA_UCAST_VYHLEDAT,

		[ServiceSettings(Method = "POST", Path = "/screeningy/aneurysmaAbdominalniAortyUcast")]
		SZZ_SCREENING_AAA_UCAST_ZALOZIT,

		[ServiceSettings(Method = "PUT", Path = "/screeningy/aneurysmaAbdominalniAortyUcast/{id}")]
		SZZ_SCREENING_AAA_UCAST_ZMENIT,

		[ServiceSettings(Method = "PATCH", Path = "/screeningy/aneurysmaAbdominalniAortyUcast/{id}/zneplatnit")]
		SZZ_SCREENING_AAA_UCAST_ZNEPLATNIT,

		[ServiceSettings(Method = "PATCH", Path = "/screeningy/aneurysmaAbdominalniAortyUcast/{id}/zpochybnit")]
		SZZ_SCREENING_AAA_UCAST_ZPOCHYBNIT,

		[ServiceSettings(Method = "PATCH", Path = "/screeningy/aneurysmaAbdominalniAortyUcast/{id}/obnovit")]
		SZZ_SCREENING_AAA_UCAST_OBNOVIT,

		/// <summary>
		/// The Koloskopie kind shares the kolorektalniKarcinom prefix with the Toks kind, but is
		/// declared much later.
		/// </summary>
		[ServiceSettings(Method = "POST", Path = "/screeningy/kolorektalniKarcinomKoloskopie/vyhledat")]
		SZZ_SCREENING_KOLOSKOPIE_VYHLEDAT,

		[ServiceSettings(Method = "POST", Path = "/screeningy/kolorektalniKarcinomKoloskopie")]
		SZZ_SCREENING_KOLOSKOPIE_ZALOZIT,

		[ServiceSettings(Method = "PUT", Path = "/screeningy/kolorektalniKarcinomKoloskopie/{id}")]
		SZZ_SCREENING_KOLOSKOPIE_ZMENIT,

		[ServiceSettings(Method = "PATCH", Path = "/screeningy/kolorektalniKarcinomKoloskopie/{id}/zneplatnit")]
		SZZ_SCREENING_KOLOSKOPIE_ZNEPLATNIT,

		[ServiceSettings(Method = "PATCH", Path = "/screeningy/kolorektalniKarcinomKoloskopie/{id}/zpochybnit")]
		SZZ_SCREENING_KOLOSKOPIE_ZPOCHYBNIT,

		[ServiceSettings(Method = "PATCH", Path = "/screeningy/kolorektalniKarcinomKoloskopie/{id}/obnovit")]
		SZZ_SCREENING_KOLOSKOPIE_OBNOVIT,

		/// <summary>
		/// Its path segment, karcinomProstatyVstupniPsa, begins with the karcinomProstatyPsa root's
		/// prefix but is a distinct route.
		/// </summary>
		[ServiceSettings(Method = "POST", Path = "/screeningy/karcinomProstatyVstupniPsa/vyhledat")]
		SZZ_SCREENING_PROSTATY_VSTUPNI_PSA_VYHLEDAT,

		[ServiceSettings(Method = "POST", Path = "/screeningy/karcinomProstatyVstupniPsa")]
		SZZ_SCREENING_PROSTATY_VSTUPNI_PSA_ZALOZIT,

		[ServiceSettings(Method = "PUT", Path = "/screeningy/karcinomProstatyVstupniPsa/{id}")]
		SZZ_SCREENING_PROSTATY_VSTUPNI_PSA_ZMENIT,

		[ServiceSettings(Method = "PATCH", Path = "/screeningy/karcinomProstatyVstupniPsa/{id}/zneplatnit")]
		SZZ_SCREENING_PROSTATY_VSTUPNI_PSA_ZNEPLATNIT,

		[ServiceSettings(Method = "PATCH", Path = "/screeningy/karcinomProstatyVstupniPsa/{id}/zpochybnit")]
		SZZ_SCREENING_PROSTATY_VSTUPNI_PSA_ZPOCHYBNIT,

		[ServiceSettings(Method = "PATCH", Path = "/screeningy/karcinomProstatyVstupniPsa/{id}/obnovit")]
		SZZ_SCREENING_PROSTATY_VSTUPNI_PSA_OBNOVIT,

		[ServiceSettings(Method = "POST", Path = "/screeningy/karcinomProstatyUrologickeVysetreni/vyhledat")]
		SZZ_SCREENING_PROSTATY_UROLOGICKE_VYHLEDAT,

		[ServiceSettings(Method = "POST", Path = "/screeningy/karcinomProstatyUrologickeVysetreni")]
		SZZ_SCREENING_PROSTATY_UROLOGICKE_ZALOZIT,

		[ServiceSettings(Method = "PUT", Path = "/screeningy/karcinomProstatyUrologickeVysetreni/{id}")]
		SZZ_SCREENING_PROSTATY_UROLOGICKE_ZMENIT,

		[ServiceSettings(Method = "PATCH", Path = "/screeningy/karcinomProstatyUrologickeVysetreni/{id}/zneplatnit")]
		SZZ_SCREENING_PROSTATY_UROLOGICKE_ZNEPLATNIT,

		[ServiceSettings(Method = "PATCH", Path = "/screeningy/karcinomProstatyUrologickeVysetreni/{id}/zpochybnit")]
		SZZ_SCREENING_PROSTATY_UROLOGICKE_ZPOCHYBNIT,

		[ServiceSettings(Method = "PATCH", Path = "/screeningy/karcinomProstatyUrologickeVysetreni/{id}/obnovit")]
		SZZ_SCREENING_PROSTATY_UROLOGICKE_OBNOVIT,

		[ServiceSettings(Method = "POST", Path = "/screeningy/karcinomProstatyBioptickeVysetreni/vyhledat")]
		SZZ_SCREENING_PROSTATY_BIOPTICKE_VYHLEDAT,

		[ServiceSettings(Method = "POST", Path = "/screeningy/karcinomProstatyBioptickeVysetreni")]
		SZZ_SCREENING_PROSTATY_BIOPTICKE_ZALOZIT,

		[ServiceSettings(Method = "PUT", Path = "/screeningy/karcinomProstatyBioptickeVysetreni/{id}")]
		SZZ_SCREENING_PROSTATY_BIOPTICKE_ZMENIT,

		[ServiceSettings(Method = "PATCH", Path = "/screeningy/karcinomProstatyBioptickeVysetreni/{id}/zneplatnit")]
		SZZ_SCREENING_PROSTATY_BIOPTICKE_ZNEPLATNIT,

		[ServiceSettings(Method = "PATCH", Path = "/screeningy/karcinomProstatyBioptickeVysetreni/{id}/zpochybnit")]
		SZZ_SCREENING_PROSTATY_BIOPTICKE_ZPOCHYBNIT,

		[ServiceSettings(Method = "PATCH", Path = "/screeningy/karcinomProstatyBioptickeVysetreni/{id}/obnovit")]
		SZZ_SCREENING_PROSTATY_BIOPTICKE_OBNOVIT,

		/// <summary>
		/// The last screening kind. Its OBNOVIT member ends the six-member runs.
		/// </summary>
		[ServiceSettings(Method = "POST", Path = "/screeningy/karcinomPlicPneumologickeVysetreni/vyhledat")]
		SZZ_SCREENING_PLIC_PNEUMOLOGICKE_VYHLEDAT,

		[ServiceSettings(Method = "POST", Path = "/screeningy/karcinomPlicPneumologickeVysetreni")]
		SZZ_SCREENING_PLIC_PNEUMOLOGICKE_ZALOZIT,

		[ServiceSettings(Method = "PUT", Path = "/screeningy/karcinomPlicPneumologickeVysetreni/{id}")]
		SZZ_SCREENING_PLIC_PNEUMOLOGICKE_ZMENIT,

		[ServiceSettings(Method = "PATCH", Path = "/screeningy/karcinomPlicPneumologickeVysetreni/{id}/zneplatnit")]
		SZZ_SCREENING_PLIC_PNEUMOLOGICKE_ZNEPLATNIT,

		[ServiceSettings(Method = "PATCH", Path = "/screeningy/karcinomPlicPneumologickeVysetreni/{id}/zpochybnit")]
		SZZ_SCREENING_PLIC_PNEUMOLOGICKE_ZPOCHYBNIT,

		[ServiceSettings(Method = "PATCH", Path = "/screeningy/karcinomPlicPneumologickeVysetreni/{id}/obnovit")]
		SZZ_SCREENING_PLIC_PNEUMOLOGICKE_OBNOVIT,

		/// <summary>
		/// The Opravneni health path keeps a capital O and the "./" prefix used by other health
		/// entries.
		/// </summary>
		[ServiceSettings(Method = "GET", Path = "./Opravneni/health")]
		KRO_HEALTH_CHECK,

		/// <summary>
		/// GET on /Opravneni/Over, with no placeholder.
		/// </summary>
		[ServiceSettings(Method = "GET", Path = "/Opravneni/Over")]
		KRO_OPRAVNENI_OVERIT,

		/// <summary>
		/// A health path that shares the /notifikace text used by KRP and KRZP subscription routes.
		/// Only the member tells them apart.
		/// </summary>
		[ServiceSettings(Method = "GET", Path = "./notifikace/health")]
		NOTIFIKACE_HEALTH_CHECK,

		/// <summary>
		/// GET ping, separate from the health entry above.
		/// </summary>
		[ServiceSettings(Method = "GET", Path = "/notifikace/ping")]
		NOTIFIKACE_PING,

		/// <summary>
		/// GET on /kanaly/katalog.
		/// </summary>
		[ServiceSettings(Method = "GET", Path = "/kanaly/katalog")]
		NOTIFIKACE_KANALY_KATALOG,

		/// <summary>
		/// POST on /notifikace/odeslat.
		/// </summary>
		[ServiceSettings(Method = "POST", Path = "/notifikace/odeslat")]
		NOTIFIKACE_ODESLAT,


		/// <summary>
		/// Uses GET, while most searches in this enum use POST.
		/// </summary>
		[ServiceSettings(Method = "GET", Path = "/notifikace/vyhledat")]
		NOTIFIKACE_VYHLEDAT,


		/// <summary>
		/// POST on /pzs/prijem/vzor.
		/// </summary>
		[ServiceSettings(Method = "POST", Path = "/pzs/prijem/vzor")]
		NOTIFIKACE_PZS_PRIJEM_VZOR,

		/// <summary>
		/// GET on /sablony/katalog.
		/// </summary>
		[ServiceSettings(Method = "GET", Path = "/sablony/katalog")]
		NOTIFIKACE_SABLONY_KATALOG,


		/// <summary>
		/// GET on /zdroje/katalog.
		/// </summary>
		[ServiceSettings(Method = "GET", Path = "/zdroje/katalog")]
		NOTIFIKACE_ZDROJE_KATALOG,

		/// <summary>
		/// GET on /termx/seznam, with no placeholder.
		/// </summary>
		[ServiceSettings(Method = "GET", Path = "/termx/seznam")]
		TERMX_SEZNAM,

		/// <summary>
		/// GET on /termx/ciselnik, with no placeholder.
		/// </summary>
		[ServiceSettings(Method = "GET", Path = "/termx/ciselnik")]
		TERMX_CISELNIK,

		/// <summary>
		/// The only health path that does not begin with "./". It starts with the bracketed segment
		/// [/api] as written.
		/// </summary>
		[ServiceSettings(Method = "GET", Path = "[/api]/health")]
		EZCA2_HEALTH_CHECK,

		/// <summary>
		/// The first of six EZCA2 GETs that run through EZCA2_SPRAVA_SEZNAM_CHYB, all
		/// single-segment paths.
		/// </summary>
		[ServiceSettings(Method = "GET", Path = "/stav")]
		EZCA2_SPRAVA_STAV,

		[ServiceSettings(Method = "GET", Path = "/detail")]
		EZCA2_SPRAVA_DETAIL,

		/// <summary>
		/// GET on /stahnout.
		/// </summary>
		[ServiceSettings(Method = "GET", Path = "/stahnout")]
		EZCA2_SPRAVA_STAHNOUT,

		[ServiceSettings(Method = "GET", Path = "/seznam")]
		EZCA2_SPRAVA_SEZNAM,

		/// <summary>
		/// The only path here with a hyphenated segment besides /seznam-chyb.
		/// </summary>
		[ServiceSettings(Method = "GET", Path = "/crl-list")]
		EZCA2_SPRAVA_CRL_LIST,

		[ServiceSettings(Method = "GET", Path = "/seznam-chyb")]
		EZCA2_SPRAVA_SEZNAM_CHYB,

		/// <summary>
		/// The EZCA2 write operations start here. They use POST except EZCA2_SPRAVA_OBNOVIT.
		/// </summary>
		[ServiceSettings(Method = "POST", Path = "/preregistrovat")]
		EZCA2_SPRAVA_PREREGISTROVAT,

		/// <summary>
		/// POST on /vystavit.
		/// </summary>
		[ServiceSettings(Method = "POST", Path = "/vystavit")]
		EZCA2_SPRAVA_VYSTAVIT,

		/// <summary>
		/// Renewal uses PUT here, while every SZZ obnovit member uses PATCH.
		/// </summary>
		[ServiceSettings(Method = "PUT", Path = "/obnovit")]
		EZCA2_SPRAVA_OBNOVIT,

		/// <summary>
		/// Last member before the repeats. Everything after it has a higher value than every member
		/// above.
		/// </summary>
		[ServiceSettings(Method = "POST", Path = "/revokovat")]
		EZCA2_SPRAVA_REVOKOVAT,

		// Members that the KRP code lists and the second version of the allergy records use; same calls as the entries they repeat.
		[ServiceSettings(Method = "POST", Path = "/ciselnik/druh_dokladu", Ucel = "Vyhledání údaje z číselníku za účelem aktualizace kmenových údajů.", Modul = "KRZP")]
		KRP_CISELNIK_DRUHDOKLADU,
		/// <summary>
		/// Carries the same attribute values as CISELNIK_STAT, including Modul KRZP, but has its
		/// own number. A comparison by member treats the two as different, while anything keyed by
		/// Path sees one route.
		/// </summary>
		[ServiceSettings(Method = "POST", Path = "/ciselnik/stat", Ucel = "Vyhledání údaje z číselníku za účelem aktualizace kmenových údajů.", Modul = "KRZP")]
		KRP_CISELNIK_STAT,
		/// <summary>
		/// Same attribute values as CISELNIK_POHLAVI.
		/// </summary>
		[ServiceSettings(Method = "POST", Path = "/ciselnik/pohlavi", Ucel = "Vyhledání údaje z číselníku za účelem aktualizace kmenových údajů.", Modul = "KRZP")]
		KRP_CISELNIK_POHLAVI,
		/// <summary>
		/// Same attribute values as CISELNIK_ZP.
		/// </summary>
		[ServiceSettings(Method = "POST", Path = "/ciselnik/zdravotni_pojistovna", Ucel = "Vyhledání údaje z číselníku za účelem aktualizace kmenových údajů.", Modul = "KRZP")]
		KRP_CISELNIK_ZP,
		/// <summary>
		/// Same attribute values as CISELNIK_DRUHDOKLADU_EU, including the country_service_context
		/// path.
		/// </summary>
		[ServiceSettings(Method = "POST", Path = "/ciselnik/country_service_context", Ucel = "Vyhledání údaje z číselníku za účelem aktualizace kmenových údajů.", Modul = "KRZP")]
		KRP_CISELNIK_DRUHDOKLADU_EU,
		/// <summary>
		/// Same verb and path as SZZ_EMERGENCY_ALERGIE_VYHLEDAT. A reverse lookup from path to
		/// member cannot choose between them.
		/// </summary>
		[ServiceSettings(Method = "POST", Path = "/emergentniZaznam/alergie/vyhledat")]
		SZZ_EMERGENCY_ALERGIE_V2_VYHLEDAT,
		/// <summary>
		/// Same verb and path as SZZ_EMERGENCY_ALERGIE_ZALOZIT.
		/// </summary>
		[ServiceSettings(Method = "POST", Path = "/emergentniZaznam/alergie")]
		SZZ_EMERGENCY_ALERGIE_V2_ZALOZIT,
		/// <summary>
		/// Same verb and path as SZZ_EMERGENCY_ALERGIE_ZMENIT.
		/// </summary>
		[ServiceSettings(Method = "PUT", Path = "/emergentniZaznam/alergie/{id}")]
		SZZ_EMERGENCY_ALERGIE_V2_ZMENIT,
		/// <summary>
		/// Same verb and path as SZZ_EMERGENCY_ALERGIE_ZNEPLATNIT.
		/// </summary>
		[ServiceSettings(Method = "PATCH", Path = "/emergentniZaznam/alergie/{id}/zneplatnit")]
		SZZ_EMERGENCY_ALERGIE_V2_ZNEPLATNIT,
		/// <summary>
		/// Same verb and path as SZZ_EMERGENCY_ALERGIE_ZPOCHYBNIT.
		/// </summary>
		[ServiceSettings(Method = "PATCH", Path = "/emergentniZaznam/alergie/{id}/zpochybnit")]
		SZZ_EMERGENCY_ALERGIE_V2_ZPOCHYBNIT,
		/// <summary>
		/// The highest value in the enum and the only member without a trailing comma. Appending a
		/// member needs a comma added here, and adding members only after this one keeps every
		/// existing value unchanged.
		/// </summary>
		[ServiceSettings(Method = "PATCH", Path = "/emergentniZaznam/alergie/{id}/obnovit")]
		SZZ_EMERGENCY_ALERGIE_V2_OBNOVIT
	}

}
