/*
 * Registers a trace listener and hands back recent messages as a string array.
 */
namespace valvivex.lib
{
	public interface IBlackBoxTraceListenerFactory
	{
		string[] GetLastMessages();

		void RegisterTraceListener();
	}
}
