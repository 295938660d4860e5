/*
 * Event data for web calls: one carries an outgoing WebRequest, the other a WebException with a
 * response content stream; both are set only in the constructor.
 */
using System;
using System.IO;
using System.Net;

namespace valvivex.lib.cgmserver
{

	public class EventWebRequest : EventArgs
	{
		public WebRequest Request { get; private set; }

		public EventWebRequest(WebRequest request)
		{
			this.Request = request;
		}
	}

	public class EventWebException : EventArgs
	{
		public Stream Content { get; private set; }

		public WebException WebException { get; private set; }

		public EventWebException(WebException exception, Stream content)
		{
			this.Content = content;
			this.WebException = exception;
		}
	}
}
