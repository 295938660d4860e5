/*
 * Maps ELP_RO_PDF to a service that expects a binary PDF reply. It declares application/pdf as
 * both the accepted response type and the content type, and hands the reply to
 * BinaryHttpResponseHandler. FromXml parses the DTO_ELP_Nacist_PDF request from XML.
 * ContractResolver returns null on every read, and RequestSerializer gets no value here.
 */
using System;
using valvivex.bradelix.Interfaces;
using valvivex.bradelix.Modules;
using Newtonsoft.Json;
using System.Xml;
using System.Xml.Serialization;
using valvivex.bradelix.ServerClient;
using System.Runtime.InteropServices;
using valvivex.bradelix.Common;
using valvivex.bradelix.Helpers;

namespace valvivex.bradelix.ELP
{
	[ComVisible(false)]
	class Service_ELP_PDF : ServiceData<DTO_ELP_Nacist_PDF>, IServiceExecutor
	{
		protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.ELP_RO_PDF;

		public override IServiceDataContractResolver ContractResolver => null;
		protected override IRequestSerializer<DTO_ELP_Nacist_PDF> RequestSerializer { get; set; }
		public override IRequestContext ZadostInfo { get; protected set; } = null;
		/// <summary>
		/// The binary handler takes the place of whatever handler ServiceData would otherwise
		/// supply, because the body is PDF bytes rather than text.
		/// </summary>
		protected override IHttpResponseHandler ResponseHandler { get; set; } = new BinaryHttpResponseHandler();

		/// <summary>
		/// Sent as the accepted response type, so the reply is requested in PDF form.
		/// </summary>
		protected override string ResponseAccept { get; set; } = "application/pdf";

		protected override string ContentType { get; set; } = "application/pdf";
		protected override IContentTransformer ContentTransformer { get; set; } = new JsonContentTransformer();
		public override DTO_ELP_Nacist_PDF ZadostData { get; set; } = new DTO_ELP_Nacist_PDF();

		public override bool FromXml(string xml)
		{
			// Any exception sets LastException and returns false without replacing ZadostData.
			try { ZadostData = DeserializeXml<DTO_ELP_Nacist_PDF>(xml); }
			catch (XmlException ex) { LastException = ex; return false; }
			catch (Exception ex) { LastException = ex; return false; }
			// True only when deserialization produced a non-null object.
			return ZadostData != null;
		}
	}
}
