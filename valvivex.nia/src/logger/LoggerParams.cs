using System.Runtime.InteropServices;

namespace valvivex.nia.logger
{
    [ComVisible(false)]
    public class LoggerParams
	{
		/// <summary>
		/// Defaults to empty so Name is not null before assignment.
		/// </summary>
		public string name {get;set;} = "";
		/// <summary>
		/// Any value or null; it is stored as given.
		/// </summary>
		public object value {get;set;}
		public LoggerParams(string name, object o)
		{
			this.name = name;
			value = o;
		}

		/// <summary>Lets the callers write a parameter as a (name, value) pair.</summary>
		public static implicit operator LoggerParams((string name, object value) param) => new LoggerParams(param.name, param.value);
	}	
}
