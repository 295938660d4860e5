/*
 * Declares the XML request types for the SZZ screening operations: ten screening kinds, each with
 * four classes that add nothing to their base. For each kind, the search type derives from
 * DTO_SZZ_Vyhledat, the create and change types share that kind's Zaznam record type, and the
 * state-change type derives from DTO_SZZ_Ident, so every field comes from those bases. Every class
 * names its XML root data, so each request document starts with a data element. The type a caller
 * chooses decides which fields are read.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace valvivex.bradelix.SZZ
{
	/// <summary>
	/// Serialization treats this as a distinct type even though it has no members. XmlSerializer
	/// creates it through the implicit public parameterless constructor, so a parameterless
	/// constructor must remain if another constructor is ever added.
	/// </summary>
	[Serializable]
	[ComVisible(false)]
	[XmlRoot(ElementName = "data")]
	public class DTO_SZZ_ScreeningAaaUsg_Vyhledat : DTO_SZZ_Vyhledat { }

	/// <summary>
	/// Create and change requests have identical fields through the shared Zaznam base. Keeping two
	/// types lets each operation name its own generic argument, as the Service_SZZ_Alergie classes
	/// do with ServiceData&lt;T&gt;.
	/// </summary>
	[Serializable]
	[ComVisible(false)]
	[XmlRoot(ElementName = "data")]
	public class DTO_SZZ_ScreeningAaaUsg_Zalozit : DTO_SZZ_ScreeningAaaUsg_Zaznam { }

	/// <summary>
	/// A state change carries only what DTO_SZZ_Ident holds, not the record fields. The allergy
	/// restore service takes its matching ZmenaStavu type in the same way.
	/// </summary>
	[Serializable]
	[ComVisible(false)]
	[XmlRoot(ElementName = "data")]
	public class DTO_SZZ_ScreeningAaaUsg_ZmenaStavu : DTO_SZZ_Ident { }

	[Serializable]
	[ComVisible(false)]
	[XmlRoot(ElementName = "data")]
	public class DTO_SZZ_ScreeningAaaUsg_Zmenit : DTO_SZZ_ScreeningAaaUsg_Zaznam { }

	/// <summary>
	/// A field added to DTO_SZZ_Vyhledat or DTO_SZZ_Ident appears in every kind at once. A field
	/// added to one Zaznam base affects only that kind's create and change requests.
	/// </summary>
	[Serializable]
	[ComVisible(false)]
	[XmlRoot(ElementName = "data")]
	public class DTO_SZZ_ScreeningDhcCytologie_Vyhledat : DTO_SZZ_Vyhledat { }

	[Serializable]
	[ComVisible(false)]
	[XmlRoot(ElementName = "data")]
	public class DTO_SZZ_ScreeningDhcCytologie_Zalozit : DTO_SZZ_ScreeningDhcCytologie_Zaznam { }

	[Serializable]
	[ComVisible(false)]
	[XmlRoot(ElementName = "data")]
	public class DTO_SZZ_ScreeningDhcCytologie_ZmenaStavu : DTO_SZZ_Ident { }

	[Serializable]
	[ComVisible(false)]
	[XmlRoot(ElementName = "data")]
	public class DTO_SZZ_ScreeningDhcCytologie_Zmenit : DTO_SZZ_ScreeningDhcCytologie_Zaznam { }

	[Serializable]
	[ComVisible(false)]
	[XmlRoot(ElementName = "data")]
	public class DTO_SZZ_ScreeningDhcKolposkopie_Vyhledat : DTO_SZZ_Vyhledat { }

	[Serializable]
	[ComVisible(false)]
	[XmlRoot(ElementName = "data")]
	public class DTO_SZZ_ScreeningDhcKolposkopie_Zalozit : DTO_SZZ_ScreeningDhcKolposkopie_Zaznam { }

	[Serializable]
	[ComVisible(false)]
	[XmlRoot(ElementName = "data")]
	public class DTO_SZZ_ScreeningDhcKolposkopie_ZmenaStavu : DTO_SZZ_Ident { }

	[Serializable]
	[ComVisible(false)]
	[XmlRoot(ElementName = "data")]
	public class DTO_SZZ_ScreeningDhcKolposkopie_Zmenit : DTO_SZZ_ScreeningDhcKolposkopie_Zaznam { }

	[Serializable]
	[ComVisible(false)]
	[XmlRoot(ElementName = "data")]
	public class DTO_SZZ_ScreeningDhcHpv_Vyhledat : DTO_SZZ_Vyhledat { }

	[Serializable]
	[ComVisible(false)]
	[XmlRoot(ElementName = "data")]
	public class DTO_SZZ_ScreeningDhcHpv_Zalozit : DTO_SZZ_ScreeningDhcHpv_Zaznam { }

	[Serializable]
	[ComVisible(false)]
	[XmlRoot(ElementName = "data")]
	public class DTO_SZZ_ScreeningDhcHpv_ZmenaStavu : DTO_SZZ_Ident { }

	[Serializable]
	[ComVisible(false)]
	[XmlRoot(ElementName = "data")]
	public class DTO_SZZ_ScreeningDhcHpv_Zmenit : DTO_SZZ_ScreeningDhcHpv_Zaznam { }

	/// <summary>
	/// Because every type uses the same data root, a document does not say which kind or operation
	/// it belongs to. That comes only from the type the caller deserializes it into.
	/// </summary>
	[Serializable]
	[ComVisible(false)]
	[XmlRoot(ElementName = "data")]
	public class DTO_SZZ_ScreeningPlicLdct_Vyhledat : DTO_SZZ_Vyhledat { }

	[Serializable]
	[ComVisible(false)]
	[XmlRoot(ElementName = "data")]
	public class DTO_SZZ_ScreeningPlicLdct_Zalozit : DTO_SZZ_ScreeningPlicLdct_Zaznam { }

	[Serializable]
	[ComVisible(false)]
	[XmlRoot(ElementName = "data")]
	public class DTO_SZZ_ScreeningPlicLdct_ZmenaStavu : DTO_SZZ_Ident { }

	[Serializable]
	[ComVisible(false)]
	[XmlRoot(ElementName = "data")]
	public class DTO_SZZ_ScreeningPlicLdct_Zmenit : DTO_SZZ_ScreeningPlicLdct_Zaznam { }

	[Serializable]
	[ComVisible(false)]
	[XmlRoot(ElementName = "data")]
	public class DTO_SZZ_ScreeningProstatyMri_Vyhledat : DTO_SZZ_Vyhledat { }

	[Serializable]
	[ComVisible(false)]
	[XmlRoot(ElementName = "data")]
	public class DTO_SZZ_ScreeningProstatyMri_Zalozit : DTO_SZZ_ScreeningProstatyMri_Zaznam { }

	[Serializable]
	[ComVisible(false)]
	[XmlRoot(ElementName = "data")]
	public class DTO_SZZ_ScreeningProstatyMri_ZmenaStavu : DTO_SZZ_Ident { }

	[Serializable]
	[ComVisible(false)]
	[XmlRoot(ElementName = "data")]
	public class DTO_SZZ_ScreeningProstatyMri_Zmenit : DTO_SZZ_ScreeningProstatyMri_Zaznam { }

	[Serializable]
	[ComVisible(false)]
	[XmlRoot(ElementName = "data")]
	public class DTO_SZZ_ScreeningProstatyPsa_Vyhledat : DTO_SZZ_Vyhledat { }

	[Serializable]
	[ComVisible(false)]
	[XmlRoot(ElementName = "data")]
	public class DTO_SZZ_ScreeningProstatyPsa_Zalozit : DTO_SZZ_ScreeningProstatyPsa_Zaznam { }

	[Serializable]
	[ComVisible(false)]
	[XmlRoot(ElementName = "data")]
	public class DTO_SZZ_ScreeningProstatyPsa_ZmenaStavu : DTO_SZZ_Ident { }

	[Serializable]
	[ComVisible(false)]
	[XmlRoot(ElementName = "data")]
	public class DTO_SZZ_ScreeningProstatyPsa_Zmenit : DTO_SZZ_ScreeningProstatyPsa_Zaznam { }

	[Serializable]
	[ComVisible(false)]
	[XmlRoot(ElementName = "data")]
	public class DTO_SZZ_ScreeningPrsuBiopsie_Vyhledat : DTO_SZZ_Vyhledat { }

	[Serializable]
	[ComVisible(false)]
	[XmlRoot(ElementName = "data")]
	public class DTO_SZZ_ScreeningPrsuBiopsie_Zalozit : DTO_SZZ_ScreeningPrsuBiopsie_Zaznam { }

	[Serializable]
	[ComVisible(false)]
	[XmlRoot(ElementName = "data")]
	public class DTO_SZZ_ScreeningPrsuBiopsie_ZmenaStavu : DTO_SZZ_Ident { }

	[Serializable]
	[ComVisible(false)]
	[XmlRoot(ElementName = "data")]
	public class DTO_SZZ_ScreeningPrsuBiopsie_Zmenit : DTO_SZZ_ScreeningPrsuBiopsie_Zaznam { }

	[Serializable]
	[ComVisible(false)]
	[XmlRoot(ElementName = "data")]
	public class DTO_SZZ_ScreeningPrsuMamografie_Vyhledat : DTO_SZZ_Vyhledat { }

	[Serializable]
	[ComVisible(false)]
	[XmlRoot(ElementName = "data")]
	public class DTO_SZZ_ScreeningPrsuMamografie_Zalozit : DTO_SZZ_ScreeningPrsuMamografie_Zaznam { }

	[Serializable]
	[ComVisible(false)]
	[XmlRoot(ElementName = "data")]
	public class DTO_SZZ_ScreeningPrsuMamografie_ZmenaStavu : DTO_SZZ_Ident { }

	[Serializable]
	[ComVisible(false)]
	[XmlRoot(ElementName = "data")]
	public class DTO_SZZ_ScreeningPrsuMamografie_Zmenit : DTO_SZZ_ScreeningPrsuMamografie_Zaznam { }

	/// <summary>
	/// Toks is the last of the ten kinds and completes the forty types. As with the others,
	/// ComVisible(false) keeps them off the COM surface, where requests travel as XML streams or
	/// strings instead.
	/// </summary>
	[Serializable]
	[ComVisible(false)]
	[XmlRoot(ElementName = "data")]
	public class DTO_SZZ_ScreeningToks_Vyhledat : DTO_SZZ_Vyhledat { }

	[Serializable]
	[ComVisible(false)]
	[XmlRoot(ElementName = "data")]
	public class DTO_SZZ_ScreeningToks_Zalozit : DTO_SZZ_ScreeningToks_Zaznam { }

	[Serializable]
	[ComVisible(false)]
	[XmlRoot(ElementName = "data")]
	public class DTO_SZZ_ScreeningToks_ZmenaStavu : DTO_SZZ_Ident { }

	[Serializable]
	[ComVisible(false)]
	[XmlRoot(ElementName = "data")]
	public class DTO_SZZ_ScreeningToks_Zmenit : DTO_SZZ_ScreeningToks_Zaznam { }
}
