/*
 * Maps a product name to its product code.
 */
using System.Security;
using VALVIVEX.Tools.raldezo;

namespace valvivex.lib
{
	public interface IValvivexUpdateConnector
	{
		string GetProductCodeByProductName(string productName);
	}
}
