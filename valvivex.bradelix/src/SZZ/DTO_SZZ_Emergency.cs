using System;
using valvivex.bradelix.Common;
using valvivex.bradelix.Helpers;

namespace valvivex.bradelix.SZZ {
	/// <summary>
	/// Data Transfer Object pro vyhledání emergentních údajů.
	/// </summary>
	[Serializable]
	[System.Runtime.InteropServices.ComVisible(false)]
	[System.Xml.Serialization.XmlRoot(ElementName = "data")]
	public class DTO_SZZ_Emergency : DTO_SZZ_Vyhledat
	{
	}
}
