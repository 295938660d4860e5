using System.Xml;

namespace valvivex.update
{
	/// <summary>
	/// Holds the install result element; Cnt counts only its direct child nodes.
	/// </summary>
	public sealed class Hfx2Install
	{
		/// <summary>
		/// Celkový počet dokumentů objektu Result
		/// </summary>
		public int Cnt => this.Result?.ChildNodes.Count ?? 0;

		/// <summary>
		/// Výstup dokumenty:
		/// HFX2_INSTALL
		/// iServer_Javascripts
		/// </summary>
		public XmlElement Result { get; set; }
	}
}
