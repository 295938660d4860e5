/*
 * Holds an id and a version read from an XML data element. Both are left out of JSON and marked as
 * required query parameters named Id and VerzeRadku.
 */
using Newtonsoft.Json;
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using valvivex.bradelix.Common;
using valvivex.bradelix.Helpers;
using valvivex.bradelix.Interfaces;

namespace valvivex.bradelix.DU
{
	[ComVisible(false)]
	[Serializable]
	[XmlRoot(ElementName = "data")]
	public class DTO_DU_Zasilka_Potvrd_Vyzvednuti
	{
		private string _id;
		private string _verze;

		/// <summary>
		/// Reads return _id passed through ToJsonValue(true), not the raw string that was set.
		/// </summary>
		[Newtonsoft.Json.JsonIgnore]
		[XmlElement(ElementName = "id")]
		[QueryProperty(QueryName = "Id", ChangeKeyToValue = false, IsRequired = true)]
		public string Id { get => _id.ToJsonValue(true); set => _id = value; }

		/// <summary>
		/// Same pattern as Id: the stored _verze goes out under the query name VerzeRadku, not
		/// Verze.
		/// </summary>
		[Newtonsoft.Json.JsonIgnore]
		[XmlElement(ElementName = "verze")]
		[QueryProperty(QueryName = "VerzeRadku", ChangeKeyToValue = false, IsRequired = true)]
		public string Verze { get => _verze.ToJsonValue(true); set => _verze = value; }
	}
}
