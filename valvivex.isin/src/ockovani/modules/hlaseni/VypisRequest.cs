/*
 * Data shapes for the current-report listing. VypisRequest carries the deserialized query with an
 * HTTP result holder and no ID. VypisResult carries a status and the list of entries, and
 * VypisResultItem describes one entry. Each item maps XML element names for the caller to JSON
 * property names used by the service.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace valvivex.isin.ockovani.modules.hlaseni
{
	/// <inheritdoc />
	[ComVisible(false)]
	[Guid("3F203A14-5005-4538-9E35-97BBEC0F3B2A")]
	internal class VypisRequest : ocko.IOckoResult
	{
		/// <summary>
		/// VypisRequestW's Logger calls pick this switch up through inheritance; it is enabled by
		/// default through "1".
		/// </summary>
		internal static System.Diagnostics.BooleanSwitch ssIntf =
			new System.Diagnostics.BooleanSwitch(typeof(VypisRequest).Name.ToLowerInvariant(), $"Protokoluje rozhraní {typeof(VypisRequest)}", "1");

		/// <inheritdoc />
		public HttpResultProperty Result { get; set; } = new HttpResultProperty();

		/// <inheritdoc />
		public string ID => null;

		/// <inheritdoc />
		public VypisRequestData Data { get; set; }

		/// <inheritdoc />
		public bool Disposing { get; protected set; }
	}

	/// <inheritdoc />
	[ComVisible(false)]
	[Guid("2AC4A857-D430-488D-B92D-6C78E58962AD")]
	public class VypisResult : ocko.IOckoResult
	{
		internal static System.Diagnostics.BooleanSwitch ssIntf =
			new System.Diagnostics.BooleanSwitch(typeof(VypisResult).Name.ToLowerInvariant(), $"Protokoluje rozhraní {typeof(VypisResult)}", "1");

		public string Status { get; set; }

		/// <inheritdoc />
		public HttpResultProperty Result { get; set; } = new HttpResultProperty();

		/// <summary>
		/// Left null until assigned; no default list is created.
		/// </summary>
		public List<VypisResultItem> Seznam { get; set; }
	}

	/// <inheritdoc />
	[ComVisible(false)]
	[Guid("3565E2D3-B0CD-43FF-867C-44505676D326")]
	[Serializable]
	public class VypisResultItem
	{
		/// <summary>
		///     Vnitřní primární identifikační číslo záznamu hlášení
		/// </summary>
		[XmlElement(ElementName = "cisloHlaseni", IsNullable = false)]
		[Newtonsoft.Json.JsonProperty(PropertyName = "idHlaseni")]
		public string CisloHlaseni { set; get; }

		/// <summary>
		///     Funkční identifikační číslo příslušného záznamu v evidenci hlášení vedenou systémem ÚZIS
		/// </summary> 
		[XmlElement(ElementName = "cisloEpizody", IsNullable = false)]
		[Newtonsoft.Json.JsonProperty(PropertyName = "idEpizody")]
		public string CisloEpizody { get; set; }


		/// <summary>
		///     Identifikátor pacienta
		/// </summary> 
		[XmlElement(ElementName = "pacientRID", IsNullable = false)]
		[Newtonsoft.Json.JsonProperty(PropertyName = "pacientRID")]
		public string PacientRID { get; set; }

		/// <summary>
		///     Datum vytvoření hlášení
		/// </summary> 
		[XmlElement(ElementName = "datumHlaseni")]
		[Newtonsoft.Json.JsonProperty(PropertyName = "datumHlaseni")]
		public DateTime? DatumHlaseni { get; set; }

		/// <summary>
		///     Typ akutního respiračního onemocnění
		/// </summary>
		[XmlElement(ElementName = "typ")]
		[Newtonsoft.Json.JsonProperty(PropertyName = "typ")]
		public string Typ { get; set; }


		/// <summary>
		///		Stav hlášení
		/// </summary>

		[XmlElement(ElementName = "stav")]
		[Newtonsoft.Json.JsonProperty(PropertyName = "stav")]
		public string Stav { get; set; }
	}
}
