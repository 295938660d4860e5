/*
 * Contract for reporting an exception with a detail message; stack, trace lines, dialog owner,
 * serial number and product are optional COM-style parameters.
 */
namespace valvivex.lib
{
	using System;
	using System.Diagnostics;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;

	public interface IValvivexG2ErrorResolver
	{
		void FailException2(Exception ex, string detailMessage, [Optional] StackTrace sourceStack, [Optional] string[] trackLines,
						   [Optional] object dlgOwner, [Optional] string serialNo, [Optional] string product);
	}
}
