/*
 * Holds a name and any object value; the name defaults to empty.
 */
using System.Runtime.InteropServices;

namespace valvivex.bradelix.logger
{
    [ComVisible(false)]
    public class LoggerParams
	{
		public string Name {get;set;} = "";
		public object Value {get;set;}
		public LoggerParams(string name, object o)
		{
			Name = name;
			Value = o;
		}
	}	
}
