using System;
using System.Runtime.InteropServices;
using raldezo;
using valvivex.lib;

namespace valvivex.lib
{
	/// <summary>
	/// Implementation of the IValvivexException.ExceptionMessage event.
	/// </summary>
	[ComVisible(false)]
	[Guid("2C340F36-377D-4F40-907D-62199EFDD112")]
	public class ExceptionMessageEvent : EventArgs
	{
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="message">Exception message. The receiver can change it.</param>
		/// <param name="innerMessage">Inner exception message. The receiver can change it.</param>
		/// <param name="errorCode">Error code. The receiver can change it.</param>
		/// <param name="responseContent">Content of the response from the server. It is read-only.</param>
		public ExceptionMessageEvent(ref string message, ref string innerMessage, ref int? errorCode,
									 string responseContent)
		{
			this.ErrorCode = errorCode;
			this.Message = message;
			this.InnerMessage = innerMessage;
			this.ResponseContent = responseContent;
		}
		public int? ErrorCode { get; set; }

		public string Message { get; set; }

		public string InnerMessage { get; set; }

		/// <summary>
		/// Read-only to receivers because it is the raw server response.
		/// </summary>
		public string ResponseContent { get; private set; }
	}
}
