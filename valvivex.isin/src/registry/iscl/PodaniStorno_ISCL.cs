/*
 * Data class whose data root element carries CisloPodani, a nested Poskytovatel and a nullable
 * DatumStorna, mapped for both XmlSerializer and Json.NET.
 */
using System;
using System.Runtime.InteropServices;
using Newtonsoft.Json;
using System.Xml.Serialization;

namespace valvivex.isin.registry.iscl
{
	using logger = valvivex.isin.logger.Logger;
	/// <summary>
	/// In JSON, CisloPodani and DatumStorna are left out when null, while Poskytovatel is written
	/// as null. In XML, a null DatumStorna is written as a nil element because IsNullable is true.
	/// </summary>
	[Guid("F13BECDD-30EF-4772-8AC1-6486C617614A")]
	[ComVisible(false)]
	[Serializable]
	[XmlRoot("data")]
	public class PodaniStorno_ISCL : IDisposable
	{
		#region Private fields
		/// <summary>
		/// Přepínač protokolu rozhraní na konzoli
		/// </summary>
		[XmlIgnore]
		[JsonIgnore]
		internal static System.Diagnostics.BooleanSwitch ssIntf =
			new System.Diagnostics.BooleanSwitch
			(
				typeof(PodaniStorno_ISCL).Name.ToLowerInvariant(),
				$"Protokoluje rozhraní {typeof(PodaniStorno_ISCL)}",
				"1"
			);

		#endregion
		#region Public attribute
		/// <summary>
		/// Číslo podání<br/>
		/// Číslo léčby vygenerované v rámci uživatelského rozhraní poskytovatele.
		/// </summary>
		[XmlElement(ElementName = "cislopodani", IsNullable = false)]
		[JsonProperty(PropertyName = "cisloPodani", NullValueHandling = NullValueHandling.Ignore)]
		public string CisloPodani { get; set; }
		/// <summary>
		/// Poskytovatel
		/// </summary>
		[XmlElement(ElementName = "poskytovatel", IsNullable = false)]
		[JsonProperty(PropertyName = "poskytovatel", NullValueHandling = NullValueHandling.Include)]
		public Poskytovatel_ISCL Poskytovatel { get; set; }
		/// <summary>
		/// Datum storna<br/>
		/// Datum, kdy se stornuje poskytnutí. 
		/// </summary>
		[XmlElement(ElementName = "datumstorna", IsNullable = true)]
		[JsonProperty(PropertyName = "datumStorna", NullValueHandling = NullValueHandling.Ignore)]
		public DateTime? DatumStorna { get; set; }
		#endregion
		#region Public properties
		[XmlIgnore]
		[JsonIgnore]
		public bool Disposing { get; private set; }
		#endregion
		#region Constructor
		/// <summary>
		/// XmlSerializer needs this public parameterless constructor.
		/// </summary>
		public PodaniStorno_ISCL()
		{
			logger.Method(ssIntf);
		}
		#endregion
		#region IDisposable Support
		public void Dispose()
		{
			if (Disposing)
				return;
			// The flag is set before Poskytovatel is disposed, so a repeated call returns early
			// and the nested object is disposed only once through this path.
			Disposing = true;
			Poskytovatel?.Dispose();
			logger.Result(ssIntf);
		}
		#endregion
	}
}
