/*
 * Event data that carries one exception, set once at construction.
 */
using System;

namespace valvivex.lib.Distributor
{
	public class ExceptionArgs : EventArgs
	{
		public ExceptionArgs(Exception exception)
		{
			this.Exception = exception;
		}

		public Exception Exception { get; private set; }
	}
}
