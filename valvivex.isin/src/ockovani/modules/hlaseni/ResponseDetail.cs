/*
 * Pulls description, errorMessage and message from a raw response only when it is XML; otherwise
 * the fields stay null and HlaseniSariResultW's ?? fallbacks use their own texts.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml;
using valvivex.isin.Tools.XmlAdaptor;
using valvivex.isin.Tools.XmlHelper;

namespace valvivex.isin.ockovani.modules.hlaseni
{
	[ComVisible(false)]
	[Guid("D5284C1C-3A7E-407F-BF1A-C2D094AD3566")]
	internal class ResponseDetail
	{
		public string	Description;
		public string	ErrorMessage;
		public string	Message;

		internal void LoadFromXml(string httpResult)
		{
			if (httpResult.IsXml())
			{
				Xml xml	= new Xml(httpResult);
				Description = xml.SelectSingleValue(".//*/description");
				ErrorMessage = xml.SelectSingleValue("errorMessage");
				Message = xml.SelectSingleValue(".//*/message");
			}
		}
	}
}
