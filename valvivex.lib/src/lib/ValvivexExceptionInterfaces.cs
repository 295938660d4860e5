/*
 * Error-handling contracts: a logger that records an exception, a resolver that handles a failure
 * with an optional dialog owner, and a critical resolver taking a window handle; ValvivexContainer
 * uses the first two.
 */
using System;
using System.Diagnostics;

namespace valvivex.lib
{
	public interface IValvivexExceptionLogger
	{
		void LogException(Exception ex, string detailMessage, StackTrace sourceStack, string[] trackLines);
	}

	public interface IValvivexExceptionResolver
	{
		void FailException(Exception ex, string detailMessage, StackTrace sourceStack, string[] trackLines, object dlgOwner);
	}

	public interface IValvivexCriticalExceptionResolver
	{
		void ResolveException(nint owner, Exception e, StackTrace stack);
	}
}
