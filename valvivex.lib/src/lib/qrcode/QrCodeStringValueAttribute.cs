/*
 * Attaches a string to a member; only the constructor or a subclass sets it.
 */
using System;

namespace valvivex.lib.qrcode
{
	public class QrCodeStringValueAttribute : Attribute
	{
		public string StringValue { get; protected set; }

		public QrCodeStringValueAttribute(string value)
		{
			this.StringValue = value;
		}
	}
}
