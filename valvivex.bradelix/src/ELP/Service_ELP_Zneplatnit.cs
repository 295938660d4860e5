/*
 * Maps ELP_RO_ZNEPLATNIT to a DTO_ELP_Zneplatnit request parsed from XML and passed through
 * JsonContentTransformer. No contract resolver or request serializer is assigned. The one added
 * behavior is in the exception handler: after base handling runs, a 405 error that arrived without
 * a message gets a fixed Czech user message and an inner message naming the HTTP status.
 */
using Newtonsoft.Json;
using System;
using System.Runtime.InteropServices;
using System.Xml;
using System.Xml.Serialization;
using valvivex.bradelix.Common;
using valvivex.bradelix.DTO;
using valvivex.bradelix.Helpers;
using valvivex.bradelix.Interfaces;
using valvivex.bradelix.Modules;
using valvivex.bradelix.ServerClient;
using valvivex.lib;

namespace valvivex.bradelix.ELP
{
	[ComVisible(false)]
	class Service_ELP_Zneplatnit : ServiceData<DTO_ELP_Zneplatnit>, IServiceExecutor
	{
		protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.ELP_RO_ZNEPLATNIT;
		public override IServiceDataContractResolver ContractResolver => null;
		protected override IRequestSerializer<DTO_ELP_Zneplatnit> RequestSerializer { get; set; }
		public override DTO_ELP_Zneplatnit ZadostData { get; set; } = new DTO_ELP_Zneplatnit();
		public override IRequestContext ZadostInfo { get; protected set; } = null;
		protected override IContentTransformer ContentTransformer { get; set; } = new JsonContentTransformer();


		protected override void OnExceptionHandler(object sender, ExceptionMessageEvent e)
		{
			// Base handling runs first, so the check below sees the message as the base left it,
			// and the fixed text serves only as a fallback.
			base.OnExceptionHandler(sender, e);
			// Applies only when ErrorCode is 405 and Message.IsNullOrEmpty() is true. For example,
			// code 405 with an empty message gets both texts set, code 405 with any other text
			// keeps it, and code 404 is never touched.
			if (e.ErrorCode is 405 && e.Message.IsNullOrEmpty())
			{
				e.Message = "Zneplatnění posudku nebylo provedeno. Volání metody není povoleno.";
				// The inner message carries the status code and reason phrase alongside the
				// user-facing text.
				e.InnerMessage = "(405) Method Not Allowed";
			}
		}

		public override bool FromXml(string xml)
		{
			// Any exception is stored in LastException and yields false, leaving ZadostData
			// unchanged.
			try { ZadostData = DeserializeXml<DTO_ELP_Zneplatnit>(xml); }
			catch (XmlException ex) { LastException = ex; return false; }
			catch (Exception ex) { LastException = ex; return false; }
			// A null deserialization result also returns false.
			return ZadostData != null;
		}
	}
}
