/*
 * Returns server service status text, either at once or after a wait given in milliseconds.
 */
namespace valvivex.lib {
	using System;

	public interface IValvivexServerServicesStatusAnalyzer
	{
		String GetServicesStatus();
		String WaitServicesStatus(int miliseconds);
	}
}
